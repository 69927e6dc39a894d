/*
 * Drives the hangar into online matches through the buttons a player presses, waits for a ship to
 * spawn, checks the room and player properties, then leaves through the exit panel back to scene
 * 1. Enter and Leave wrap the click, wait and settle steps that the second test repeats three
 * times. Each test starts with Host.NewRun and ends by asserting that no exception was logged.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MatchTests
{
	[Fact]
	public void BattleSpawnsShipWaitsAloneAndExitReturnsLoadoutToHangar ()
	{
		Host.NewRun ();
		MatchScene.ToHangar ();
		// Row 0 of slot 101 is read before the match so the end of the test can show it stays the
		// same while row 1 takes the value set in the match.
		int item = Main_menu.PD.Inventory [0, 101];
		Assert.NotEqual (0, item);

		MatchScene.Click ("Battle");
		Assert.True (GameObject.Find ("SciFiDoorsSep").GetComponent<OpenDoors> ().Open_Doors);
		Host.Until (() => Object.FindObjectsOfType<Ship> ().Length > 0);
		Engine.Run (0.1f);

		Room room = PhotonNetwork.room;
		// The active scene is SpaceType plus 2, so SpaceType 1 means build index 3.
		byte space = (byte)room.customProperties ["SpaceType"];
		Assert.Equal (1, room.customProperties ["C0"]);
		Assert.Equal (space + 2, SceneManager.GetActiveScene ().buildIndex);
		Ship ship = Object.FindObjectsOfType<Ship> ().Single ();
		Assert.Equal ("Main_Ship" + Main_menu.p_shipm + "(Clone)", ship.name);
		Assert.True (ship.photonView.isMine);
		Transform spawn = GameObject.Find ("LocalSpawns").GetComponent<Spawns> ().spawnPoint [0];
		// The ship is placed within 15.5 units of the first local spawn point, not exactly on it.
		Assert.True (Vector3.Distance (spawn.position, ship.transform.position) <= 15.5f);
		Assert.Equal (4, Main_menu.game_state);
		// game_state 4 is also written into the room as the byte GState.
		Assert.Equal ((byte)4, room.customProperties ["GState"]);
		Assert.Equal (1, room.customProperties ["Group1"]);
		Assert.True (GameObject.Find ("WaitFade" + space) != null);

		// After exit this value must appear in both MultakInv at index p_shipm + 1 and row 1, and
		// row 0 must keep the earlier item.
		Main_menu.PD.SetInventory (1, 101, 1234); // spent in the match
		MatchScene.Click ("ExitButton");
		Assert.True (GameObject.Find ("ExitPanel") != null);
		MatchScene.Click ("RealExit");
		Host.Until (() => SceneManager.GetActiveScene ().buildIndex == 1 && GameObject.Find ("Battle") != null);
		Assert.False (PhotonNetwork.inRoom);
		// The room object from before the exit is still read here, and Group1 has dropped back to
		// 0.
		Assert.Equal (0, room.customProperties ["Group1"]);
		Assert.Equal (0, Main_menu.game_state);
		Assert.Equal (1234, Main_menu.MultakInv [Main_menu.p_shipm + 1, 1, 1]);
		Assert.Equal (item, Main_menu.PD.Inventory [0, 101]);
		Assert.Equal (1234, Main_menu.PD.Inventory [1, 101]);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	/// <summary>
	/// Single throws if more than one Ship exists, so this also checks that the player is alone.
	/// </summary>
	static Ship Enter (string button)
	{
		MatchScene.Click (button);
		Host.Until (() => Object.FindObjectsOfType<Ship> ().Length > 0);
		Engine.Run (0.1f);
		return Object.FindObjectsOfType<Ship> ().Single ();
	}

	/// <summary>
	/// Both exit buttons are clicked with no check between them, then the test waits until scene 1
	/// with its Battle button is back.
	/// </summary>
	static void Leave ()
	{
		MatchScene.Click ("ExitButton");
		MatchScene.Click ("RealExit");
		Host.Until (() => SceneManager.GetActiveScene ().buildIndex == 1 && GameObject.Find ("Battle") != null);
	}

	[Fact]
	public void TeamBattleJoinsBlueTeamThenPrivateRoomTakesItsName ()
	{
		Host.NewRun ();
		MatchScene.ToHangar ();
		Ship ship = Enter ("TeamBattle");
		// In these tests C0 is 1 for a plain public match, 0 for a team match and 3 for a private
		// room.
		Assert.Equal (0, PhotonNetwork.room.customProperties ["C0"]);
		// The team byte 1 agrees with myTeam and ship.team, and the ship sits exactly on the first
		// team-1 spawn point.
		Assert.Equal ((byte)1, PhotonNetwork.player.customProperties ["Team"]);
		Assert.Equal (1, Main_menu.myTeam);
		Assert.Equal (1, ship.team);
		Assert.Equal (GameObject.Find ("LocalSpawns").GetComponent<Spawns> ().Team1spawnPoint [0].position, ship.transform.position);
		Assert.Equal (Main_menu.p_namem, GameObject.Find ("PlayersContainerTB").transform.GetChild (0).Find ("Name").GetComponent<Text> ().text);
		Leave ();

		// the hangar's quick button (10) then joins a plain public match, not another team one
		MenuScript quick = new GameObject ("QuickBattle").AddComponent<MenuScript> ();
		quick.menu_button_num = 10;
		quick.OnPointerDown (new UnityEngine.EventSystems.PointerEventData (UnityEngine.EventSystems.EventSystem.current));
		Host.Until (() => Object.FindObjectsOfType<Ship> ().Length > 0);
		Engine.Run (0.1f);
		Assert.Equal (1, PhotonNetwork.room.customProperties ["C0"]);
		Assert.Equal ((byte)0, PhotonNetwork.player.customProperties ["Team"]);
		// Find returns null, so the implicit bool conversion gives false and the team player list
		// is absent.
		Assert.False (GameObject.Find ("PlayersContainerTB"));
		Leave ();

		MatchScene.Click ("PrivateBattle");
		// One tick lets the private panel fill its name field before the test reads it.
		Engine.Tick ();
		string name = GameObject.Find ("PrivateRoomName").GetComponent<InputField> ().text;
		Assert.False (string.IsNullOrEmpty (name));
		Enter ("PrivateStartButton");
		Assert.Equal (name, PhotonNetwork.room.name);
		Assert.Equal (3, PhotonNetwork.room.customProperties ["C0"]);
		Assert.False (Main_menu.TeamBattle);
		Assert.Equal (4, Main_menu.game_state);
		Leave ();
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}
}
