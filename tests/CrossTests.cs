using System.Linq;
using UnityEngine;
using Xunit;

public class CrossTests
{
	static Game Start()
	{
		Game g = Game.AtMenu(bought: true);
		Random.seed = 1;	// the layout of the enemies
		g.Open("icon_cross");
		Assert.Equal("game_cross", g.level);
		Assert.Equal(480, Screen.width);	// landscape
		g.Wait(4.5f);
		return g;
	}

	/// <summary>An enemy that a launch now would fly into: its box meets the piece (as wide as it gets
	/// when it turns) along the flight to the middle of the next ground ahead, at the launch's upward speed.</summary>
	static GameObject InTheWay(Transform piece)
	{
		float x0 = piece.position.x, y0 = piece.position.y, g = -Physics.gravity.y;
		float vy = ((G5Manager)Object.FindObjectOfType(typeof(G5Manager))).m_vShoot.y;
		float x1 = GameObject.FindGameObjectsWithTag("Buffer").Select(b => b.collider.bounds).Where(b => b.min.x > x0).Min(b => b.center.x);
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("EnemyBody");
		for (float t = 0; t < 2 * vy / g; t += 0.02f)
		{
			Bounds at = new Bounds(new Vector3(x0 + (x1 - x0) * t * g / (2 * vy), y0 + vy * t - g * t * t / 2, 0), Vector3.one * 1.42f);
			GameObject enemy = enemies.FirstOrDefault(e => e.collider.bounds.Intersects(at));
			if (enemy != null) return enemy;
		}
		return null;
	}

	[Fact]
	public void A_landing_scores_and_readies_the_piece_and_an_enemy_in_the_way_ends_in_the_ranking()
	{
		Game g = Start();
		Transform piece = GameObject.Find("player").transform;
		Vector3 spot = piece.position;
		Assert.Null(InTheWay(piece));
		g.player.Tap(240, 160);
		g.Wait(2.5f);
		Assert.Contains("mat  mesh Materials/map5/ground_color", g.show);	// the next ground lit
		Assert.NotEqual(spot, piece.position);
		g.Wait(4);
		Assert.Equal(spot, piece.position);
		Assert.Equal(100, g.Score);

		int landings = 1;
		GameObject enemy = null;
		for (int shot = 0; shot < 40 && piece != null; shot++)	// again until a launch into an enemy in the way
		{
			enemy = InTheWay(piece);
			g.player.Tap(240, 160);
			g.Wait(6.5f);
			if (piece != null) landings++;
		}
		Assert.True(piece == null);
		Assert.NotNull(enemy);
		g.Wait(6);
		Assert.Contains("gui  icon 2DImages/icons/iconcross", g.show);
		g.TapIn("dlg", 0.5f, 0.12f);	// main menu
		g.Wait(1.5f);
		Assert.Equal("mainmenu", g.level);
		Assert.Equal(320, Screen.width);	// upright again
		Assert.Equal(100 * landings, PlayerPrefs.GetInt("4rsm"));
		Assert.Equal(100 * landings, PlayerPrefs.GetInt("4rs0"));
		Assert.Equal("Kim", PlayerPrefs.GetString("4rn0"));
	}

	[Fact]
	public void A_pause_in_flight_or_while_the_piece_is_brought_back_keeps_the_game()
	{
		Game g = Start();
		Transform piece = GameObject.Find("player").transform;
		Vector3 spot = piece.position;
		g.player.Tap(240, 160);
		g.Wait(0.8f);
		g.player.Key(KeyCode.Escape);
		g.Wait(1);
		Vector3 held = piece.position;
		g.Wait(0.5f);
		Assert.Equal(held, piece.position);	// paused
		g.TapIn("dlg", 0.5f, 0.45f);	// resume
		for (int i = 0; i < 500 && !piece.collider.isTrigger; i++) g.player.Frame();	// landed, then lowered to be raised back
		g.player.Key(KeyCode.Escape);
		g.Wait(1);
		g.TapIn("dlg", 0.5f, 0.45f);	// resume
		g.Wait(1);
		Assert.True(piece != null);
		Assert.Equal(spot, piece.position);
		Assert.Equal(100, g.Score);
	}
}
