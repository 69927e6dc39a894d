using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests
{
	static string Errors () { return string.Join ("\n", System.Linq.Enumerable.Select (UnityEngine.Debug.Exceptions, x => x.GetType ().Name + ": " + x.Message + " @ " + (x.StackTrace ?? "").Split ((char)10)[0])); }

	/// <summary>Ticks until <paramref name="done"/> holds; fails with the game's exceptions if it never does.</summary>
	static void Until (System.Func<bool> done, float seconds = 15f)
	{
		Assert.True (Engine.RunUntil (done, seconds), "timed out\n" + Errors ());
	}

	/// <summary>J20: speed up, fire the charged laser at an Aicka until it explodes, its loot goes to the bag and the quest, experience is given; the Aicka fires back.</summary>
	[Fact]
	public void FlightFightKillsAickaForLootAndExperience ()
	{
		Host.NewRun ();
		StoryScene.Start ();
		Main_menu.PD.SetInventory (0, 101, 1);
		Main_menu.PD.SetInventory (1, 101, Main_menu.item [1].durability);
		Main_menu.PD.SetInventory (3, 101, 1);
		Main_menu.PD.Quest (802, 1);
		StoryScene.Fly ();
		Engine.Run (0.5f);

		new GameObject ("JumpList").AddComponent<JumpClick> ().JumpTo (1);
		Until (() => Main_menu.space_type == 1);
		new GameObject ("SpeedButtons").AddComponent<SetSpeed> ().ChangeSpeed (2);
		Until (() => Camera_move.Speed > 0.2f);
		Camera_move.setSpeed = 0;
		Until (() => Camera_move.Speed == 0f);

		Transform cam = Camera.main.transform;
		Aicka enemy = StoryScene.Enemy (cam.position + cam.forward * 300f, 30,
			new AAAProcessing.Drop { item_id = 100, value = 2, chance = 100 },
			new AAAProcessing.Drop { item_id = 280, value = 1, chance = 100, instant_loot = true });
		enemy.transform.LookAt (StoryScene.ship.transform.position);
		short hull = StoryScene.ship.p_hull_min;
		int exp = Main_menu.p_exp;

		KeyController fire = new GameObject ("FireButton").AddComponent<KeyController> ();
		fire.startstrelba ();
		int hits = 0, life = enemy.life;
		Until (() => {
			if (enemy.life < life) { hits++; life = enemy.life; }
			return !enemy.gameObject.activeSelf;
		}, 30f);
		fire.stopstrelba ();
		Until (() => Main_menu.Loot_size == 0);

		Assert.True (hits >= 2);
		Assert.Equal (exp + enemy.expa, Main_menu.p_exp);
		Assert.Equal (1, Main_menu.PD.Item (280));
		Assert.Equal (1, Main_menu.PD.Item (100));
		Assert.True (StoryScene.ship.p_hull_min < hull);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	/// <summary>J22: JumpClick.JumpTo switches the area through Change_space: its objects (Objekty), sun (Suns) and name (SpaceNameFade).</summary>
	[Fact]
	public void JumpToAnotherAreaSwitchesItsObjectsSunAndName ()
	{
		Host.NewRun ();
		StoryScene.Start ();
		StoryScene.Fly ();
		GameObject rock = new GameObject ("Rock1");
		MeshRenderer rockRenderer = rock.AddComponent<MeshRenderer> ();
		rock.AddComponent<Objekty> ().VisibleIn = 1;
		rock.GetComponent<Objekty> ().VisibleIn2 = 1;
		Light sun = new GameObject ("Sun1").AddComponent<Light> ();
		sun.enabled = false;
		sun.gameObject.AddComponent<Suns> ().VisibleIn = 1;
		GameObject target = new GameObject ("Arrival");
		target.transform.position = new Vector3 (5000f, 0f, 0f);
		Engine.Run (0.5f);
		Assert.False (rockRenderer.enabled);

		JumpClick jump = new GameObject ("JumpButton").AddComponent<JumpClick> ();
		jump.jumpspawn = target;
		jump.JumpTo (1);
		Engine.Run (0.5f);

		Assert.Equal (1, Main_menu.space_type);
		Assert.True (rockRenderer.enabled);
		Assert.True (sun.enabled);
		Assert.Equal (target.transform.position, StoryScene.ship.transform.position);
		Text name = GameObject.Find ("SpaceName").GetComponent<Text> ();
		Assert.Equal (Main_menu.PD.GetText (91), name.text);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}
}
