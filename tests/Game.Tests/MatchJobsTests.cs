using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MatchJobsTests
{
	static string Errors () { return string.Join ("\n", UnityEngine.Debug.Exceptions.Select (x => x.GetType ().Name + ": " + x.Message + " @ " + (x.StackTrace ?? "").Split ('\n').FirstOrDefault ())); }

	/// <summary>Game time until <paramref name="done"/> holds (no real-time pauses), failing after <paramref name="seconds"/>.</summary>
	static void RunUntil (System.Func<bool> done, float seconds)
	{
		for (float t = 0f; !done (); t += 0.02f) {
			Assert.True (t < seconds, "timed out");
			Engine.Tick ();
		}
	}

	/// <summary>J16 and J17: training room with a bot that hunts the player and fires; the player locks it and fires at the lock until it dies; it returns after 15 s and is credited its kill.</summary>
	[Fact]
	public void TrainingBotFightsDiesReturnsAndIsCreditedKills ()
	{
		Host.NewRun ();
		MatchScene.ToHangar ();
		Main_menu.p_levelm = 2; // a ranked player: the bot's life grows by 50 a rank
		Main_menu.PD.SetInventory (3, 101, 5); // the laser upgraded to level 5: five times its damage
		Main_menu.PD.SetInventory (0, 110, 44); // a charged hull boost at level 4: the ship outlasts the bot's torpedoes while it fights
		Main_menu.PD.SetInventory (1, 110, Main_menu.item [44].durability);
		Main_menu.PD.SetInventory (3, 110, 4);
		MatchScene.Click ("Training");
		Host.Until (() => Object.FindObjectsOfType<AickaNet> ().Length > 0 && Object.FindObjectsOfType<Ship> ().Length > 0);
		Assert.Equal (4, PhotonNetwork.room.customProperties ["C0"]);
		AickaNet bot = Object.FindObjectsOfType<AickaNet> ().Single ();
		Ship ship = Object.FindObjectsOfType<Ship> ().Single ();
		RunUntil (() => Main_menu.game_state == 2, 15f);
		GUI_ShipNames bar = Object.FindObjectsOfType<GUI_ShipNames> ().Single (g => g.go == bot.gameObject);

		// The bot locks on the player's ship and fires; the player's shots bring it down, the kill is the player's.
		Engine.Run (1f);
		Assert.Equal (ship.transform, bot.Target);
		Assert.Null (GameObject.Find ("New Game Object")); // its aim check leaves no object behind
		RunUntil (() => Object.FindObjectsOfType<Strela_local> ().Any (s => s.strelec == 2), 15f); // after a dodge (5 s) when it comes too close
		Strela_local torpedo = null;
		RunUntil (() => (torpedo = Object.FindObjectsOfType<Strela_local> ().FirstOrDefault (s => s.strelec == 2 && s.torpedo)) != null, 5f);
		Assert.Equal (ship.gameObject, torpedo.zamerany_obj); // its torpedo flies at its target

		// The player turns after it: it locks by itself (its marker shown), and the lasers fired at the lock bring it down.
		RunUntil (() => { Host.Steer (ship.transform, bot.transform); return Main.zamerany_obj == bot.gameObject; }, 30f);
		Assert.Contains (Object.FindObjectsOfType<LockCursor> (), m => m.Target == bot.gameObject);
		KeyController fire = new GameObject ("FireButton").AddComponent<KeyController> ();
		fire.startstrelba ();
		RunUntil (() => { Host.Steer (ship.transform, bot.transform); return !bot.GetComponent<Collider> ().enabled; }, 30f);
		fire.stopstrelba ();
		Assert.Equal ((byte)1, PhotonNetwork.player.customProperties ["Kills"]);
		Assert.False (bar.isAlive);

		// It comes back 15 s later at its spawn point with a full health bar.
		Engine.Run (14.5f);
		Assert.False (bot.GetComponent<Collider> ().enabled);
		RunUntil (() => bot.GetComponent<Collider> ().enabled, 0.6f);
		Assert.True (Vector3.Distance (bot.spawn_position, bot.transform.position) < 5f);
		Assert.Equal (1f, bar.lives);

		// Its shots (lasers and torpedoes) wear the player's hull down; the kill is credited to the bot.
		RunUntil (() => bot.kills == 1, 60f);
		Assert.Equal ((byte)1, PhotonNetwork.player.customProperties ["Death"]);
		Assert.True (string.IsNullOrEmpty (Errors ()), Errors ());
	}

	/// <summary>J16: a bot whose shot is blocked looks for an eye point that sees the player; finding none, it looks again the next time, and flies to the eye that sees.</summary>
	[Fact]
	public void BlockedBotSearchesEyesAgainAfterFindingNone ()
	{
		Host.NewRun ();
		MatchScene.ToHangar ();
		MatchScene.Click ("Training");
		RunUntil (() => Main_menu.game_state == 2, 30f);
		AickaNet bot = Object.FindObjectsOfType<AickaNet> ().Single ();
		Ship ship = Object.FindObjectsOfType<Ship> ().Single ();
		GameObject rock = new GameObject ("Rock") { layer = MatchScene.ObstacleLayer };
		rock.transform.position = (bot.transform.position + ship.transform.position) / 2f;
		rock.AddComponent<SphereCollider> ().radius = 10f;
		GameObject ceiling = new GameObject ("Ceiling") { layer = MatchScene.ObstacleLayer };
		ceiling.transform.position = new Vector3 (0f, 150f, 0f);
		ceiling.AddComponent<BoxCollider> ().size = new Vector3 (4000f, 1f, 4000f);

		// The rock blocks its shot, the ceiling the eyes' view: no eye is found.
		RunUntil (() => Main_menu.NeedEye, 2f);
		Engine.Run (0.3f);
		Object.Destroy (ceiling);
		// The eyes see the player again: the next search finds one and the bot turns up to it.
		RunUntil (() => bot.transform.forward.y > 0.5f, 3f);
		Assert.True (string.IsNullOrEmpty (Errors ()), Errors ());
	}

	/// <summary>J17 (first part): hits take the shield down 10 a hit before the hull; death shows the respawn fader, counts Death, and the ship respawns whole; with its shield shot down, the shield slot's icon blinks until key 5 charges the shield from the battery.</summary>
	[Fact]
	public void HitsLowerShieldThenHullAndDeathRespawns ()
	{
		Host.NewRun ();
		MatchScene.ToHangar ();
		Main_menu.PD.SetInventory (0, 109, 30); // a shield generator
		Main_menu.PD.SetInventory (0, 107, 58); // a charged battery
		Main_menu.PD.SetInventory (1, 107, 500);
		MatchScene.Click ("Training");
		Host.Until (() => Object.FindObjectsOfType<AickaNet> ().Length > 0 && Object.FindObjectsOfType<Ship> ().Length > 0);
		AickaNet bot = Object.FindObjectsOfType<AickaNet> ().Single ();
		Ship ship = Object.FindObjectsOfType<Ship> ().Single ();
		Engine.Tick ();
		Assert.Equal (100, Main.gui_shield);

		RunUntil (() => Main.gui_shield < 100, 60f);
		Assert.Contains (Main.gui_shield, new short[] { 90, 80 }); // 10 a hit: a laser and a torpedo can land in one frame
		Assert.True (ship.p_hull_min < ship.p_hull_max);
		RunUntil (() => !ship.isalive, 60f);
		Assert.True (ship.p_hull_min <= 0);
		Assert.Equal ((byte)1, PhotonNetwork.player.customProperties ["Death"]);
		Image fader = GameObject.Find ("RespawnFader").GetComponent<Image> ();
		Assert.True (fader.enabled);
		Assert.False (ship.GetComponent<Collider> ().enabled);

		RunUntil (() => ship.isalive, 11f);
		Assert.Equal (ship.p_hull_max, ship.p_hull_min);
		Assert.True (ship.GetComponent<Collider> ().enabled);
		Engine.Run (0.1f);
		Assert.False (fader.enabled);

		// Caught in its hidden phase, the blink ends with the icon shown.
		Image icon = GameObject.Find ("Weaponx9").GetComponent<Image> ();
		RunUntil (() => Main.gui_shield == 0 && !icon.enabled, 60f);
		new GameObject ("EnergyButton").AddComponent<KeyController> ().button_num = (int)Main.keync.energy;
		Input.Set (KeyCode.Alpha5, true);
		Engine.Tick ();
		Input.Set (KeyCode.Alpha5, false);
		Engine.Run (0.1f);
		Assert.Equal (300, Main_menu.PD.Inventory [1, 107]);
		Assert.True (icon.enabled);
		Assert.True (string.IsNullOrEmpty (Errors ()), Errors ());
	}

	/// <summary>J19: Enter opens the chat in play; the line typed goes by the Chat RPC to every player and shows in the message log.</summary>
	[Fact]
	public void EnterOpensChatAndTheLineIsShown ()
	{
		Host.NewRun ();
		MatchScene.ToHangar ();
		Main_menu.p_levelm = Main_menu.chat_level_available;
		MatchScene.Click ("Training");
		RunUntil (() => Main_menu.game_state == 2, 30f);
		GameObject input = GameObject.Find ("DownTextWin").transform.Find ("ChatInput").gameObject;
		Assert.False (input.activeSelf);

		Input.Set (KeyCode.Return, true);
		Engine.Tick ();
		Input.Set (KeyCode.Return, false);
		Engine.Tick ();
		Assert.True (Main_menu.chatopen);
		Assert.True (input.activeSelf);

		InputField field = input.GetComponent<InputField> ();
		field.text = "hello pilots";
		field.onEndEdit.Invoke (field.text);
		Assert.Equal (string.Empty, field.text);
		Engine.Tick ();
		Assert.Contains (Object.FindObjectsOfType<Text> (), t => t.text.Contains ("You: hello pilots"));
		Assert.True (string.IsNullOrEmpty (Errors ()), Errors ());
	}

	/// <summary>J18: the round ends (state 7) with the result table of players and bots and the best player award; the next round follows.</summary>
	[Fact]
	public void RoundEndShowsTableAwardsBestPlayerAndStartsNextRound ()
	{
		Host.NewRun ();
		MatchScene.ToHangar ();
		Main_menu.staticmin = 1; // a one-minute round
		Main_menu.PD.SetInventory (0, 110, 44); // a hull boost upgraded to level 2, charged
		Main_menu.PD.SetInventory (1, 110, Main_menu.item [44].durability);
		Main_menu.PD.SetInventory (3, 110, 2);
		MatchScene.Click ("Training");
		RunUntil (() => Main_menu.game_state == 2, 30f);
		AickaNet bot = Object.FindObjectsOfType<AickaNet> ().Single ();
		Ship ship = Object.FindObjectsOfType<Ship> ().Single ();
		short hull = ship.p_hull_max;
		Assert.Equal (Main_menu.ship_hull [Main_menu.p_shipm] + 2 * Main_menu.item [44].damage_min, hull);
		RunUntil (() => {
			if (bot.GetComponent<Collider> ().enabled && !Object.FindObjectsOfType<Strela_local> ().Any (s => s.strelec == 1)) ship.SpawnStrela (1, bot.transform.position);
			return (byte)PhotonNetwork.player.customProperties ["Kills"] == 2;
		}, 50f);
		int loot = Main_menu.p_lootpoints;

		RunUntil (() => Main_menu.game_state == 7, 70f);
		Engine.Run (0.1f);
		Assert.True (GameObject.Find ("EndGameFader").GetComponent<Image> ().enabled);
		Assert.Equal (hull, ship.p_hull_max); // the ship is set up anew as at its start
		Transform table = GameObject.Find ("PlayersContainer").transform;
		Assert.Equal (2, table.childCount);
		Assert.Equal (PhotonNetwork.player.name, table.GetChild (0).Find ("Name").GetComponent<Text> ().text);
		Assert.Equal ("2", table.GetChild (0).Find ("Kills").GetComponent<Text> ().text);
		Assert.Equal ("Bot", table.GetChild (1).Find ("Name").GetComponent<Text> ().text);
		Assert.Equal ("2", table.GetChild (1).Find ("Deaths").GetComponent<Text> ().text);
		Assert.Null (GameObject.Find ("MapSelect")); // no vote in training

		Engine.Run (1.1f);
		Assert.NotNull (GameObject.Find ("Reward"));
		Assert.Equal (loot + 1, Main_menu.p_lootpoints);

		RunUntil (() => Main_menu.game_state == 2, Main_menu.staticNsec + 2f);
		Engine.Tick ();
		Assert.Equal ((byte)0, PhotonNetwork.player.customProperties ["Kills"]);
		Assert.False (GameObject.Find ("EndGameFader").GetComponent<Image> ().enabled);
		Assert.True (string.IsNullOrEmpty (Errors ()), Errors ());
	}

	/// <summary>J17: a bonus (Bonus1-4) appears in play; the ship that flies into it picks it up and it is gone.</summary>
	[Fact]
	public void BonusAppearsAndIsPickedUp ()
	{
		Host.NewRun ();
		MatchScene.ToHangar ();
		MatchScene.Click ("Training");
		RunUntil (() => Main_menu.game_state == 2, 30f);
		Ship ship = Object.FindObjectsOfType<Ship> ().Single ();
		RunUntil (() => Object.FindObjectsOfType<AddMarker> ().Any (), 12f);
		AddMarker bonus = Object.FindObjectsOfType<AddMarker> ().Single ();
		Assert.StartsWith ("Bonus", bonus.name);
		Assert.Equal (1, Main_menu.numofbonus);

		ship.transform.position = bonus.transform.position; // the ship flies into it
		Engine.Run (0.1f);
		Assert.True (bonus == null);
		Assert.Equal (0, Main_menu.numofbonus);
		Assert.Equal (1, Main_menu.STAT_BonusGrab);
		Assert.True (string.IsNullOrEmpty (Errors ()), Errors ());
	}

	/// <summary>Training with a skilled turret hacker (item 103) in action slot 5; the map's turret, set ahead of the player, locked by the reticle once it has sat on its label two seconds.</summary>
	static TurretAI TrainingWithTurretLocked ()
	{
		Host.NewRun ();
		MatchScene.ToHangar ();
		Main_menu.PD.SetInventory (0, 105, 103); // a turret hacker
		Main_menu.PD.SetInventory (1, 105, Main_menu.item [103].durability);
		Main_menu.aicka [Main_menu.item [103].consumable].level = 250; // a skilled hacking AI: the first try succeeds, before the bot can wear the ship down
		MatchScene.Click ("Training");
		RunUntil (() => Main_menu.game_state == 2, 30f);
		TurretAI turret = Object.FindObjectsOfType<TurretAI> ().Single ();
		Engine.Tick ();
		Transform cam = Camera.main.transform;
		turret.transform.position = cam.position + cam.forward * 300f;
		RunUntil (() => Main.zamerany_obj == turret.gameObject, 10f);
		return turret;
	}

	/// <summary>J17 (hacking): the turret hacker in action slot 5 (BScript 7) hacks the map's locked turret, which then aims past its owner at the bot and wears it down.</summary>
	[Fact]
	public void HackedTurretFiresAtTheBot ()
	{
		TurretAI turret = TrainingWithTurretLocked ();
		AickaNet bot = Object.FindObjectsOfType<AickaNet> ().Single ();
		BScript hacker = GameObject.Find ("Weapon5").GetComponent<BScript> ();
		Assert.Equal (7, hacker.typ_progress);
		RunUntil (() => {
			if (!Main.hacking) hacker.OnPointerClick (null);
			return Main_menu.STAT_TurretsHacked > 0;
		}, 120f);
		GUI_ShipNames label = Object.FindObjectsOfType<GUI_ShipNames> ().Single (g => g.go == turret.gameObject);
		Assert.StartsWith (PhotonNetwork.player.name + "'s Turret", label.namex);

		GUI_ShipNames bar = Object.FindObjectsOfType<GUI_ShipNames> ().Single (g => g.go == bot.gameObject);
		RunUntil (() => Object.FindObjectsOfType<Strela_local> ().Any (s => s.strelec == 3), 5f);
		Assert.Equal (bot.transform, turret.Target);
		RunUntil (() => bar.lives < 1f, 10f);
		Assert.True (string.IsNullOrEmpty (Errors ()), Errors ());
	}

	/// <summary>J17 (hacking): a hack whose lock is gone before its bar ends fails: no laser to nothing, no hack counted or sent, the bar removed.</summary>
	[Fact]
	public void HackWhoseLockGoesFails ()
	{
		TurretAI turret = TrainingWithTurretLocked (); // with its lock kept, the try would succeed
		BScript hacker = GameObject.Find ("Weapon5").GetComponent<BScript> ();
		RunUntil (() => { hacker.OnPointerClick (null); return Main.hacking; }, 60f);

		int hacked = Main_menu.STAT_TurretsHacked;
		Transform cam = Camera.main.transform;
		turret.transform.position = cam.position - cam.forward * 300f; // out of sight: the reticle does not lock it again
		Main.destroylock = true; // as TurretAI drops the lock
		Engine.Run (3f);
		Assert.False (Main.hacking);
		Assert.Null (GameObject.Find ("ProgressBar(Clone)"));
		Assert.Equal (hacked, Main_menu.STAT_TurretsHacked);
		Assert.DoesNotContain (PhotonNetwork.player.name, Object.FindObjectsOfType<GUI_ShipNames> ().Single (g => g.go == turret.gameObject).namex);
		Assert.True (string.IsNullOrEmpty (Errors ()), Errors ());
	}
}
