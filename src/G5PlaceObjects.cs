using System;

using UnityEngine;
using System.Runtime;
using System.Runtime.CompilerServices;


/****クラス概説
 * 地面・プレーヤー・波を配置する。
 */
[AddComponentMenuAttribute("Game 5 Scripts/Place Objects")]
[Serializable]
public class G5PlaceObjects : MonoBehaviour
{
	private int		W_LCD;
	private int		H_LCD;

	public GUITexture[]		m_guiBg;
	public GUITexture[]		m_guiWave;
	public GUITexture		m_guiScore;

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

		byte count;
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




		/****調整１:大きさ*/
		// adjust the background
		for(count=0; count<m_guiBg.Length; count++)
		{
			rc = m_guiBg[count].pixelInset;
			rc.width = m_guiBg[count].pixelInset.width * w_rate;
			m_guiBg[count].pixelInset = rc;
			rc = m_guiBg[count].pixelInset;
			rc.height = m_guiBg[count].pixelInset.height * h_rate;
			m_guiBg[count].pixelInset = rc;
			rc = m_guiBg[count].pixelInset;
			rc.y = 0;
			m_guiBg[count].pixelInset = rc;
		}

		/****調整２:ずれ*/
		//背景
		// adjust the map images
		//adjust the stop point to the first
		rc = m_guiBg[0].pixelInset;
		rc.x = 0;
		m_guiBg[0].pixelInset = rc;

		//adjust all of the points
		for (int i=1; i<m_guiBg.Length; i++)
		{	
			float wtmp;
			wtmp = m_guiBg[i-1].pixelInset.x + m_guiBg[i-1].pixelInset.width;
			rc = m_guiBg[i].pixelInset;
			rc.x = wtmp;
			m_guiBg[i].pixelInset = rc;
		}





		
		/****調整１:大きさ*/
		//波
		// adjust the background
		for(count=0; count<m_guiWave.Length; count++)
		{
			rc = m_guiWave[count].pixelInset;
			rc.width = m_guiWave[count].pixelInset.width * w_rate;
			m_guiWave[count].pixelInset = rc;
			rc = m_guiWave[count].pixelInset;
			rc.height = m_guiWave[count].pixelInset.height * h_rate;
			m_guiWave[count].pixelInset = rc;
			rc = m_guiWave[count].pixelInset;
			rc.y = 0;
			m_guiWave[count].pixelInset = rc;
		}

		/****調整２:ずれ*/
		//adjust the stop point to the first
		rc = m_guiWave[0].pixelInset;
		rc.x = 0;
		m_guiWave[0].pixelInset = rc;

		//adjust all of the points
		for (int i=1; i<m_guiWave.Length; i++)
		{	
			float wtmp;
			wtmp = m_guiWave[i-1].pixelInset.x + m_guiWave[i-1].pixelInset.width;
			rc = m_guiWave[i].pixelInset;
			rc.x = wtmp;
			m_guiWave[i].pixelInset = rc;
		}






		//スコア表示枠
		// adjust the blocking scores
		rc = m_guiScore.pixelInset;
		rc.width = m_guiScore.pixelInset.width * w_rate;
		m_guiScore.pixelInset = rc;
		rc = m_guiScore.pixelInset;
		rc.height = m_guiScore.pixelInset.height * h_rate;
		m_guiScore.pixelInset = rc;
		rc = m_guiScore.pixelInset;
		rc.x = W_LCD - m_guiScore.pixelInset.width;
		m_guiScore.pixelInset = rc;
		rc = m_guiScore.pixelInset;
		rc.y = 0;
		m_guiScore.pixelInset = rc;
	}
}
