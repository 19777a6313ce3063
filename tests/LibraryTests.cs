/*
 * Checks single library components against the host Engine. Each test builds objects, runs frames
 * with Engine.Frame or Game.Wait, then reads back mesh vertices, recorded GUI draws, transforms or
 * the active flags of child objects.
 */
using UnityEngine;
using Xunit;

public class LibraryTests
{
	class Linked : LinkedSpriteManager
	{
		/// <summary>
		/// The subclass only exposes the manager's mesh vertices, so the test can read the corners
		/// the manager writes for a sprite.
		/// </summary>
		public Vector3[] meshVertices { get { return mesh.vertices; } }
	}

	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every test.
	/// </summary>
	public LibraryTests() { Engine.Reset(); Engine.logger = null; }

	[Fact]
	public void SpriteSimple_builds_its_quad_and_resizes_it()
	{
		GameObject go = new GameObject("sprite");
		go.AddComponent<MeshRenderer>().material = new Material("m");
		SpriteSimple s = go.AddComponent<SpriteSimple>();
		Engine.Frame();
		Mesh mesh = go.GetComponent<MeshFilter>().mesh;
		Assert.Equal(new Vector3(1, 1, 0), mesh.vertices[1]);
		Assert.Equal(new[] { 0, 1, 2, 2, 1, 3 }, mesh.triangles);
		Assert.Equal("m", s.material.name);
		// The new size is applied by the next frame: with (2, 3), vertex 1 moves from (1, 1, 0) to
		// (2, 3, 0) and vertex 3 lies at (2, 0, 0).
		s._size = new Vector2(2, 3);
		Engine.Frame();
		Assert.Equal(new Vector3(2, 3, 0), mesh.vertices[1]);
		Assert.Equal(new Vector3(2, 0, 0), mesh.vertices[3]);
	}

	[Fact]
	public void LinkedSpriteManager_writes_moved_sprites_corners_into_its_mesh()
	{
		Linked m = new GameObject("manager").AddComponent<Linked>();
		GameObject client = new GameObject("client");
		Sprite s = m.AddSprite(client, 2, 2, false);
		client.transform.position = new Vector3(5, 0, 0);
		client.transform.eulerAngles = new Vector3(0, 0, 90);
		Engine.Frame();
		Vector3 corner = m.meshVertices[s.mv1];	// (-1, 1) turned a quarter about z
		// A quarter turn takes (-1, 1) to (-1, -1), and the offset (5, 0) then gives (4, -1, 0);
		// the tolerance covers float rounding.
		Assert.True((corner - new Vector3(4, -1, 0)).magnitude < 1e-4f, corner.ToString());
	}

	[Fact]
	public void DrawLine_draws_the_texture_scaled_and_turned_and_restores_the_GUI()
	{
		Color red = new Color(1, 0, 0);
		Drawing.DrawLine(new Vector2(10, 10), new Vector2(10, 30), red, 2);
		GUI.Draw d = Assert.Single(GUI.draws);
		Assert.Same(Drawing.lineTex, d.image);
		Assert.Equal(red, d.color);
		Vector3 end = d.matrix.MultiplyPoint(new Vector3(11, 10.5f, 0));	// the far end of the 1-pixel texture
		Assert.True((end - new Vector3(9.5f, 30, 0)).magnitude < 1e-3f, end.ToString());
		// The last two checks show that the GUI color and matrix are set back after the draw:
		// white, and a matrix that leaves (3, 4) where it was.
		Assert.Equal(Color.white, GUI.color);
		Assert.Equal(new Vector3(3, 4, 0), GUI.matrix.MultiplyPoint(new Vector3(3, 4, 0)));
	}

	[Fact]
	public void RotateObject_turns_its_object_over_frames()
	{
		RotateObject r = new GameObject("rot").AddComponent<RotateObject>();
		for (int i = 0; i < 10; i++) Engine.Frame();
		// Ten frames of Engine.step seconds at 100 degrees a second, compared to two decimal
		// places.
		Assert.Equal(10 * Engine.step * 100, r.transform.eulerAngles.z, 2);
	}

	[Fact]
	public void AniLoading_lights_its_spots_in_turn_and_removes_itself()
	{
		Game g = new Game();
		GameObject ani = (GameObject)Object.Instantiate(Resources.Load("Prefabs/common/ani_loading..."), Vector3.zero, Quaternion.identity);
		AniLoading a = ani.GetComponent<AniLoading>();
		// Spot 0 is lit at 0.25 s, and spot 1 has taken over by 0.47 s.
		g.Wait(0.25f);
		Assert.True(a.m_objSpot[0].active);
		Assert.False(a.m_objSpot[1].active);
		g.Wait(0.22f);
		Assert.True(a.m_objSpot[1].active);
		Assert.False(a.m_objSpot[0].active);
		g.Wait(1.2f);
		// Unity's overloaded equality makes a destroyed object compare equal to null, which shows
		// the animation removed itself.
		Assert.True(ani == null);
	}
}
