/*
 * Plays the divide game through its menu icon. Catch waits for a falling ball and drags the row of
 * bars at screen height 20 so that the bar nearest the ball, of its colour or another, lies under
 * it. A matching catch is expected to score 30, and a wrong one to end the game and store the
 * score. A second test checks where a long drag leaves the row.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DivideTests
{
	/// <summary>Waits for a falling ball, then drags the row so that a bar of its colour (or of another) is under it.</summary>
	static void Catch(Game g, bool sameColour)
	{
		G2BallCtrl ball = null;
		for (int i = 0; i < 500 && ball == null; i++)
		{
			g.player.Frame();
			ball = (G2BallCtrl)Object.FindObjectOfType(typeof(G2BallCtrl));
		}
		float x = ball.collider.bounds.center.x;
		string colour = "divide_ground" + (ball.m_color + 1);
		// A ball with m_color 0 looks for a material name ending in "divide_ground1"; with
		// sameColour false the nearest bar without that ending is taken.
		GameObject bar = Engine.objects.Where(o => o.GetComponent<G2EnemyCtrl>() != null && o.renderer.material.name.EndsWith(colour) == sameColour)
			.OrderBy(o => Mathf.Abs(o.collider.bounds.center.x - x)).First();
		Vector3 from = Camera.main.WorldToScreenPoint(bar.collider.bounds.center), to = Camera.main.WorldToScreenPoint(new Vector3(x, 0, 0));
		g.player.Down(from.x, 20);
		g.player.Move(to.x, 20);
		g.player.Up(to.x, 20);
		g.Wait(2);
	}

	[Fact]
	public void A_ball_on_its_colour_scores_and_one_on_another_ends_the_game()
	{
		Game g = Game.AtMenu(bought: true);
		g.Open("icon_divide");
		Assert.Equal("game_divide", g.level);
		g.Wait(4);
		Catch(g, true);
		Assert.Equal(30, g.Score);
		Catch(g, false);
		Assert.Contains("ani_gameover", g.show);
		g.Wait(5);
		Assert.Contains("gui  icon 2DImages/icons/icondivide", g.show);
		g.TapIn("dlg", 0.5f, 0.12f);	// main menu
		g.Wait(1.5f);
		Assert.Equal(30, PlayerPrefs.GetInt("3rs0"));
		Assert.Equal("Kim", PlayerPrefs.GetString("3rn0"));
	}

	[Fact]
	public void A_drag_past_three_bars_holds_the_row_three_bars_over()
	{
		Game g = Game.AtMenu(bought: true);
		g.Open("icon_divide");
		g.Wait(4);
		Transform row = GameObject.Find("enemy_grp").transform;
		float x = row.position.x, w = ((G2EnemyCtrl)Object.FindObjectOfType(typeof(G2EnemyCtrl))).collider.bounds.size.x;
		Vector3 from = Camera.main.WorldToScreenPoint(Vector3.zero), to = Camera.main.WorldToScreenPoint(new Vector3(4 * w, 0, 0));
		g.player.Down(from.x, 20);
		g.player.Move(to.x, 20);
		// A drag of four bar widths from world x 0, with no Up yet, must leave the row exactly
		// three widths from its start, to three decimal places.
		Assert.Equal(x + 3 * w, row.position.x, 3);
	}
}
