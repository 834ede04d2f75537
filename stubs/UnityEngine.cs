// A plain stand-in for the Unity engine: what src/ calls, and a frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using static System.Reflection.BindingFlags;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		public static void Destroy(Object obj) => GameObject.scene.Remove(obj as GameObject);
		public static void DontDestroyOnLoad(Object target) => ((Component)target).gameObject.kept = true;

		/// <summary>
		/// Rotation is ignored and the copy gets no Awake, unlike Unity, which applies the rotation
		/// and calls Awake on the clone.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector2 position, Quaternion rotation)
		{
			var copy = new GameObject(original.name);
			copy.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
			foreach (var c in copy.components)
			{
				c.gameObject = copy;
				foreach (var field in c.GetType().GetFields())
				{
					int index = original.components.IndexOf(field.GetValue(c) as Component);
					if (index >= 0)
					{
						field.SetValue(c, copy.components[index]);
					}
				}
			}
			copy.transform.localPosition = position;
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public void SendMessage(string methodName, params object[] args) => GetType().GetMethod(methodName, Instance | Public | NonPublic)?.Invoke(this, args);
	}

	public class MonoBehaviour : Component { }
	public class Collider2D : Component { }

	public class Transform : Component
	{
		public Transform parent;
		public Vector2 localPosition;
		public Quaternion rotation;
		/// <summary>
		/// Always points along x whatever the rotation, unlike Unity, where it turns with the
		/// object.
		/// </summary>
		public Vector2 right => new(1f, 0f);
		public Vector2 position => (parent?.position ?? default) + localPosition;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public Vector2 position => transform.position;
		public void MovePosition(Vector2 position) => transform.localPosition = position;
		void FixedUpdate() => MovePosition(position + velocity * Time.fixedDeltaTime);
	}

	public class GameObject : Object
	{
		public static List<GameObject> scene = new();
		public List<Component> components = new();
		public bool kept;
		public Transform transform => (Transform)components[0];
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this, name = name };
			components.Add(component);
			component.SendMessage("Awake");
			return component;
		}

		public static void Frame()
		{
			var components = scene.SelectMany(g => g.components).ToList();
			foreach (var c in components)
			{
				if (!c.started)
				{
					c.started = true;
					c.SendMessage("Start");
				}
				c.SendMessage("Update");
				c.SendMessage("FixedUpdate");
			}
			var colliders = components.OfType<Collider2D>();
			foreach (var a in colliders)
			{
				foreach (var b in colliders.Where(b => a != b && (a.transform.position + b.transform.position * -1f).magnitude < 1f))
				{
					// Sent on every frame the pair overlaps, unlike Unity, which sends it once on
					// entering.
					a.gameObject.components.ForEach(c => c.SendMessage("OnTriggerEnter2D", b));
				}
			}
			Time.time += Time.fixedDeltaTime;
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
		public float magnitude => MathF.Sqrt(x * x + y * y);
		public override string ToString() => $"({x:0.0}, {y:0.0})";
	}

	public struct Quaternion { public static Quaternion identity; }
	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
	public static class Time { public static float time, fixedDeltaTime = 0.02f; }

	public static class Random
	{
		static System.Random random = new(11);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Input
	{
		public static string keys;
		static int Held(char key) => keys.Contains(key) ? 1 : 0;
		public static float GetAxisRaw(string axisName) => axisName == "Horizontal" ? Held('d') - Held('a') : Held('w') - Held('s');
		/// <summary>
		/// Ignores the button name and is true on every frame f is held, unlike Unity, which
		/// reports only the frame it is pressed.
		/// </summary>
		public static bool GetButtonDown(string buttonName) => keys.Contains('f');
	}

	public static class Application { public static void Quit() => Environment.Exit(0); }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static Action<string> sceneLoaded;

		public static void LoadScene(string sceneName)
		{
			GameObject.scene.RemoveAll(g => !g.kept);
			sceneLoaded(sceneName);
		}
	}
}
