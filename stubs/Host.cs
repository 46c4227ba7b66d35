// Stand-in for the engine's host: what the start (example/) and the tests need to drive the
// stand-in engine. It keeps the scenes, runs frames of 1/60 s, and feeds taps and clicks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		const float Step = 1 / 60f;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<GameObject> objects = new List<GameObject>();
		static GameObject clicked;
		static double clock;
		internal static string load;

		public static string Scene { get; private set; }

		public static void Register(string name, Action build)
		{
			scenes[name] = build;
		}

		/// <summary>A live object of the scene; it runs while it and its parents are active.</summary>
		public static GameObject Add(string name, GameObject parent = null)
		{
			GameObject go = new GameObject(name) { parent = parent };
			parent?.children.Add(go);
			objects.Add(go);
			return go;
		}

		/// <summary>An original kept for Instantiate; it never runs.</summary>
		public static GameObject Prefab(string name)
		{
			return new GameObject(name);
		}

		public static IEnumerable<GameObject> Live()
		{
			return objects.Where(o => o.live && !o.destroyed).ToList();
		}

		public static GameObject Find(string name)
		{
			return Live().FirstOrDefault(o => o.name == name);
		}

		public static void Frames(int count)
		{
			for (int n = 0; n < count; n++)
				Frame();
		}

		/// <summary>One frame in which Fire1 is down at the screen point x, y.</summary>
		public static void Tap(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y);
			Input.tapped = true;
			Frame();
			Input.tapped = false;
		}

		/// <summary>One frame that begins with a press and release over the live object name.</summary>
		public static bool Click(string name)
		{
			clicked = Find(name);
			if (clicked == null)
				return false;
			Frame();
			return true;
		}

		static IEnumerable<MonoBehaviour> Behaviours(GameObject go)
		{
			return go.live ? go.components.OfType<MonoBehaviour>().ToList() : Enumerable.Empty<MonoBehaviour>();
		}

		static void Frame()
		{
			Time.deltaTime = Step * Time.timeScale;
			clock += Time.deltaTime;
			Time.time = (float)clock;
			if (clicked != null)
			{
				foreach (string method in new[] { "OnMouseDown", "OnMouseUp", "OnMouseUpAsButton" })
					foreach (MonoBehaviour b in Behaviours(clicked))
						b.Call(method);
				clicked = null;
			}
			for (int i = 0; i < objects.Count; i++)
				foreach (MonoBehaviour b in Behaviours(objects[i]).Where(b => !b.started))
				{
					b.started = true;
					b.Call("Awake");
					b.Call("Start");
				}
			foreach (GameObject go in objects.ToList())
				foreach (MonoBehaviour b in Behaviours(go).Where(b => b.started))
					b.Call("Update");
			objects.RemoveAll(o => o.destroyed);
			if (load != null)
			{
				objects = new List<GameObject>();
				Scene = load;
				load = null;
				scenes[Scene]();
			}
		}
	}
}
