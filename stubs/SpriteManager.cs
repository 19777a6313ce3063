// Stand-in for the SpriteManager library script that LinkedSpriteManager derives from: only the
// members that LinkedSpriteManager uses. A manager holds one mesh shared by its sprites; each
// Sprite owns four slots (mv1..mv4) in the vertex array and writes its corners there.
using System.Collections;
using UnityEngine;

public class SpriteManager : MonoBehaviour
{
	public bool autoUpdateBounds = false;

	protected ArrayList activeBlocks = new ArrayList();
	protected ArrayList activeBillboards = new ArrayList();
	protected Mesh mesh = new Mesh();
	protected Vector3[] vertices = new Vector3[0];
	protected Vector2[] UVs = new Vector2[0];
	protected Color[] colors = new Color[0];
	protected int[] triIndices = new int[0];
	protected bool vertCountChanged, uvsChanged, colorsChanged, updateBounds;

	/// <summary>Adds a sprite of the given size, centred on its client's origin, with four new vertex slots.</summary>
	public Sprite AddSprite(GameObject client, float width, float height, bool billboarded)
	{
		Sprite s = new Sprite();
		s.m_manager = this;
		s.clientTransform = client.transform;
		s.mv1 = vertices.Length; s.mv2 = s.mv1 + 1; s.mv3 = s.mv1 + 2; s.mv4 = s.mv1 + 3;
		s.v1 = new Vector3(-width / 2, height / 2, 0);
		s.v2 = new Vector3(-width / 2, -height / 2, 0);
		s.v3 = new Vector3(width / 2, -height / 2, 0);
		s.v4 = new Vector3(width / 2, height / 2, 0);
		System.Array.Resize(ref vertices, vertices.Length + 4);
		System.Array.Resize(ref UVs, UVs.Length + 4);
		System.Array.Resize(ref colors, colors.Length + 4);
		int[] tris = { s.mv1, s.mv4, s.mv2, s.mv4, s.mv3, s.mv2 };
		int n = triIndices.Length;
		System.Array.Resize(ref triIndices, n + 6);
		tris.CopyTo(triIndices, n);
		(billboarded ? activeBillboards : activeBlocks).Add(s);
		vertCountChanged = true;
		return s;
	}

	internal void SetVertex(int index, Vector3 position) { vertices[index] = position; }
}

public class Sprite
{
	internal SpriteManager m_manager;
	public Transform clientTransform;
	/// <summary>The corners relative to the client, and their slots in the manager's vertices.</summary>
	public Vector3 v1, v2, v3, v4;
	public int mv1, mv2, mv3, mv4;

	/// <summary>Writes the four corners, turned, scaled and moved by the client transform, into the manager's vertices.</summary>
	public void Transform()
	{
		m_manager.SetVertex(mv1, clientTransform.TransformPoint(v1));
		m_manager.SetVertex(mv2, clientTransform.TransformPoint(v2));
		m_manager.SetVertex(mv3, clientTransform.TransformPoint(v3));
		m_manager.SetVertex(mv4, clientTransform.TransformPoint(v4));
	}
}
