// Stand-in for the Unity engine, which can't run here: only the members that the scripts in src/
// call, doing the plain work they rely on. Frames, taps, clicks and scenes are run by Host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only the original's own components are copied. Unlike Unity, which clones the whole
		/// hierarchy, its children are left out.
		/// </summary>
		public static GameObject Instantiate(GameObject original)
		{
			GameObject go = Host.Add(original.name + "(Clone)");
			go.components.Clear();
			foreach (Component c in original.components)
			{
				Component copy = c.Copy(go);
				if (copy is Transform t)
					go.transform = t;
				if (copy is Renderer r)
					r.material = new Material { color = r.material.color };
				go.components.Add(copy);
			}
			return go;
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject go = Instantiate(original);
			go.transform.position = position;
			go.transform.rotation = rotation;
			return go;
		}

		public static void Destroy(GameObject obj)
		{
			if (obj == null)
				return;
			obj.destroyed = true;
			foreach (GameObject child in obj.children)
				Destroy(child);
		}
	}

	public class GameObject : Object
	{
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal List<GameObject> children = new List<GameObject>();
		internal GameObject parent;
		internal bool active = true;
		internal bool destroyed;

		internal GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
		}

		internal bool live => active && (parent == null || parent.live);

		/// <summary>
		/// Only the flag changes; Unity would also call OnEnable or OnDisable on the object's
		/// behaviours.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// This stub also returns components from inactive children, unlike Unity, which by default
		/// searches only active objects.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T own = GetComponent<T>();
			return own != null ? own : children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			if (c is Transform t)
			{
				components.Remove(transform);
				transform = t;
			}
			components.Add(c);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		internal Component Copy(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal void Call(string method)
		{
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public void Rotate(Vector3 eulers)
		{
			// Angles are added per axis, unlike Unity, which composes the rotation in local space.
			rotation.euler = rotation.euler + eulers;
		}
	}

	public class RectTransform : Transform
	{
		public Rect rect;
		public Vector3 localPosition;
	}

	public struct Rect
	{
		public float width;
		public float height;
	}

	public class Material
	{
		public Color color;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Light : Behaviour
	{
		float value;

		public float range
		{
			get { return value; }
			set { this.value = Math.Max(0, value); }
		}
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Prints the object's name instead of playing a clip.
		/// </summary>
		public void Play()
		{
			Console.WriteLine("sound: " + gameObject.name);
		}
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y)
		{
			this.x = x;
			this.y = y;
			z = 0;
		}

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 back => new Vector3(0, 0, -1);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);

		public float sqrMagnitude => x * x + y * y + z * z;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector4 v = Vector4.MoveTowards(new Vector4(current.x, current.y, current.z, 0), new Vector4(target.x, target.y, target.z, 0), maxDistanceDelta);
			return new Vector3(v.x, v.y, v.z);
		}

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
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

		internal float sqrMagnitude => x * x + y * y + z * z + w * w;

		public static Vector4 MoveTowards(Vector4 current, Vector4 target, float maxDistanceDelta)
		{
			Vector4 d = new Vector4(target.x - current.x, target.y - current.y, target.z - current.z, target.w - current.w);
			float distance = (float)Math.Sqrt(d.sqrMagnitude);
			if (distance <= maxDistanceDelta || distance == 0)
				return target;
			float k = maxDistanceDelta / distance;
			return new Vector4(current.x + d.x * k, current.y + d.y * k, current.z + d.z * k, current.w + d.w * k);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public static implicit operator Color(Vector4 v) => new Color { r = v.x, g = v.y, b = v.z, a = v.w };
		public static implicit operator Vector4(Color c) => new Vector4(c.r, c.g, c.b, c.a);
		public static bool operator ==(Color p, Color q) => new Vector4(p.r - q.r, p.g - q.g, p.b - q.b, p.a - q.a).sqrMagnitude < 1e-10f;
		public static bool operator !=(Color p, Color q) => !(p == q);

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", r, g, b);
	}

	public struct Quaternion
	{
		internal Vector3 euler;

		public static Quaternion identity => new Quaternion();

		public static Quaternion Euler(float x, float y, float z) => new Quaternion { euler = new Vector3(x, y, z) };

		public static Quaternion Euler(Vector3 euler) => new Quaternion { euler = euler };
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random();

		public static int Range(int min, int max) => min >= max ? min : rng.Next(min, max);

		public static float Range(float min, float max) => min + (max - min) * rng.Next((1 << 24) + 1) / (float)(1 << 24);
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Input
	{
		internal static bool tapped;

		public static Vector3 mousePosition { get; internal set; }

		/// <summary>
		/// Only Fire1 is ever down, and only within a Host.Tap frame; Unity reads the button from
		/// its input settings.
		/// </summary>
		public static bool GetButtonDown(string buttonName) => tapped && buttonName == "Fire1";
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live in a tab-separated text file beside the program, so they persist across runs
		/// and tests. Unity keeps them in platform storage.
		/// </summary>
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		static Dictionary<string, string> Load()
		{
			return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		public static string GetString(string key) => Load().TryGetValue(key, out string value) ? value : "";

		public static void SetString(string key, string value)
		{
			Dictionary<string, string> prefs = Load();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
		}

		public static float GetFloat(string key) => float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : 0;

		public static void SetFloat(string key, float value) => SetString(key, value.ToString("R", CultureInfo.InvariantCulture));

		public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;

		public static void SetInt(string key, int value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));
	}

	public static class Application
	{
		public static void LoadLevel(string name)
		{
			Host.load = name;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}
