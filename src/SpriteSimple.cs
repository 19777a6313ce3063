/*
 * Renders a single quad whose bottom-left corner is at the local origin and whose size comes from
 * _size, with UVs spanning the whole texture. Start builds the mesh and records the renderer's
 * shared material. Each Update compares _size with _prev_size and rewrites only the vertex
 * positions when it differs.
 */
using UnityEngine;


// Following line allows the script to update even while running in the editor
[ExecuteInEditMode]
[AddComponentMenu("Library Scripts/Simple Sprite")]
/**
 * Attaching this script to a GameObject makes it render a simple 2D sprite.
 **/
public class SpriteSimple : MonoBehaviour
{
	/**
     * The material to use when rendering
	*/
	private Material _material;
	/**
     * The size of the sprite
	*/
	public Vector2 _size= new Vector2(1,1);
	/**
     * The previous size of the sprite, used internally
	*/
	private Vector2 _prev_size = new Vector2(1,1);

    public Material material
    {
        get { return _material; }
        set { _material = value; }
    }
	
	/**
		In the Start() of the script mesh of the simple polygon (just a quad) is created. 
	*/
	public virtual void Start ()
	{
		CreateMesh();

        material = renderer.sharedMaterial;
	}
	
	/**
		Update function calls the CheckFields function.
	*/
	public virtual void Update()
	{
		CheckFields ();
	}
	/**
		Generates the mesh of the sprite. The vertices, polygons and texcoordinates are defined 
        in here.
	*/
	public void CreateMesh() 
	{
		// The existing filter is destroyed first and a new one is added below, so the fresh mesh
		// replaces whatever mesh was there.
		DestroyImmediate( GetComponent<MeshFilter>() );
		
		Mesh mesh = new Mesh();
		mesh.name = "Polygon";
		
		// Corners in order top-left, top-right, bottom-left, bottom-right; the UVs below match
		// this order so the texture is stretched once over the quad.
		mesh.vertices = new Vector3[]	{
			new Vector3(0,_size.y,0),
			new Vector3(_size.x,_size.y,0),
			new Vector3(0,0,0),
			new Vector3(_size.x,0,0),
		};
		
		mesh.uv = new Vector2[]  {
			new Vector2(0,1),
			new Vector2(1,1),
			new Vector2(0,0),
			new Vector2(1,0),
		};
		
		// Two triangles sharing the edge between corners 1 and 2, wound the same way so both face
		// the same side.
		mesh.triangles = new int[] { 0,1,2,2,1,3};
		
		mesh.RecalculateNormals();
	
		mesh.RecalculateBounds();
		
		mesh.Optimize();
		

		if( GetComponent(typeof(MeshFilter)) == null )
			gameObject.AddComponent( typeof(MeshFilter) );
	
		GetComponent<MeshFilter>().mesh = mesh;
		
	
		if( GetComponent(typeof(MeshRenderer)) == null )
			gameObject.AddComponent( typeof(MeshRenderer) );
	}
	
	
	/**
		This function is for changing the size of the sprite. 
	*/
	public virtual void CheckFields ()
	{

		// Only the positions change; UVs and triangles stay valid because the corner order is the
		// same. For example, growing _size from (1,1) to (2,1) moves the top-right corner to
		// (2,1,0).
		if ( _size.x != _prev_size.x || _size.y != _prev_size.y)
		{
			Mesh _mesh = GetComponent<MeshFilter>().sharedMesh;
			_mesh.vertices= new Vector3[]	{
				new Vector3(0,_size.y,0),
				new Vector3(_size.x,_size.y,0),
				new Vector3(0,0,0),
				new Vector3(_size.x,0,0),
			};

			_prev_size = _size;
		} 
	}
	
}
