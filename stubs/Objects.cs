// A stand-in for the Unity engine: its objects, game objects and components. Engine.cs runs them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// True while the object exists and is not destroyed
		public static implicit operator bool(Object o)
		{
			return o != null && !o.destroyed;
		}

		// Puts a copy of a game object and its components into the running scene
		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)") { layer = source.layer, tag = source.tag, isStatic = source.isStatic };
			copy.transform.position = source.transform.position;
			foreach (Component c in source.components)
				copy.components.Add(c.CopyTo(copy));
			return copy;
		}

		// Takes a game object out of the scene at the end of the frame
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
				Engine.doomed.Add(go);
		}

		public static Object FindObjectOfType(Type type)
		{
			return Engine.Objects.SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class GameObject : Object
	{
		public Transform transform;
		public int layer;
		public string tag = "Untagged";
		public bool isStatic;
		internal List<Component> components = new List<Component>();

		// A new game object joins the running scene
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.Objects.Add(this);
		}

		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public Camera camera { get { return (Camera)GetComponent(typeof(Camera)); } }

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		// Adds the components that the type requires first
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(need.type) == null)
					AddComponent(need.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// Calls the method of that name on each component that has one
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
				Engine.Call(c, methodName, value == null ? new object[0] : new[] { value });
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.Objects.FirstOrDefault(go => go.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Camera camera { get { return gameObject.camera; } }
		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
		public string tag { get { return gameObject.tag; } }

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		// A copy of this component on another game object
		internal virtual Component CopyTo(GameObject go)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = go;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, -1);
		}

		// A negative rate calls it once
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class Camera : Component
	{
		public float orthographicSize = 5;

		// The camera tagged "MainCamera"
		public static Camera main
		{
			get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.camera; }
		}

		// The orthographic mapping of the screen around the camera, z in front of it
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float aspect = (float)Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x / Screen.width * 2 - 1) * orthographicSize * aspect, c.y + (position.y / Screen.height * 2 - 1) * orthographicSize, c.z + position.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		private Material shared;
		private bool own;

		// Reading the material gives this renderer its own copy of it
		public Material material
		{
			get
			{
				if (!own)
					shared = shared == null ? new Material() : new Material(shared);
				own = true;
				return shared;
			}
			set { shared = value; own = false; }
		}

		internal override Component CopyTo(GameObject go)
		{
			Renderer copy = (Renderer)base.CopyTo(go);
			copy.own = false;
			return copy;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
	}

	public class Mesh : Object
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collider : Component
	{
	}

	// What the host sends with OnCollisionEnter and OnCollisionExit
	public class Collision
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public void Play()
		{
			PlayOneShot(clip);
		}

		// The console is the speaker
		public void PlayOneShot(AudioClip clip)
		{
			Engine.Print("Sound: " + clip.name);
		}
	}

	public class AudioClip : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);

		public Material()
		{
		}

		public Material(Material source)
		{
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
		}

		// Only the main texture has an offset here
		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			if (propertyName == "_MainTex")
				mainTextureOffset = offset;
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public static Texture2D whiteTexture = new Texture2D(4, 4) { name = "white" };

		// A blank texture of that size
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class GUISkin : Object
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;

		public RequireComponent(Type requiredComponent)
		{
			type = requiredComponent;
		}
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
