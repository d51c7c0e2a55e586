// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (coroutines, Invoke, print).
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		/// <summary>
		/// Unlike Unity, which throws MissingReferenceException once the component is destroyed,
		/// this stub still returns the old object.
		/// </summary>
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public bool CompareTag(string t) => go.CompareTag(t);
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled
		{
			get => m_Enabled;
			set { if (m_Enabled != value) { m_Enabled = value; Engine.Refresh(go); } }
		}
		public bool isActiveAndEnabled => m_Enabled && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, isOn, started;

		public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine);
		// Unity stops by name only coroutines started by name, and the scripts start none that way.
		public void StopCoroutine(string methodName) { }
		public void StopAllCoroutines() => Coroutine.StopAll(this);

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
		public void CancelInvoke() => Engine.invokes.RemoveAll(i => (object)i.owner == this);
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => (object)i.owner == this && i.method == methodName);

		public static void print(object message) => Debug.Log(message);
	}
}
