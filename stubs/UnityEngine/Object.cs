// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): only the members the game's scripts call, doing their plain work on the player loop in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName = string.Empty;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull (Object o)
		{
			return ReferenceEquals (o, null) || o.destroyed;
		}

		public static bool operator == (Object a, Object b)
		{
			bool an = IsNull (a), bn = IsNull (b);
			if (an || bn) return an && bn;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static implicit operator bool (Object o) { return !IsNull (o); }

		public override bool Equals (object other) { return other is Object o ? this == o : other == null && IsNull (this); }

		public override int GetHashCode () { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this); }

		public override string ToString () { return name + " (" + GetType ().Name + ")"; }

		public static void Destroy (Object obj, float t = 0f) { Engine.Destroy (obj, t); }

		public static void DestroyObject (Object obj, float t = 0f) { Engine.Destroy (obj, t); }

		public static T Instantiate<T> (T original) where T : Object { return (T)Engine.Clone (original, null); }

		public static Object Instantiate (Object original) { return Engine.Clone (original, null); }

		public static T Instantiate<T> (T original, Transform parent) where T : Object { return (T)Engine.Clone (original, parent); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone (original, null, t => { t.position = position; t.rotation = rotation; });
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate ((Object)original, position, rotation);
		}

		public static T FindObjectOfType<T> () where T : Object { return FindObjectsOfType<T> ().FirstOrDefault (); }

		public static Object[] FindObjectsOfType (Type type)
		{
			Object[] all = Engine.SceneObjects ().Where (g => g.activeInHierarchy).SelectMany (g => g.components).Where (type.IsInstanceOfType).ToArray ();
			Array found = Array.CreateInstance (type, all.Length);
			Array.Copy (all, found, all.Length);
			return (Object[])found;
		}

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return Engine.SceneObjects ().Where (g => g.activeInHierarchy)
				.SelectMany (g => g.components).OfType<T> ().ToArray ();
		}
	}

	public class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component> ();
		[NonSerialized] internal bool activeSelfValue = true;
		[NonSerialized] internal bool asset;
		public string tag = "Untagged";
		public int layer;

		public GameObject () : this ("New Game Object") { }

		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			Transform t = Array.Exists (components, c => typeof (RectTransform).IsAssignableFrom (c)) ? new RectTransform () : new Transform ();
			t.gameObject = this;
			this.components.Add (t);
			Engine.objects.Add (this);
			foreach (Type c in components)
				if (!typeof (Transform).IsAssignableFrom (c)) AddComponent (c);
		}

		public Transform transform { get { return (Transform)components [0]; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy {
			get {
				for (Transform t = transform; t != null; t = t.parent)
					if (!t.gameObject.activeSelfValue) return false;
				return !destroyed;
			}
		}

		internal bool inScene { get { return !destroyed && !transform.root.gameObject.asset; } }

		public void SetActive (bool value)
		{
			if (activeSelfValue == value) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			if (was != activeInHierarchy) Engine.ActiveChanged (this, !was);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public Component AddComponent (Type type)
		{
			if (typeof (Transform).IsAssignableFrom (type)) {
				if (type.IsInstanceOfType (transform)) return transform;
				Transform old = transform, t = (Transform)Activator.CreateInstance (type, true);
				t.gameObject = this;
				t.CopyFrom (old);
				components [0] = t;
				return t;
			}
			Component c = (Component)Activator.CreateInstance (type, true);
			c.gameObject = this;
			components.Add (c);
			Engine.Added (c);
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public Component GetComponent (Type type) { return components.FirstOrDefault (type.IsInstanceOfType); }

		public Component GetComponent (string type) { return components.FirstOrDefault (c => c.GetType ().Name == type); }

		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }

		public T GetComponentInChildren<T> (bool includeInactive = false) { return transform.GetComponentInChildren<T> (includeInactive); }

		public T[] GetComponentsInChildren<T> (bool includeInactive = false) { return transform.GetComponentsInChildren<T> (includeInactive); }

		public T GetComponentInParent<T> () { return transform.GetComponentInParent<T> (); }

		public void SendMessage (string methodName, object value = null)
		{
			Engine.SendMessage (this, methodName, value == null ? new object[0] : new[] { value });
		}

		public static GameObject Find (string name)
		{
			if (name.Contains ("/")) {
				string[] parts = name.TrimStart ('/').Split (new[] { '/' }, 2);
				foreach (GameObject root in Engine.SceneObjects ().Where (g => g.transform.parent == null && g.name == parts [0] && g.activeSelf)) {
					Transform t = root.transform.Find (parts [1]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Engine.SceneObjects ().FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindWithTag (string tag) { return FindGameObjectsWithTag (tag).FirstOrDefault (); }

		public static GameObject FindGameObjectWithTag (string tag) { return FindWithTag (tag); }

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.SceneObjects ().Where (g => g.tag == tag && g.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }

		public Transform transform { get { return owner.transform; } }

		public override string name { get { return owner.name; } set { owner.name = value; } }

		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T> () { return owner.GetComponent<T> (); }

		public Component GetComponent (Type type) { return owner.GetComponent (type); }

		public Component GetComponent (string type) { return owner.GetComponent (type); }

		public T[] GetComponents<T> () { return owner.GetComponents<T> (); }

		public T GetComponentInChildren<T> (bool includeInactive = false) { return owner.GetComponentInChildren<T> (includeInactive); }

		public T[] GetComponentsInChildren<T> (bool includeInactive = false) { return owner.GetComponentsInChildren<T> (includeInactive); }

		public T GetComponentInParent<T> () { return owner.GetComponentInParent<T> (); }
	}

	public class Behaviour : Component
	{
		[NonSerialized] bool enabledValue = true;

		public bool enabled {
			get { return enabledValue; }
			set {
				if (enabledValue == value) return;
				enabledValue = value;
				if (this is MonoBehaviour m && gameObject != null && gameObject.activeInHierarchy && gameObject.inScene && m.awoken)
					Engine.Call (m, value ? "OnEnable" : "OnDisable");
			}
		}

		public bool isActiveAndEnabled { get { return enabledValue && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;
		[NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine> ();
		[NonSerialized] internal List<Engine.Invocation> invokes = new List<Engine.Invocation> ();

		public static void print (object message) { Debug.Log (message); }

		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine (this, routine); }

		public Coroutine StartCoroutine (string methodName)
		{
			Coroutine co = StartCoroutine ((IEnumerator)Engine.Call (this, methodName));
			co.method = methodName;
			return co;
		}

		public void StopCoroutine (string methodName) { foreach (Coroutine c in coroutines) if (c.method == methodName) c.done = true; }

		public void Invoke (string methodName, float time) { invokes.Add (new Engine.Invocation { method = methodName, at = Time.time + time, rate = -1f }); }

		public void CancelInvoke () { invokes.Clear (); }

		public void CancelInvoke (string methodName) { invokes.RemoveAll (i => i.method == methodName); }

	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal object waitingOn;
		internal bool done;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// This stub ignores the type it is given, and its AddComponent never reads the attribute,
		/// so adding a component that carries it adds nothing else. Unity adds the required
		/// component along with it.
		/// </summary>
		public RequireComponent (Type type) { }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
