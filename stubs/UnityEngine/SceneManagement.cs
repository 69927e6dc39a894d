// Stand-in for Unity's UnityEngine.SceneManagement and UnityEngine.Events: scenes are built by the
// builders the host registered with Engine.RegisterScene; a load takes effect at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static void LoadScene (int sceneBuildIndex) { Engine.LoadScene (sceneBuildIndex); }

		public static Scene GetActiveScene () { return new Scene { buildIndex = Engine.activeScene }; }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public delegate void UnityAction<T0> (T0 arg0);

	public delegate void UnityAction<T0, T1> (T0 arg0, T1 arg1);

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction> ();

		public void AddListener (UnityAction call) { calls.Add (call); }

		public void Invoke () { foreach (UnityAction c in calls.ToArray ()) c (); }
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>> ();

		public void AddListener (UnityAction<T0> call) { calls.Add (call); }

		public void Invoke (T0 arg) { foreach (UnityAction<T0> c in calls.ToArray ()) c (arg); }
	}
}
