// Stand-in for the Unity engine's GameObject: components, activation, tags, Find, messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfRaw = true, held, isPrefab, keepOnLoad;
		/// <summary>
		/// Any string can be set as a tag in this stub, unlike Unity, which throws when the tag is
		/// not defined in its tag list.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.go = this;
			components.Add(transform);
			if (EngineHost.loading) { held = true; EngineHost.heldDuringLoad.Add(this); }
			EngineHost.objects.Add(this);
		}

		public bool activeSelf { get { return activeSelfRaw; } }
		public bool activeInHierarchy
		{
			get { for (Transform t = transform; t != null; t = t.parent) if (!t.go.activeSelfRaw) return false; return !destroyed; }
		}
		public void SetActive(bool value)
		{
			if (activeSelfRaw == value) return;
			activeSelfRaw = value;
			EngineHost.Refresh(this);
		}

		internal Component AttachRaw(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = AttachRaw(type);
			if (c is Behaviour) EngineHost.RefreshBehaviour((Behaviour)c);
			return c;
		}

		public T GetComponent<T>() { foreach (Component c in components) if (c is T) return (T)(object)c; return default(T); }
		public Component GetComponent(Type type) { foreach (Component c in components) if (type.IsInstanceOfType(c)) return c; return null; }
		public Component GetComponent(string type) { foreach (Component c in components) if (c.GetType().Name == type) return c; return null; }
		public T[] GetComponents<T>() { List<T> l = new List<T>(); foreach (Component c in components) if (c is T) l.Add((T)(object)c); return l.ToArray(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> l = new List<T>();
			Collect(includeInactive, l);
			return l.ToArray();
		}
		void Collect<T>(bool includeInactive, List<T> l)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components) if (c is T) l.Add((T)(object)c);
			foreach (Transform t in transform.children) t.go.Collect(includeInactive, l);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject go in EngineHost.AllObjects)
				{
					if (go.transform.parent != null || go.name != parts[0]) continue;
					Transform t = go.transform.Find(parts[1]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in EngineHost.AllObjects) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// An undefined tag simply finds nothing here and gives null, unlike Unity, which
			// throws for it.
			foreach (GameObject go in EngineHost.AllObjects) if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value, SendMessageOptions options) { Deliver(new[] { this }, method, value, options); }
		public void BroadcastMessage(string method, SendMessageOptions options)
		{
			List<GameObject> l = new List<GameObject>();
			foreach (Transform t in GetComponentsInChildren<Transform>()) l.Add(t.go);
			Deliver(l, method, null, options);
		}
		void Deliver(IEnumerable<GameObject> targets, string method, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in targets)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && !c.destroyed && EngineHost.Call((MonoBehaviour)c, method, value)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
		}
	}
}
