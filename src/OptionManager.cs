/*
 * Runs the options screen, where touches on raycast-hit objects named "sound" and "vib" toggle
 * local on/off states and swap their materials. The "btn" object, or Android's Home, Escape or
 * Menu key, saves the states. Saving copies them into CPManager's flags, stores them as one number
 * under "001", and returns to the main scene. Start reads the current CPManager flags into the
 * local states before any touch.
 */
using UnityEngine;
 
[AddComponentMenu("Menu Scripts/Option Manager")]
public class OptionManager : MonoBehaviour {

	private CPManager m_pGame;

	public GUITexture m_guiMainBg;

	public GameObject m_btnSave;
	public GameObject m_btnSound;
	public GameObject m_btnVib;

	public Material m_matBtnOver;
	/// <summary>
	/// Each array is indexed as 0 off idle, 1 off pressed, 2 on idle, 3 on pressed.
	/// </summary>
	public Material[] m_matSound;
	public Material[] m_matVib;
	
	private GameObject m_objSelected;

	/// <summary>
	/// 0 is off and 1 is on; CPManager's enable flags change only when the screen is saved.
	/// </summary>
	private byte m_soundState = 0;
	private byte m_vibState = 0;

	public AudioClip m_audioEff;

	void Awake ()
	{
		m_pGame = FindObjectOfType(typeof(CPManager)) as CPManager;
	}
	
	void Start ()
	{
		place_guis();
		init_icons();
	}
	
	void Update ()
	{
		OnTouchEvent();

		if( Application.platform == RuntimePlatform.Android ) 
		{
			// GetKey is true on every frame the key is held, so the save runs on each such frame.
			if( Input.GetKey( KeyCode.Home ) || Input.GetKey( KeyCode.Escape ) || Input.GetKey( KeyCode.Menu ) )
			{
				PressedSaveButton();
			}
		}
	}

	void OnTouchEvent()
	{
		Vector3 touch = Input.mousePosition;
		
		if( Input.GetMouseButtonDown( 0 ) )
		{
			EventOnTouchDown(touch, 0);
		}
		else if( Input.GetMouseButtonUp( 0 ) )
		{
			EventOnTouchUp(touch, 0);
		}
	}
	
	void EventOnTouchDown(Vector3 posTouch, int idFinger)
	{
		RaycastHit hit;

		if( Physics.Raycast( Camera.main.ScreenPointToRay( posTouch ), out hit ) )
		{
			m_objSelected = hit.transform.gameObject;
			
			if( m_objSelected == null )
				return;

			// The save button acts on press, while the sound and vibration toggles act only on
			// release.
			if( m_objSelected.name == "btn" )
			{
				m_objSelected.renderer.material = m_matBtnOver;
				
				PressedSaveButton();
			}
			else if( m_objSelected.name == "sound" )
			{
				if( m_soundState == 0 )
				{
					m_objSelected.renderer.material = m_matSound[1];
				}
				else
				{
					m_objSelected.renderer.material = m_matSound[3];
				}
			}
			else if( m_objSelected.name == "vib" )
			{
				if( m_vibState == 0 )
				{
					m_objSelected.renderer.material = m_matVib[1];
				}
				else
				{
					m_objSelected.renderer.material = m_matVib[3];
				}
			}
		}
	}
	
	void EventOnTouchUp(Vector3 posTouch, int idFinger)
	{
		// The pressed material is reverted first, so select_icon can then set the material for the
		// new state.
		restore_touch_effect();
		
		RaycastHit hit;
		
		if( Physics.Raycast( Camera.main.ScreenPointToRay( posTouch ), out hit) )
		{
			// Objects are matched by name, so releasing over any object with the same name still
			// counts.
			if( m_objSelected != null && m_objSelected.name == hit.transform.gameObject.name )
			{
				select_icon();
			}
		}
		
		m_objSelected = null;
	}

	void restore_touch_effect()
	{
		if( m_objSelected == null )
			return;
		
		if( m_objSelected.name == "sound" )
		{
			if( m_soundState == 0 )
			{
				m_objSelected.renderer.material = m_matSound[0];
			}
			else
			{
				m_objSelected.renderer.material = m_matSound[2];
			}
		}
		else if( m_objSelected.name == "vib" )
		{
			if( m_vibState == 0 )
			{
				m_objSelected.renderer.material = m_matVib[0];
			}
			else
			{
				m_objSelected.renderer.material = m_matVib[2];
			}
		}
	}

	private void place_guis()
	{
		m_guiMainBg.pixelInset = new Rect( 0.0f, 0.0f, Screen.width, Screen.height );
	}

	void select_icon()
	{
		if( m_objSelected.name == "sound" )
		{
			if( m_soundState == 0 )
			{
				m_soundState = 1;

				// Sound is switched at once here, although m_bEnableSound is written only on save.
				m_pGame.sset_sound( true );
				m_objSelected.renderer.material = m_matSound[2];
			}
			else
			{
				m_soundState = 0;

				m_pGame.sset_sound( false );
				m_objSelected.renderer.material = m_matSound[0];
			}
		}
		else if( m_objSelected.name == "vib" )
		{
			if( m_vibState == 0 )
			{
				m_vibState = 1;
				// Vibration plays once only when the option is turned on.
				m_pGame.play_vibrator();

				m_objSelected.renderer.material = m_matVib[2];
			}
			else
			{
				m_vibState = 0;
				
				m_objSelected.renderer.material = m_matVib[0];
			}
		}
	}

	void PressedSaveButton()
	{
		// Clearing the selection keeps a later touch-up from toggling anything.
		m_objSelected = null;
		
		if( m_soundState == 0 )
		{
			m_pGame.m_bEnableSound = false;
		}
		else
		{
			m_pGame.m_bEnableSound = true;
		}
		if( m_vibState == 0 )
		{
			m_pGame.m_bEnableVib = false;
		}
		else
		{
			m_pGame.m_bEnableVib = true;
		}
		
		// Sound in the tens digit, vibration in the ones: sound on and vibration off gives 1*10+0
		// = 10, both on give 11.
		int option_option = m_soundState * 10 + m_vibState;
		
		m_pGame.PlayerPrefsSetInt("001", option_option);
		
		m_pGame.change_scene(CPManager.SCENE_MAIN);
		
		m_pGame.play_effect_sound(m_audioEff);
	}

	void init_icons()
	{
		if( m_pGame.m_bEnableSound == true )
		{
			m_soundState = 1;
		}
		else
		{
			m_soundState = 0;
		}

		if( m_pGame.m_bEnableVib == true )
		{
			m_vibState = 1;
		}
		else
		{
			m_vibState = 0;
		}
		
		if( m_soundState == 0 )
		{
			m_btnSound.renderer.material = m_matSound[0];
		}
		else
		{
			m_btnSound.renderer.material = m_matSound[2];
		}
		
		if( m_vibState == 0 )
		{
			m_btnVib.renderer.material = m_matVib[0];
		}
		else
		{
			m_btnVib.renderer.material = m_matVib[2];
		}
	}
}
