/*
 * Runs once at start to fit a landscape layout designed for 480x320 to the actual screen, then
 * destroys its own GameObject. place_guis treats the longer screen side as the width and derives
 * separate width and height rates. It then resizes the background, wind gauge, current wind mark
 * and two block-score textures in turn. Later steps read rectangles produced by earlier ones, so
 * their order matters.
 */
using System;

using UnityEngine;
using System.Runtime;
using System.Runtime.CompilerServices;

[AddComponentMenuAttribute("Game 4 Scripts/Place Objects")]
[Serializable]
public class G4PlaceObjects : MonoBehaviour
{
	private int		W_LCD;
	private int		H_LCD;

	public GUITexture	m_guiBg;
	public GUITexture	m_guiWindStick;
	public GUITexture	m_guiWindMarkTmp;
	public GUITexture[]	m_guiBlockScore;

	// Use this for initialization
	void Start()
	{
		place_guis();
		Destroy(this.gameObject);
	}
	
	// Update is called once per frame
	void Update() {}

	/****関数説明
	 * GUIテクスチャを配置する。
	 */
	void place_guis()
	{
		int tmp;

		float w_rate;
		float h_rate;
		float wtmp;
		float htmp;
		Rect rc;

		// get width and height of the LCD
		W_LCD = Screen.width;
		H_LCD = Screen.height;

		// cross-check w and h
		if( W_LCD < H_LCD )
		{
			tmp = W_LCD;
			W_LCD = H_LCD;
			H_LCD = tmp;
		}

		// get rates of the width and the height
		w_rate = W_LCD / 480.0f;
		h_rate = H_LCD / 320.0f;

		// adjust the background
		wtmp = m_guiBg.pixelInset.width * w_rate;
		rc = m_guiBg.pixelInset;
		rc.width = wtmp;
		m_guiBg.pixelInset = rc;
		htmp = m_guiBg.pixelInset.height * h_rate;
		rc = m_guiBg.pixelInset;
		rc.height = htmp;
		m_guiBg.pixelInset = rc;

		// adjust the stick of the wind
		htmp = m_guiWindStick.pixelInset.x * h_rate;
		rc = m_guiWindStick.pixelInset;
		rc.x = htmp;
		m_guiWindStick.pixelInset = rc;
		htmp = m_guiWindStick.pixelInset.y * h_rate;
		rc = m_guiWindStick.pixelInset;
		rc.y = htmp;
		m_guiWindStick.pixelInset = rc;
		htmp = m_guiWindStick.pixelInset.width * h_rate;
		rc = m_guiWindStick.pixelInset;
		rc.width = htmp;
		m_guiWindStick.pixelInset = rc;
		htmp = m_guiWindStick.pixelInset.height * h_rate;
		rc = m_guiWindStick.pixelInset;
		rc.height = htmp;
		m_guiWindStick.pixelInset = rc;

		// adjust the current wind mark
		htmp = m_guiWindStick.pixelInset.x + m_guiWindStick.pixelInset.width * 0.1f;
		rc = m_guiWindMarkTmp.pixelInset;
		rc.x = htmp;
		m_guiWindMarkTmp.pixelInset = rc;
		htmp = m_guiWindStick.pixelInset.y + m_guiWindStick.pixelInset.height * 0.93f;
		rc = m_guiWindMarkTmp.pixelInset;
		rc.y = htmp;
		m_guiWindMarkTmp.pixelInset = rc;

		// adjust the blocking scores
		wtmp = m_guiBlockScore[0].pixelInset.width * w_rate;
		rc = m_guiBlockScore[0].pixelInset;
		rc.width = wtmp;
		m_guiBlockScore[0].pixelInset = rc;
		htmp = m_guiBlockScore[0].pixelInset.height * h_rate;
		rc = m_guiBlockScore[0].pixelInset;
		rc.height = htmp;
		m_guiBlockScore[0].pixelInset = rc;
		wtmp = m_guiBlockScore[0].pixelInset.x * w_rate;
		rc = m_guiBlockScore[0].pixelInset;
		rc.x = wtmp;
		m_guiBlockScore[0].pixelInset = rc;

		wtmp = m_guiBlockScore[1].pixelInset.width * w_rate;
		rc = m_guiBlockScore[1].pixelInset;
		rc.width = wtmp;
		m_guiBlockScore[1].pixelInset = rc;
		// The second score copies the first one's scaled height and is then placed flush against
		// the first one's left edge: with the first at x=800 and the second 100 wide, the second's
		// x is 700.
		htmp = m_guiBlockScore[0].pixelInset.height;
		rc = m_guiBlockScore[1].pixelInset;
		rc.height = htmp;
		m_guiBlockScore[1].pixelInset = rc;
		wtmp = m_guiBlockScore[0].pixelInset.x - m_guiBlockScore[1].pixelInset.width;
		rc = m_guiBlockScore[1].pixelInset;
		rc.x = wtmp;
		m_guiBlockScore[1].pixelInset = rc;
	}
}
