// Stand-in for the Unity engine's runtime services the scripts use: Time, Input (state the host sets),
// PlayerPrefs (kept in one file), Resources (text next to the game's assembly, prefabs the host
// registered), Debug, Application, Screen, Cursor and QualitySettings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; } = 0.02f;
		public static float time { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	/// <summary>
	/// Only a subset of Unity's key codes is declared, numbered from zero in this order, so their
	/// integer values differ from Unity's.
	/// </summary>
	public enum KeyCode
	{
		None, Return, Tab, Escape, Space, UpArrow, DownArrow, LeftArrow, RightArrow, LeftShift,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string> (), down = new HashSet<string> (), up = new HashSet<string> ();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static Vector3 mousePosition { get; set; }

		static string Name (KeyCode k)
		{
			if (k >= KeyCode.Alpha0 && k <= KeyCode.Alpha9) return ((int)(k - KeyCode.Alpha0)).ToString ();
			switch (k) {
			case KeyCode.Return: return "return";
			case KeyCode.Tab: return "tab";
			case KeyCode.Escape: return "escape";
			case KeyCode.Space: return "space";
			case KeyCode.UpArrow: return "up";
			case KeyCode.DownArrow: return "down";
			case KeyCode.LeftArrow: return "left";
			case KeyCode.RightArrow: return "right";
			case KeyCode.LeftShift: return "left shift";
			}
			return k.ToString ().ToLowerInvariant ();
		}

		/// <summary>Host: presses (true) or releases (false) a key, a mouse button ("mouse 0") or a named button.</summary>
		public static void Set (string name, bool pressed)
		{
			if (pressed && held.Add (name)) down.Add (name);
			if (!pressed && held.Remove (name)) up.Add (name);
		}

		/// <summary>Host: presses or releases a key.</summary>
		public static void Set (KeyCode key, bool pressed) { Set (Name (key), pressed); }

		/// <summary>Host: sets a named axis ("Horizontal", "Mouse ScrollWheel"...).</summary>
		public static void SetAxis (string name, float value) { axes [name] = value; }

		internal static void EndFrame () { down.Clear (); up.Clear (); }

		internal static void Clear () { held.Clear (); down.Clear (); up.Clear (); axes.Clear (); mousePosition = Vector3.zero; }

		public static bool GetKey (KeyCode key) { return held.Contains (Name (key)); }
		public static bool GetKey (string name) { return held.Contains (name); }
		public static bool GetKeyDown (KeyCode key) { return down.Contains (Name (key)); }
		public static bool GetKeyDown (string name) { return down.Contains (name); }
		public static bool GetKeyUp (KeyCode key) { return up.Contains (Name (key)); }
		public static bool GetButton (string name) { return held.Contains (name); }
		public static bool GetButtonDown (string name) { return down.Contains (name); }
		public static bool GetMouseButton (int button) { return held.Contains ("mouse " + button); }
		public static bool GetMouseButtonDown (int button) { return down.Contains ("mouse " + button); }
		/// <summary>
		/// An axis the host never set reads 0 in this stub, where Unity throws for an axis name
		/// that is not set up in its input settings.
		/// </summary>
		public static float GetAxis (string name) { return axes.TryGetValue (name, out float v) ? v : 0f; }
		/// <summary>
		/// Always empty in this stub, while Unity lists the connected controllers.
		/// </summary>
		public static string[] GetJoystickNames () { return new string[0]; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		/// <summary>The file the preferences live in: setting PLAYERPREFS_FILE, else playerprefs.txt in the working folder.</summary>
		public static string FilePath {
			get { return Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE") ?? Path.Combine (Directory.GetCurrentDirectory (), "playerprefs.txt"); }
		}

		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string> ();
					if (File.Exists (FilePath))
						foreach (string line in File.ReadAllLines (FilePath)) {
							int i = line.IndexOf ('\t');
							if (i > 0) values [Uri.UnescapeDataString (line.Substring (0, i))] = Uri.UnescapeDataString (line.Substring (i + 1));
						}
				}
				return values;
			}
		}

		/// <summary>Host: forgets what was read, so the next read comes from the file (a new run).</summary>
		public static void Reload () { values = null; }

		public static void SetString (string key, string value) { Values [key] = value; }
		public static void SetInt (string key, int value) { Values [key] = value.ToString (); }
		public static void SetFloat (string key, float value) { Values [key] = value.ToString (System.Globalization.CultureInfo.InvariantCulture); }

		public static string GetString (string key, string defaultValue = "") { return Values.TryGetValue (key, out string v) ? v : defaultValue; }

		public static int GetInt (string key, int defaultValue = 0)
		{
			return Values.TryGetValue (key, out string v) && int.TryParse (v, out int i) ? i : defaultValue;
		}

		public static float GetFloat (string key, float defaultValue = 0f)
		{
			return Values.TryGetValue (key, out string v) && float.TryParse (v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		}

		public static void Save ()
		{
			File.WriteAllLines (FilePath, Values.Select (p => Uri.EscapeDataString (p.Key) + "\t" + Uri.EscapeDataString (p.Value)));
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		public static T Load<T> (string path) where T : Object { return Load (path) as T; }

		public static Object Load (string path)
		{
			GameObject prefab = Engine.Prefab (path);
			if (prefab != null) return prefab;
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists (file) ? new TextAsset { name = path, text = File.ReadAllText (file) } : null;
		}
	}

	public static class Debug
	{
		/// <summary>Host: where the log goes; null keeps it quiet.</summary>
		public static Action<string> Sink;

		public static void Log (object message) { Sink?.Invoke (message?.ToString ()); }
		public static void LogWarning (object message) { Sink?.Invoke ("Warning: " + message); }
		public static void LogError (object message) { Sink?.Invoke ("Error: " + message); }

		public static void LogException (Exception e)
		{
			Exceptions.Add (e);
			Sink?.Invoke ("Exception: " + e);
		}

		/// <summary>Host: the exceptions the scripts threw inside messages and coroutines.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception> ();
	}

	public enum RuntimePlatform
	{
		WindowsEditor, WindowsPlayer, OSXPlayer, LinuxPlayer, Android, IPhonePlayer, WebGLPlayer, WP8Player,
		WSAPlayerX86, WSAPlayerX64, WSAPlayerARM
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static bool runInBackground { get; set; }
		public static string dataPath { get; set; } = Directory.GetCurrentDirectory ();

		/// <summary>
		/// Does nothing in this stub, while Unity closes the player.
		/// </summary>
		public static void Quit () { }

		/// <summary>
		/// Does nothing in this stub, while Unity ran the script in the page hosting the player.
		/// </summary>
		public static void ExternalEval (string script) { }

		/// <summary>Writes a blank PNG of the screen's size: rendering is not rebuilt.</summary>
		public static void CaptureScreenshot (string filename)
		{
			Directory.CreateDirectory (Path.GetDirectoryName (Path.GetFullPath (filename)));
			File.WriteAllBytes (filename, Png.Blank (Screen.width, Screen.height));
		}
	}

	static class Png
	{
		static uint Crc (byte[] data, int start, int length)
		{
			uint c = 0xFFFFFFFF;
			for (int i = start; i < start + length; i++) {
				c ^= data [i];
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return ~c;
		}

		static void Chunk (MemoryStream s, string type, byte[] data)
		{
			byte[] all = new byte[data.Length + 4];
			System.Text.Encoding.ASCII.GetBytes (type).CopyTo (all, 0);
			data.CopyTo (all, 4);
			Write (s, (uint)data.Length);
			s.Write (all, 0, all.Length);
			Write (s, Crc (all, 0, all.Length));
		}

		static void Write (MemoryStream s, uint v) { s.Write (new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4); }

		internal static byte[] Blank (int width, int height)
		{
			MemoryStream s = new MemoryStream ();
			s.Write (new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			MemoryStream h = new MemoryStream ();
			Write (h, (uint)width);
			Write (h, (uint)height);
			h.Write (new byte[] { 8, 2, 0, 0, 0 }, 0, 5);
			Chunk (s, "IHDR", h.ToArray ());
			MemoryStream raw = new MemoryStream ();
			using (var z = new System.IO.Compression.ZLibStream (raw, System.IO.Compression.CompressionLevel.Fastest, true)) {
				byte[] row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++) z.Write (row, 0, row.Length);
			}
			Chunk (s, "IDAT", raw.ToArray ());
			Chunk (s, "IEND", new byte[0]);
			return s.ToArray ();
		}
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static bool fullScreen { get; set; }
		public static int sleepTimeout { get; set; }
		/// <summary>
		/// Holds only the current width and height in this stub, while Unity lists every
		/// full-screen mode the display supports.
		/// </summary>
		public static Resolution[] resolutions { get { return new[] { new Resolution { width = width, height = height } }; } }
	}

	public enum CursorMode { Auto, ForceSoftware }

	public enum CursorLockMode { None, Locked, Confined }

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
		public static CursorLockMode lockState { get; set; }
		public static Texture2D texture { get; private set; }

		/// <summary>
		/// Only the texture is kept in this stub: the hotspot and mode are ignored and nothing is
		/// drawn.
		/// </summary>
		public static void SetCursor (Texture2D tex, Vector2 hotspot, CursorMode mode) { texture = tex; }
	}

	/// <summary>The player keeps the chosen level with its preferences (key "QualityLevel") and starts with it; 2 until one is chosen.</summary>
	public static class QualitySettings
	{
		public static int GetQualityLevel () { return PlayerPrefs.GetInt ("QualityLevel", 2); }

		/// <summary>
		/// applyExpensiveChanges is ignored in this stub.
		/// </summary>
		public static void SetQualityLevel (int index, bool applyExpensiveChanges) { PlayerPrefs.SetInt ("QualityLevel", index); }
	}
}
