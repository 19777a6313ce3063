using System.Linq;
using UnityEngine;
using Xunit;

public class UpTests
{
	static Game Start()
	{
		Game g = Game.AtMenu(bought: true);
		PlayerPrefs.SetInt("1rs0", 5000); PlayerPrefs.SetString("1rn0", "Lee");
		PlayerPrefs.SetInt("1rs1", 50); PlayerPrefs.SetString("1rn1", "Park");
		g.Open("icon_up");
		Assert.Equal("game_up", g.level);
		g.Wait(4);	// the ready-start animation
		Assert.DoesNotContain("letter", g.show);
		return g;
	}

	static GameObject Ball() { return GameObject.Find("ball"); }
	static GameObject[] Circles() { return GameObject.FindGameObjectsWithTag("EnemyBody"); }
	static GameObject Holding()
	{
		Vector3 b = Ball().transform.position;
		return Circles().OrderBy(c => (c.transform.position - b).magnitude).First();
	}
	static GameObject[] Above()
	{
		float y = Ball().transform.position.y;
		return Circles().Where(c => c.transform.position.y > y + 0.5f).OrderBy(c => c.transform.position.y).ToArray();
	}
	static GameObject Next() { return Above().First(); }

	/// <summary>Waits until the next circle is right above the ball (or far from it), then taps the ball's circle.</summary>
	static void Jump(Game g, bool aligned)
	{
		float prev = 0;
		for (int i = 0; i < 1000; i++)
		{
			float dx = Mathf.Abs(Next().transform.position.x - Ball().transform.position.x);
			if (aligned ? dx < 0.12f : dx > 0.8f && dx > prev) break;	// a miss: far and drawing apart
			prev = dx;
			g.player.Frame();
		}
		Vector3 p = Camera.main.WorldToScreenPoint(Holding().transform.position);
		g.player.Tap(p.x, p.y);
	}

	/// <summary>Jumps when the next circle is far until the ball falls out.</summary>
	static void Lose(Game g)
	{
		for (int i = 0; i < 10 && !g.show.Contains("ani_gameover"); i++)
		{
			Jump(g, false);
			g.Wait(2);
		}
	}

	[Fact]
	public void Each_catch_scores_and_brings_a_circle_and_a_miss_ends_in_the_score_dialog_and_the_ranking()
	{
		Game g = Start();
		Assert.Equal(5000, g.Number("2DImages/number/num", new Rect(0, 0, Screen.width / 2, Screen.height)));	// the top score
		int above = Above().Length;
		for (int catches = 1; catches <= 8; catches++)	// more than the first six circles
		{
			float bg = g.player.Find("bg0", "gui").y;
			Jump(g, true);
			g.Wait(1.5f);
			Assert.Equal(100 * catches, g.Score);
			Assert.Equal(above, Above().Length);	// a new circle on top
			Assert.NotEqual(bg, g.player.Find("bg0", "gui").y);
		}
		Lose(g);
		Assert.Contains("mat  ani_gameover(Clone) Materials/common/gameover", g.show);
		int score = g.Score;	// a bounce may still have caught the ball
		g.Wait(5);
		Assert.Contains("gui  dlg 2DImages/dialog/dlg_gamescore", g.show);
		g.Wait(1);
		g.TapIn("dlg", 0.5f, 0.12f);	// main menu
		g.Wait(1);
		Assert.Equal("mainmenu", g.level);
		// the score goes in between, and the lower one moves down
		Assert.Equal(new[] { 5000, score, 50 }, new[] { PlayerPrefs.GetInt("1rs0"), PlayerPrefs.GetInt("1rs1"), PlayerPrefs.GetInt("1rs2") });
		Assert.Equal("Lee Kim Park", PlayerPrefs.GetString("1rn0") + " " + PlayerPrefs.GetString("1rn1") + " " + PlayerPrefs.GetString("1rn2"));
		g.Open("icon_score");
		g.Wait(2);
		Assert.Contains("text name1 \"Kim\"", g.show);
		Assert.Contains("gui  myrank1 2DImages/number/ranknum2", g.show);
	}

	[Fact]
	public void Pause_dialog_resumes_goes_to_the_menu_or_exits()
	{
		Game g = Start();
		Transform circle = Next().transform;
		g.Tap("pause_btn");
		g.Wait(1);
		Assert.Contains("gui  dlg 2DImages/dialog/dlg_pause", g.show);
		float x = circle.position.x;
		g.Wait(0.5f);
		Assert.Equal(x, circle.position.x);	// paused
		g.TapIn("dlg", 0.5f, 0.45f);	// resume
		g.Wait(1.5f);
		Assert.DoesNotContain("dlg_pause", g.show);
		Assert.NotEqual(x, circle.position.x);

		Jump(g, true);
		g.Wait(1.5f);
		g.player.Key(KeyCode.Escape);
		g.Wait(1);
		g.TapIn("dlg", 0.5f, 0.12f);	// exit
		Assert.DoesNotContain("dlg_pause", g.show);
		g.Tap("button-r");	// cancel
		Assert.Contains("gui  dlg 2DImages/dialog/dlg_pause", g.show);
		g.TapIn("dlg", 0.5f, 0.12f);
		g.Tap("button-l");	// exit
		Assert.True(Engine.quit);
		Assert.Equal(100, PlayerPrefs.GetInt("1rs1"));	// saved

		g = Start();
		g.Tap("pause_btn");
		g.Wait(1);
		g.TapIn("dlg", 0.5f, 0.28f);	// main menu
		g.Wait(1.5f);
		Assert.Equal("mainmenu", g.level);
	}

	[Fact]
	public void Score_dialog_plays_again()
	{
		Game g = Start();
		Jump(g, true);
		g.Wait(1.5f);
		Lose(g);
		g.Wait(5);
		Assert.Contains("gui  dlg 2DImages/dialog/dlg_gamescore", g.show);
		Assert.Contains("gui  icon 2DImages/icons/iconup", g.show);
		g.TapIn("dlg", 0.5f, 0.32f);	// play again
		g.Wait(1.5f);
		Assert.Equal("game_up", g.level);
		Assert.Contains("letter", g.show);
		Assert.Equal(100, PlayerPrefs.GetInt("1rs1"));	// saved
	}
}
