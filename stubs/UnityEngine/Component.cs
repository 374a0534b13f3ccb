// Stand-in for the Unity engine's Component, Behaviour and Transform: the hierarchy with local/world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public Camera camera { get { return go.GetComponent<Camera>(); } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool enabledRaw = true, onSent;
		public bool enabled
		{
			get { return enabledRaw; }
			set { if (enabledRaw == value) return; enabledRaw = value; EngineHost.RefreshBehaviour(this); }
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentRaw;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos, localScl = Vector3.one;
		Quaternion localRot = Quaternion.identity;
		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		public Transform parent
		{
			get { return parentRaw; }
			set
			{
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				SetParentRaw(value);
				position = pos;
				rotation = rot;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				EngineHost.Refresh(go);
			}
		}
		internal void SetParentRaw(Transform p)
		{
			if (parentRaw != null) parentRaw.children.Remove(this);
			parentRaw = p;
			if (p != null) p.children.Add(this);
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Transform root { get { Transform t = this; while (t.parentRaw != null) t = t.parentRaw; return t; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
		public Transform FindChild(string name) { return Find(name); }
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.go.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		/// <summary>
		/// Unlike Unity, where Transform.rotation is a public property, this stub keeps world
		/// rotation internal, so only code in this assembly can read or set it.
		/// </summary>
		internal Quaternion rotation
		{
			get { return parentRaw == null ? localRot : parentRaw.rotation * localRot; }
			set { localRot = parentRaw == null ? value : Quaternion.Inverse(parentRaw.rotation) * value; }
		}
		/// <summary>
		/// Unlike Unity, where lossyScale is public and read-only, this stub keeps it internal.
		/// </summary>
		internal Vector3 lossyScale { get { return parentRaw == null ? localScl : Vector3.Scale(parentRaw.lossyScale, localScl); } }
		public Vector3 position
		{
			get { return parentRaw == null ? localPos : parentRaw.position + parentRaw.rotation * Vector3.Scale(parentRaw.lossyScale, localPos); }
			set
			{
				if (parentRaw == null) { localPos = value; return; }
				Vector3 v = Quaternion.Inverse(parentRaw.rotation) * (value - parentRaw.position), s = parentRaw.lossyScale;
				localPos = new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
			}
		}

		public void Translate(Vector3 v) { position = position + rotation * v; }
		public void Rotate(Vector3 euler) { localRot = localRot * Quaternion.Euler(euler); }
	}
}
