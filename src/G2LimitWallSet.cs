/*
 * Scales a stack of GUI background textures to the screen width, keeping their aspect, and lays
 * them out edge to edge from y 0 upward. It then destroys its own object.
 */
using UnityEngine;

[AddComponentMenu("Game 2 Scripts/Limit Wall Set")]
public class G2LimitWallSet : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
		SetPos();
	}
		
	public void SetPos()
	{
		int i;
		float fScale = 0.0f;
		float nTop = 0.0f;
		
		
		// The first texture's width sets the factor. A 640-pixel screen with a 320-pixel texture
		// gives 2 for all of them.
		fScale = Screen.width/m_guiBg[0].pixelInset.width;
		
		nTop = 0.0f;
		for (i=0; i<m_guiBg.Length; i++) {
			Rect rt = m_guiBg[i].pixelInset;			
			rt.y = nTop;
			rt.width *= fScale;
			rt.height *= fScale;
			m_guiBg[i].pixelInset = rt;
			// Each texture starts where the previous scaled one ends.
			nTop += rt.height;
		}

		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public	GUITexture[]	m_guiBg;            	
}
