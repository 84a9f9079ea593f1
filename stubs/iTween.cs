// Stand-in for iTween, the tween plug-in: a small working tween. MoveTo and ScaleTo change the
// object's local position or scale evenly over "time" seconds, a step each frame, then send
// "onComplete" to "onCompleteTarget" (or the object itself). Ease types are taken, not applied.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutElastic
	}

	Hashtable _args;
	bool _scale;
	Vector3 _from, _to;
	float _elapsed;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, false);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, true);
	}

	static void Launch(GameObject target, Hashtable args, bool scale)
	{
		iTween tween = target.AddComponent<iTween>();
		tween._args = args;
		tween._scale = scale;
		tween._to = (Vector3)args[scale ? "scale" : "position"];
	}

	void Start()
	{
		_from = _scale ? transform.localScale : transform.localPosition;
	}

	void Update()
	{
		_elapsed += Time.deltaTime;
		float time = Convert.ToSingle(_args["time"] ?? 1f);
		float f = _elapsed + 0.0001f >= time ? 1 : _elapsed / time;
		Vector3 v = f < 1 ? _from + (_to - _from) * f : _to;
		if (_scale)
			transform.localScale = v;
		else
			transform.localPosition = v;
		if (f < 1)
			return;
		Destroy(this);
		if (_args["onComplete"] is string method)
			((_args["onCompleteTarget"] as GameObject) ?? gameObject).SendMessage(method);
	}
}
