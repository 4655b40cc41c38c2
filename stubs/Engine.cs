// A stand-in for the Unity engine: its frame loop, scenes, input, time and console, and the few
// calls by which the host (example/ and tests/) plays the engine's part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// The running scene's objects; prefabs are kept out of it
		public static List<GameObject> Objects = new List<GameObject>();
		// The text drawn in the last frame, and all that the console printed
		public static List<string> Drawn = new List<string>();
		public static List<string> Printed = new List<string>();

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
			public float rate;
		}

		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<GameObject> doomed = new List<GameObject>();
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static HashSet<string> pressed = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static List<string> drawing = new List<string>();
		private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		// Puts a scene under its name
		public static void Scene(string name, Action build)
		{
			scenes[name] = build;
		}

		// Keeps a game object out of the scene, under a Resources path if it has one
		public static GameObject Prefab(GameObject go, string path = null)
		{
			Objects.Remove(go);
			if (path != null)
				prefabs[path] = go;
			return go;
		}

		// Holds a key or button down for the next frame
		public static void Press(string name)
		{
			pressed.Add(name);
		}

		public static void Axis(string name, float value)
		{
			axes[name] = value;
		}

		internal static void Print(string line)
		{
			Console.WriteLine(line);
			Printed.Add(line);
		}

		// Ends the running scene's objects and builds the scene put under that name
		internal static void Load(string name)
		{
			foreach (GameObject go in Objects.ToList())
				End(go);
			Print("Loaded scene " + name);
			scenes[name]();
		}

		private static void End(GameObject go)
		{
			Objects.Remove(go);
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			invokes.RemoveAll(i => i.owner.gameObject == go);
		}

		// Calls a method by its name, if the component has one
		internal static void Call(Component target, string name, params object[] args)
		{
			var key = (target.GetType(), name, args.Length);
			if (!methods.TryGetValue(key, out MethodInfo method))
				methods[key] = method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
			if (method != null)
				method.Invoke(target, args);
		}

		// Runs frames for that many seconds of game time, one frame at the least
		public static void Run(float seconds)
		{
			for (int n = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime)); n > 0; n--)
				Frame();
		}

		private static void Frame()
		{
			// Start each behaviour once before its first frame, and those that a Start makes
			List<MonoBehaviour> fresh;
			while ((fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0)
				foreach (MonoBehaviour b in fresh)
				{
					b.started = true;
					Call(b, "Start");
				}
			Step("FixedUpdate");
			Step("Update");
			// The calls that are due, each at most once a frame
			foreach (Invocation i in invokes.ToList())
			{
				if (!invokes.Contains(i) || i.due > Time.time + Time.deltaTime / 2)
					continue;
				if (i.rate < 0)
					invokes.Remove(i);
				else
					i.due += i.rate;
				Call(i.owner, i.method);
			}
			Step("LateUpdate");
			// Draw the GUI, and print what it shows when that changes
			drawing.Clear();
			Step("OnGUI");
			if (!drawing.SequenceEqual(Drawn))
			{
				Drawn = drawing.ToList();
				Print("Screen: " + string.Join(" | ", Drawn));
			}
			// Take the destroyed objects out at the frame's end
			foreach (GameObject go in doomed.ToList())
				End(go);
			doomed.Clear();
			pressed.Clear();
			Time.time += Time.deltaTime;
		}

		private static List<MonoBehaviour> Behaviours()
		{
			return Objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
		}

		// Calls a step on each started behaviour that a step before it has not ended
		private static void Step(string name)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && !b.destroyed)
					Call(b, name);
		}
	}

	public static class Time
	{
		public const float deltaTime = 0.02f;
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width = 600;
		public static int height = 450;
	}

	public static class Input
	{
		public static bool GetKeyDown(string name)
		{
			return Engine.pressed.Contains(name);
		}

		public static bool GetButtonDown(string buttonName)
		{
			return Engine.pressed.Contains(buttonName);
		}

		public static float GetAxis(string axisName)
		{
			return Engine.axes.TryGetValue(axisName, out float value) ? value : 0;
		}
	}

	public static class Application
	{
		// The host sets it false to run as the editor does
		public static bool isPlaying = true;

		public static void LoadLevel(string name)
		{
			Engine.Load(name);
		}
	}

	public static class Resources
	{
		// The prefab that the host put at that path, else a blank placeholder named after it
		public static Object Load(string path, Type systemTypeInstance)
		{
			return Engine.prefabs.TryGetValue(path, out GameObject prefab) ? prefab : Engine.Prefab(new GameObject(path), path);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Print(message.ToString());
		}
	}

	// The console is the screen: what a frame draws is printed when it changes
	public static class GUI
	{
		public static Matrix4x4 matrix;
		public static GUISkin skin;
		public static Color color = new Color(1, 1, 1, 1);

		public static void Label(Rect position, string text)
		{
			Engine.drawing.Add(text);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Engine.drawing.Add(image.name + " " + color);
		}
	}
}
