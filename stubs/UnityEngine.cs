// Stand-in for the Unity engine (UnityEngine), which cannot be had here: the part of it that the
// game's scripts call, and a frame loop that the host drives (EngineLoop). There is no screen, no
// renderer and no sound device: Debug.Log prints to standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public string name;

		// Unity's rule: a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return o is Object other ? this == other : o is null && destroyed;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		internal Object Copy()
		{
			return (Object)MemberwiseClone();
		}

		public static void Destroy(Object obj)
		{
			if (obj is GameObject go && go != null)
				go.DestroyTree();
			else if (obj is Component c && c != null)
				c.gameObject.Detach(c);
		}

		/// <summary>
		/// Clones a GameObject with its children and components; references between them are
		/// pointed at the clones. The host keeps a prefab inactive, as an asset outside the scene;
		/// its instance is active.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			var map = new Dictionary<object, object>();
			GameObject clone = ((GameObject)original).CloneTree(null, map);
			foreach (object o in map.Values)
			{
				for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(o) is Object v && map.TryGetValue(v, out object to))
							f.SetValue(o, to);
			}
			clone.SetActive(true);
			return clone;
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		readonly List<Component> _components = new List<Component>();
		bool _activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			Attach(new Transform());
		}

		public Transform transform { get { return (Transform)_components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy { get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public static GameObject Find(string name)
		{
			return all.Find(g => g.name == name && g.activeInHierarchy);
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			_activeSelf = value;
			if (was != activeInHierarchy)
				Notify(value);
		}

		// Wakes (or disables) the behaviours of this object and of its active children.
		void Notify(bool enable)
		{
			foreach (Component c in _components.ToArray())
				if (c is MonoBehaviour m)
				{
					if (enable)
						m.Wake();
					else
						m.Call("OnDisable");
				}
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject._activeSelf)
					child.gameObject.Notify(enable);
		}

		public Component GetComponent(Type type)
		{
			return _components.Find(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Attach(new T());
		}

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			c.name = name;
			_components.Add(c);
			if (c is MonoBehaviour m)
			{
				MonoBehaviour.live.Add(m);
				if (activeInHierarchy)
					m.Wake();
			}
			return c;
		}

		internal void Detach(Component c)
		{
			if (c is MonoBehaviour m && activeInHierarchy)
				m.Call("OnDisable");
			c.destroyed = true;
			_components.Remove(c);
			MonoBehaviour.live.Remove(c as MonoBehaviour);
		}

		/// <summary>
		/// Calls the named method, whatever its access, on every behaviour of this object.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (Component c in _components.ToArray())
				if (c is MonoBehaviour m && m != null)
					m.Call(methodName);
		}

		internal void DestroyTree()
		{
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.DestroyTree();
			for (int i = _components.Count - 1; i > 0; i--)
				Detach(_components[i]);
			transform.parent = null;
			transform.destroyed = destroyed = true;
			all.Remove(this);
		}

		internal GameObject CloneTree(Transform parent, Dictionary<object, object> map)
		{
			var clone = new GameObject(name);
			clone._activeSelf = parent != null && _activeSelf;
			clone.transform.parent = parent;
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localScale = transform.localScale;
			clone.transform.localRotation = transform.localRotation;
			map[this] = clone;
			map[transform] = clone.transform;
			foreach (Component c in _components.GetRange(1, _components.Count - 1))
			{
				Component copy = (Component)c.Copy();
				if (copy is MonoBehaviour m)
					m.awoken = m.started = false;
				map[c] = clone.Attach(copy);
			}
			foreach (Transform child in transform.children)
				child.gameObject.CloneTree(clone.transform, map);
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}
	}

	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Quaternion localRotation { get; set; }

		public Transform parent
		{
			get { return _parent; }
			set
			{
				_parent?.children.Remove(this);
				_parent = value;
				_parent?.children.Add(this);
			}
		}

		/// <summary>
		/// A direct child by name, active or not; null when there is none.
		/// </summary>
		public Transform Find(string childName)
		{
			return children.Find(c => c.gameObject.name == childName);
		}
	}

	public class MonoBehaviour : Component
	{
		internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
		internal bool awoken, started;

		internal void Wake()
		{
			if (!awoken)
			{
				awoken = true;
				Call("Awake");
			}
			Call("OnEnable");
		}

		internal void Call(string method)
		{
			for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
				{
					m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}
	}

	/// <summary>
	/// The host's frame loop: Start before a behaviour's first Update, then Update once a frame
	/// while its object is active.
	/// </summary>
	public static class EngineLoop
	{
		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				foreach (MonoBehaviour m in MonoBehaviour.live.ToArray())
					if (m != null && !m.started && m.gameObject.activeInHierarchy)
					{
						m.started = true;
						m.Call("Start");
					}
				foreach (MonoBehaviour m in MonoBehaviour.live.ToArray())
					if (m != null && m.started && m.gameObject.activeInHierarchy)
						m.Call("Update");
			}
		}

		/// <summary>
		/// Destroys every object and forgets the saved values, for a fresh scene.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.transform.parent == null)
					Object.Destroy(go);
			PlayerPrefs.DeleteAll();
		}
	}

	public class Camera : Component
	{
		public float orthographicSize;
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// No sound device: a source keeps the clip and volume it was last given to play.
	/// </summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;

		public void Play()
		{
			Debug.Log("AudioSource.Play " + (clip == null ? "" : clip.name) + " volume " + volume);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	public struct Quaternion
	{
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// Kept in memory; Save writes them to the file at path, which the host may set.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> _ints = new Dictionary<string, int>();
		public static string path = Path.Combine(Path.GetTempPath(), "PlayerPrefs.json");

		public static int GetInt(string key, int defaultValue = 0)
		{
			return _ints.TryGetValue(key, out int v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			_ints[key] = value;
		}

		public static void DeleteAll()
		{
			_ints.Clear();
		}

		public static void Save()
		{
			File.WriteAllText(path, JsonSerializer.Serialize(_ints));
		}
	}

	public static class Random
	{
		static readonly System.Random _random = new System.Random();

		/// <summary>
		/// The upper bound is excluded.
		/// </summary>
		public static int Range(int min, int max)
		{
			return _random.Next(min, max);
		}
	}

	public static class Mathf
	{
		public static float Abs(float f)
		{
			return Math.Abs(f);
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return 1f / 60; } }
	}

	/// <summary>
	/// The host sets the screen's size.
	/// </summary>
	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 960;
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true };

		public static T FromJson<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, _options);
		}

		public static string ToJson(object obj)
		{
			return JsonSerializer.Serialize(obj, obj.GetType(), _options);
		}
	}

	public static class Resources
	{
		/// <summary>
		/// A text asset from a file under Resources/ beside the game's assembly, named without
		/// its extension; null when there is none.
		/// </summary>
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string name = Path.GetFileName(path);
			if (!Directory.Exists(dir))
				return null;
			foreach (string file in Directory.GetFiles(dir, name + ".*"))
				return new TextAsset { name = name, text = File.ReadAllText(file) };
			return null;
		}
	}
}

namespace UnityEngine.Advertisements
{
	/// <summary>
	/// Stand-in for Unity Ads: no ad network; logs what it is asked to show.
	/// </summary>
	public static class Advertisement
	{
		public static void Show()
		{
			Debug.Log("Advertisement.Show");
		}
	}
}
