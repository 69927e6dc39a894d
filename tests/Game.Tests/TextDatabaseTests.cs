/*
 * Tests the menu scene's two text databases, Main_menu.PD and Main_menu.DSC. They cover texts,
 * item names, quest requirements, the start dialogue's pilot choice, dialogue conditions and
 * settings, bag slots and currency format. Every test first calls Start, so each one begins from a
 * fresh run with the databases loaded. Button and Click stand in for the player's menu buttons:
 * Click sends OnMouseDown and then ticks once, so the next frame's state can be checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TextDatabaseTests
{
	// A new run of the menu scene: Main_menu.Start loads both databases (InitVars) and runs MyLoadGame -> MyNewGame.
	static void Start ()
	{
		Host.NewRun ();
		MenuScene.Build ();
		Engine.Run (1f);
	}

	static OverMenu Button (int num)
	{
		GameObject g = new GameObject ("Button" + num);
		// Unity sends OnMouseDown only to objects with a collider. The renderer is what the
		// dialogue test checks to see whether a choice is shown.
		g.AddComponent<BoxCollider> ();
		g.AddComponent<MeshRenderer> ();
		OverMenu b = g.AddComponent<OverMenu> ();
		b.num = num;
		return b;
	}

	static void Click (OverMenu b)
	{
		Engine.Call (b, "OnMouseDown");
		Engine.Tick ();
	}

	[Fact]
	public void BothDatabasesGiveTextsItemNamesAndQuestRequirements ()
	{
		Start ();
		Assert.Equal ("Rank", Main_menu.PD.GetText (240));
		short rocket = Main_menu.item [16].name;
		Assert.Equal ("Rocket 1 ", Main_menu.DSC.GetTextName (rocket));
		Assert.Equal ("Rocket weapon.", Main_menu.DSC.GetTextDesc (rocket));

		int cur, req;
		// Before quest 800 is taken, its requirement is item 89 with 0 of 3 held. Once the quest
		// is active and two of item 89 are in the bag, the current count reads 2.
		Assert.Equal (89, Main_menu.QuestRequirement (800, out cur, out req));
		Assert.Equal (0, cur);
		Assert.Equal (3, req);
		Main_menu.PD.Quest (800, 1);
		Assert.True (Main_menu.PD.Item (89, 2));
		Assert.Equal (800, Main_menu.QuestFromItem (89));
		Main_menu.QuestRequirement (800, out cur, out req);
		Assert.Equal (2, cur);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	[Fact]
	public void StartGameDialogueSetsTheChosenPilot ()
	{
		Start ();
		// Buttons 11 to 13 are the start dialogue's choices. Choice 12 stays hidden until the
		// start button opens the dialogue.
		OverMenu start = Button (1), first = Button (11), second = Button (12), third = Button (13);
		Engine.Tick ();
		Assert.False (second.GetComponent<Renderer> ().enabled);

		Click (start);
		Assert.Equal ("AI", Main_menu.PD.loadedSpeakerText);
		Assert.Equal ("Who is the pilot?", Main_menu.PD.loadedDialogueText);
		Assert.True (second.GetComponent<Renderer> ().enabled);
		Assert.False (third.GetComponent<Renderer> ().enabled);

		Click (second);
		Assert.Equal (2, Main_menu.p_character);
		Assert.Equal ("Pilot B", Main_menu.p_name);
		Assert.Equal ("Welcome aboard, Pilot B.", Main_menu.p_greeting);
		Assert.Equal ("Welcome aboard, Pilot B.", Main_menu.PD.loadedDialogueText);
		Assert.False (second.GetComponent<Renderer> ().enabled);
		Assert.Equal (0, Main_menu.p_ship);

		// Choosing first after the pilot ends the dialogue, closes window 15 and sets ship 1.
		Click (first);
		Assert.Null (Main_menu.PD.loadedDialogue);
		Assert.False (Main_menu.WinOpen [15]);
		Assert.Equal (1, Main_menu.p_ship);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	[Fact]
	public void ConditionsWithAndOrShowTheRightChoices ()
	{
		Start ();
		JaltetoDialogues pd = Main_menu.PD;
		pd.DL [2032].condition = "Q[800]==1&&Q[801]==1";
		pd.DL [2035].condition = "Q[800]==1||Q[801]==1";
		// the choices of the greeting for quests 800/801: none gives the one "OK" end choice (0)
		int[][] cases = { new[] { 0, 0, 0 }, new[] { 1, 0, 2035 }, new[] { 0, 1, 2035 }, new[] { 1, 1, 2032, 2035 } };
		foreach (int[] c in cases) {
			pd.Quest (800, c [0]);
			pd.Quest (801, c [1]);
			Assert.True (pd.LoadDialogue ("NPC"));
			pd.ExecuteDialogue ();
			Assert.Equal (c.Skip (2), pd.choicesID.Take (pd.choicesCount));
		}
	}

	[Fact]
	public void SettingsSetLinkedVariablesClampAndUndoWhenOutOfMoney ()
	{
		Start ();
		JaltetoDialogues pd = Main_menu.PD;
		Main_menu.money = 50;
		pd.DL [2031].settings = "MONEY=MONEY+25,Q[995]=Q[995]+200,Q[800]=1";
		pd.LoadDialogue ("NPC");
		pd.ExecuteDialogue ();
		Assert.Equal (75, Main_menu.money);
		// After adding 200, Q[995] reads 100, so the setting is clamped at that value.
		Assert.Equal (100, pd.Quest (995));
		Assert.Equal (1, pd.Quest (800));
		Assert.Equal (2, pd.choicesCount);

		// Subtracting 100 from 75 would make money negative, so the whole setting is undone. Money
		// stays 75, Q[800] keeps 1, and the lone "OK..." choice cannot be taken.
		pd.DL [2031].settings = "MONEY=MONEY-100,Q[800]=0";
		pd.LoadDialogue ("NPC");
		pd.ExecuteDialogue ();
		Assert.Equal ("OUT OF MONEY!", pd.loadedDialogueText);
		Assert.Equal ("OK...", pd.choicesText [0]);
		Assert.Equal (75, Main_menu.money);
		Assert.Equal (1, pd.Quest (800));
		Assert.False (pd.Choose (0));

		// A reply whose settings fail keeps its error, whether a child (2032 -> 2033) or its gotoID (2034 -> 2031) would follow.
		pd.DL [2031].settings = "";
		foreach (int reply in new[] { 2032, 2034 }) {
			pd.DL [reply].settings = "MONEY=MONEY-100";
			pd.LoadDialogue ("NPC");
			pd.ExecuteDialogue ();
			pd.Choose (0);
			if (reply == 2034) pd.Choose (0);
			Assert.Equal ("OUT OF MONEY!", pd.loadedDialogueText);
			Assert.Equal (new[] { "OK..." }, pd.choicesText.Take (pd.choicesCount));
			Assert.Equal (75, Main_menu.money);
			Assert.False (pd.Choose (0));
			pd.DL [reply].settings = "";
		}
	}

	[Fact]
	public void ItemsFillFreeSlotsAndFailOnAFullBagOrAMissingItem ()
	{
		Start ();
		JaltetoDialogues pd = Main_menu.PD;
		// Item 16 goes into free slot 1, with its id in row 0 and its count in row 2. Asking for 0
		// of it empties that slot again.
		Assert.True (pd.Item (16, 5));
		Assert.Equal (new[] { 16, 5 }, new[] { pd.Inventory [0, 1], pd.Inventory [2, 1] });
		Assert.True (pd.Item (16, 0));
		Assert.Equal (new[] { 0, 0 }, new[] { pd.Inventory [0, 1], pd.Inventory [2, 1] });

		Assert.True (pd.Item (1, 18));
		Assert.Equal (1, pd.Inventory [0, 18]);
		// With item 1 placed in slot 18, adding item 2 fails and none of it is held.
		Assert.False (pd.Item (2, 1));
		Assert.Equal (0, pd.Item (2));
		Assert.Equal (18, pd.Item (1));

		pd.SetInventory (0, 103, 16);
		pd.SetInventory (2, 103, 5);
		// Once slot 103 holds item 16, asking for 0 of it fails and the slot keeps its 5.
		Assert.False (pd.Item (16, 0));
		Assert.Equal (5, pd.Item (16));
		Assert.Equal (5, pd.Inventory [2, 103]);
	}

	[Fact]
	public void CurrencyFollowsTheLanguage ()
	{
		Start ();
		// Language 0 puts the sign in front and groups with commas. Language 1 groups with dots
		// and puts the sign after, and language 2 adds a space before it.
		Assert.Equal ("¥1,234,567", Main_menu.PD.Currency (1234567));
		Assert.Equal ("¥0", Main_menu.PD.Currency (0));
		Main_menu.Change_Language2 (1);
		Assert.Equal ("1.234.567¥", Main_menu.PD.Currency (1234567));
		Main_menu.Change_Language2 (2);
		Assert.Equal ("1.234.567 ¥", Main_menu.PD.Currency (1234567));
	}
}
