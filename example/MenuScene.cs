// The host's part for the menu scene (scene 0): the objects Main_menu's Start and Update read,
// built as the scene would hold them. Scenes are engine assets and are not rebuilt whole.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class MenuScene
{
	public static GameObject Child (GameObject parent, string name)
	{
		GameObject g = new GameObject (name, typeof (RectTransform));
		g.transform.SetParent (parent.transform, false);
		return g;
	}

	static GameObject[] Rows (string name, string prefix, bool images)
	{
		GameObject[] lists = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			lists [i] = new GameObject (name + i, typeof (RectTransform));
			for (int r = 1; r <= 20; r++) {
				GameObject row = Child (lists [i], prefix + r);
				if (images) row.AddComponent<Image> (); else row.AddComponent<Text> ();
			}
		}
		return lists;
	}

	/// <summary>A caption label: GUI_names showing text <paramref name="textnum"/> of the text database.</summary>
	public static Text Label (string name, int textnum)
	{
		GameObject g = new GameObject (name, typeof (RectTransform));
		g.SetActive (false);
		Text text = g.AddComponent<Text> ();
		g.AddComponent<GUI_names> ().textnum = textnum;
		g.SetActive (true);
		return text;
	}

	public static Main_menu Build ()
	{
		new GameObject ("EventSystem").AddComponent<EventSystem> ();
		GameObject cam = new GameObject ("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera> ();
		for (int i = 0; i < 3; i++) cam.AddComponent<AudioSource> ();
		Main_menu menu = cam.AddComponent<Main_menu> ();
		menu.web_info = new GameObject ("web_info", typeof (RectTransform));
		Child (menu.web_info, "TextWeb").AddComponent<Text> ();
		menu.lb_count = Rows ("lb_count", "Name", false);
		menu.lb_name = Rows ("lb_name", "Name", false);
		menu.lb_platform = Rows ("lb_platform", "Name", false);
		menu.lb_rank = Rows ("lb_rank", "Image", true);
		menu.rank = new Sprite[Main_menu.expm_need.Length];
		for (int i = 0; i < menu.rank.Length; i++) menu.rank [i] = new Sprite { name = "rank" + i };
		return menu;
	}
}
