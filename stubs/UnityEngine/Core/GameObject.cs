// Stand-in for UnityEngine.GameObject: components, active state, tags, layers and Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool active = true, kept, isPrefab, asleep;

		/// <summary>
		/// Any string is accepted, whereas Unity throws when assigned a tag not defined in its tag
		/// manager.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = (Transform)Attach(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
			Engine.Created(this);
			foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.Refresh(this);
		}

		Component Attach(Component c)
		{
			c.go = this;
			comps.Add(c);
			return c;
		}

		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type)) return type.IsInstanceOfType(transform) ? transform : ReplaceTransform(type);
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			Engine.Refresh(this);
			return c;
		}
		// Like Unity, adding a RectTransform replaces the Transform, keeping its place, pose and children.
		Transform ReplaceTransform(Type type)
		{
			Transform old = transform, t = (Transform)Activator.CreateInstance(type, true);
			t.go = this;
			(t.m_Parent, t.lp, t.lr, t.ls) = (old.m_Parent, old.lp, old.lr, old.ls);
			t.children.AddRange(old.children);
			foreach (Transform c in t.children) c.m_Parent = t;
			if (old.m_Parent != null) old.m_Parent.children[old.m_Parent.children.IndexOf(old)] = t;
			comps[comps.IndexOf(old)] = t;
			return transform = t;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public T GetComponent<T>()
		{
			foreach (Component c in comps) if (c is T t && !c.destroyed) return t;
			return default;
		}

		public T[] GetComponents<T>()
		{
			var found = new List<T>();
			foreach (Component c in comps) if (c is T t && !c.destroyed) found.Add(t);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default;
			T t = GetComponent<T>();
			for (int i = 0; t == null && i < transform.childCount; i++) t = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
			return t;
		}

		public bool CompareTag(string t) => tag == t;

		public static GameObject Find(string name)
		{
			// This stub matches the exact name only. Unity's Find also accepts a slash-separated
			// hierarchy path.
			foreach (GameObject go in Engine.live) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}
}
