/*
 * Each test starts a fresh run with Host.NewRun, builds the dialogue scene and lets the engine run
 * half a second before touching anything. It then drives the windows through the buttons and
 * handlers that DialogueScene.Build wired, and checks both the UI texts and the Main_menu state
 * behind them. Every test ends by asserting that UnityEngine.Debug.Exceptions is empty, so an
 * exception raised inside any frame fails the test even when all other assertions pass.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class DialogueTests
{
	/// <summary>
	/// Goes through IPointerClickHandler so a Button and a BJobsScript are clicked the same way; a
	/// component without that interface makes the cast throw.
	/// </summary>
	static void Click (Component c) { ((IPointerClickHandler)c).OnPointerClick (new PointerEventData (EventSystem.current)); }

	/// <summary>
	/// Transform.Find returns null for a missing child, and reading .gameObject from that null then
	/// throws.
	/// </summary>
	static GameObject Container (GameObject window, string name) { return window.transform.Find (name).gameObject; }

	[Fact]
	public void NpcDialogueShowsTextAndChoices ()
	{
		Host.NewRun ();
		DialogueScene s = DialogueScene.Build ();
		Engine.Run (0.5f);
		// The DialogController sits on the Dialog parent of Body, so GetComponentInParent reaches
		// it from the body label.
		s.Body.GetComponentInParent<DialogController> ().SetDialog ("NPC");
		Engine.Run (0.1f);
		Assert.Equal ("Hello, " + Main_menu.p_namem + ". Rank " + Main_menu.p_levelm + ".", s.Body.text);
		Assert.Equal ("Station", s.Speaker.text);
		Assert.Equal (new[] { "Any jobs?", "Goodbye." }, s.ChoiceTexts.Take (2).Select (t => t.text));
		// Two dialogue choices leave the first two of the five buttons active and the other three
		// hidden.
		Assert.Equal (new[] { true, true, false, false, false }, s.ChoiceButtons.Select (b => b.activeSelf));
		Assert.True (s.Talk [1].GetComponent<Collider> ().enabled);
		Assert.False (s.Talk [2].GetComponent<Collider> ().enabled);

		// This button's listener calls SelectDialog.ChangeDialog(1), as wired in Build.
		Click (s.ChoiceButtons [0].GetComponent<Button> ());
		Engine.Run (0.1f);
		Assert.Equal ("See the job board.", s.Body.text);
		Assert.Equal ("Back.", s.ChoiceTexts [0].text);
		Assert.Equal (new[] { true, false }, s.ChoiceButtons.Take (2).Select (b => b.activeSelf));

		// Talk[0] has num 0; its OnMouseDown brings back the greeting, which is why only the
		// "Hello, " prefix is checked.
		Engine.Call (s.Talk [0], "OnMouseDown");
		Engine.Run (0.1f);
		Assert.StartsWith ("Hello, ", s.Body.text);
		// The second button calls ChangeDialog(2), the "Goodbye." choice, which leaves the body
		// text empty.
		Click (s.ChoiceButtons [1].GetComponent<Button> ());
		Engine.Run (0.1f);
		Assert.Equal ("", s.Body.text);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	[Fact]
	public void TakenJobStartsQuestThatLootCompletes ()
	{
		Host.NewRun ();
		DialogueScene s = DialogueScene.Build ();
		Engine.Run (0.5f);
		// The Jobs button toggles the Jobs panel and then fills JobsContainer from the jobRow
		// prefab.
		Click (s.JobsButton);
		Engine.Run (0.1f);
		GameObject jobs = Container (s.Jobs, "JobsContainer");
		Assert.Equal (4, jobs.transform.childCount);
		GameObject scan = DialogueScene.RowOf (jobs, "Kbasic3", "Scan asteroids");
		Assert.Equal ("Asteroid jobs", DialogueScene.TextOf (scan, "Name"));
		Click (scan.transform.Find ("Button").GetComponent<BJobsScript> ());
		Engine.Run (0.1f);
		Assert.Equal (1, Main_menu.PD.Quest (800));
		// The row is looked up again rather than reused, so the check holds whether or not taking
		// the job rebuilt the list.
		scan = DialogueScene.RowOf (jobs, "Kbasic3", "Scan asteroids");
		Assert.EndsWith (".... taken", DialogueScene.TextOf (scan, "Kbasic3"));
		Assert.False (scan.transform.Find ("Button").gameObject.activeSelf);

		Click (s.QuestsButton);
		Engine.Run (0.1f);
		GameObject quests = Container (s.Quests, "QuestsContainer");
		GameObject quest = quests.transform.GetChild (0).gameObject;
		Assert.Equal (1, quests.transform.childCount);
		Assert.Equal ("Asteroid scan ", DialogueScene.TextOf (quest, "Name"));
		Assert.Equal ("Scan data (Quest item from scanning.): 0 / 3", DialogueScene.TextOf (quest, "Need"));

		for (int i = 2; i >= 1; i--) { // taken from the top: a stack of one, then of two, each counted whole
			// Column 0 is the item id, 1 its durability, 2 the stack count i and 3 its rank;
			// Loot_size then grows, so the second pass writes the next column. The stacks of 2 and
			// 1 give the 3 that the quest needs and that Item(89) reports.
			Main_menu.Loot [0, Main_menu.Loot_size] = 89;
			Main_menu.Loot [1, Main_menu.Loot_size] = Main_menu.item [89].durability;
			Main_menu.Loot [2, Main_menu.Loot_size] = i;
			Main_menu.Loot [3, Main_menu.Loot_size] = Main_menu.item [89].rank;
			Main_menu.Loot_size++;
		}
		s.Content.LootContent ();
		// The Loot panel carries Autoloot, so the wait ends once the panel has taken the loot and
		// switched itself off.
		Host.Until (() => !s.Loot.activeSelf);
		Assert.Equal (2, Main_menu.PD.Quest (800));
		Assert.Equal (3, Main_menu.PD.Item (89));
		// Each press toggles the panel and reruns QuestsContent. Two presses therefore rebuild the
		// list while leaving the panel in the state the earlier press left it.
		Click (s.QuestsButton);
		Click (s.QuestsButton);
		Engine.Run (0.1f);
		quest = quests.transform.GetChild (0).gameObject;
		Assert.Equal ("Completed", DialogueScene.TextOf (quest, "Need"));
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	[Fact]
	public void AiSkillLevelsUpAndRaisesItsChance ()
	{
		Host.NewRun ();
		DialogueScene s = DialogueScene.Build ();
		Engine.Run (0.5f);
		// AiWindow is the WinManager built for window 4 with AiPanel as its panel.
		s.AiWindow.OpenWin ();
		Engine.Run (0.1f);
		GameObject list = Container (s.AiPanel, "AIContainer");
		GameObject crit = DialogueScene.RowOf (list, "Name", "Critical hit");
		// The next value is 0.32 above the current one, which is one level's step.
		Assert.Equal (new[] { "0", "+5.02%", "+5.34%", "0/10" }, new[] { "Level", "AktualValue", "NextValue", "lvlname3" }.Select (f => DialogueScene.TextOf (crit, f)));
		crit.GetComponent<AllFunctionButton> ().OnSelect (new BaseEventData (EventSystem.current));
		Assert.Equal ("Critical hit ", s.TooltipAI.transform.Find ("Basic1").GetComponent<Text> ().text);
		Assert.Equal ("Chance of a double-damage hit.", s.TooltipAI.transform.Find ("Basic3").GetComponent<Text> ().text);

		// Ten single points fill the 0/10 counter of skill 1.
		for (int i = 0; i < 10; i++) Main.AddAIExp (1, 1);
		Assert.Contains ("reached a new level!", Main.addtext);
		s.Ai.ReadAIinv (s.AiRow);
		Engine.Run (0.1f);
		crit = DialogueScene.RowOf (list, "Name", "Critical hit");
		// After the level-up, the old next value (+5.34%) becomes the current value and the
		// counter restarts at 0/10.
		Assert.Equal (new[] { "1", "+5.34%", "0/10" }, new[] { "Level", "AktualValue", "lvlname3" }.Select (f => DialogueScene.TextOf (crit, f)));

		// Repair (skill 2) at level 4 adds (int)(1.02 + 4 * 0.32) = 2 to the 45 % of the ship's damaged rank-1 laser.
		for (int i = 0; i < 100 && Main_menu.aicka [2].level < 4; i++) Main.AddAIExp (2, 1);
		Main_menu.PD.SetInventory (1, 101, 5000);
		// This button only toggles the window. RepairContent runs from the Toggle21 tab's
		// listener, so the row checked below comes through that path.
		Click (s.RepairButton);
		Engine.Run (0.1f);
		GameObject repair = Container (s.Repair, "RepairContainer").transform.GetChild (0).gameObject;
		// The 45 % repair chance plus the 2 from the level-4 skill gives 47 %.
		Assert.Equal ("47%", DialogueScene.TextOf (repair, "Kbasic2"));
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}
}
