// The tests' host: starts each run as a new start of the player would (objects, statics, clock and
// PlayerPrefs read anew), and runs the web server stand-in for the tests that need it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public static class Host
{
	// The game's static fields as a new start of the player has them (arrays copied, they are filled in place).
	static Dictionary<FieldInfo, object> initial;

	static object Copy (object value) { return value is Array a ? a.Clone () : value; }

	/// <summary>A new run of the game on the PlayerPrefs file <paramref name="prefs"/> (a fresh one when null).</summary>
	public static string NewRun (string prefs = null)
	{
		prefs = prefs ?? Path.Combine (Path.GetTempPath (), "prefs-" + Guid.NewGuid ().ToString ("N") + ".txt");
		Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", prefs);
		Engine.Reset ();
		PhotonNetwork.Reset ();
		PlayerPrefs.Reload ();
		UnityEngine.Debug.Exceptions.Clear ();
		if (initial == null) {
			initial = new Dictionary<FieldInfo, object> ();
			foreach (Type t in typeof (Main_menu).Assembly.GetTypes ().Where (t => !t.ContainsGenericParameters)) {
				RuntimeHelpers.RunClassConstructor (t.TypeHandle);
				foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly) initial [f] = Copy (f.GetValue (null));
			}
		}
		foreach (var field in initial) field.Key.SetValue (null, Copy (field.Value));
		return prefs;
	}

	/// <summary>Adds <typeparamref name="T"/> to <paramref name="g"/> with its fields set before its Awake and OnEnable run, as a scene holds them.</summary>
	public static T Add<T> (GameObject g, Action<T> set) where T : Component
	{
		bool was = g.activeSelf;
		g.SetActive (false);
		T c = g.AddComponent<T> ();
		set (c);
		g.SetActive (was);
		return c;
	}

	/// <summary>A button under <paramref name="parent"/> whose click calls <paramref name="click"/>, as the scene's button is wired.</summary>
	public static UnityEngine.UI.Button Button (GameObject parent, string name, UnityEngine.Events.UnityAction click)
	{
		UnityEngine.UI.Button b = MenuScene.Child (parent, name).AddComponent<UnityEngine.UI.Button> ();
		b.onClick.AddListener (click);
		return b;
	}

	/// <summary>Main's beams, lock area and reticle, lock marker, pop-up text, weapon slots and gauges under <paramref name="canvas"/>, as the flying scenes hold them; returns the action slots' progress bar prefab.</summary>
	public static GameObject MainParts (Main main, GameObject canvas)
	{
		// The lock area (Zacieleny) and the reticle rest at the screen's centre; the lock ray sees every layer but the player's own ship.
		Vector3 centre = new Vector3 (Screen.width / 2f, Screen.height / 2f, 0f);
		foreach (string hud in new[] { "KZacieleny", "Zacieleny", "KITarget", "ITarget", "ITarget2" })
			MenuScene.Child (canvas, hud).transform.position = centre;
		MenuScene.Child (canvas.transform.Find ("ITarget2").gameObject, "ITarget3").AddComponent<UnityEngine.UI.Image> ();
		main.layermask_ray = ~(1 << MatchScene.ShipLayer);
		main.pars = new GameObject ("MiningParticles").AddComponent<ParticleSystem> ();
		LineRenderer[] lines = new LineRenderer[6];
		for (int i = 0; i < 6; i++) lines [i] = new GameObject ("lr" + (i == 0 ? "" : (i + 1).ToString ())).AddComponent<LineRenderer> ();
		main.lr = lines [0]; main.lr2 = lines [1]; main.lr3 = lines [2]; main.lr4 = lines [3]; main.lr5 = lines [4]; main.lr6 = lines [5];
		GameObject marker = Engine.NewPrefab ("LockMarker");
		marker.AddComponent<RectTransform> ();
		marker.AddComponent<UnityEngine.UI.Image> ();
		marker.AddComponent<AudioSource> ();
		marker.AddComponent<LockCursor> ();
		main.Marker_target = marker;
		GameObject pop = Engine.NewPrefab ("Vyskakovaci_text");
		pop.AddComponent<RectTransform> ();
		pop.AddComponent<UnityEngine.UI.Text> ();
		main.Vyskakovaci_text = pop;
		main.Weapon = new GameObject[20];
		for (int i = 1; i < 20; i++) main.Weapon [i] = MenuScene.Child (canvas, "Weapon" + i);
		// The weapon gauges: GUI_progress on each slot's charge image, under "Weaponx<n>".
		for (int n = 1; n <= 2; n++) {
			GameObject slot = MenuScene.Child (canvas, "Weaponx" + n);
			slot.AddComponent<UnityEngine.UI.Image> ();
			MenuScene.Child (slot, "Image" + n).AddComponent<UnityEngine.UI.Image> ();
			GameObject gauge = MenuScene.Child (slot, "progres" + n);
			gauge.AddComponent<UnityEngine.UI.Image> ();
			gauge.AddComponent<GUI_progress> ().progress_num = n;
		}
		GameObject bar = Engine.NewPrefab ("ProgressBar");
		bar.AddComponent<RectTransform> ();
		MenuScene.Child (bar, "Text_name").AddComponent<UnityEngine.UI.Text> ();
		MenuScene.Child (bar, "prog").AddComponent<UnityEngine.UI.Image> ();
		return bar;
	}

	/// <summary>The player steers a little towards <paramref name="target"/>: the camera that follows the ship comes to look at it.</summary>
	public static void Steer (Transform ship, Transform target)
	{
		Transform cam = Camera.main.transform;
		Quaternion turn = Quaternion.LookRotation (target.position - cam.position, cam.up) * Quaternion.Inverse (cam.rotation);
		ship.rotation = Quaternion.Slerp (Quaternion.identity, turn, 0.05f) * ship.rotation;
	}

	/// <summary>Ticks until <paramref name="done"/> holds; fails the test if it never does.</summary>
	public static void Until (Func<bool> done, float seconds = 15f)
	{
		Assert.True (Engine.RunUntil (done, seconds), "timed out");
	}
}

/// <summary>The web server stand-in, started once as its own process on a free port of 127.0.0.1.</summary>
public sealed class WebServerFixture : IDisposable
{
	readonly Process server;

	public WebServerFixture ()
	{
		string dir = Path.GetDirectoryName (typeof (WebServerFixture).Assembly.Location);
		string config = dir.Contains ("Release") ? "Release" : "Debug";
		string root = dir.Substring (0, dir.IndexOf (Path.Combine ("tests", "Game.Tests")));
		string dll = Path.Combine (root, "stubs", "WebServer", "bin", config, "net10.0", "WebServer.dll");
		var listener = new System.Net.Sockets.TcpListener (IPAddress.Loopback, 0);
		listener.Start ();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop ();
		server = Process.Start (new ProcessStartInfo ("dotnet", "\"" + dll + "\" --urls http://127.0.0.1:" + port) {
			RedirectStandardOutput = true, UseShellExecute = false
		});
		string line;
		while ((line = server.StandardOutput.ReadLine ()) != null && !line.Contains ("Now listening")) { }
		System.Threading.Tasks.Task.Run (() => server.StandardOutput.ReadToEnd ());
		HttpClient.DefaultProxy = new WebProxy ("http://127.0.0.1:" + port);
	}

	public void Dispose ()
	{
		HttpClient.DefaultProxy = new WebProxy ();
		server.Kill ();
		server.WaitForExit ();
	}
}
