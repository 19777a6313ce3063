/*
 * Plays the "ready, start" intro. Start scales and lays out the letter, word and cloud GUITextures
 * for the screen, and then Update walks m_fade_step through a sequence. Step 1 holds the ready
 * letters for 1.5 seconds. Step 2 slides the start word down until it passes the letters' y, then
 * removes the letters and shows the clouds. Steps 3 and 4 swap cloud frames every 0.13 seconds,
 * and step 5 fades the last clouds. Finally it sends ReadyAniEnd to m_objMgr and destroys itself.
 * NextStep stamps m_step_time, so each step is timed from its own start.
 */
using UnityEngine;

[AddComponentMenu("Common Scripts/Ready Start Effect")]
[System.Serializable]
public class AniReadyStart: MonoBehaviour {
	public bool			m_bLandscape;
	public GameObject	m_objMgr;
	/// <summary>
	/// Update indexes two start-word images and three frames in each cloud array, and the layout
	/// loop reads m_guiCloudRight at each index of m_guiCloudLeft.
	/// </summary>
	public GUITexture[] m_guiReadyLetters;
	public GUITexture[] m_guiStartWord;
	public GUITexture[] m_guiCloudLeft;
	public GUITexture[] m_guiCloudRight;
	
	/// <summary>
	/// Screen size, swapped when m_bLandscape is set and the screen reports portrait.
	/// </summary>
	private int			W_LCD, H_LCD;
	private int			m_nReadyLetters;
	/// <summary>
	/// Y of the ready letters; the start word stops below it and the clouds are anchored to it.
	/// </summary>
	private float		m_yWord;
	/// <summary>
	/// Pixels per frame that the start word falls; ReadyGUILayout scales it for the screen.
	/// </summary>
	private float		m_wordmovedev = 20.0f;
	private int			m_fade_step;	// fade-in and out step
	private float		m_curtime;
	private float		m_step_time;
	
	/**************************** Awake ******************************/
	public void Awake () {
		
	}
	/**************************** Start ******************************/
	public void Start () {
		W_LCD = Screen.width;
		H_LCD = Screen.height;
		
		if (m_bLandscape==true && W_LCD<H_LCD) {
			int temp = W_LCD;
			W_LCD = H_LCD;
			H_LCD = temp;
		}
		
		ReadyGUILayout();
		m_fade_step = 0;
	}
	/**************************** Update ******************************/
	public void Update () {
		m_curtime = Time.time;
		
		// Step 0 only advances, which stamps m_step_time on the first Update.
		if (m_fade_step==0) NextStep();
		else if (m_fade_step==1) {
			if (m_curtime-m_step_time > 1.5f) NextStep();
		} else if (m_fade_step==2) {
			Rect rc = m_guiStartWord[0].pixelInset;
			rc.y = m_guiStartWord[0].pixelInset.y - m_wordmovedev;
			m_guiStartWord[0].pixelInset = rc;
			rc = m_guiStartWord[1].pixelInset;
			rc.y = m_guiStartWord[1].pixelInset.y - m_wordmovedev;
			m_guiStartWord[1].pixelInset = rc;
			
			// The word moves in fixed steps from H_LCD, so it stops at the first y below m_yWord
			// and not exactly on it.
			if (m_guiStartWord[0].pixelInset.y < m_yWord) {
				DestroyLetters();
				// Word 0 is hidden and word 1 is shown for one 0.13-second beat, then step 3 swaps
				// them back.
				m_guiStartWord[0].enabled = false;
				m_guiStartWord[1].enabled = true;
				m_guiCloudLeft[0].enabled = true;
				m_guiCloudRight[0].enabled = true;
				
				NextStep();
			}
		} else if (m_fade_step==3) {
			if (m_curtime-m_step_time > 0.13f) {
				m_guiStartWord[0].enabled = true;
				m_guiStartWord[1].enabled = false;
				m_guiCloudLeft[0].enabled = false;
				m_guiCloudRight[0].enabled = false;
				m_guiCloudLeft[1].enabled = true;
				m_guiCloudRight[1].enabled = true;
				
				NextStep();
			}
		} else if (m_fade_step==4) {
			if (m_curtime-m_step_time > 0.13f) {
				m_guiCloudLeft[1].enabled = false;
				m_guiCloudRight[1].enabled = false;
				m_guiCloudLeft[2].enabled = true;
				m_guiCloudRight[2].enabled = true;
				
				NextStep();
			}
		} else if (m_fade_step==5) {
			Color col = m_guiCloudLeft[2].color;
			// At 0.01 alpha per frame the fade takes about 100 frames; only the left cloud's alpha
			// is checked, since both fade at the same rate.
			col.a = m_guiCloudLeft[2].color.a - 0.01f;
			m_guiCloudLeft[2].color = col;
			col = m_guiCloudRight[2].color;
			col.a = m_guiCloudRight[2].color.a - 0.01f;
			m_guiCloudRight[2].color = col;
			if (m_guiCloudLeft[2].color.a < 0) NextStep();
		} else {
			// m_objMgr must be set on the component. Destroy is deferred, so the NextStep call
			// that follows still runs.
			m_objMgr.SendMessage("ReadyAniEnd");
			Object.Destroy(gameObject);
			NextStep();
		}
	}
	/*********************************************************************/
	private void NextStep () {
		m_fade_step++;
		m_step_time = m_curtime;
	}
	private void DestroyLetters () {
		// This destroys the GUITexture components, not their GameObjects.
		for (int i=0; i<m_nReadyLetters; i++) Object.Destroy (m_guiReadyLetters[i]);
	}
	
	/******************************** Main routine **************************/
	public void ReadyGUILayout () {
		int i;
		// Divisor for all sprite sizes. At the reference width (480 in landscape, 320 in portrait)
		// dev is 1 and sprites shrink by 1.66. Example: a landscape width of 960 gives dev 2 and
		// base_height 0.83, so a 100-pixel letter becomes about 120 pixels and m_wordmovedev
		// becomes 40.
		float base_height = 1.66f;	// 480 * 480 font size
		float space_dev = 0.8f;
		float dev;
		
		float tot_len = 0;
		float nl;
		float sy;
		Rect rc;
		
		if (m_bLandscape == true) dev = W_LCD / 480.0f; else dev = W_LCD / 320.0f;
		base_height = base_height / dev;
		m_wordmovedev = m_wordmovedev * dev;
		
		m_nReadyLetters = m_guiReadyLetters.Length;
		for (i=0; i<m_nReadyLetters; i++) {
			rc = m_guiReadyLetters[i].pixelInset;
			rc.width = m_guiReadyLetters[i].pixelInset.width / base_height;
			m_guiReadyLetters[i].pixelInset = rc;
			rc = m_guiReadyLetters[i].pixelInset;
			rc.height = m_guiReadyLetters[i].pixelInset.height / base_height;
			m_guiReadyLetters[i].pixelInset = rc;
			// Each letter advances the row by 80% of its width, the same step used when placing
			// them below, so neighbours overlap; tot_len is that stepped length used for centring.
			tot_len = tot_len + m_guiReadyLetters[i].pixelInset.width * space_dev;
		}
		nl = (W_LCD - tot_len) / 2;
		// The row is centred vertically by the first letter's height.
		sy = (H_LCD - m_guiReadyLetters[0].pixelInset.height) / 2;
		m_yWord = sy;
		
		for (i=0; i<m_nReadyLetters; i++) {
			rc = m_guiReadyLetters[i].pixelInset;
			rc.x = nl;
			m_guiReadyLetters[i].pixelInset = rc;
			rc = m_guiReadyLetters[i].pixelInset;
			rc.y = sy;
			m_guiReadyLetters[i].pixelInset = rc;
			nl = nl + m_guiReadyLetters[i].pixelInset.width * space_dev;
		}
		
		for (i=0; i<m_guiStartWord.Length; i++) {
			rc = m_guiStartWord[i].pixelInset;
			rc.width = m_guiStartWord[i].pixelInset.width / base_height;
			m_guiStartWord[i].pixelInset = rc;
			rc = m_guiStartWord[i].pixelInset;
			rc.height = m_guiStartWord[i].pixelInset.height / base_height;
			m_guiStartWord[i].pixelInset = rc;
		}
		nl = (W_LCD - m_guiStartWord[0].pixelInset.width) / 2;
		// The start word begins at y = H_LCD and step 2 moves it down into view.
		sy = H_LCD;
		
		for (i=0; i<m_guiStartWord.Length; i++) {
			rc = m_guiStartWord[i].pixelInset;
			rc.x = nl;
			m_guiStartWord[i].pixelInset = rc;
			rc = m_guiStartWord[i].pixelInset;
			rc.y = sy;
			m_guiStartWord[i].pixelInset = rc;
		}
		m_guiStartWord[0].enabled = true;
		
		//***** cloud
		for (i=0; i<m_guiCloudLeft.Length; i++) {
			rc = m_guiCloudLeft[i].pixelInset;
			rc.width = m_guiCloudLeft[i].pixelInset.width / base_height;
			m_guiCloudLeft[i].pixelInset = rc;
			rc = m_guiCloudLeft[i].pixelInset;
			rc.height = m_guiCloudLeft[i].pixelInset.height / base_height;
			m_guiCloudLeft[i].pixelInset = rc;
			rc = m_guiCloudRight[i].pixelInset;
			rc.width = m_guiCloudRight[i].pixelInset.width / base_height;
			m_guiCloudRight[i].pixelInset = rc;
			rc = m_guiCloudRight[i].pixelInset;
			rc.height = m_guiCloudRight[i].pixelInset.height / base_height;
			m_guiCloudRight[i].pixelInset = rc;
		}
		
		// Left clouds hang half a cloud below the letters at one fifth of the width. Right clouds
		// sit at four fifths and a further quarter cloud lower.
		sy = m_yWord - m_guiCloudLeft[0].pixelInset.height/2;
		for (i=0; i<m_guiCloudLeft.Length; i++) {
			nl = W_LCD / 5.0f - m_guiCloudLeft[i].pixelInset.width/2;
			rc = m_guiCloudLeft[i].pixelInset;
			rc.x = nl;
			m_guiCloudLeft[i].pixelInset = rc;
			rc = m_guiCloudLeft[i].pixelInset;
			rc.y = sy;
			m_guiCloudLeft[i].pixelInset = rc;
		}
		sy = sy - m_guiCloudLeft[0].pixelInset.height/4;
		for (i=0; i<m_guiCloudRight.Length; i++) {
			nl = W_LCD*4/5.0f - m_guiCloudRight[i].pixelInset.width/2;
			rc = m_guiCloudRight[i].pixelInset;
			rc.x = nl;
			m_guiCloudRight[i].pixelInset = rc;
			rc = m_guiCloudRight[i].pixelInset;
			rc.y = sy;
			m_guiCloudRight[i].pixelInset = rc;
		}
	}
	
	/*************************** Sub main ***************************/
	public void Main () {}
}
