/*
 * Shows a full-screen intro background chosen by the game's language, waits one second, then
 * starts the background sound. It then blinks this object's renderer every 0.3 seconds until a
 * mouse click switches to the main scene.
 */
using UnityEngine;
 
[AddComponentMenu("Menu Scripts/Intro Manager")]
public class IntroManager : MonoBehaviour {

	private CPManager m_pGame;
	public GUITexture m_guiMainBg;

	/// <summary>
	/// 0 means waiting out the opening delay; 1 means blinking and accepting clicks.
	/// </summary>
	private byte m_state = 0;
	private float m_curtime;
	private float m_steptime;

	void Awake ()
	{
		m_pGame = FindObjectOfType(typeof(CPManager)) as CPManager;
	}

	void Start ()
	{
		place_guis();
		
		m_state = 0;
		
		m_steptime = Time.time;
	}

	void Update ()
	{
		m_curtime = Time.time;
		
		if( m_state == 0 )
		{
			if( (m_curtime - m_steptime) > 1.0f )
			{
				m_pGame.play_bg_sound(null);
				m_state = 1;
				m_steptime = Time.time;
			}
		}
		else if( m_state == 1 )
		{
			if( (m_curtime - m_steptime) > 0.3f )
			{
				gameObject.renderer.enabled =  !(gameObject.renderer.enabled);
				m_steptime = m_curtime;
			}
			
			OnTouchEvent();
		}
	}
	
	void OnTouchEvent()
	{
		if( Input.GetMouseButtonDown(0) )
		{
			m_pGame.change_scene(CPManager.SCENE_MAIN);
		}
	}
	
	void place_guis()
	{
		m_guiMainBg.pixelInset = new Rect(0.0f, 0.0f, Screen.width, Screen.height);

		// A language value other than 1, 2 or 3 leaves the texture as assigned in the inspector.
		if( m_pGame.m_Language == 1 )
		{
			m_guiMainBg.texture = (Texture2D)Resources.Load("2DImages/Menu/introbg_k");
		}
		else if( m_pGame.m_Language == 2 )
		{
			m_guiMainBg.texture = (Texture2D)Resources.Load("2DImages/Menu/introbg_c");
		}
		else if( m_pGame.m_Language == 3 )
		{
			m_guiMainBg.texture = (Texture2D)Resources.Load("2DImages/Menu/introbg_j");
		}
	}
}
