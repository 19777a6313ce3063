/*
 * Drives the menus as a user would, through Game and Player, and checks the loaded level, the text
 * that show dumps, the log and PlayerPrefs. Some tests start from a temporary prefs file so that
 * saved values are in place when the game boots. Others set PlayerPrefs keys directly before
 * opening a screen. Game.AtMenu brings most tests to the main menu after name entry; passing
 * bought as true unlocks every game.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void Intro_goes_to_name_entry_until_a_name_is_saved()
	{
		Game g = new Game();
		Assert.Contains("mat  touch_text", g.show);
		g.Wait(1.35f);	// the touch text blinks off
		Assert.DoesNotContain("mat  touch_text", g.show);
		g.player.Tap(160, 240);
		Assert.Equal("playername", g.level);

		// Key 000 holds the player name, as the prompt test reads it back. With a saved name, the
		// same tap after the intro skips name entry.
		string file = Path.GetTempFileName();
		File.WriteAllText(file, "000=Kim\n");
		g = new Game(file);
		g.Wait(1.2f);
		g.player.Tap(160, 240);
		Assert.Equal("mainmenu", g.level);
	}

	[Fact]
	public void Saved_options_and_purchase_are_read_at_start()
	{
		string file = Path.GetTempFileName();
		// 001 at 10 reads here as sound on and vibration off, while the options test saves 11 with
		// both on. fre at 1 marks the purchase, so m_gameFree is false.
		File.WriteAllText(file, "000=Kim\n001#10\nfre#1\n");
		Game g = new Game(file);
		CPManager core = (CPManager)Object.FindObjectOfType(typeof(CPManager));
		Assert.True(core.m_bEnableSound);
		Assert.False(core.m_bEnableVib);
		Assert.False(core.m_gameFree);
		g.Wait(1.2f);
		g.player.Tap(160, 240);
		g.Wait(0.1f);
		// The trailing newline rules out iconup_none, the locked material.
		Assert.Contains("mat  icon_up Materials/icons/iconup\n", g.show);
		Assert.Contains(core.GetComponent<AudioSource>().played, c => c.name == "Sounds/MAINBG");
	}

	[Fact]
	public void Name_entry_saves_the_name_and_opens_the_menu()
	{
		// the README's example, typed into the host; the values are saved when its input ends
		string file = Path.GetTempFileName();
		// The console is swapped so that the script is fed to Program.Main, and it is restored in
		// finally so later tests see the real console even if Main throws.
		TextReader stdin = System.Console.In;
		TextWriter stdout = System.Console.Out;
		System.Console.SetIn(new StringReader("wait 1.2\ntap 160 240\ntype Kim\ntap 160 157\n"));
		System.Console.SetOut(TextWriter.Null);
		try { Program.Main(new[] { "--prefs", file }); }
		finally { System.Console.SetIn(stdin); System.Console.SetOut(stdout); }
		Assert.Equal("mainmenu", Engine.loadedLevel);

		// A fresh game on the same file shows that the name was saved: the tap after the intro
		// goes straight to the menu.
		Game g = new Game(file);
		g.Wait(1.2f);
		g.player.Tap(160, 240);
		Assert.Equal("mainmenu", g.level);
	}

	[Fact]
	public void Name_entry_shows_its_whole_prompt_and_ok_keeps_what_is_shown()
	{
		Game g = new Game();
		g.Wait(1.2f);
		g.player.Tap(160, 240);
		// Pressing OK without typing saves the prompt text itself as the name.
		Assert.Contains("field \"Enter name\"", g.show);
		g.Tap("btn_ok", "gui");
		Assert.Equal("Enter name", PlayerPrefs.GetString("000"));
	}

	[Theory]
	[InlineData("icon_up", "game_up")]
	[InlineData("icon_divide", "game_divide")]
	[InlineData("icon_push", "game_push")]
	[InlineData("icon_block", "game_block")]
	[InlineData("icon_cross", "game_cross")]
	[InlineData("icon_option", "option")]
	[InlineData("icon_help", "help")]
	[InlineData("icon_score", "score")]
	public void Each_icon_opens_its_level_after_the_loading_animation(string icon, string level)
	{
		Game g = Game.AtMenu(bought: true);
		g.Tap(icon);
		// After 0.3 s the loading spots are drawn while the menu is still loaded; by 1.6 s the
		// target level has replaced it.
		g.Wait(0.3f);
		Assert.Contains("gui  spot", g.show);
		Assert.Equal("mainmenu", g.level);
		g.Wait(1.3f);
		Assert.Equal(level, g.level);
	}

	[Fact]
	public void The_free_version_locks_all_games_but_PUSH()
	{
		Game g = Game.AtMenu();
		Assert.Contains("mat  icon_up Materials/icons/iconup_none", g.show);
		g.Tap("icon_up");
		Assert.Contains("gui  dlg 2DImages/dialog/dlg_purchase", g.show);
		g.TapIn("dlg", 0.71f, 0.22f);	// no
		g.Open("icon_push");
		Assert.Equal("game_push", g.level);
	}

	[Fact]
	public void Purchase_dialog_yes_buys_and_no_closes_it()
	{
		Game g = Game.AtMenu();
		g.Tap("icon_cross");
		g.TapIn("dlg", 0.71f, 0.22f);	// no
		Assert.DoesNotContain("dlg_purchase", g.show);
		// NO reaches g.log because Game hands log.Add to Player.
		Assert.Contains("NO", g.log);
		g.Tap("icon_cross");
		g.TapIn("dlg", 0.28f, 0.22f);	// yes
		g.Wait(0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("fre"));
		Assert.Contains("mat  icon_cross Materials/icons/iconcross\n", g.show);
		g.Open("icon_cross");
		Assert.Equal("game_cross", g.level);
	}

	[Fact]
	public void Exit_dialog_cancel_closes_it_and_exit_quits()
	{
		Game g = Game.AtMenu();
		g.Tap("icon_exit");
		g.Tap("button-r");
		g.Wait(0.1f);
		Assert.DoesNotContain("button-r", g.show);
		Assert.False(Engine.quit);
		g.Tap("icon_exit");
		g.Tap("button-l");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Connect_fail_dialog_reports_yes_and_no_to_the_menu()
	{
		Game g = Game.AtMenu();
		foreach (string answer in new[] { "YES", "NO" })
		{
			// The dialog is opened by message, not by a tap. The log is cleared only after the
			// short wait, so it holds just the answer: YES taps at 0.28 and NO at 0.71 of the
			// width.
			GameObject.Find("MainMenuManager").SendMessage("load_connectfail_dlg");
			g.Wait(0.04f);
			g.log.Clear();
			g.TapIn("dlg", answer == "YES" ? 0.28f : 0.71f, 0.22f);
			g.Wait(1.6f);
			Assert.Equal(new[] { answer }, g.log);
			Assert.DoesNotContain("gui  dlg", g.show);
			Assert.Equal("mainmenu", g.level);
		}
	}

	[Fact]
	public void Options_save_sound_and_vibration()
	{
		Game g = Game.AtMenu();
		g.Open("icon_option");
		CPManager core = (CPManager)Object.FindObjectOfType(typeof(CPManager));
		g.Tap("sound");
		Assert.True(core.m_bEnableSound);	// at once
		g.Tap("vib");
		// The vibration toggle vibrates once at once, while the stored value waits for btn, which
		// saves 11.
		Assert.Equal(1, Handheld.vibrations);
		Assert.Contains("mat  vib Materials/option/vib2", g.show);
		g.Tap("btn");
		Assert.Equal(11, PlayerPrefs.GetInt("001"));
		Assert.True(core.m_bEnableVib);
		Assert.Equal("mainmenu", g.level);
	}

	[Fact]
	public void Help_scrolls_within_its_limits_and_goes_back()
	{
		Game g = Game.AtMenu();
		g.Open("icon_help");
		Transform help = GameObject.Find("help").transform;
		Vector2 p = g.player.Where("texttouch");
		// A drag of 50 pixels moves the help by 0.5 units. A drag of 400 would give 4, but it is
		// held at 1.5, and minus 400 is held at 0.
		g.player.Down(p.x, p.y);
		g.player.Move(p.x, p.y + 50);
		Assert.Equal(0.5f, help.position.y, 3);
		Assert.Contains("gui  scroll", g.show);
		g.player.Move(p.x, p.y + 400);
		Assert.Equal(1.5f, help.position.y, 3);
		g.player.Move(p.x, p.y - 400);
		Assert.Equal(0, help.position.y, 3);
		g.player.Up(p.x, p.y);
		Assert.DoesNotContain("gui  scroll", g.show);
		g.Tap("backbtn");
		Assert.Equal("mainmenu", g.level);
	}

	[Fact]
	public void Help_shows_the_pages_and_logo_of_the_machines_language()
	{
		CultureInfo was = CultureInfo.CurrentUICulture;
		// Korean is chosen to select the _k logo. Pages 5 and 6 use helptext6 and helptext7, so
		// helptext5 is skipped. The culture is restored in finally.
		CultureInfo.CurrentUICulture = new CultureInfo("ko-KR");
		try
		{
			Game g = Game.AtMenu();
			g.Open("icon_help");
			string s = g.show;
			Assert.Contains("gui  logo 2DImages/Menu/minilogo_k ", s);
			for (int i = 0; i < 5; i++) Assert.Contains("gui  page" + i + " 2DImages/help/helptext" + i + " ", s);
			Assert.Contains("gui  page5 2DImages/help/helptext6 ", s);
			Assert.Contains("gui  page6 2DImages/help/helptext7 ", s);
		}
		finally { CultureInfo.CurrentUICulture = was; }
	}

	// The line of the screen that a rectangle stands on.
	static Rect Line(Rect r) { return new Rect(0, r.y - 1, Screen.width, 2); }

	[Fact]
	public void Ranking_shows_names_scores_and_my_rank_and_cycles_games()
	{
		Game g = Game.AtMenu();
		// Keys prefixed 1 belong to the first game shown, UP. rs holds the score at a rank, rn the
		// name at that rank, and rsm my score.
		PlayerPrefs.SetInt("1rs0", 500); PlayerPrefs.SetString("1rn0", "Lee");
		PlayerPrefs.SetInt("1rs1", 300); PlayerPrefs.SetString("1rn1", "Kim");
		PlayerPrefs.SetInt("1rsm", 300);
		for (int i = 0; i < 12; i++) { PlayerPrefs.SetInt("2rs" + i, 1200 - 100 * i); PlayerPrefs.SetString("2rn" + i, "P" + i); }
		// 1200 - 100 × 9 = 300, the score at index 9, so my rank is 10.
		PlayerPrefs.SetInt("2rsm", 300);	// the 10th
		g.Open("icon_score");
		g.Wait(2);
		string s = g.show;
		Assert.Contains("text name0 \"Lee\"", s);
		Assert.Contains("text name1 \"Kim\"", s);
		Assert.DoesNotContain("text name2", s);
		// My 300 ties Kim's, so my rank shows as 2, and Lee's 500 uses scorenum5.
		Assert.Contains("gui  myrank1 2DImages/number/ranknum2", s);
		Assert.Contains("2DImages/number/scorenum5", s);
		Assert.Contains("gui  icon 2DImages/icons/iconup", s);
		// The right arrow moves to the games keyed 2, drawn with iconblock.
		g.Tap("arrow_r", "gui");
		g.Wait(2);
		s = g.show;
		Assert.Contains("gui  icon 2DImages/icons/iconblock", s);
		// Only the first nine rows are checked, then rank 10 drawn with digits 1 and 0, and my
		// score read off the line it stands on.
		for (int i = 0; i < 9; i++)
		{
			Assert.Contains("text name" + i + " \"P" + i + "\"", s);
			Assert.Equal(1200 - 100 * i, g.Number("2DImages/number/scorenum", Line(g.player.Find("rank" + i, "gui"))));
		}
		Assert.Contains("gui  myrank10 2DImages/number/ranknum1", s);
		Assert.Contains("gui  myrank1 2DImages/number/ranknum0", s);
		Assert.Equal(300, g.Number("2DImages/number/scorenum", Line(g.player.Find("myrank1", "gui"))));
		g.Tap("arrow_l", "gui");
		g.Wait(2);
		Assert.Contains("gui  icon 2DImages/icons/iconup", g.show);
		// A second left arrow from UP wraps around to PUSH.
		g.Tap("arrow_l", "gui");
		g.Wait(2);
		Assert.Contains("gui  icon 2DImages/icons/iconpush", g.show);
		g.Tap("backbtn", "gui");
		Assert.Equal("mainmenu", g.level);
	}

	[Fact]
	public void BLOCK_lays_out_its_level()
	{
		Game g = Game.AtMenu(bought: true);
		g.Open("icon_block");
		g.Wait(0.1f);
		string s = g.show;
		Assert.Equal(480, Screen.width);	// landscape
		Assert.Contains("gui  bg 2DImages/map4/bg (0, 0, 480x320)", s);
		Assert.Contains("gui  windmark 2DImages/map4/windmark (21, 293, 30x20)", s);
		Rect screen = new Rect(0, 0, 480, 320);
		foreach (string score in new[] { "blockscore0", "blockscore1" })
		{
			Rect r = g.player.Find(score, "gui");
			// Each block score's rectangle, from its first to its last pixel, lies inside the 480
			// by 320 landscape screen.
			Assert.True(screen.Contains(new Vector2(r.x, r.y)) && screen.Contains(new Vector2(r.xMax - 1, r.yMax - 1)), score + " at " + r);
		}
		Assert.Null(GameObject.Find("G4PlaceObjects"));
	}
}
