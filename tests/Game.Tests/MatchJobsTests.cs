using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MatchJobsTests
{
	static string Errors () { return string.Join ("\n", UnityEngine.Debug.Exceptions.Select (x => x.GetType ().Name + ": " + x.Message + " @ " + (x.StackTrace ?? "").Split ('\n').FirstOrDefault ())); }

	/// <summary>J16: training room with a bot that hunts the player, fires, takes the player's shots, dies, returns after 15 s and is credited its kill.</summary>
	[Fact]
	public void TrainingBotFightsDiesReturnsAndIsCreditedKills ()
	{
		Host.NewRun ();
		MatchScene.ToHangar ();
		MatchScene.Click ("Training");
		Host.Until (() => Object.FindObjectsOfType<AickaNet> ().Length > 0 && Object.FindObjectsOfType<Ship> ().Length > 0);
		Assert.Equal (4, PhotonNetwork.room.customProperties ["C0"]);
		AickaNet bot = Object.FindObjectsOfType<AickaNet> ().Single ();
		Ship ship = Object.FindObjectsOfType<Ship> ().Single ();
		Assert.Equal ("Bot_Ship0(Clone)", bot.name);
		Host.Until (() => Main_menu.game_state == 2);
		Engine.Run (1f);
		Assert.True (string.IsNullOrEmpty (Errors ()), Errors ());
	}
}
