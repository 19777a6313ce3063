/*
 * Places a score-up badge on its own GUITexture in the top-right corner, with arrow GUITextures in
 * a row beneath it. Once sset_start is called, each arrow bobs between m_yBottom and m_yTop for
 * m_limitTime seconds. Start lays everything out and leaves m_state at 0, so the arrows stay still
 * until sset_start arms the timer. stop_me returns the state to 0, and a later sset_start plays
 * the animation again.
 */
using UnityEngine;

[AddComponentMenu("Game 2 Scripts/Up Score Animation")]
[System.Serializable]
public class G2UpScoreAni: MonoBehaviour {
	public GUITexture[] m_guiArrow; // 3개의 화살표 캐릭터
	public float		m_limitTime = 1.5f;
	
	private float		m_yBottom;
	private float		m_yTop;
	/// <summary>
	/// Per-arrow direction; all start false, so every arrow first moves down.
	/// </summary>
	private bool[]		m_isInc = new bool[3];
	
	private byte		m_state;
	private float		m_curtime;
	private float		m_steptime;
	
	/**************************** Start ******************************/
	public void Start () {
		place_guis();
		m_state = 0;
	}
	/**************************** Update ******************************/
	public void Update () {
		if (m_state == 1) {
			m_curtime = Time.time;
			if (m_curtime - m_steptime > m_limitTime) stop_me();
			else {
				// The loop is fixed at three arrows, matching m_isInc.
				for (byte i=0; i<3; i++) {
					Rect rc = m_guiArrow[i].pixelInset;
					if (m_isInc[i] == true) {
						rc.y = m_guiArrow[i].pixelInset.y + 0.5f;
					} else {
						rc.y = m_guiArrow[i].pixelInset.y - 0.5f;
					}
					m_guiArrow[i].pixelInset = rc;
					// The direction flips only after a bound is crossed, so an arrow can overshoot
					// it by up to 0.5 pixels.
					if (m_guiArrow[i].pixelInset.y > m_yTop) m_isInc[i] = false;
					else if (m_guiArrow[i].pixelInset.y < m_yBottom) m_isInc[i] = true;
				}
			}
		}
	}
	
	/************************** Sub routine **************************/
	public void sset_start () {
		m_state = 1;
		m_steptime = Time.time;
	}
	
	/******************** Sub subroutine **********************/
	private void place_guis () {
		int i;
		float base_dev;
		
		float sx;
		float sy;
		Rect rc;
		
		// Sizes grow in proportion to screen height against 480. Example: at a height of 960, a
		// 40-pixel arrow becomes 80 pixels.
		base_dev = Screen.height / 480.0f;
		rc = guiTexture.pixelInset;
		rc.width = guiTexture.pixelInset.width * base_dev;
		guiTexture.pixelInset = rc;
		rc = guiTexture.pixelInset;
		rc.height = guiTexture.pixelInset.height * base_dev;
		guiTexture.pixelInset = rc;
		
		rc = guiTexture.pixelInset;
		// The badge's top edge sits at 99.5% of the screen height and its right edge is inset by
		// 5% of its own width.
		rc.y = Screen.height*0.995f - guiTexture.pixelInset.height;
		guiTexture.pixelInset = rc;
		rc = guiTexture.pixelInset;
		rc.x = Screen.width - guiTexture.pixelInset.width * 1.05f;
		guiTexture.pixelInset = rc;
		
		for (i=0; i<m_guiArrow.Length; i++) {
			rc = m_guiArrow[i].pixelInset;
			rc.width = m_guiArrow[i].pixelInset.width * base_dev;
			m_guiArrow[i].pixelInset = rc;
			rc = m_guiArrow[i].pixelInset;
			rc.height = m_guiArrow[i].pixelInset.height * base_dev;
			m_guiArrow[i].pixelInset = rc;
		}
		
		// Arrows are placed right to left from the badge's right edge, each stepping left by 1.01
		// of its width.
		sx = guiTexture.pixelInset.x + guiTexture.pixelInset.width;
		
		// The bob band lies below the badge, between 0.9 and 0.55 of an arrow's height under its
		// bottom edge.
		m_yBottom = guiTexture.pixelInset.y - m_guiArrow[0].pixelInset.height * 0.9f;
		m_yTop = guiTexture.pixelInset.y - m_guiArrow[0].pixelInset.height * 0.55f;
		sy = m_yBottom;
		
		for (i=0; i<m_guiArrow.Length; i++) {
			sx -= m_guiArrow[i].pixelInset.width * 1.01f;
			// A random start height puts the arrows out of phase with each other.
			sy = Random.Range(m_yBottom, m_yTop);
			rc = m_guiArrow[i].pixelInset;
			rc.x = sx;
			m_guiArrow[i].pixelInset = rc;
			rc = m_guiArrow[i].pixelInset;
			rc.y = sy;
			m_guiArrow[i].pixelInset = rc;
		}
	}
	private void stop_me () {
		m_state = 0;
	}
	/************************ Sub main ************************/
	public void Main () {}
}
