// Stand-in for the Unity engine API: textures, materials, meshes, renderers, GUI textures and
// texts, sounds and the immediate-mode GUI. Nothing is drawn or heard: the state is kept for the
// host to show.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; name = ""; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Material(string name) { this.name = name; }
	}

	public class Font : Object
	{
		public Material material = new Material("Font Material");
	}

	public class AudioClip : Object
	{
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		public Bounds bounds;
		public void RecalculateNormals() { }
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Vector3 lo = vertices[0], hi = vertices[0];
			foreach (Vector3 v in vertices)
				for (int i = 0; i < 3; i++) { lo[i] = Mathf.Min(lo[i], v[i]); hi[i] = Mathf.Max(hi[i], v[i]); }
			bounds = new Bounds((lo + hi) * 0.5f, hi - lo);
		}
		public void Optimize() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}

	public class MeshRenderer : Renderer { }

	/// <summary>A texture drawn on the screen: pixelInset offset by the position (in screen fractions).</summary>
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		/// <summary>The rectangle on the screen, in pixels.</summary>
		public Rect screenRect
		{
			get
			{
				Vector3 p = transform.position;
				return new Rect(pixelInset.x + p.x * Screen.width, pixelInset.y + p.y * Screen.height, pixelInset.width, pixelInset.height);
			}
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Font font;
		public Vector2 pixelOffset;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>Every clip started, in order, for the host to show.</summary>
		[System.NonSerialized] public List<AudioClip> played = new List<AudioClip>();
		public void Play() { if (clip != null) { isPlaying = true; played.Add(clip); } }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { if (clip != null) played.Add(clip); }
		/// <summary>Plays the clip on an object of its own, which outlives the caller; here it stays until
		/// the level changes, as clips have no length.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource a = go.AddComponent<AudioSource>();
			a.clip = clip;
			a.Play();
		}
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
	}

	public static class GUI
	{
		public struct Draw
		{
			public Rect position;
			public Texture image;
			public Matrix4x4 matrix;
			public Color color;
		}
		internal static List<Draw> s_draws = new List<Draw>();
		/// <summary>What OnGUI drew this frame.</summary>
		public static IEnumerable<Draw> draws { get { return s_draws.ToArray(); } }
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white;
		public static Color contentColor = Color.white;
		/// <summary>The text field's content that OnGUI returned this frame, if it drew one.</summary>
		public static string lastTextField;

		public static void DrawTexture(Rect position, Texture image)
		{
			s_draws.Add(new Draw { position = position, image = image, matrix = matrix, color = color });
		}
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			if (Input.s_text != null) text = Input.s_text;
			if (text.Length > maxLength) text = text.Substring(0, maxLength);
			lastTextField = text;
			return text;
		}
	}

	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
		{
			Vector3 p = pivotPoint;
			GUI.matrix = Matrix4x4.TRS(p, Quaternion.identity, Vector3.one) * Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scale.x, scale.y, 1)) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector3 p = pivotPoint;
			GUI.matrix = Matrix4x4.TRS(p, Quaternion.identity, Vector3.one) * Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}
}
