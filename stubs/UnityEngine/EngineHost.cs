// Stand-in for the Unity engine's player loop: the world of objects, messages, the simulated frame step, coroutines, invokes, destroys and level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static Action<string> SceneLoader;
		public static Func<string, Type, Object> PrefabLoader;
		public static Action<string> Output = Console.WriteLine;

		internal class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> heldDuringLoad = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static bool loading, inStep, busy;
		internal static string pendingLevel;
		internal static AsyncOperation pendingOp;
		static Dictionary<string, int> levelIndex = new Dictionary<string, int>();
		static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		public static IEnumerable<GameObject> AllObjects
		{
			get { return objects.Where(o => !o.destroyed && !o.transform.root.gameObject.isPrefab).ToList(); }
		}

		public static GameObject NewPrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.isPrefab = true;
			heldDuringLoad.Remove(go);
			go.held = false;
			return go;
		}

		public static void Reset(string persistentDataPath)
		{
			loading = inStep = busy = false;
			foreach (GameObject go in objects.ToArray()) if (go.transform.parentRaw == null) DoDestroy(go);
			objects.Clear(); heldDuringLoad.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
			pendingLevel = null; pendingOp = null; levelIndex.Clear();
			Time.Reset();
			Application.persistentDataPath = persistentDataPath;
			Application.loadedLevelName = "";
			Application.loadedLevel = -1;
			Application.targetFrameRate = -1;
			AudioSource.played.Clear();
			Random.Reset();
			Input.multiTouchEnabled = true;
			QualitySettings.vSyncCount = 1;
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds * 60f - 0.001f);
			for (int i = 0; i < frames; i++) Step();
		}

		public static void Step()
		{
			inStep = true;
			try
			{
				Time.Advance();
				List<MonoBehaviour> all = Behaviours();
				foreach (MonoBehaviour b in all)
					if (!b.started && b.onSent && !b.destroyed)
					{
						b.started = true;
						MethodInfo m = FindMethod(b.GetType(), "Start");
						if (m == null) continue;
						object r = Invoke(b, m, null);
						if (r is IEnumerator) StartRoutine(b, (IEnumerator)r);
					}
				// FixedUpdate runs exactly once per step whatever fixedDeltaTime holds, while
				// Unity runs it as many times as fixed steps fit in the frame.
				foreach (MonoBehaviour b in all) if (b.started && b.onSent && !b.destroyed) Call(b, "FixedUpdate", null);
				foreach (MonoBehaviour b in all) if (b.started && b.onSent && !b.destroyed) Call(b, "Update", null);
				foreach (Invocation i in invokes.ToArray())
				{
					if (i.due > Time.time || !invokes.Contains(i)) continue;
					if (i.owner.destroyed) { invokes.Remove(i); continue; }
					if (i.repeat < 0f) invokes.Remove(i); else i.due += Math.Max(i.repeat, 0.0001f);
					if (!Call(i.owner, i.method, null)) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				}
				foreach (Coroutine c in coroutines.ToArray())
				{
					if (c.done) continue;
					if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
					if (Ready(c)) Advance(c);
				}
				coroutines.RemoveAll(c => c.done);
				foreach (MonoBehaviour b in all) if (b.started && b.onSent && !b.destroyed) Call(b, "LateUpdate", null);
				foreach (MonoBehaviour b in all) if (b.started && b.onSent && !b.destroyed) Call(b, "OnGUI", null);
				foreach (KeyValuePair<Object, float> d in destroys.ToArray())
					if (d.Value <= Time.time) { destroys.Remove(d); DoDestroy(d.Key); }
			}
			finally { inStep = false; }
			LoadPending();
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> l = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray()) foreach (Component c in go.components) if (c is MonoBehaviour) l.Add((MonoBehaviour)c);
			return l;
		}

		internal static void LoadLevel(string name, AsyncOperation op)
		{
			pendingLevel = name;
			pendingOp = op;
			// Called outside a Step, the level loads before this returns, while Unity loads it
			// only at the end of the frame.
			if (!inStep && !busy) LoadPending();
		}

		static void LoadPending()
		{
			while (pendingLevel != null)
			{
				string level = pendingLevel;
				AsyncOperation op = pendingOp;
				pendingLevel = null; pendingOp = null;
				busy = true;
				try { LoadLevelNow(level); }
				finally { busy = false; }
				// The async operation is done as soon as the load has run, with none of Unity's
				// progress over several frames.
				if (op != null) op.isDone = true;
			}
		}

		static void LoadLevelNow(string name)
		{
			foreach (GameObject go in AllObjects) if (go.transform.parent == null && !go.keepOnLoad) DoDestroy(go);
			destroys.RemoveAll(d => d.Key.destroyed);
			if (!levelIndex.ContainsKey(name)) levelIndex[name] = levelIndex.Count;
			Application.loadedLevelName = name;
			Application.loadedLevel = levelIndex[name];
			loading = true;
			try { if (SceneLoader != null) SceneLoader(name); }
			finally
			{
				loading = false;
				List<GameObject> fresh = heldDuringLoad.ToList();
				heldDuringLoad.Clear();
				foreach (GameObject go in fresh) go.held = false;
				foreach (GameObject go in fresh) if (!go.destroyed) WakeSelf(go);
			}
			foreach (MonoBehaviour b in Behaviours()) if (b.onSent && !b.destroyed) Call(b, "OnLevelWasLoaded", Application.loadedLevel);
		}

		static bool Live(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.parentRaw)
				if (t.go.destroyed || !t.go.activeSelfRaw || t.go.held || t.go.isPrefab) return false;
			return true;
		}

		internal static void Refresh(GameObject go)
		{
			if (go.destroyed) return;
			WakeSelf(go);
			foreach (Transform c in go.transform.children.ToArray()) Refresh(c.go);
		}

		static void WakeSelf(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) if (c is Behaviour) RefreshBehaviour((Behaviour)c);
		}

		internal static void RefreshBehaviour(Behaviour b)
		{
			if (b.destroyed) return;
			MonoBehaviour mb = b as MonoBehaviour;
			bool live = Live(b.go);
			if (mb != null && live && !mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake", null);
				if (b.destroyed) return;
				live = Live(b.go);
			}
			bool on = live && b.enabledRaw;
			if (on && !b.onSent)
			{
				b.onSent = true;
				if (mb != null) Call(mb, "OnEnable", null);
			}
			else if (!on && b.onSent)
			{
				b.onSent = false;
				if (mb != null) Call(mb, "OnDisable", null);
			}
			if (mb != null && !b.go.activeInHierarchy)
				foreach (Coroutine c in coroutines) if (c.owner == (object)mb) c.done = true;
		}

		internal static void DoDestroy(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			GameObject go = o as GameObject;
			if (go == null && o is Transform) go = ((Transform)o).go;
			if (go != null)
			{
				List<Component> comps = go.GetComponentsInChildren<Component>(true).ToList();
				foreach (Component c in comps) if (c is Behaviour && ((Behaviour)c).onSent) { ((Behaviour)c).onSent = false; if (c is MonoBehaviour) Call((MonoBehaviour)c, "OnDisable", null); }
				foreach (Component c in comps) if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call((MonoBehaviour)c, "OnDestroy", null);
				foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) { t.go.destroyed = true; objects.Remove(t.go); }
				foreach (Component c in comps) Forget(c);
				go.transform.SetParentRaw(null);
				return;
			}
			Component comp = o as Component;
			if (comp != null)
			{
				Behaviour b = comp as Behaviour;
				if (b != null && b.onSent) { b.onSent = false; if (b is MonoBehaviour) Call((MonoBehaviour)b, "OnDisable", null); }
				if (comp is MonoBehaviour && ((MonoBehaviour)comp).awoken) Call((MonoBehaviour)comp, "OnDestroy", null);
				comp.go.components.Remove(comp);
				Forget(comp);
				return;
			}
			o.destroyed = true;
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			foreach (Coroutine r in coroutines) if (r.owner == (object)c) r.done = true;
			invokes.RemoveAll(i => i.owner == (object)c);
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more || c.done)
			{
				c.done = true;
				coroutines.Remove(c);
				foreach (Coroutine p in coroutines.ToArray()) if (p.wait == c && !p.done) Advance(p);
				return;
			}
			object y = c.routine.Current;
			c.frame = Time.frameCount + 1;
			c.wait = y;
			if (y is WaitForSeconds) c.until = Time.time + ((WaitForSeconds)y).seconds;
			if (y is IEnumerator) c.wait = StartRoutine(c.owner, (IEnumerator)y);
		}

		static bool Ready(Coroutine c)
		{
			if (Time.frameCount < c.frame) return false;
			if (c.wait is WaitForSeconds) return Time.time >= c.until;
			if (c.wait is Coroutine) return ((Coroutine)c.wait).done;
			if (c.wait is AsyncOperation) return ((AsyncOperation)c.wait).isDone;
			return true;
		}

		internal static MethodInfo FindMethod(Type type, string name, bool withArg = false)
		{
			MethodInfo[] m;
			if (!methods.TryGetValue((type, name), out m))
			{
				methods[(type, name)] = m = new MethodInfo[2];
				for (Type t = type; t != null; t = t.BaseType)
					foreach (MethodInfo x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						int n = x.GetParameters().Length;
						if (x.Name == name && n <= 1 && !x.IsGenericMethodDefinition && m[n] == null) m[n] = x;
					}
			}
			return withArg ? m[1] ?? m[0] : m[0] ?? m[1];
		}

		internal static bool Call(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = FindMethod(b.GetType(), name, arg != null);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object a = arg;
			if (ps.Length == 1 && a == null && ps[0].ParameterType.IsValueType) a = Activator.CreateInstance(ps[0].ParameterType);
			Invoke(b, m, ps.Length == 1 ? new[] { a } : null);
			return true;
		}

		static object Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogError("Failed to call " + b.GetType().Name + "." + m.Name + ": " + e.Message); }
			return null;
		}
	}
}
