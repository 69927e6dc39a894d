// Stand-in for the Unity engine's player loop. Engine is not Unity API: the host (the example or a
// test) calls it to tick frames, register prefabs and scene builders, and reset between runs.
// It calls the scripts' messages by name (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate,
// OnDisable, OnDestroy...), runs coroutines and Invoke, and destroys objects at the end of a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			internal string method;
			internal float at, rate;
		}

		internal static List<GameObject> objects = new List<GameObject> ();
		static List<(Object obj, float at)> pendingDestroy = new List<(Object, float)> ();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]> ();
		static int? pendingScene;
		internal static int activeScene;

		/// <summary>The host registers the objects of scene <paramref name="index"/> to be built when it loads.</summary>
		public static void RegisterScene (int index, Action build) { scenes [index] = build; }

		/// <summary>Makes <paramref name="root"/> a prefab: out of the scene, found by Resources.Load and Instantiate.</summary>
		public static GameObject RegisterPrefab (string name, GameObject root)
		{
			root.asset = true;
			root.name = name;
			prefabs [name] = root;
			return root;
		}

		/// <summary>A new, empty prefab root: components added to it and to its children wake only in copies.</summary>
		public static GameObject NewPrefab (string name) { return RegisterPrefab (name, new GameObject (name)); }

		internal static GameObject Prefab (string name) { return prefabs.TryGetValue (name, out GameObject g) ? g : null; }

		/// <summary>Forgets every object, prefab, scene builder and the clock: a new run of the player.</summary>
		public static void Reset ()
		{
			objects.Clear ();
			pendingDestroy.Clear ();
			prefabs.Clear ();
			scenes.Clear ();
			pendingScene = null;
			activeScene = 0;
			Time.time = 0f;
			Input.Clear ();
			SceneManager.sceneLoaded = null;
			Physics.touching.Clear ();
			EventSystems.EventSystem.current = null;
			UI.Selectable.all.Clear ();
		}

		internal static IEnumerable<GameObject> SceneObjects () { return objects.Where (g => g.inScene).ToList (); }

		static IEnumerable<MonoBehaviour> Live ()
		{
			return SceneObjects ().Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
		}

		/// <summary>Runs one frame of <paramref name="dt"/> seconds.</summary>
		public static void Tick (float dt = 0.02f)
		{
			Time.deltaTime = dt;
			Time.time += dt;
			foreach (MonoBehaviour m in Live ())
				if (!m.started && m.enabled && Alive (m)) {
					m.started = true;
					if (Call (m, "Start") is IEnumerator e) StartCoroutine (m, e);
				}
			Time.deltaTime = Time.fixedDeltaTime;
			// FixedUpdate runs exactly once per Tick in this stub, with deltaTime set to
			// fixedDeltaTime whatever dt is, while Unity runs it once for each whole fixed step
			// that fits in the elapsed time, which can be zero or several times a frame.
			foreach (MonoBehaviour m in Live ()) if (m.started && m.enabled && Alive (m)) Call (m, "FixedUpdate");
			Physics.Step ();
			Time.deltaTime = dt;
			foreach (MonoBehaviour m in Live ()) if (m.started && m.enabled && Alive (m)) Call (m, "Update");
			RunInvokes ();
			RunCoroutines (null);
			foreach (MonoBehaviour m in Live ()) if (m.started && m.enabled && Alive (m)) Call (m, "LateUpdate");
			RunCoroutines (typeof (WaitForEndOfFrame));
			EndOfFrame ();
			Input.EndFrame ();
		}

		/// <summary>Ticks frames for <paramref name="seconds"/> of game time.</summary>
		public static void Run (float seconds, float dt = 0.02f)
		{
			for (float t = 0f; t < seconds; t += dt) Tick (dt);
		}

		/// <summary>Ticks frames until <paramref name="done"/> holds or real <paramref name="timeoutSeconds"/> pass (web requests run on their own).</summary>
		public static bool RunUntil (Func<bool> done, float timeoutSeconds = 15f, float dt = 0.02f)
		{
			DateTime end = DateTime.Now.AddSeconds (timeoutSeconds);
			while (!done ()) {
				if (DateTime.Now > end) return false;
				Tick (dt);
				System.Threading.Thread.Sleep (1);
			}
			return true;
		}

		/// <summary>Ends the run as quitting the player does: OnApplicationQuit, then PlayerPrefs are written.</summary>
		public static void Quit ()
		{
			foreach (MonoBehaviour m in Live ()) Call (m, "OnApplicationQuit");
			PlayerPrefs.Save ();
		}

		static bool Alive (Component c) { return !c.destroyed && c.gameObject.activeInHierarchy && c.gameObject.inScene; }

		static void EndOfFrame ()
		{
			foreach (var d in pendingDestroy.Where (d => d.at <= Time.time).ToList ()) {
				pendingDestroy.Remove (d);
				DestroyNow (d.obj);
			}
			if (pendingScene.HasValue) {
				int index = pendingScene.Value;
				pendingScene = null;
				foreach (GameObject g in SceneObjects ().Where (g => g.transform.parent == null))
					DestroyNow (g);
				activeScene = index;
				if (scenes.TryGetValue (index, out Action build)) build ();
				SceneManager.sceneLoaded?.Invoke (SceneManager.GetActiveScene (), LoadSceneMode.Single);
			}
		}

		internal static void LoadScene (int index) { pendingScene = index; }

		internal static void Added (Component c)
		{
			if (c is MonoBehaviour m && c.gameObject.activeInHierarchy && c.gameObject.inScene) Wake (m);
		}

		static void Wake (MonoBehaviour m)
		{
			if (!m.awoken) {
				m.awoken = true;
				Call (m, "Awake");
			}
			if (m.enabled && Alive (m)) Call (m, "OnEnable");
		}

		internal static void ActiveChanged (GameObject g, bool nowActive)
		{
			if (!g.inScene && nowActive) return;
			foreach (MonoBehaviour m in g.transform.GetComponentsInChildren<MonoBehaviour> (true).ToList ()) {
				if (!m.gameObject.activeInHierarchy && nowActive) continue;
				if (nowActive) Wake (m);
				else if (m.awoken) {
					foreach (Coroutine co in m.coroutines) co.done = true;
					if (m.enabled) Call (m, "OnDisable");
				}
			}
		}

		internal static void Destroy (Object obj, float t)
		{
			if (!ReferenceEquals (obj, null)) pendingDestroy.Add ((obj, Time.time + t));
		}

		internal static void DestroyNow (Object obj)
		{
			if (ReferenceEquals (obj, null) || obj.destroyed) return;
			if (obj is GameObject g) {
				foreach (Transform c in g.transform.children.ToList ()) DestroyNow (c.gameObject);
				bool active = g.activeInHierarchy && g.inScene;
				foreach (Component c in g.components.ToList ()) Release (c, active);
				g.transform.SetParentSilently (null);
				g.destroyed = true;
				objects.Remove (g);
			} else if (obj is Transform t) {
				// Destroying a Transform destroys its whole GameObject in this stub, while Unity
				// refuses and logs an error instead.
				DestroyNow (t.gameObject);
			} else if (obj is Component c) {
				Release (c, c.gameObject.activeInHierarchy && c.gameObject.inScene);
				c.gameObject.components.Remove (c);
			} else {
				obj.destroyed = true;
			}
		}

		static void Release (Component c, bool active)
		{
			if (c is MonoBehaviour m) {
				foreach (Coroutine co in m.coroutines) co.done = true;
				m.invokes.Clear ();
				if (active && m.awoken && m.enabled) Call (m, "OnDisable");
				if (m.awoken) Call (m, "OnDestroy");
			}
			c.destroyed = true;
		}

		static MethodInfo[] Methods (Type type, string name)
		{
			if (!methodCache.TryGetValue ((type, name), out MethodInfo[] found)) {
				List<MethodInfo> list = new List<MethodInfo> ();
				for (Type t = type; t != null && t != typeof (MonoBehaviour); t = t.BaseType)
					list.AddRange (t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where (mi => mi.Name == name));
				methodCache [(type, name)] = found = list.ToArray ();
			}
			return found;
		}

		/// <summary>Calls the message <paramref name="name"/> on <paramref name="target"/> if it defines it, with the arguments it takes.</summary>
		public static object Call (object target, string name, params object[] args)
		{
			foreach (MethodInfo mi in Methods (target.GetType (), name)) {
				ParameterInfo[] ps = mi.GetParameters ();
				if (ps.Length > args.Length) continue;
				bool fits = true;
				for (int i = 0; i < ps.Length; i++)
					if (args [i] != null && !ps [i].ParameterType.IsInstanceOfType (args [i])) fits = false;
				if (!fits) continue;
				try {
					return mi.Invoke (target, args.Take (ps.Length).ToArray ());
				} catch (TargetInvocationException e) {
					Debug.LogException (e.InnerException);
					return null;
				}
			}
			return null;
		}

		/// <summary>
		/// A GameObject with no component that takes the message gives nothing in this stub, while
		/// Unity's default send option logs an error.
		/// </summary>
		internal static void SendMessage (GameObject g, string name, object[] args)
		{
			foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour> ().ToList ())
				if (!m.destroyed) Call (m, name, args);
		}

		/// <summary>Sends a message to every active MonoBehaviour of the scene, as Photon's callbacks are sent.</summary>
		public static void SendToAll (string name, params object[] args)
		{
			foreach (MonoBehaviour m in Live ()) if (Alive (m) && m.enabled) Call (m, name, args);
		}

		internal static Coroutine StartCoroutine (MonoBehaviour m, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = m };
			if (routine == null) { co.done = true; return co; }
			co.stack.Push (routine);
			m.coroutines.Add (co);
			Step (co);
			return co;
		}

		static bool Waiting (Coroutine co, Type phase)
		{
			object w = co.waitingOn;
			if (w is WaitForEndOfFrame) return phase != typeof (WaitForEndOfFrame);
			if (phase != null) return true;
			if (w is WaitForSeconds s) return Time.time < s.seconds;
			if (w is WWW www) return !www.isDone;
			if (w is Coroutine other) return !other.done;
			return false;
		}

		static void RunCoroutines (Type phase)
		{
			foreach (MonoBehaviour m in objects.Where (g => g.inScene).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ()) {
				m.coroutines.RemoveAll (c => c.done);
				foreach (Coroutine co in m.coroutines.ToList ())
					if (!co.done && !Waiting (co, phase)) Step (co);
			}
		}

		static void Step (Coroutine co)
		{
			while (!co.done && co.stack.Count > 0) {
				IEnumerator top = co.stack.Peek ();
				bool more;
				try {
					more = top.MoveNext ();
				} catch (Exception e) {
					Debug.LogException (e);
					co.done = true;
					return;
				}
				if (!more) { co.stack.Pop (); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push (nested); continue; }
				if (y is WaitForSeconds s) y = new WaitForSeconds (Time.time + s.seconds);
				co.waitingOn = y;
				return;
			}
			co.done = true;
		}

		static void RunInvokes ()
		{
			foreach (MonoBehaviour m in Live ()) {
				foreach (Invocation i in m.invokes.ToList ()) {
					if (i.at > Time.time || !m.invokes.Contains (i)) continue;
					if (i.rate < 0f) m.invokes.Remove (i);
					else i.at += Math.Max (i.rate, Time.deltaTime);
					Call (m, i.method);
				}
			}
		}

		internal static Object Clone (Object original, Transform parent, Action<Transform> place = null)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> (ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree (source, map);
			copy.name = source.name + "(Clone)";
			copy.transform.SetParentSilently (parent);
			place?.Invoke (copy.transform);
			foreach (var pair in map.ToList ())
				if (pair.Key is Component c && !(c is Transform)) CopyFields (c, pair.Value, map);
			if (copy.activeInHierarchy && copy.inScene)
				foreach (MonoBehaviour m in copy.transform.GetComponentsInChildren<MonoBehaviour> (false)) Wake (m);
			return map [original];
		}

		static GameObject CloneTree (GameObject source, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject (source.name) { tag = source.tag, layer = source.layer, activeSelfValue = source.activeSelfValue };
			if (source.transform is RectTransform) g.AddComponent<RectTransform> ();
			Transform st = source.transform, t = g.transform;
			CopyFields (st, t, map);
			t.children = new List<Transform> ();
			t.parentValue = null;
			map [source] = g;
			map [st] = t;
			foreach (Component c in source.components.Skip (1)) {
				Component n = (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject (c.GetType ());
				// Fields marked NonSerialized are copied from the original as they are, with no
				// remapping, and no constructor or field initializer runs on the new component;
				// Unity leaves such fields at the values its initializers give in the copy.
				foreach (FieldInfo f in Fields (c.GetType ()).Where (f => f.IsNotSerialized)) f.SetValue (n, f.GetValue (c));
				n.gameObject = g;
				n.destroyed = false;
				if (n is MonoBehaviour m) {
					m.awoken = m.started = false;
					m.coroutines = new List<Coroutine> ();
					m.invokes = new List<Invocation> ();
				}
				g.components.Add (n);
				map [c] = n;
			}
			foreach (Transform child in st.children) {
				GameObject cc = CloneTree (child.gameObject, map);
				cc.transform.parentValue = t;
				t.children.Add (cc.transform);
			}
			return g;
		}

		static IEnumerable<FieldInfo> Fields (Type type)
		{
			for (Type t = type; t != null && t != typeof (Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static void CopyFields (Object from, Object to, Dictionary<Object, Object> map)
		{
			// Every other field is copied, private ones too, with no need for SerializeField,
			// while Unity copies only serialized fields; a reference into the copied tree is
			// remapped to its copy, and arrays are cloned one level deep, but a List or other
			// collection is shared by reference with the original, while Unity gives the copy its
			// own list with its references remapped.
			foreach (FieldInfo f in Fields (from.GetType ()).Where (f => !f.IsNotSerialized)) {
				object v = f.GetValue (from);
				if (v is Object o && map.TryGetValue (o, out Object mapped)) v = mapped;
				else if (v is Array a) {
					Array c = (Array)a.Clone ();
					for (int i = 0; i < c.Length; i++)
						if (c.GetValue (i) is Object e && map.TryGetValue (e, out Object me)) c.SetValue (me, i);
					v = c;
				}
				f.SetValue (to, v);
			}
		}
	}
}
