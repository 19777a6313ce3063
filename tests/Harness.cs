using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game in the host as a user would: taps where show says.</summary>
public class Game
{
	public readonly Player player;
	public readonly List<string> log = new List<string>();

	public Game(string prefsFile = null) { player = new Player(log.Add, prefsFile); }

	public string level { get { return Engine.loadedLevel; } }
	public string show { get { return player.Show(); } }
	public void Wait(float s) { player.Wait(s); }
	public void Tap(string name, string kind = "tap") { Vector2 p = player.Where(name, kind); player.Tap(p.x, p.y); }
	/// <summary>Taps a point of a dialog's image, given as fractions of its width and height.</summary>
	public void TapIn(string name, float fx, float fy)
	{
		Rect r = player.Find(name, "gui");
		player.Tap(r.x + r.width * fx, r.y + r.height * fy);
	}

	/// <summary>From the intro through the name entry to the main menu.</summary>
	public static Game AtMenu(bool bought = false)
	{
		Game g = new Game();
		g.Wait(1.2f);
		g.player.Tap(160, 240);
		g.player.Type("Kim");
		g.Tap("btn_ok", "gui");
		Assert.Equal("mainmenu", g.level);
		g.Wait(0.1f);
		if (bought)
		{
			g.Tap("icon_divide");
			g.TapIn("dlg", 0.28f, 0.22f);	// yes
			g.Wait(0.1f);
		}
		return g;
	}

	/// <summary>The number that a set of digit images (the path before the digit) shows inside an area
	/// of the screen: its digits whose rectangles start there, read from left to right.</summary>
	public int Number(string digits, Rect area)
	{
		SortedList<float, char> found = new SortedList<float, char>();
		foreach (string line in show.Split('\n'))
		{
			Match m = Regex.Match(line, "^gui  \\S+ " + Regex.Escape(digits) + "(\\d) \\((-?\\d+), (-?\\d+),");
			if (!m.Success) continue;
			Vector2 at = new Vector2(float.Parse(m.Groups[2].Value), float.Parse(m.Groups[3].Value));
			if (area.Contains(at)) found.Add(at.x, m.Groups[1].Value[0]);
		}
		return found.Count == 0 ? -1 : int.Parse(new string(found.Values.ToArray()));
	}

	/// <summary>The current score of a game: its number on the right half of the screen.</summary>
	public int Score { get { return Number("2DImages/number/num", new Rect(Screen.width / 2, 0, Screen.width / 2, Screen.height)); } }

	public void Open(string icon)
	{
		Tap(icon);
		Wait(1.6f);
	}
}
