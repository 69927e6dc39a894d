// The start: does Unity's part for the menu scene, ticks it a few seconds, then prints what the game
// computed. With http_proxy pointing at the web server stand-in, the news and leaderboard come from it.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static int Main (string[] args)
	{
		if (Array.IndexOf (args, "--log") >= 0) UnityEngine.Debug.Sink = Console.WriteLine;
		Main_menu menu = MenuScene.Build ();
		Text caption = MenuScene.Label ("Caption", 240);
		Text news = menu.web_info.transform.Find ("TextWeb").GetComponent<Text> ();
		Text best = menu.lb_name [0].transform.Find ("Name1").GetComponent<Text> ();
		Engine.RunUntil (() => news.text != string.Empty && best.text != string.Empty, 5f);
		Engine.Run (1f);
		Engine.Quit ();
		Console.WriteLine ("Player: " + Main_menu.p_namem);
		Console.WriteLine ("Player id: " + Main_menu.LogPlayerID);
		Console.WriteLine ("Money: " + Main_menu.PD.Currency (Main_menu.moneym));
		Console.WriteLine ("Language " + Main_menu.Setting_language + ": " + caption.text);
		Console.WriteLine ("News: " + (news.text == string.Empty ? "(no server)" : news.text));
		Console.WriteLine ("Leaderboard: " + (best.text == string.Empty ? "(no server)" : best.text));
		return UnityEngine.Debug.Exceptions.Count == 0 ? 0 : 1;
	}
}
