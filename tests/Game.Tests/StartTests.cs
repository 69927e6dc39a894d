/*
 * Checks that a second start from the saved prefs keeps the same LogPlayerID and fills caption 240
 * with GetText(240).
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
	[Fact]
	public void SecondStartKeepsPlayerIdAndShowsTexts ()
	{
		string prefs = Host.NewRun ();
		MenuScene.Build ();
		Engine.Run (1f);
		Engine.Quit ();
		// The id is read after Quit so that the value compared is the one the first run kept.
		string id = Main_menu.LogPlayerID;
		Assert.False (string.IsNullOrEmpty (id));

		Host.NewRun (prefs);
		MenuScene.Build ();
		Text caption = MenuScene.Label ("Caption", 240);
		Engine.Run (1f);
		Assert.Equal (id, Main_menu.LogPlayerID);
		Assert.False (string.IsNullOrEmpty (caption.text));
		Assert.Equal (Main_menu.PD.GetText (240), caption.text);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}
}
