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

	/// <summary>J16: training room with a bot that hunts the player, fires, takes the player's shots, dies, returns after 15 s and is credited its kill.</summary>
	[Fact]
	public void TrainingBotFightsDiesReturnsAndIsCreditedKills ()
	{
		Host.NewRun ();
		MatchScene.ToHangar ();
		Main_menu.p_levelm = 2; // a ranked player: the bot's life grows by 50 a rank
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
		RunUntil (() => Object.FindObjectsOfType<Strela_local> ().Any (s => s.strelec == 2), 5f);
		RunUntil (() => {
			if (!Object.FindObjectsOfType<Strela_local> ().Any (s => s.strelec == 1)) ship.SpawnStrela (1, bot.transform.position);
			return !bot.GetComponent<Collider> ().enabled;
		}, 30f);
		Assert.Equal ((byte)1, PhotonNetwork.player.customProperties ["Kills"]);
		Assert.False (bar.isAlive);

		// It comes back 15 s later at its spawn point with a full health bar.
		Engine.Run (14.5f);
		Assert.False (bot.GetComponent<Collider> ().enabled);
		Engine.Run (0.6f);
		Assert.True (bot.GetComponent<Collider> ().enabled);
		Assert.True (Vector3.Distance (bot.spawn_position, bot.transform.position) < 5f);
		Assert.Equal (1f, bar.lives);

		// Its shots (lasers and torpedoes) wear the player's hull down; the kill is credited to the bot.
		RunUntil (() => bot.kills == 1, 60f);
		Assert.Equal ((byte)1, PhotonNetwork.player.customProperties ["Death"]);
		Assert.True (string.IsNullOrEmpty (Errors ()), Errors ());
	}
}
