/*
 * Runs once at scene start: reads the screen size, fits the background, bottom strip, wind gauge,
 * wind mark, two walls and push score to it from a 320x480 layout, then destroys its own
 * GameObject. Start must set the rate fields before PlaceBackGround reads them.
 */
using System;

using UnityEngine;
using System.Runtime;
using System.Runtime.CompilerServices;

[AddComponentMenuAttribute("Game 3 Scripts/place background GUIs")]
[Serializable]
public class G3BackGUIPlace : MonoBehaviour
{
	// get gui background texture
	public GUITexture		m_guiBackground;
	public GUITexture		m_guiBottomBg1;
	public GUITexture		m_guiWindStick;
	public GUITexture		m_guiWindMarkTmp;

	public GUITexture[]		m_guiWall;

	public GUITexture		m_guiPushScore;

	private int		m_wLCD;
	private int		m_hLCD;
	private float	m_fwRate;
	private float	m_fhRate;
	
	// Use this for initialization
	void Start()
	{
		// get width and height of LCD
		m_wLCD = Screen.width;
		m_hLCD = Screen.height;
		// Both rates are measured against a 320x480 reference, so on a 640x960 screen both are
		// 2.0.
		m_fwRate = m_wLCD / 320.0f;
		m_fhRate = m_hLCD / 480.0f;

		// place the background of the map
		PlaceBackGround();

		// destroy the game object of this script
		Destroy(this.gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void PlaceBackGround()
	{
		float k = 5.0f;
		float fkk = 0;

		float w, h;
		Rect rc;

		m_guiBackground.pixelInset = new Rect(0, 0, m_wLCD, m_hLCD);


		// 下の写真の調整
		fkk = m_fwRate;

		// 伸びるから幅を縮む
		w = m_guiBottomBg1.pixelInset.width * fkk;
		rc = m_guiBottomBg1.pixelInset;
		rc.width = w;
		m_guiBottomBg1.pixelInset = rc;

		// 伸びるから高さを縮む
		h = m_guiBottomBg1.pixelInset.height * fkk;
		rc = m_guiBottomBg1.pixelInset;
		rc.height = h;
		m_guiBottomBg1.pixelInset = rc;



		// 風速計の調整
		fkk = m_fhRate;

		k = 5.0f;


		float x;


		// The stick's x is set from the screen centre, with an offset scaled by the height rate:
		// on 640x960, x = 320 - 5*2 = 310.
		x = m_wLCD / 2.0f - k*fkk;
		rc = m_guiWindStick.pixelInset;
		rc.x = x;
		m_guiWindStick.pixelInset = rc;


		w = m_guiWindStick.pixelInset.width * fkk;
		rc = m_guiWindStick.pixelInset;
		rc.width = w;
		m_guiWindStick.pixelInset = rc;
		
		h = m_guiWindStick.pixelInset.height * fkk;
		rc = m_guiWindStick.pixelInset;
		rc.height = h;
		m_guiWindStick.pixelInset = rc;




		k = 2.5f;
		fkk = m_fwRate;

		// The mark is placed from the stick's rectangle after it has been moved and resized, so
		// these steps must come after the stick's.
		float new_x = m_guiWindStick.pixelInset.x + k * fkk;
		rc = m_guiWindMarkTmp.pixelInset;
		rc.x = new_x;
		m_guiWindMarkTmp.pixelInset = rc;


		k = 27;
		fkk = m_fhRate;

		float new_y = m_guiWindStick.pixelInset.y + m_guiWindStick.pixelInset.height - k * fkk;
		rc = m_guiWindMarkTmp.pixelInset;
		rc.y = new_y;
		m_guiWindMarkTmp.pixelInset = rc;






		// 左の塀の調整
		w = m_guiWall[0].pixelInset.width * fkk;
		rc = m_guiWall[0].pixelInset;
		rc.width = w;
		m_guiWall[0].pixelInset = rc;

		h = m_guiWall[0].pixelInset.height * fkk;
		rc = m_guiWall[0].pixelInset;
		rc.height = h;
		m_guiWall[0].pixelInset = rc;


		// 右の塀の調整
		w = m_guiWall[1].pixelInset.width * fkk;
		rc = m_guiWall[1].pixelInset;
		rc.width = w;
		m_guiWall[1].pixelInset = rc;

		h = m_guiWall[1].pixelInset.height * fkk;
		rc = m_guiWall[1].pixelInset;
		rc.height = h;
		m_guiWall[1].pixelInset = rc;

		// Right-aligns the second wall using the width that was just scaled.
		x = m_wLCD - m_guiWall[1].pixelInset.width;
		rc = m_guiWall[1].pixelInset;
		rc.x = x;
		m_guiWall[1].pixelInset = rc;



		// 押すスコアの調整
		k = 1.5f;
		// Dividing by 1.5/rate is the same as multiplying by rate/1.5: with rate 2, a 90-wide
		// score becomes 120 wide, and it is then pinned to the bottom-right corner.
		k = k/fkk;

		w = m_guiPushScore.pixelInset.width/k;
		rc = m_guiPushScore.pixelInset;
		rc.width = w;
		m_guiPushScore.pixelInset = rc;

		h = m_guiPushScore.pixelInset.height/k;
		rc = m_guiPushScore.pixelInset;
		rc.height = h;
		m_guiPushScore.pixelInset = rc;

		x = m_wLCD - m_guiPushScore.pixelInset.width;
		rc = m_guiPushScore.pixelInset;
		rc.x = x;
		m_guiPushScore.pixelInset = rc;

		int k3 = 0;
		rc = m_guiPushScore.pixelInset;
		rc.y = k3;
		m_guiPushScore.pixelInset = rc;

		return;
	}
}
