/*
 * Subclass of SpriteManager that every LateUpdate recomputes the corners of all active sprites
 * into the shared vertices array and writes it to the mesh. UVs, colors and triangles are uploaded
 * only when their change flags are set. Billboard sprites have their corner offsets rotated by the
 * main camera so their quads face it.
 */
using UnityEngine;

[AddComponentMenu("Library Scripts/LinkedSpriteManager")]
public class LinkedSpriteManager : SpriteManager {
	
	void Start () 
	{
		
	}
	
	/// <summary>
	/// Each billboard corner offset v1..v4 is turned from camera space into world space and added
	/// to the sprite's client position; mv1..mv4 are the slots in the shared vertex array.
	/// </summary>
	private void TransformSprites() 
	{
		Sprite sprite;
		//First update "normal" sprites
		for(int i = 0; i < activeBlocks.Count; i++) 
		{
			sprite = (Sprite)activeBlocks[i];
			sprite.Transform();
		}
		
		if(activeBillboards.Count > 0) 
		{
			// Camera-to-world transformation matrix
			Transform cam = Camera.main.transform;
			//Vertices
			Vector3 cpos;			
			{
				for(int i = 0; i < activeBillboards.Count; i++) 
				{
					sprite = (Sprite)activeBillboards[i];
					cpos = sprite.clientTransform.position;
					vertices[sprite.mv1] = cpos + cam.TransformDirection (sprite.v1);
					vertices[sprite.mv2] = cpos + cam.TransformDirection (sprite.v2);
					vertices[sprite.mv3] = cpos + cam.TransformDirection (sprite.v3);
					vertices[sprite.mv4] = cpos + cam.TransformDirection (sprite.v4);					
				}
			}
		}
		
	}
	
	private void LateUpdate() 
	{
		TransformSprites();
		
		mesh.vertices = vertices;
		
		// A change in vertex count needs every array reassigned together, which also sends any
		// pending UV and color changes, so those flags are cleared here too.
		if(vertCountChanged) 
		{
			mesh.uv = UVs;
			mesh.colors = colors;
			mesh.triangles = triIndices;
		
			vertCountChanged = false;
			uvsChanged = false;
			colorsChanged = false;
		} 
		else 
		{
			if(uvsChanged) 
			{
				mesh.uv = UVs;
				uvsChanged = false;
			}

			if(colorsChanged) 
			{
				colorsChanged = false;
				mesh.colors = colors;
			}
			
			// Bounds are recalculated once on request (updateBounds) or on every frame while
			// autoUpdateBounds is set.
			if(updateBounds || autoUpdateBounds) 
			{
				mesh.RecalculateBounds();
				updateBounds = false;
			}
		}
	}
}
