using UnityEngine;
using Xunit;

public class CrossTests
{
	[Fact]
	public void A_landing_scores_and_readies_the_piece_and_a_fall_ends_in_the_ranking()
	{
		Game g = Game.AtMenu(bought: true);
		g.Open("icon_cross");
		Assert.Equal("game_cross", g.level);
		Assert.Equal(480, Screen.width);	// landscape
		g.Wait(4.5f);
		Transform piece = GameObject.Find("player").transform;
		Vector3 spot = piece.position;
		g.player.Tap(240, 160);
		g.Wait(2.5f);
		Assert.Contains("mat  mesh Materials/map5/ground_color", g.show);	// the next ground lit
		Assert.NotEqual(spot, piece.position);
		g.Wait(4);
		Assert.Equal(spot, piece.position);
		Assert.Contains("gui  num2 2DImages/number/num1", g.show);	// 100

		int shots = 1;
		while (piece != null && shots < 40)	// again until an enemy stops the piece and it falls
		{
			g.player.Tap(240, 160);
			g.Wait(6.5f);
			shots++;
		}
		Assert.True(piece == null);
		g.Wait(6);
		Assert.Contains("gui  icon 2DImages/icons/iconcross", g.show);
		g.TapIn("dlg", 0.5f, 0.12f);	// main menu
		g.Wait(1.5f);
		Assert.Equal("mainmenu", g.level);
		Assert.Equal(320, Screen.width);	// upright again
		int score = PlayerPrefs.GetInt("4rsm");
		Assert.Equal(100 * (shots - 1), score);
		Assert.Equal(score, PlayerPrefs.GetInt("4rs0"));
		Assert.Equal("Kim", PlayerPrefs.GetString("4rn0"));
	}
}
