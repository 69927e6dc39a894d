// The host's part for the dialogue, jobs, quests and AI windows (J24, J25): the objects their scripts
// look up (GameController with AddContent/TogglePanelButton/AddAIInv/CreateItem, the NPC dialogue's
// texts and choice buttons, the Jobs, Quests, Loot and AI windows with their list prefabs, and Main
// with what its Start reads), built on the menu scene, with the buttons wired to the game's own
// methods as the scene wires them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DialogueScene
{
	public AddContent Content;
	public AddAIInv Ai;
	public Main Main;
	public Text Body, Speaker;
	public Text[] ChoiceTexts = new Text[3];
	public GameObject[] ChoiceButtons = new GameObject[5];
	public OverTalk[] Talk = new OverTalk[3];
	public GameObject Jobs, Quests, Loot, Repair, AiPanel, AiRow, TooltipAI;
	public Button JobsButton, QuestsButton, RepairButton;
	public WinManager AiWindow;

	static GameObject Child (GameObject parent, string name) { return MenuScene.Child (parent, name); }

	static Text Label (GameObject parent, string name) { return Child (parent, name).AddComponent<Text> (); }

	/// <summary>A list row prefab: ParentScript into window <paramref name="win"/>, texts <paramref name="texts"/>.</summary>
	static GameObject Row (string name, int win, params string[] texts)
	{
		GameObject p = Engine.NewPrefab (name);
		p.AddComponent<RectTransform> ();
		p.AddComponent<Image> ();
		p.AddComponent<ParentScript> ().ParentWindow = win;
		foreach (string t in texts) Label (p, t);
		return p;
	}

	/// <summary>A tab of a window's SelectZone: the game's ToggleButton.</summary>
	static Toggle Tab (GameObject zone, string name)
	{
		GameObject g = Child (zone, name);
		g.SetActive (false);
		Image look = g.AddComponent<Image> ();
		Toggle t = (Toggle)g.AddComponent (typeof (Main_menu).Assembly.GetType ("ToggleButton"));
		t.targetGraphic = look;
		g.SetActive (true);
		return t;
	}

	static GameObject Window (GameObject canvas, string name, string container)
	{
		GameObject w = Child (canvas, name);
		Child (w, container);
		w.SetActive (false);
		return w;
	}

	public static DialogueScene Build ()
	{
		DialogueScene s = new DialogueScene ();
		MenuScene.Build ();
		GameObject canvas = new GameObject ("Canvas", typeof (RectTransform));
		canvas.AddComponent<Canvas> ();
		new GameObject ("Bod", typeof (RectTransform));

		// GameController: the windows' content builders and the item icons.
		GameObject gc = new GameObject ("GameController");
		CreateItem items = gc.AddComponent<CreateItem> ();
		GameObject icon = Engine.NewPrefab ("ItemIcon");
		icon.AddComponent<RectTransform> ();
		icon.AddComponent<Image> ();
		icon.AddComponent<DragHandler> ();
		Label (icon, "Cena");
		Label (icon, "Text");
		items.itemobjekt = Enumerable.Repeat (icon, Main_menu.item.Length).ToArray ();
		TogglePanelButton panels = gc.AddComponent<TogglePanelButton> ();
		s.Loot = Child (canvas, "Loot");
		s.Loot.SetActive (false);
		s.Loot.AddComponent<AudioSource> ();
		s.Loot.AddComponent<Autoloot> ();
		GameObject lootSlots = Child (s.Loot, "LootContainer");
		for (int i = 1; i <= 4; i++) Child (lootSlots, "Slot" + i);
		s.Content = Host.Add<AddContent> (gc, c => c.lootpanel = s.Loot);
		s.TooltipAI = Child (canvas, "TooltipAI");
		Label (s.TooltipAI, "Basic1");
		Label (s.TooltipAI, "Basic3");
		s.Ai = Host.Add<AddAIInv> (gc, a => {
			a.TooltipAI = s.TooltipAI;
			a.skillobjekt = new Sprite[Main_menu.aicka.Length];
			for (int i = 0; i < a.skillobjekt.Length; i++) a.skillobjekt [i] = new Sprite { name = "skill" + (i + 1) };
		});
		ShopToggleChange toggles = gc.AddComponent<ShopToggleChange> ();

		// The NPC dialogue: body, speaker, choice texts and buttons (SelectDialog), 3D choices (OverTalk).
		GameObject dialog = Child (canvas, "Dialog");
		s.Body = Label (dialog, "Body");
		s.Body.gameObject.AddComponent<GUI_NPCText> ().target = 100;
		s.Speaker = Label (dialog, "Speaker");
		s.Speaker.gameObject.AddComponent<GUI_NPCText> ().target = 99;
		for (int i = 0; i < 5; i++) {
			GameObject b = Child (dialog, "Choice" + (i + 1));
			SelectDialog select = b.AddComponent<SelectDialog> ();
			int num = i + 1;
			b.AddComponent<Button> ().onClick.AddListener (() => select.ChangeDialog (num));
			if (i < 3) {
				s.ChoiceTexts [i] = Label (b, "Text");
				s.ChoiceTexts [i].gameObject.AddComponent<GUI_NPCText> ().target = num;
			}
			s.ChoiceButtons [i] = b;
		}
		dialog.AddComponent<DialogController> ().dialogy = s.ChoiceButtons;
		for (int i = 0; i < 3; i++) {
			GameObject t = new GameObject ("Talk" + i);
			t.AddComponent<BoxCollider> ();
			t.AddComponent<MeshRenderer> ();
			s.Talk [i] = t.AddComponent<OverTalk> ();
			s.Talk [i].num = i;
		}

		// Jobs and Quests windows: their buttons toggle the panel and fill its list.
		s.Jobs = Window (canvas, "Jobs", "JobsContainer");
		GameObject jobRow = Row ("JobPanel", 7, "Name", "Kbasic3");
		Child (jobRow, "Button").AddComponent<BJobsScript> ();
		s.JobsButton = Child (canvas, "JobsButton").AddComponent<Button> ();
		s.JobsButton.onClick.AddListener (() => { panels.TogglePanel (s.Jobs); s.Content.JobsContent (jobRow); });
		s.Quests = Window (canvas, "Quests", "QuestsContainer");
		GameObject questRow = Row ("QuestPanel", 8, "Name", "Kbasic3", "Need");
		s.QuestsButton = Child (canvas, "QuestsButton").AddComponent<Button> ();
		s.QuestsButton.onClick.AddListener (() => { panels.TogglePanel (s.Quests); s.Content.QuestsContent (questRow); });

		// AI window 4: its type toggles choose the type and rebuild the list.
		s.AiPanel = Window (canvas, "Aicka", "AIContainer");
		Label (s.AiPanel, "AI_Text");
		GameObject zone = Child (s.AiPanel, "SelectZone");
		GameObject aiRow = s.AiRow = Row ("AIPanel", 4, "Name", "Level", "lvlname1", "AktualValue", "lvlname2", "NextValue", "lvlname3");
		aiRow.AddComponent<AllFunctionButton> ().aicka = true;
		Child (aiRow, "UpgradeButton");
		Child (aiRow, "Progress").AddComponent<Image> ();
		Child (aiRow, "Ikonka").AddComponent<Image> ();
		for (int i = 1; i <= 3; i++) {
			int type = i;
			Tab (zone, "Toggle" + i).onValueChanged.AddListener (on => { toggles.ChangeButtonAI (type); s.Ai.ReadAIinv (aiRow); });
		}
		// Repair window 6 (its repair tab): the damaged items with their repair chance.
		s.Repair = Window (canvas, "RepairRecycleUpgrade", "RepairContainer");
		GameObject repairRow = Row ("RepairPanel", 6, "Name", "Basic1", "Basic2", "Kbasic2", "Basic3", "Kbasic3");
		Child (repairRow, "Button").AddComponent<BScript> ();
		Child (repairRow, "Slot");
		Tab (Child (s.Repair, "SelectZone"), "Toggle21").onValueChanged.AddListener (on => { toggles.ChangeButtonRepair (1); s.Content.RepairContent (repairRow); });
		s.RepairButton = Child (canvas, "RepairButton").AddComponent<Button> ();
		s.RepairButton.onClick.AddListener (() => panels.TogglePanel (s.Repair));

		s.AiWindow = Host.Add<WinManager> (Child (canvas, "WinsManager_4"), w => {
			w.panelWin = s.AiPanel;
			w.panelNum = 4;
			w.Tbuttony = new GameObject[0];
		});

		// Main, as far as its Start reads: its sounds, texts, poolers and HUD targets.
		foreach (string pooler in new[] { "AudioPooler", "ObjectPooler2", "EndBlastPooler", "TextPooler", "LootPooler" })
			Host.Add<NewObjectPoolerScript> (new GameObject (pooler), p => { p.pooledObject = new GameObject (pooler + "Item"); p.pooledAmount = 0; });
		GameObject text = Engine.NewPrefab ("PooledText");
		text.AddComponent<RectTransform> ();
		text.AddComponent<Text> ();
		text.AddComponent<SuccesScript2> ();
		GameObject.Find ("TextPooler").GetComponent<NewObjectPoolerScript> ().pooledObject = text;
		foreach (string hud in new[] { "KZacieleny", "Zacieleny", "KITarget", "ITarget", "ITarget2" }) Child (canvas, hud);
		Child (GameObject.Find ("ITarget2"), "ITarget3").AddComponent<Image> ();
		GameObject main = new GameObject ("Main");
		for (int i = 0; i < 35; i++) main.AddComponent<AudioSource> ();
		s.Main = Host.Add<Main> (main, m => {
			m.txt1 = Label (canvas, "txt1"); m.txt2 = Label (canvas, "txt2"); m.txt3 = Label (canvas, "txt3");
			m.txt4 = Label (canvas, "txt4"); m.txt5 = Label (canvas, "txt5"); m.txt6 = Label (canvas, "txt6");
			m.Weapon = new GameObject[20];
			m.DoubleActive = Child (canvas, "DoubleActive");
			m.DoublePlaceholder = Child (canvas, "DoublePlaceholder");
		});
		return s;
	}

	/// <summary>The row of the list in <paramref name="container"/> whose text <paramref name="field"/> starts with <paramref name="start"/>.</summary>
	public static GameObject RowOf (GameObject container, string field, string start)
	{
		for (int i = 0; i < container.transform.childCount; i++) {
			GameObject row = container.transform.GetChild (i).gameObject;
			if (row.transform.Find (field).GetComponent<Text> ().text.StartsWith (start)) return row;
		}
		return null;
	}

	public static string TextOf (GameObject row, string field) { return row.transform.Find (field).GetComponent<Text> ().text; }
}
