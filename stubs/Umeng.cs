// Stand-in for the Umeng analytics SDK: no analytics server; logs what it is given.
using UnityEngine;

namespace Umeng
{
	public static class GA
	{
		public enum PaySource
		{
			AppStore
		}

		public static void Pay(double cash, PaySource source, double coin)
		{
			Debug.Log("Umeng.GA.Pay " + cash + " " + source + " " + coin);
		}

		public static void Use(string item, int amount, double price)
		{
			Debug.Log("Umeng.GA.Use " + item + " " + amount + " " + price);
		}
	}
}
