/*
 * Runs the name-entry screen. Awake copies the language and screen size from CPManager and sets
 * the text field to a prompt. Start lays out the graphics on a 320x480 scale and records the OK
 * button's rectangle, and OnGUI draws the field each frame. Releasing inside the button, or
 * holding Escape, Menu or Home on Android, stores the text in CPManager, switches to the main
 * scene and saves the name through CPManager.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PlayerNameMgr : MonoBehaviour {
	
	private CPManager m_pGame;
	
	public int m_Language;
	
	/// <summary>
	/// The text field in OnGUI accepts at most this many characters.
	/// </summary>
	public int m_maxLength = 10;
	
	/// <summary>
	/// Replaced in Awake by CPManager's sizes, which place_guis then scales from.
	/// </summary>
	private int W_LCD = 320;
	private int H_LCD = 480;
	
	public GUITexture m_guiBg;
	
	public GUITexture m_guiLogo;
	public GUITexture m_guiButton;
	/// <summary>
	/// Index 0 is the normal button image and index 1 the pressed one.
	/// </summary>
	public Texture2D[] m_imgButton = new Texture2D[2];
	public GUIStyle m_guiStyle;
	
	private string m_szPlayerName = string.Empty;
	
	private Rect m_rtEditBox;
	private Rect m_rtButton;
	
	public virtual void Awake()
	{
		m_pGame = (CPManager)FindObjectOfType(typeof(CPManager));
		m_Language = m_pGame.m_Language;
		W_LCD = m_pGame.W_LCD;
		H_LCD = m_pGame.H_LCD;
		
		if(m_Language == 1) //korean
			m_szPlayerName = "이름을 입력하세요!";
		else
			m_szPlayerName = "Enter name";
	}
	
	public virtual void Start()
	{
		place_guis();
		
		sset_touch_area();
		
		m_guiStyle.alignment = TextAnchor.MiddleCenter;
	}
	
	public virtual void OnGUI()
	{
		// TextField returns the edited string on each GUI event, and assigning it back is what
		// keeps the typed characters.
		m_szPlayerName = GUI.TextField(new Rect(m_rtEditBox.x, m_rtEditBox.y, m_rtEditBox.width, m_rtEditBox.height), m_szPlayerName, m_maxLength, m_guiStyle);
	}
	
	public virtual void Update()
	{
		OnTouchEvent();
		
		if(Application.platform == RuntimePlatform.Android)
		if(Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Menu) || Input.GetKey(KeyCode.Home))
			PressedOK();
	}
	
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
		// Shows the pressed image only when the touch starts inside m_rtButton.
		if(m_pGame.IsThumbInsideBounds(posTouch, m_rtButton))
			m_guiButton.texture = m_imgButton[1];		
	}
	
	private void EventOnTouchMove(Vector3 posTouch, int idFinger)
	{
	}
	
	private void EventOnTouchUp(Vector3 posTouch, int idFinger)
	{
		// Releasing inside the button confirms even if the press began elsewhere; releasing
		// outside restores the normal image.
		if(m_pGame.IsThumbInsideBounds(posTouch, m_rtButton))
			PressedOK();
		else
			m_guiButton.texture = m_imgButton[0];
	}
	
	private void place_guis()
	{
		float fRateX, fRateY;
		
		fRateX = W_LCD/320.0f;
		fRateY = H_LCD/480.0f;
		
		
		// edit box
		m_rtEditBox.width = W_LCD*0.7f;
		m_rtEditBox.height = 30.0f;
		// Centres the box; with 320x480 it is 224x30 at (48, 225).
		m_rtEditBox.x = (W_LCD-m_rtEditBox.width)/2;
		m_rtEditBox.y = (H_LCD-m_rtEditBox.height)/2;
		
		// bg
		float x = 0;
		Rect rt = m_guiBg.pixelInset;
		float y;
		rt.x = x;
		m_guiBg.pixelInset = rt;
		y = 0;
		rt = m_guiBg.pixelInset;
		rt.y = y;
		m_guiBg.pixelInset = rt;
		x = m_guiBg.pixelInset.width * fRateX;
		rt = m_guiBg.pixelInset;
		rt.width = x;
		m_guiBg.pixelInset = rt;
		y = m_guiBg.pixelInset.height * fRateY;
		rt = m_guiBg.pixelInset;
		rt.height = y;
		m_guiBg.pixelInset = rt;
		// logo
		x = m_guiLogo.pixelInset.width * fRateX;
		rt = m_guiLogo.pixelInset;
		rt.width = x;
		m_guiLogo.pixelInset = rt;
		y = m_guiLogo.pixelInset.height * fRateY;
		rt = m_guiLogo.pixelInset;
		rt.height = y;
		m_guiLogo.pixelInset = rt;
		
		x = W_LCD * 0.01f;
		rt = m_guiLogo.pixelInset;
		rt.x = x;
		m_guiLogo.pixelInset = rt;
		y = H_LCD - m_guiLogo.pixelInset.height;
		rt = m_guiLogo.pixelInset;
		rt.y = y;
		m_guiLogo.pixelInset = rt;
		
		if(m_Language == 1) //korean
			m_guiLogo.texture = (Texture2D)Resources.Load("2DImages/Menu/minilogo_k", typeof(Texture2D));

		// button
		x = m_guiButton.pixelInset.width * fRateX;
		rt = m_guiButton.pixelInset;
		rt.width = x;
		m_guiButton.pixelInset = rt;
		y = m_guiButton.pixelInset.height * fRateY;
		rt = m_guiButton.pixelInset;
		rt.height = y;
		m_guiButton.pixelInset = rt;
		
		x = (W_LCD - m_guiButton.pixelInset.width)/2;
		rt = m_guiButton.pixelInset;
		rt.x = x;
		m_guiButton.pixelInset = rt;
		// Places the button three box heights below the box's y: 225 - 90 = 135 at a height of
		// 480.
		y = m_rtEditBox.y - m_rtEditBox.height*3;
		rt = m_guiButton.pixelInset;
		rt.y = y;
		m_guiButton.pixelInset = rt;
	}
	
	private void sset_touch_area()
	{
		// Copies the final inset, so this has to run after place_guis or the touch area won't
		// match the drawn button.
		m_rtButton = m_guiButton.pixelInset;
	}
	
	private void PressedOK()
	{
		// Sets the name on CPManager before the scene change, and it is saved from there
		// afterwards.
		m_pGame.m_szPlayerName = m_szPlayerName;
		
		m_pGame.change_scene(CPManager.SCENE_MAIN);
		
		m_pGame.PlayerPrefsSetString("000", m_pGame.m_szPlayerName);
	}
}
