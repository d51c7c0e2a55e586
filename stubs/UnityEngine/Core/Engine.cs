// Stand-in for the Unity player loop, driven by a host: frames, object lifetime, scene loads, input state, triggers.
using System;
using System.Collections.Generic;
using InControl;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> live = new List<GameObject>();
		static readonly List<GameObject> sleeping = new List<GameObject>();
		internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
		internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<(Animator animator, string method, float due, bool unscaled)> animEvents = new List<(Animator, string, float, bool)>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static readonly HashSet<Key> keys = new HashSet<Key>();
		internal static readonly HashSet<InputControlType> controls = new HashSet<InputControlType>();
		static Dictionary<(int, int), (Collider2D a, Collider2D b)> touching = new Dictionary<(int, int), (Collider2D, Collider2D)>();
		static int suspended, prefabScopes;
		internal static bool inStep;

		public static Rect ViewBounds = new Rect(-12, -9, 24, 18);
		public static IEnumerable<GameObject> AllObjects => live.ToArray();

		public static void SetKey(Key key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
		public static void SetControl(InputControlType control, bool down) { if (down) controls.Add(control); else controls.Remove(control); }
		public static bool IsKeyDown(Key key) => keys.Contains(key);
		public static bool IsControlDown(InputControlType control) => controls.Contains(control);

		public static IDisposable PrefabScope()
		{
			prefabScopes++;
			return new Scope();
		}

		sealed class Scope : IDisposable
		{
			bool closed;
			public void Dispose() { if (!closed) { closed = true; prefabScopes--; } }
		}

		public static void Step(float deltaTime)
		{
			inStep = true;
			Time.frameCount++;
			Time.unscaledDeltaTime = deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += deltaTime;
			InputManager.Update();

			List<MonoBehaviour> all = Behaviours(live);
			foreach (MonoBehaviour b in all) if (b.isOn && !b.started) { b.started = true; Messages.Send(b, "Start"); }
			// This stub only sends Update here and never sends LateUpdate, which Unity calls after
			// every Update.
			foreach (MonoBehaviour b in all) if (b.isOn && b.started) Messages.Send(b, "Update");
			Coroutine.Run(false);
			foreach (var i in invokes.ToArray())
			{
				if (i.due > Time.time || !invokes.Remove(i) || i.owner.destroyed) continue;
				if (Messages.Find(i.owner.GetType(), i.method).method == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				else Messages.Send(i.owner, i.method);
			}
			// Unity runs FixedUpdate on its fixed timestep, before Update, zero or more times a
			// frame. This stub runs it once per step, after Update and the coroutines, and skips
			// it entirely while timeScale is zero.
			if (Time.timeScale > 0)
			{
				foreach (MonoBehaviour b in Behaviours(live)) if (b.isOn && b.started) Messages.Send(b, "FixedUpdate");
				Triggers();
			}
			foreach (var e in animEvents.ToArray())
			{
				if ((e.unscaled ? Time.unscaledTime : Time.time) < e.due || !animEvents.Remove(e)) continue;
				if (!e.animator.destroyed && e.animator.isActiveAndEnabled) SendAll(e.animator.gameObject, e.method);
			}
			Visibility();
			Coroutine.Run(true);
			FlushDestroys();
			foreach (AsyncOperation op in loads.ToArray())
			{
				if (op.now || op.frame < Time.frameCount) { loads.Remove(op); Load(op); }
			}
			inStep = false;
		}

		public static void Reset()
		{
			foreach (GameObject g in live)
			{
				g.destroyed = true;
				foreach (Component c in g.comps) c.destroyed = true;
			}
			live.Clear(); sleeping.Clear(); destroys.Clear(); invokes.Clear(); animEvents.Clear(); loads.Clear();
			keys.Clear(); controls.Clear(); touching.Clear(); Coroutine.all.Clear();
			suspended = 0;
			inStep = false;
			Time.timeScale = 1f;
			Time.deltaTime = Time.unscaledDeltaTime = Time.time = Time.unscaledTime = 0f;
			ViewBounds = new Rect(-12, -9, 24, 18);
			Resources.Clear();
			EventSystems.EventSystem.Reset();
			Application.QuitRequested = false;
		}

		internal static void Created(GameObject go)
		{
			if (prefabScopes > 0) { go.isPrefab = true; return; }
			live.Add(go);
			if (suspended > 0) { go.asleep = true; sleeping.Add(go); }
		}

		// Objects made while suspended (a scene build, an Instantiate) get Awake/OnEnable only once all of them exist.
		static void Resume()
		{
			if (--suspended > 0) return;
			GameObject[] woken = sleeping.ToArray();
			sleeping.Clear();
			foreach (GameObject g in woken) g.asleep = false;
			foreach (GameObject g in woken) if (!g.destroyed) foreach (MonoBehaviour b in Behaviours(new[] { g })) Sync(b);
		}

		internal static void Refresh(GameObject g)
		{
			if ((object)g == null || g.isPrefab || g.asleep || g.destroyed) return;
			foreach (MonoBehaviour b in Behaviours(Tree(g))) Sync(b);
		}

		// Brings a behaviour's messages in line with its object's state: Awake once active, then OnEnable/OnDisable.
		static void Sync(MonoBehaviour b)
		{
			GameObject g = b.gameObject;
			if (b.destroyed || g.asleep || g.isPrefab) return;
			bool act = g.activeInHierarchy;
			if (act && !b.awoken)
			{
				b.awoken = true;
				Messages.Send(b, "Awake");
				act = g.activeInHierarchy;
			}
			bool on = act && b.enabled;
			if (on == b.isOn) return;
			b.isOn = on;
			if (!act) Coroutine.StopAll(b);
			Messages.Send(b, on ? "OnEnable" : "OnDisable");
		}

		static List<GameObject> Tree(GameObject g)
		{
			var list = new List<GameObject> { g };
			for (int i = 0; i < list.Count; i++) foreach (Transform t in list[i].transform.children) list.Add(t.gameObject);
			return list;
		}

		static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> objects)
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject g in objects) foreach (Component c in g.comps) if (c is MonoBehaviour b && !b.destroyed) list.Add(b);
			return list;
		}

		static void SendAll(GameObject g, string message, object arg = null)
		{
			foreach (MonoBehaviour b in Behaviours(new[] { g })) if (b.awoken) Messages.Send(b, message, arg);
		}

		static void FlushDestroys()
		{
			for (bool any = true; any;)
			{
				any = false;
				foreach (var d in destroys.ToArray()) if (d.due <= Time.time && destroys.Remove(d)) { any = true; DestroyNow(d.obj); }
			}
		}

		static void DestroyNow(Object o)
		{
			// Unity logs an error when asked to destroy a Transform. This stub ignores the request
			// without any message.
			if (o.destroyed || o is Transform) return;
			List<GameObject> tree = o is GameObject g ? Tree(g) : new List<GameObject>();
			List<MonoBehaviour> bs = o is Component c ? (c is MonoBehaviour m ? new List<MonoBehaviour> { m } : new List<MonoBehaviour>()) : Behaviours(tree);
			foreach (MonoBehaviour b in bs) if (b.isOn) { b.isOn = false; Messages.Send(b, "OnDisable"); }
			foreach (MonoBehaviour b in bs) if (b.awoken) Messages.Send(b, "OnDestroy");
			foreach (MonoBehaviour b in bs) Coroutine.StopAll(b);
			if (o is Component k) k.gameObject.comps.Remove(k);
			if (o is GameObject root) root.transform.m_Parent?.children.Remove(root.transform);
			foreach (GameObject t in tree) live.Remove(t);
			o.destroyed = true;
			foreach (GameObject t in tree)
			{
				t.destroyed = true;
				foreach (Component x in t.comps) x.destroyed = true;
			}
		}

		internal static void Load(AsyncOperation op)
		{
			if (!SceneManager.scenes.TryGetValue(op.scene, out Action build))
			{
				Debug.LogError("Scene '" + op.scene + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject g in live.ToArray()) if ((object)g.transform.parent == null && !g.kept) DestroyNow(g);
			suspended++;
			try { build(); }
			catch (Exception e) { Console.WriteLine(e); }
			finally { Resume(); }
			FlushDestroys();
			op.isDone = true;
		}

		internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				SerializedFields.Copy(original, copy, map);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			suspended++;
			try
			{
				GameObject root = CopyTree(src, map);
				foreach (var pair in map) if (pair.Key is Component) SerializedFields.Copy(pair.Key, pair.Value, map);
				root.name = src.name + "(Clone)";
				if (parent != null) root.transform.SetParent(parent, false);
				if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation.Value; }
			}
			finally { Resume(); }
			return map[original];
		}

		static GameObject CopyTree(GameObject s, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name, s.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes) { tag = s.tag, layer = s.layer, active = s.active };
			map[s] = g;
			map[s.transform] = g.transform;
			g.transform.lp = s.transform.lp;
			g.transform.lr = s.transform.lr;
			g.transform.ls = s.transform.ls;
			foreach (Component c in s.comps) if (!(c is Transform) && !c.destroyed) map[c] = g.AddComponent(c.GetType());
			foreach (Transform t in s.transform.children)
			{
				Transform k = CopyTree(t.gameObject, map).transform;
				k.m_Parent = g.transform;
				g.transform.children.Add(k);
			}
			return g;
		}

		internal static List<Collider2D> Colliders()
		{
			var list = new List<Collider2D>();
			foreach (GameObject g in live) if (g.activeInHierarchy) foreach (Component c in g.comps) if (c is Collider2D k && k.enabled && !k.destroyed) { k.Place(); list.Add(k); }
			return list;
		}

		// Enter on the first frame two colliders overlap, Stay after, Exit once they part; sent to both objects.
		static void Triggers()
		{
			List<Collider2D> cs = Colliders();
			var now = new Dictionary<(int, int), (Collider2D a, Collider2D b)>();
			// In this stub any two boxes on different objects produce trigger messages, whatever
			// isTrigger says and with no Rigidbody2D. Unity sends them only when one collider is a
			// trigger and a rigidbody is involved.
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
					if ((object)cs[i].gameObject != cs[j].gameObject && cs[i].Overlaps(cs[j])) now[(Math.Min(cs[i].id, cs[j].id), Math.Max(cs[i].id, cs[j].id))] = (cs[i], cs[j]);
			foreach (var p in now) Pair(p.Value.a, p.Value.b, touching.ContainsKey(p.Key) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			foreach (var p in touching) if (!now.ContainsKey(p.Key)) Pair(p.Value.a, p.Value.b, "OnTriggerExit2D");
			touching = now;
		}

		static void Pair(Collider2D a, Collider2D b, string message)
		{
			bool exit = message == "OnTriggerExit2D";
			if (!a.destroyed && (exit || a.gameObject.activeInHierarchy)) SendAll(a.gameObject, message, b);
			if (!b.destroyed && (exit || b.gameObject.activeInHierarchy)) SendAll(b.gameObject, message, a);
		}

		// OnBecameInvisible once an enabled renderer seen inside ViewBounds is outside it.
		static void Visibility()
		{
			foreach (GameObject g in live.ToArray())
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				foreach (Component c in g.comps.ToArray())
				{
					if (!(c is Renderer r) || !r.enabled) continue;
					// Only the object's position is tested against ViewBounds, and OnBecameVisible
					// is never sent. Unity tests the renderer's bounds against each camera and
					// sends both messages.
					Vector3 p = g.transform.position;
					Rect v = ViewBounds;
					if (p.x >= v.x && p.x <= v.x + v.width && p.y >= v.y && p.y <= v.y + v.height) r.seen = true;
					else if (r.seen) { r.seen = false; SendAll(g, "OnBecameInvisible"); }
				}
			}
		}
	}
}
