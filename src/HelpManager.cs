/*
 * Runs the help screen. On Start it scales the backgrounds, logo, scroll indicator and help pages
 * from a 320x480 layout to the screen, and it loads page images for the language that Awake copied
 * from CPManager. Each frame, Update turns the mouse-button state into a down, move or up event. A
 * press on the object named texttouch starts a drag that moves m_objHelp vertically between 0 and
 * m_yLimit and moves the scroll indicator; a release hides the indicator. A press on backbtn, or
 * Escape, Menu or Home on Android, returns to the main scene.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
[System.Serializable]
[AddComponentMenu("Menu Scripts/Help Manager")]
public class HelpManager : MonoBehaviour {
	
	private CPManager m_pGame;
	
	/// <summary>
	/// Copied from CPManager in Awake; place_guis treats 0 as English, 1 as Korean, 2 as Chinese
	/// and 3 as Japanese.
	/// </summary>
	public int m_Language;
	
	/// <summary>
	/// Two background strips: index 0 sits at the bottom-left corner and index 1 is stacked
	/// directly on top of it.
	/// </summary>
	public GUITexture[] m_guiBg;
	public GUITexture m_guiWhite;
	public GUITexture m_guiLogo;
	/// <summary>
	/// Seven page slots: the first five get helptext0 to helptext4 for the language, slot 5 gets a
	/// helptext6 image, and slot 6 is filled only for Korean.
	/// </summary>
	public GUITexture[] m_guiHelp;
	
	public GameObject m_objHelp;
	
	public GUITexture m_guiScroll;
	/// <summary>
	/// Upper bound for m_objHelp's y while dragging, and the divisor that maps scroll position to
	/// indicator height; place_guis replaces the constructor's 1.6 with 1.9 for Korean or 1.5
	/// otherwise.
	/// </summary>
	private float m_yLimit;
	/// <summary>
	/// Scroll units per pixel of drag: with 0.01, a 100-pixel drag moves m_objHelp by 1.0.
	/// </summary>
	public float m_fStep;
	public float m_yScrollLimit;
	/// <summary>
	/// True only while a drag that began on texttouch is in progress; EventOnTouchMove does nothing
	/// otherwise.
	/// </summary>
	private bool m_bTouchDown;
	/// <summary>
	/// Pointer position from the previous frame of the drag, used to get each frame's vertical
	/// delta.
	/// </summary>
	private Vector3 m_posMovePrev;
	
	public AudioClip m_audioEff;
	
	/// <summary>
	/// Sizes the arrays that place_guis indexes; values serialized in the Inspector may replace
	/// these.
	/// </summary>
	public HelpManager()
	{
		m_guiBg = new GUITexture[2];
		m_guiHelp = new GUITexture[7];
		
		m_yLimit = 1.6f;
		m_fStep = 0.01f;
	}
	
	public virtual void Awake()
	{
		// Needs a CPManager in the scene, and the language has to be read here, before Start,
		// because place_guis picks textures from it.
		m_pGame = (CPManager)FindObjectOfType(typeof(CPManager));
		m_Language = m_pGame.m_Language;
	}
	
	public virtual void Start()
	{
		place_guis();
		ResetTouchValues();
	}

	public virtual void Update()
	{
		OnTouchEvent();
		
		// On Android this is checked every frame, so the back action runs on each frame that one
		// of these keys is held.
		if(Application.platform == RuntimePlatform.Android)
		if(Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Menu) || Input.GetKey(KeyCode.Home))
			PressedBackButton();
	}
	
	/// <summary>
	/// Mouse button 0 stands for the touch; every frame with no press or release counts as a move.
	/// </summary>
	private void OnTouchEvent()
	{
		Vector3 posTouch = Input.mousePosition;
		
		if (Input.GetMouseButtonDown(0))
			EventOnTouchDown(posTouch, 0);
		else if (Input.GetMouseButtonUp(0))
			EventOnTouchUp(posTouch, 0);
		else
			EventOnTouchMove(posTouch, 0);
	}
	
	private void EventOnTouchDown(Vector3 posTouch, int idFinger)
	{
		RaycastHit hit = new RaycastHit();
		GameObject obj = null;
		// Casts a ray from Camera.main through the touch point against colliders; only objects
		// named backbtn and texttouch react, and a miss does nothing.
		if (Physics.Raycast(Camera.main.ScreenPointToRay(posTouch), out hit))
		{
			obj = hit.transform.gameObject;
			if(obj == null)
				return;
			
			if(obj.name == "backbtn") {
				PressedBackButton();
			} else if(obj.name == "texttouch") {
				// Starts the delta from the press point so the first move is measured correctly.
				m_posMovePrev = posTouch;
				m_bTouchDown = true;
			}
		}
	}
	
	private void EventOnTouchMove(Vector3 posTouch, int idFinger)
	{
		if(!m_bTouchDown)
			return;
		
		// Delta in screen pixels; it is positive when the finger moves up, which raises the
		// content.
		float dY = posTouch.y - m_posMovePrev.y;
		
		if(dY != 0)
		{
			m_objHelp.transform.position = 
				new Vector3(m_objHelp.transform.position.x, 
					m_objHelp.transform.position.y + dY * m_fStep, 
					m_objHelp.transform.position.z);
			
			// Clamps to the range 0 to m_yLimit, so the first page can't go below its start and
			// the column can't scroll past its end.
			if(m_objHelp.transform.position.y < 0) {
				m_objHelp.transform.position = 
					new Vector3(m_objHelp.transform.position.x, 0, m_objHelp.transform.position.z);
			} else if(m_objHelp.transform.position.y > m_yLimit){
				m_objHelp.transform.position = 
					new Vector3(m_objHelp.transform.position.x, m_yLimit, m_objHelp.transform.position.z);
			}
			m_guiScroll.enabled = true;
			// Normalises the scroll to 0..1 and maps it to the indicator height: 0 gives 0.7 and
			// m_yLimit gives 0.23; halfway, 0.75 of 1.5, gives 0.465.
			dY = m_objHelp.transform.position.y / m_yLimit;
			float dYScroll = 0.7f-0.47f*dY;
			m_guiScroll.transform.position = 
				new Vector3(m_guiScroll.transform.position.x, dYScroll, m_guiScroll.transform.position.z);
		}
		
		// Updated even when dY is zero, so the next frame measures only new movement.
		m_posMovePrev = posTouch;
	}
	
	private void EventOnTouchUp(Vector3 posTouch, int idFinger)
	{
		// Releasing anywhere ends the drag and hides the indicator.
		m_guiScroll.enabled = false;
		ResetTouchValues();
	}
	
	private void ResetTouchValues()
	{
		m_bTouchDown = false;
		m_posMovePrev = Vector3.zero;
	}
	
	private void place_guis()
	{
		int i;
		float fRateX, fRateY;
		
		// Ratios against the 320x480 reference layout; a 640x960 screen gives 2 and 2, which
		// doubles the inset sizes below.
		fRateX = Screen.width/320.0f;
		fRateY = Screen.height/480.0f;
		
		// bg
		float x = 0;
		// Rect is a struct, so each pixelInset edit reads a copy, changes one field and writes it
		// back.
		Rect rt = m_guiBg[0].pixelInset;
		float y;
		rt.x = x;
		m_guiBg[0].pixelInset = rt;
		y = 0;
		rt = m_guiBg[0].pixelInset;
		rt.y = y;
		m_guiBg[0].pixelInset = rt;
		x = m_guiBg[0].pixelInset.width * fRateX;
		rt = m_guiBg[0].pixelInset;
		rt.width = x;
		m_guiBg[0].pixelInset = rt;
		y = m_guiBg[0].pixelInset.height * fRateY;
		rt = m_guiBg[0].pixelInset;
		rt.height = y;
		m_guiBg[0].pixelInset = rt;
		
		x = 0;
		rt = m_guiBg[1].pixelInset;
		rt.x = x;
		m_guiBg[1].pixelInset = rt;
		// Puts bg[1]'s bottom on bg[0]'s top edge.
		y = m_guiBg[0].pixelInset.y + m_guiBg[0].pixelInset.height;
		rt = m_guiBg[1].pixelInset;
		rt.y = y;
		m_guiBg[1].pixelInset = rt;
		x = m_guiBg[1].pixelInset.width * fRateX;
		rt = m_guiBg[1].pixelInset;
		rt.width = x;
		m_guiBg[1].pixelInset = rt;
		y = m_guiBg[1].pixelInset.height * fRateY;
		rt = m_guiBg[1].pixelInset;
		rt.height = y;
		m_guiBg[1].pixelInset = rt;
		
		// white
		m_guiWhite.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		
		// logo
		x = m_guiLogo.pixelInset.width * fRateX;
		rt = m_guiLogo.pixelInset;
		rt.width = x;
		m_guiLogo.pixelInset = rt;
		y = m_guiLogo.pixelInset.height * fRateY;
		rt = m_guiLogo.pixelInset;
		rt.height = y;
		m_guiLogo.pixelInset = rt;
		
		x = Screen.width * 0.01f;
		rt = m_guiLogo.pixelInset;
		rt.x = x;
		m_guiLogo.pixelInset = rt;
		y = Screen.height - m_guiLogo.pixelInset.height;
		rt = m_guiLogo.pixelInset;
		rt.y = y;
		m_guiLogo.pixelInset = rt;
		
		if(m_Language == 1) //korean
			m_guiLogo.texture = (Texture2D)Resources.Load("2DImages/Menu/minilogo_k", typeof(Texture2D));
		
		// help text
		Texture2D[] imgHelp = new Texture2D[6];
		Texture2D imgTemp7 = null;
		
		// Selects the file suffix by language; Korean uses the names without a suffix.
		switch(m_Language) 
		{
			case 0: //english
				for(i=0; i<imgHelp.Length; i++)
					imgHelp[i] = (Texture2D)Resources.Load("2DImages/help/helptext"+i+"_e", typeof(Texture2D));
				break;
			
			case 1: //korean
				for(i=0; i<imgHelp.Length; i++)
					imgHelp[i] = (Texture2D)Resources.Load("2DImages/help/helptext"+i, typeof(Texture2D));
				break;
			
			case 2: //chinese
				for(i=0; i<imgHelp.Length; i++)
					imgHelp[i] = (Texture2D)Resources.Load("2DImages/help/helptext"+i+"_c", typeof(Texture2D));
				break;
				
			case 3: //japanese
				for(i=0; i<imgHelp.Length; i++)
					imgHelp[i] = (Texture2D)Resources.Load("2DImages/help/helptext"+i+"_j", typeof(Texture2D));
				break;
				
		}
		
		x = m_guiScroll.pixelInset.width * fRateX;
		rt = m_guiScroll.pixelInset;
		rt.width = x;
		m_guiScroll.pixelInset = rt;
		y = m_guiScroll.pixelInset.height * fRateY;
		rt = m_guiScroll.pixelInset;
		rt.height = y;
		m_guiScroll.pixelInset = rt;
		// Negative half-size offsets centre the indicator on its transform position, which
		// EventOnTouchMove moves.
		x = -m_guiScroll.pixelInset.width/2.0f;
		rt = m_guiScroll.pixelInset;
		rt.x = x;
		m_guiScroll.pixelInset = rt;
		y = -m_guiScroll.pixelInset.height/2.0f;
		rt = m_guiScroll.pixelInset;
		rt.y = y;
		m_guiScroll.pixelInset = rt;
		
		// Inverts the ratios so pages are drawn at texture size times the screen ratio divided by
		// 1.6; a ratio of 2 becomes 0.8, so a 320-pixel-wide image is drawn 400 pixels wide.
		fRateX = 1.6f/fRateX;
		fRateY = 1.6f/fRateY;
		// Page 0 is centred vertically on its anchor, and each later page's top meets the previous
		// page's bottom, so the column grows downward.
		for(i=0; i<m_guiHelp.Length-2; i++)
		{
			m_guiHelp[i].texture = imgHelp[i];
			x = imgHelp[i].width / fRateX;
			rt = m_guiHelp[i].pixelInset;
			rt.width = x;
			m_guiHelp[i].pixelInset = rt;
			y = imgHelp[i].height / fRateY;
			rt = m_guiHelp[i].pixelInset;
			rt.height = y;
			m_guiHelp[i].pixelInset = rt;
			x = -m_guiHelp[i].pixelInset.width/2.0f;
			rt = m_guiHelp[i].pixelInset;
			rt.x = x;
			m_guiHelp[i].pixelInset = rt;
			if(i > 0){
				y = m_guiHelp[i-1].pixelInset.y - m_guiHelp[i].pixelInset.height;
				rt = m_guiHelp[i].pixelInset;
				rt.y = y;
				m_guiHelp[i].pixelInset = rt;
			} else if(i==0) {
				y = -m_guiHelp[i].pixelInset.height/2.0f;
				rt = m_guiHelp[i].pixelInset;
				rt.y = y;
				m_guiHelp[i].pixelInset = rt;
			}
		}
		
		// The second-to-last slot gets helptext6 for Korean and helptext6_e for every other
		// language, stacked under page 4.
		i = m_guiHelp.Length-2;
		Texture2D imgTemp;
		if(m_Language == 1) //korean
			imgTemp = (Texture2D)Resources.Load("2DImages/help/helptext6", typeof(Texture2D));
		else
			imgTemp = (Texture2D)Resources.Load("2DImages/help/helptext6_e", typeof(Texture2D));
		
		m_guiHelp[i].texture = imgTemp;
		x = imgTemp.width / fRateX;
		rt = m_guiHelp[i].pixelInset;
		rt.width = x;
		m_guiHelp[i].pixelInset = rt;
		y = imgTemp.height / fRateY;
		rt = m_guiHelp[i].pixelInset;
		rt.height = y;
		m_guiHelp[i].pixelInset = rt;
		x = -m_guiHelp[i].pixelInset.width/2.0f;
		rt = m_guiHelp[i].pixelInset;
		rt.x = x;
		m_guiHelp[i].pixelInset = rt;
		y = m_guiHelp[i-1].pixelInset.y - m_guiHelp[i].pixelInset.height;
		rt = m_guiHelp[i].pixelInset;
		rt.y = y;
		m_guiHelp[i].pixelInset = rt;
		
		// The last slot is set up only for Korean; for other languages this code leaves it
		// untouched.
		i = m_guiHelp.Length-1;
		if(m_Language == 1) //korean
		{
			imgTemp7 = (Texture2D)Resources.Load("2DImages/help/helptext7", typeof(Texture2D));
			
			m_guiHelp[i].texture = imgTemp7;
			x = imgTemp7.width / fRateX;
			rt = m_guiHelp[i].pixelInset;
			rt.width = x;
			m_guiHelp[i].pixelInset = rt;
			y = imgTemp7.height / fRateY;
			rt = m_guiHelp[i].pixelInset;
			rt.height = y;
			m_guiHelp[i].pixelInset = rt;
			x = -m_guiHelp[i].pixelInset.width/2.0f;
			rt = m_guiHelp[i].pixelInset;
			rt.x = x;
			m_guiHelp[i].pixelInset = rt;
			y = m_guiHelp[i-1].pixelInset.y - m_guiHelp[i].pixelInset.height;
			rt = m_guiHelp[i].pixelInset;
			rt.y = y;
			m_guiHelp[i].pixelInset = rt;
		}
		
		// The Korean column has an extra page, so it gets the larger scroll limit.
		if(m_Language == 1) //korean
			m_yLimit = 1.9f;
		else
			m_yLimit = 1.5f;
			
		// inset.x is minus half the width at this point, so the indicator's left edge lands half
		// its width plus half of page 0's width to the right of its anchor.
		x = m_guiScroll.pixelInset.x + m_guiScroll.pixelInset.width + m_guiHelp[0].pixelInset.width/2.0f;
		rt = m_guiScroll.pixelInset;
		rt.x = x;
		m_guiScroll.pixelInset = rt;
	}
	
	private void PressedBackButton()
	{
		// Requests the main scene first and then plays the effect through CPManager.
		m_pGame.change_scene(CPManager.SCENE_MAIN);
		m_pGame.play_effect_sound(m_audioEff);
	}
}
