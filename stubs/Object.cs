// Stands in for Unity's engine, which can't run here: objects, components and the live scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only null is false here, whereas Unity also gives false for a destroyed object.
		/// </summary>
		public static implicit operator bool (Object o) { return (object) o != null; }
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public bool CompareTag (string tag) { return this.tag == tag; }

		public T AddComponent<T> () where T : Component { return (T) AddComponent(typeof(T)); }

		Component AddComponent (Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (components.Find(required.type.IsInstanceOfType) == null)
					AddComponent(required.type);
			Component c = (Component) Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			c.Send("Awake");
			return c;
		}

		public T GetComponent<T> () where T : Component { return (T) components.Find(c => c is T); }

		public T GetComponentInChildren<T> () where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T> () where T : Component
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T> (List<T> found)
		{
			foreach (Component c in components)
				if (c is T) found.Add((T) (object) c);
			foreach (Transform child in transform.children)
				child.gameObject.Collect(found);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		/// <summary>
		/// Matches the first object with exactly that name, whereas Unity's Find also skips
		/// inactive objects and accepts paths with '/'.
		/// </summary>
		public static GameObject Find (string name) { return scene.Find(g => g.name == name); }

		internal static List<T> All<T> ()
		{
			List<T> all = new List<T>();
			foreach (GameObject g in scene)
				foreach (Component c in g.components)
					if (c is T) all.Add((T) (object) c);
			return all;
		}
	}

	/// <summary>
	/// A component's name is its own field here and is left null, whereas in Unity it reads the
	/// GameObject's name.
	/// </summary>
	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T> () where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T> () where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		// Calls a script's message (Awake, Start, Update...) where it has one.
		internal void Send (string message)
		{
			MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent (Type type) { this.type = type; }
	}
}
