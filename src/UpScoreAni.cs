/*
 * Animates a GUITexture through a list of images once sset_start switches it on. Start sizes the
 * texture and right-aligns it to the screen but leaves it idle in state 0. Update moves to the
 * next frame each time more than m_limitTime has passed, either ping-ponging or wrapping, and
 * calls stop_me when the set number of passes is done.
 */
using System;

using UnityEngine;
using System.Runtime;
using System.Runtime.CompilerServices;

[AddComponentMenuAttribute("Game 1 Scripts/Up Score Animation")]
[Serializable]
public class UpScoreAni : MonoBehaviour
{
	public Texture2D[]	m_images;		// 使う画像
	public float m_limitTime = 0.15f;	// 一枚の限界時間
	public int m_times = 2;				// 何回繰り返すか
	public bool m_isCycle = true;		// インデックスを循環するかどうか

	private int m_index = 0;			// 表示中のイメージ
	private bool m_isInc = true;		// インデックスは増加中か判定する
	private byte m_nImages;				// 使う画像の個数
	private byte m_count;				// 現在の循環回数
	private byte m_state;				// 状態
	private float m_curtime;			// 現実時間
	private float m_steptime;			// 現在イメージの開始時間

	// Use this for initialization
	void Start()
	{
		m_nImages = (byte)m_images.Length;	// cast to byte from int

		// 各自の位置を再調整する
		place_guis();

		// スタート
		m_state = 0;
	}
	
	// Update is called once per frame
	void Update()
	{
		// get current time
		m_curtime = Time.time;

		if (m_state == 1)
		{
			// pass!? -> go next image
			if(m_curtime-m_steptime > m_limitTime)
			{
				// インクリメント中か判定
				if (m_isInc == true)
					++m_index;
				else
					--m_index;

				// 循環モードか判定
				if (m_isCycle == true)
				{
					if (m_index >= m_nImages)
					{
						// Each bounce off either end counts once, so m_times back-and-forth passes
						// take m_times*2 bounces. With 3 images and m_times 2, the frames shown
						// are 1,2,1,0,1,2,1,0 and then 0 as it stops.
						if( (++m_count) >= m_times*2 )
						{
							m_index = (m_nImages -1);
							stop_me();
						}
						else
						{
							m_index = (m_nImages-2);
							m_isInc = false;
						}

					}
					else if (m_index < 0)
					{
						if ((++m_count) >= m_times * 2)
						{
							m_index = 0;
							stop_me();
						}
						else
						{
							m_index = 1;
							m_isInc = true;
						}
					}
				}
				// 繰り返しモードのと循環モードの違い
				else
				{
					// In this mode only running past the last image counts, and the index wraps
					// back to 0.
					if (m_index >= m_nImages)
						if ((++m_count) >= m_times)
						{
							m_index = (m_nImages - 1);
							stop_me();
						}
						else
							m_index = 0;
				}
				// change next image
				guiTexture.texture = m_images[m_index];

				// store them
				m_steptime = m_curtime;
			}

		}
	}

	public void sset_start()
	{
		m_count = 0;
		m_index = 0;
		m_isInc = true;
		m_state = 1;

		// m_curtime holds the Time.time from the most recent Update, so the first change comes
		// m_limitTime after that moment.
		m_steptime = m_curtime;

		return;
	}


	

	/****関数説明
	 * 各自の位置を再調整する
	 */
	void place_guis()
	{
		float wr;
		float k;

		float w, h;
		Rect rc;

		// Size and offsets all use the screen height relative to 480. y is 0.5% of the height, for
		// example 4.8 on a 960-high screen, and x right-aligns the scaled texture.
		wr = Screen.height / 480.0f;


		//-------------調整１:横の縮小
		w = guiTexture.pixelInset.width * wr;
		rc = guiTexture.pixelInset;
		rc.width = w;
		guiTexture.pixelInset = rc;

		h = guiTexture.pixelInset.height * wr;
		rc = guiTexture.pixelInset;
		rc.height = h;
		guiTexture.pixelInset = rc;



		//-------------調整２:y値のずらし
		k = Screen.height * 0.005f;
		rc = guiTexture.pixelInset;
		rc.y = k;
		guiTexture.pixelInset = rc;




		//-------------調整３:x値のずらし
		w = Screen.width - guiTexture.pixelInset.width;
		rc = guiTexture.pixelInset;
		rc.x = w;

		guiTexture.pixelInset = rc;

		return;
	}

	void stop_me()
	{
		m_state = 0;
	}
}
