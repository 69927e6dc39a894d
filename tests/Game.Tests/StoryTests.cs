using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests
{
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
		if (UnityEngine.Debug.Exceptions.Count > 0) Assert.Fail (string.Join ("\n", System.Linq.Enumerable.Select (UnityEngine.Debug.Exceptions, x => x.ToString ().Split ((char)10)[0] + " @ " + (x.StackTrace ?? "").Split ((char)10)[0])));

		new GameObject ("SpeedButtons").AddComponent<SetSpeed> ().ChangeSpeed (2);
		Host.Until (() => Camera_move.Speed > 0.2f);
		Camera_move.setSpeed = 0;
		Host.Until (() => Camera_move.Speed == 0f);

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
		Host.Until (() => {
			if (enemy.life < life) { hits++; life = enemy.life; }
			return !enemy.gameObject.activeSelf;
		}, 30f);
		fire.stopstrelba ();
		Host.Until (() => Main_menu.Loot_size == 0);

		Assert.True (hits >= 2);
		Assert.Equal (exp + enemy.expa, Main_menu.p_exp);
		Assert.Equal (1, Main_menu.PD.Item (280));
		Assert.Equal (1, Main_menu.PD.Item (100));
		Assert.True (StoryScene.ship.p_hull_min < hull);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}
}
