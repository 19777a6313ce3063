/*
 * The game's core. It lives on one object of the intro level and keeps itself through every level
 * (DontDestroyOnLoad); every other script finds it with FindObjectOfType. It loads the levels by
 * name and remembers the one it leaves, keeps the saved values (PlayerPrefs), the options, the
 * screen size and language, and plays the music and the effect sounds.
 */
using UnityEngine;

[AddComponentMenu("Common Scripts/Game Manager")]
public class CPManager : MonoBehaviour
{
	public const byte SCENE_INTRO		= 0;
	public const byte SCENE_PLAYERNAME	= 1;
	public const byte SCENE_MAIN		= 2;
	public const byte SCENE_GUP			= 3;
	public const byte SCENE_GDIVIDE		= 4;
	public const byte SCENE_GPUSH		= 5;
	public const byte SCENE_GBLOCK		= 6;
	public const byte SCENE_GCROSS		= 7;
	public const byte SCENE_MOPTION		= 8;
	public const byte SCENE_MHELP		= 9;
	public const byte SCENE_MSCORE		= 10;

	// level names, by scene number
	static string[]	m_strScene = { "intro", "playername", "mainmenu", "game_up", "game_divide", "game_push",
							"game_block", "game_cross", "option", "help", "score" };

	public int		W_LCD;
	public int		H_LCD;
	public int		m_Language;		// 0: English, 1: Korean, 2: Chinese, 3: Japanese

	public string	m_szPlayerName;
	public bool		m_bEnableSound;
	public bool		m_bEnableVib;
	public bool		m_gameFree = true;

	public AudioClip	m_audioTitle;
	AudioSource		m_audioBG;
	AudioSource		m_audioEff;

	byte			m_scene = SCENE_INTRO;
	byte			m_prev_scene = SCENE_INTRO;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);

		W_LCD = Screen.width;
		H_LCD = Screen.height;

		if( Application.systemLanguage == SystemLanguage.Korean )
			m_Language = 1;
		else if( Application.systemLanguage == SystemLanguage.Chinese )
			m_Language = 2;
		else if( Application.systemLanguage == SystemLanguage.Japanese )
			m_Language = 3;
		else
			m_Language = 0;

		m_szPlayerName = PlayerPrefsGetString("000");
		int option = PlayerPrefsGetInt("001");
		m_bEnableSound = (option / 10) == 1;
		m_bEnableVib = (option % 10) == 1;
		m_gameFree = PlayerPrefsGetInt("fre") != 1;

		m_audioBG = gameObject.AddComponent<AudioSource>();
		m_audioBG.loop = true;
		m_audioEff = gameObject.AddComponent<AudioSource>();
	}

	//___________________________________________________________________________
	public void change_scene( byte scene )
	{
		// the way from the intro to the main menu goes through the name entry until a name is saved
		if( scene == SCENE_MAIN && m_scene == SCENE_INTRO && PlayerPrefsGetString("000") == string.Empty )
			scene = SCENE_PLAYERNAME;

		m_prev_scene = m_scene;
		m_scene = scene;
		Application.LoadLevel( m_strScene[scene] );
	}

	public byte gget_prev_scene()
	{
		return m_prev_scene;
	}

	//___________________________________________________________________________
	public int PlayerPrefsGetInt( string key )
	{
		return PlayerPrefs.GetInt( key );
	}

	public void PlayerPrefsSetInt( string key, int val )
	{
		PlayerPrefs.SetInt( key, val );
	}

	public string PlayerPrefsGetString( string key )
	{
		return PlayerPrefs.GetString( key );
	}

	public void PlayerPrefsSetString( string key, string val )
	{
		PlayerPrefs.SetString( key, val );
	}

	//___________________________________________________________________________
	public void SetScreenOrientation( ScreenOrientation orientation )
	{
		Screen.orientation = orientation;
		W_LCD = Screen.width;
		H_LCD = Screen.height;
	}

	public bool IsThumbInsideBounds( Vector2 pos, Rect analogBounds )
	{
		return analogBounds.Contains( pos );
	}

	//___________________________________________________________________________
	public void play_bg_sound( AudioClip clip )
	{
		if( clip == null )
			clip = m_audioTitle;
		m_audioBG.Stop();
		m_audioBG.clip = clip;
		if( m_bEnableSound )
			m_audioBG.Play();
	}

	public void stop_bg_sound()
	{
		m_audioBG.Stop();
	}

	public void resume_bg_sound()
	{
		if( m_bEnableSound )
			m_audioBG.Play();
	}

	public void play_effect_sound( AudioClip clip )
	{
		if( m_bEnableSound && clip != null )
			m_audioEff.PlayOneShot( clip );
	}

	public void sset_sound( bool bEnable )
	{
		m_bEnableSound = bEnable;
		if( bEnable )
			m_audioBG.Play();
		else
			m_audioBG.Stop();
	}

	public void play_vibrator()
	{
		Handheld.Vibrate();
	}

	//___________________________________________________________________________
	public void QuitGame()
	{
		PlayerPrefs.Save();
		Application.Quit();
	}
}
