using System.Linq;
using UnityEngine;
using Xunit;

public class PushTests
{
	static Game Start()
	{
		Game g = Game.AtMenu();
		g.Open("icon_push");	// free in the free version
		Assert.Equal("game_push", g.level);
		g.Wait(4.5f);
		return g;
	}

	static GameObject Hanging()
	{
		return Engine.objects.FirstOrDefault(o => o.GetComponent<G3EnemyCtrl>() != null && o.transform.parent != null);
	}

	/// <summary>Waits until the sliding block is over the stack (or, whatever its kind, wholly beside the
	/// stack's base, 1.6 wide), then taps in its band.</summary>
	static GameObject Drop(Game g, bool over)
	{
		GameObject block = null;
		for (int i = 0; i < 1000; i++)
		{
			block = Hanging();
			if (block != null && block.rigidbody.velocity.x != 0)
			{
				Bounds b = block.collider.bounds;
				if (over ? Mathf.Abs(b.center.x) < 0.1f : Mathf.Abs(b.center.x) - b.extents.x > 0.9f) break;
			}
			g.player.Frame();
		}
		Vector3 p = Camera.main.WorldToScreenPoint(block.transform.position);
		Assert.InRange(p.y + 10, 0, Screen.height);	// the block hangs on the screen
		g.player.Tap(160, p.y + 10);
		return block;
	}

	[Fact]
	public void A_landing_scores_and_brings_the_next_block_and_a_miss_ends_the_game()
	{
		Game g = Start();
		GameObject first = Drop(g, true);
		Assert.Null(Hanging());
		g.Wait(3);
		Assert.Contains("mat  square(Clone) Materials/Items/square_color", g.show);
		Assert.Equal(100, g.Score);
		Assert.NotNull(Hanging());
		Assert.NotEqual(first, Hanging());

		Drop(g, false);
		g.Wait(4);
		Assert.Contains("ani_gameover", g.show);
		g.Wait(5);
		Assert.Contains("gui  icon 2DImages/icons/iconpush", g.show);
		g.TapIn("dlg", 0.5f, 0.12f);	// main menu
		g.Wait(2.5f);	// the dialog drops away slowly under PUSH's gravity
		Assert.Equal("mainmenu", g.level);
		Assert.Equal(100, PlayerPrefs.GetInt("5rs0"));
		Assert.Equal("Kim", PlayerPrefs.GetString("5rn0"));
	}

	[Fact]
	public void The_wind_once_it_changes_is_shown_and_pushes_the_falling_block()
	{
		Game g = Start();
		GameObject wind = GameObject.Find("wind1(Clone)");
		for (int i = 0; i < 3; i++)	// 300 points: level 1, and the wind starts changing
		{
			Drop(g, true);
			g.Wait(2.5f);
		}
		GUITexture flag = null;
		for (int i = 0; i < 1000 && flag == null; i++)
		{
			g.player.Frame();
			GameObject now = GameObject.Find("wind1(Clone)");
			if (now != wind && now.guiTexture.pixelInset.width < 0) flag = now.guiTexture;
		}
		Assert.NotNull(flag);	// a new wind, blowing to the left
		Assert.Contains("gui  wind1(Clone) 2DImages/map3/wind1_3 (158, 349, -64x64)", g.show);
		GameObject block = Hanging();
		Vector3 p = Camera.main.WorldToScreenPoint(block.transform.position);
		g.player.Tap(160, p.y + 10);
		Assert.Equal(-0.1f, block.rigidbody.velocity.x, 3);
	}
}
