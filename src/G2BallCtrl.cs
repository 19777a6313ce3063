/*
 * Resizes the ball on tall screens and gives it a numbered color. The color number picks its
 * material and is read by the enemy collision code, which compares it with the enemy's own color.
 */
using UnityEngine;

[AddComponentMenu("Game 2 Scripts/Ball Control")]
public class G2BallCtrl : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
		SpriteSimple spr = GetComponent<SpriteSimple>();
		SphereCollider col = GetComponent<SphereCollider>();
		float fRatio = Screen.height/(Screen.width*1.0f);
		// Only screens more than 1.6 times as tall as wide shrink the ball. For example, 1080x1920
		// gives 1.78, so fScale is 0.75, the sprite becomes 1.5 units wide and the collider radius
		// becomes 0.75.
		if (fRatio > 1.6f) {
			float fScale;
			if (fRatio > 1.7f) {
				fScale = 0.75f;
			}
			else {
				fScale = 0.8f;
			}
			spr._size.x = fScale * 2.0f;
			spr._size.y = fScale * 2.0f;
			col.radius = fScale;
			Vector3	vPos = col.center;
			vPos.x = fScale;
			vPos.y = fScale;
			col.center = vPos;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void set_color(int color)
	{
		m_color = color;
		// The resource path appends the raw color number, so every color value used needs a
		// matching circle_color material.
		Material m = (Material)Resources.Load("Materials/Items/circle_color"+m_color);
		renderer.material = m;
	}
	
	public	int	m_color;
}
