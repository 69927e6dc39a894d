// J28 windows and HUD, J29 screenshot: the objects the scripts look up are built here as a scene holds them.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts with Host.NewRun, builds the GameObjects its scripts look up, advances time
/// with Engine.Tick or Engine.Run, and finally checks that UnityEngine.Debug.Exceptions stayed
/// empty, so that no script threw during the run.
/// </summary>
public class WindowTests
{
	/// <summary>A WinManager named as the game finds it ("WinsManager_n") with its panel as a child, closed.</summary>
	static WinManager Window (int num, bool escOpen, bool scroll)
	{
		// The manager is created inactive so that the WinManager added below does not get Awake or
		// OnEnable until the manager is activated at the end, after panelWin, panelNum and the
		// flags are set.
		GameObject manager = new GameObject ("WinsManager_" + num, typeof (RectTransform));
		manager.SetActive (false);
		GameObject panel = MenuScene.Child (manager, "Panel" + num);
		// The panel starts inactive, so the window begins closed.
		panel.SetActive (false);
		WinManager wm = manager.AddComponent<WinManager> ();
		wm.panelWin = panel;
		wm.panelNum = num;
		wm.EscOpen = escOpen;
		wm.scroll_open = scroll;
		// Tbuttony gets an empty array rather than being left null.
		wm.Tbuttony = new GameObject[0];
		manager.SetActive (true);
		return wm;
	}

	/// <summary>
	/// The button is down for exactly one Engine.Tick and then released, so each call counts as a
	/// single press.
	/// </summary>
	static void Press (string button)
	{
		Input.Set (button, true);
		Engine.Tick ();
		Input.Set (button, false);
	}

	[Fact]
	public void WindowOpensAndClosesByItsManagerAndByEscape ()
	{
		Host.NewRun ();
		new GameObject ("EventSystem").AddComponent<EventSystem> ();
		new GameObject ("Windows").AddComponent<Windows_controller> ();
		WinManager wm = Window (7, true, true);
		GameObject panel = wm.panelWin;
		// This is the panel's resting position before any opening animation; after a second of
		// running, the opened panel must be back at this position.
		Vector2 rest = panel.GetComponent<RectTransform> ().anchoredPosition;
		Button open = new GameObject ("OpenButton", typeof (RectTransform)).AddComponent<Button> ();
		open.onClick.AddListener (wm.OpenWin);
		// One tick before the first click lets the scripts run their first frame.
		Engine.Tick ();

		open.OnPointerClick (new PointerEventData (EventSystem.current));
		Assert.True (Main_menu.WinOpen [7]);
		Assert.True (panel.activeSelf);
		Assert.Equal (7, Main_menu.inwin);
		Engine.Run (1f);
		Assert.Equal (rest, panel.GetComponent<RectTransform> ().anchoredPosition);

		// A second click on the same button closes the window. WinOpen[7] clears at once, but the
		// panel stays active until the closing run has finished.
		open.OnPointerClick (new PointerEventData (EventSystem.current));
		Assert.False (Main_menu.WinOpen [7]);
		Assert.True (panel.activeSelf);
		Engine.Run (1f);
		Assert.False (panel.activeSelf);

		// The window was built with escOpen true, so Cancel opens it; the next Cancel closes it
		// again.
		Press ("Cancel");
		Engine.Run (1f);
		Assert.True (Main_menu.WinOpen [7]);
		Assert.True (panel.activeSelf);
		Press ("Cancel");
		Engine.Run (1f);
		Assert.False (Main_menu.WinOpen [7]);
		Assert.False (panel.activeSelf);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	[Fact]
	public void MarkerShowsItsTargetsNameAndLifeWhereItIs ()
	{
		Host.NewRun ();
		GameObject canvas = new GameObject ("Canvas", typeof (RectTransform));
		// The "Gui" object is given a 1280 by 720 size.
		new GameObject ("Gui", typeof (RectTransform)).GetComponent<RectTransform> ().sizeDelta = new Vector2 (1280f, 720f);
		new GameObject ("Main Camera") { tag = "MainCamera" }.AddComponent<Camera> ();
		GameObject marker = Engine.NewPrefab ("Marker");
		marker.AddComponent<RectTransform> ();
		foreach (string part in new [] { "Text1", "Text2", "Text3" }) MenuScene.Child (marker, part).AddComponent<Text> ();
		foreach (string part in new [] { "Podklad", "Image", "Lives", "Image2", "Shield", "Top" }) MenuScene.Child (marker, part).AddComponent<Image> ();
		marker.AddComponent<Image> ();
		GUI_ShipNames names = marker.AddComponent<GUI_ShipNames> ();
		names.topspr = marker.transform.Find ("Top").GetComponent<Image> ();

		GameObject target = new GameObject ("Asteroid 12");
		target.transform.position = new Vector3 (10f, 5f, 100f);
		// The target stays inactive while AddMarker gets its marker and ship_type, so the script
		// only wakes once both are set.
		target.SetActive (false);
		AddMarker add = target.AddComponent<AddMarker> ();
		add.marker = marker;
		add.ship_type = 3;
		target.SetActive (true);
		// The marker shown for the target is looked up as a GUI_ShipNames somewhere under the
		// canvas.
		GUI_ShipNames shown = canvas.GetComponentInChildren<GUI_ShipNames> ();
		Engine.Tick ();

		Camera cam = Camera.main;
		Assert.Equal ("Asteroid 12", shown.transform.Find ("Text1").GetComponent<Text> ().text);
		// The positions are compared as Vector2, so only the screen x and y must match the
		// camera's projection of the target and the depth is ignored.
		Assert.Equal ((Vector2)cam.WorldToScreenPoint (target.transform.position), (Vector2)shown.transform.position);
		Assert.False (shown.transform.Find ("Lives").GetComponent<Image> ().enabled);
		// The target's own script shows its life on the marker (as Aicka does when hit).
		shown.lives_view = true;
		shown.lives = 0.25f;
		// The target is moved in the same frame, so the next tick must both show the life fill and
		// follow the new screen point.
		target.transform.position = new Vector3 (-20f, 0f, 80f);
		Engine.Tick ();
		Assert.True (shown.transform.Find ("Lives").GetComponent<Image> ().enabled);
		Assert.Equal (0.25f, shown.transform.Find ("Lives").GetComponent<Image> ().fillAmount);
		Assert.Equal ((Vector2)cam.WorldToScreenPoint (target.transform.position), (Vector2)shown.transform.position);

		// Deactivating the target must remove its marker from under the canvas within one tick.
		target.SetActive (false);
		Engine.Tick ();
		Assert.Null (canvas.GetComponentInChildren<GUI_ShipNames> ());
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	/// <summary>
	/// J28 sprite sheets: two portraits (Anim2) of one sheet each show their own rows; a cell of a
	/// sheet moved by uvRect (Anim3) is one column wide and one row high; a play-once effect (Anim2,
	/// Anim3) and a blaster's explosion (AnimBoom) end on their last cell even when a slow frame skips
	/// past it.
	/// </summary>
	[Fact]
	public void SpriteSheetsShowTheirOwnCellsAndPlayOnceEndsOnTheLast ()
	{
		Host.NewRun ();
		Material[] sheets = { new Material ((Shader)null), new Material ((Shader)null), new Material ((Shader)null) };
		RawImage[] faces = new RawImage[2];
		for (int n = 1; n <= 2; n++) {
			GameObject face = new GameObject ("Portrait" + n, typeof (RectTransform));
			faces [n - 1] = face.AddComponent<RawImage> ();
			// With rowCount 16, each row is 1/16 of the sheet's height, and drzka_num picks the
			// row. Portrait 1 sits at y offset 1 - 1/16 and portrait 2 at 1 - 5/16.
			Host.Add<Anim2> (face, a => { a.drzka = true; a.drzka_num = n; a.mat = sheets; a.rowCount = 16; a.totalCells = 32; a.loopAnim = true; });
		}
		GameObject flash = new GameObject ("Flash", typeof (RectTransform));
		flash.AddComponent<RawImage> ().material = new Material ((Shader)null);
		// The flash is a play-once Anim2 that deactivates its object at the end.
		Host.Add<Anim2> (flash, a => a.deaktivovat = true);
		GameObject sheet = new GameObject ("Sheet", typeof (RectTransform));
		RawImage cells = sheet.AddComponent<RawImage> ();
		sheet.AddComponent<Anim3> ();
		Engine.Tick ();
		Assert.Equal (new Vector2 (0f, 1f - 1f / 16), faces [0].material.mainTextureOffset); // portrait 1: the sheet's first row
		Assert.Equal (new Vector2 (0f, 1f - 5f / 16), faces [1].material.mainTextureOffset); // portrait 2: its fifth
		Assert.Equal (1f / 8, cells.uvRect.width); // of 8 columns
		Assert.Equal (1f / 2, cells.uvRect.height); // of 2 rows

		GameObject boom = new GameObject ("Blast");
		boom.SetActive (false);
		boom.AddComponent<MeshRenderer> ();
		boom.AddComponent<Light> ();
		boom.AddComponent<AudioSource> ();
		new GameObject ("Zablesk").AddComponent<MeshRenderer> ().transform.SetParent (boom.transform, false);
		boom.AddComponent<AnimBoom> ().blaster = true;
		boom.SetActive (true);
		// After 0.8 seconds, none of the three effects has reached its last cell yet.
		Engine.Run (0.8f);
		Assert.True (flash.activeSelf && sheet.activeSelf && boom.activeSelf);
		Engine.Tick (0.3f); // a slow frame, from the 15th cell of 18 to past the last
		// One more normal tick after the slow frame lets each effect deactivate its object.
		Engine.Tick ();
		Assert.False (flash.activeSelf);
		Assert.False (sheet.activeSelf);
		Assert.False (boom.activeSelf);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	[Fact]
	public void SPressWritesAScreenshotNamedByItsSize ()
	{
		Host.NewRun ();
		// A fresh folder under the temp path with a unique name, so this test never sees files
		// from an earlier run.
		string data = Path.Combine (Path.GetTempPath (), "shots-" + Guid.NewGuid ().ToString ("N"));
		string before = Application.dataPath;
		// Application.dataPath is pointed at that folder so the screenshot is written there. The
		// finally block restores the old value and deletes the folder.
		Application.dataPath = data;
		try {
			new GameObject ("Shooter").AddComponent<HiResScreenShots> ();
			Engine.Tick ();
			Input.Set (KeyCode.S, true);
			Engine.Tick ();

			// Pressing S must have written exactly one file into the Screenshots folder.
			string file = Assert.Single (Directory.GetFiles (Path.Combine (data, "Screenshots")));
			Assert.Matches (@"^screen_(\d+)x(\d+)_\d{4}-\d\d-\d\d_\d\d-\d\d-\d\d\.png$", Path.GetFileName (file));
			byte[] png = File.ReadAllBytes (file);
			// A PNG stores its width big-endian in bytes 16 to 19, after the 8-byte signature and
			// the IHDR length and type. For example, the bytes 00 00 05 00 give 1280. The height
			// follows in bytes 20 to 23.
			int w = (png [16] << 24) | (png [17] << 16) | (png [18] << 8) | png [19];
			int h = (png [20] << 24) | (png [21] << 16) | (png [22] << 8) | png [23];
			// The size in the file name must equal the image's real pixel size, not just match the
			// name pattern.
			Assert.StartsWith ("screen_" + w + "x" + h + "_", Path.GetFileName (file));
			Assert.Empty (UnityEngine.Debug.Exceptions);
		} finally {
			Application.dataPath = before;
			Directory.Delete (data, true);
		}
	}
}
