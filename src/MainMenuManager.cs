/*
 * Runs the main menu. On load it finds the shared CPManager, requests portrait orientation if
 * needed, sizes the background and logo to the screen, and swaps four game icons to their _none
 * materials while the CPManager free flag is set. In the normal state a press raycasts onto a 3D
 * icon and switches it to its _over material, and a release over an object with the same name
 * activates it. Games, options, help and scores show a loading animation and change scene 1.5 s
 * later. Exit and locked games open dialogs that stop input until one of the public pressed_
 * handlers resets the state, quits or reloads the menu.
 */
using UnityEngine;

[AddComponentMenu("Menu Scripts/Main Manager")]
public class MainMenuManager : MonoBehaviour {

	private CPManager m_pGame;

	/// <summary>
	/// Update reads input only in STATE_NORMAL and runs the scene timer only in STATE_GONEXT;
	/// STATE_NONE and the three dialog states leave Update idle.
	/// </summary>
	private byte STATE_NONE = 0;
	private byte STATE_NORMAL = 1;
	private byte STATE_GONEXT = 5;
	private byte STATE_DLGEXIT = 6;
	private byte STATE_DLGPURCHASE = 7;
	private byte STATE_DLGCONNECTFAIL = 8;
	
	/// <summary>
	/// Copied from CPManager.m_gameFree in Awake. While true, divide, block, up and cross open the
	/// purchase dialog instead of highlighting, and push, option, help, score and exit stay usable.
	/// </summary>
	private bool m_game_free = false;

	private int W_LCD;
	private int H_LCD;

	public GUITexture m_guiLogo;
	public GameObject m_objGameDivide;
	public GameObject m_objGameUp;
	public GameObject m_objGamePush;
	public GameObject m_objGameBlock;
	public GameObject m_objGameCross;
	private GameObject m_objSelected;
	
	/// <summary>
	/// Scene code that goNextScene stores and Update hands to change_scene once the 1.5 s delay has
	/// passed.
	/// </summary>
	private byte m_gostate;
	private byte m_state;
	private float m_curtime;
	private float m_steptime;
	
	public GUITexture m_guiMainBg;
	
	public AudioClip m_audioBG;
	/// <summary>
	/// Index 0 plays for every activated icon and index 1 with the loading animation, so the array
	/// needs at least two clips.
	/// </summary>
	public AudioClip[] m_audioEffect;

	void Awake ()
	{
		m_pGame = FindObjectOfType (typeof(CPManager)) as CPManager;
		
		m_game_free = m_pGame.m_gameFree;

		byte prevScene = m_pGame.gget_prev_scene();

		// Coming back from help, scores or options skips play_bg_sound, so only arrivals from
		// other scenes start m_audioBG.
		if( prevScene == CPManager.SCENE_MHELP ||
			prevScene == CPManager.SCENE_MSCORE ||
			prevScene == CPManager.SCENE_MOPTION )
		{
			prevScene = 0;
		}
		else
			m_pGame.play_bg_sound( m_audioBG );
	}

	void Start()
	{
		if( Screen.orientation != ScreenOrientation.Portrait )
			m_pGame.SetScreenOrientation(ScreenOrientation.Portrait);
		
		W_LCD = m_pGame.W_LCD;
		H_LCD = m_pGame.H_LCD;

		place_guis();

		// Push is the only game icon that keeps its normal material in free mode.
		if( m_game_free == true )
		{
			m_objGameDivide.renderer.material = (Material)Resources.Load( "Materials/icons/icondivide_none" );
			m_objGameUp.renderer.material = (Material)Resources.Load( "Materials/icons/iconup_none" );
			m_objGameCross.renderer.material = (Material)Resources.Load( "Materials/icons/iconcross_none" );
			m_objGameBlock.renderer.material = (Material)Resources.Load( "Materials/icons/iconblock_none" );
		}

		m_objSelected = null;

		m_state = STATE_NORMAL;
		m_steptime = Time.time;
	}

	void Update()
	{
		m_curtime = Time.time;

		if( m_state == STATE_NORMAL )
		{
			OnTouchEvent();
		}
		else if( m_state == STATE_GONEXT )
		{
			// Switching to STATE_NONE straight after change_scene makes the scene request fire
			// only once instead of on every later frame.
			if( ( m_curtime - m_steptime ) > 1.5f )
			{
				m_pGame.change_scene(m_gostate);
				
				m_state = STATE_NONE;
				m_steptime = m_curtime;
			}
		}
	}

	void OnTouchEvent()
	{
		Vector3 touch = Input.mousePosition;

		// idFinger is always 0. A press and its release are handled on different frames, and
		// m_objSelected carries the pressed object between them.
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
			// Any hit object is remembered, even one that is not an icon; the name chain below
			// changes materials only for the nine icon names.
			m_objSelected = hit.transform.gameObject;
			
			if( m_objSelected == null )
				return;

			if( m_objSelected.name == ("icon_divide") )
			{
				if( m_game_free == true )
				{
					// Clearing the selection stops the matching release from activating the locked
					// game. load_purchase_dlg also leaves STATE_NORMAL, so Update stops reading
					// input.
					m_objSelected = null;
					load_purchase_dlg();
				}
				else
				{
					m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/icondivide_over" );
				}
			}
			else if( m_objSelected.name == ("icon_push") )
			{
				m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/iconpush_over" );
			}
			else if( m_objSelected.name == ("icon_block") )
			{
				if( m_game_free == true )
				{
					m_objSelected = null;
					load_purchase_dlg();
				}
				else
				{
					m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/iconblock_over" );
				}
			}
			else if( m_objSelected.name == ("icon_up") )
			{
				if( m_game_free == true )
				{
					m_objSelected = null;
					load_purchase_dlg();
				}
				else
				{
					m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/iconup_over" );
				}
			}
			else if( m_objSelected.name == ("icon_cross") )
			{
				if( m_game_free == true )
				{
					m_objSelected = null;
					load_purchase_dlg();
				}
				else
				{
					m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/iconcross_over" ); 
				}
			}
			else if( m_objSelected.name == ("icon_option") )
			{
				m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/iconoption_over" );
			}
			else if( m_objSelected.name == ("icon_help") )
			{
				m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/iconhelp_over" );
			}
			else if( m_objSelected.name == ("icon_score") )
			{
				m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/iconrank_over" );
			}
			else if( m_objSelected.name == ("icon_exit") )
			{
				m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/iconexit_over" );
			}
		}
	}

	void EventOnTouchUp(Vector3 posTouch, int idFinger)
	{
		// The pressed icon gets its normal material back first, even if the release lands
		// elsewhere. select_icon then re-applies the highlight to an activated icon, so it stays
		// lit through the loading delay.
		restore_touch_effect();
		
		RaycastHit hit;
		
		if( Physics.Raycast( Camera.main.ScreenPointToRay( posTouch ), out hit) )
		{
			// Matching is by name, not by object, so releasing over any object with the pressed
			// one's name also activates it. Releasing over no collider activates nothing.
			if( m_objSelected != null && m_objSelected.name == hit.transform.gameObject.name )
			{
				select_icon();
			}
		}
		
		m_objSelected = null;
	}

	private void place_guis()
	{
		// Sizes use a 320x480 reference. On a 640x960 screen both factors are 2, so a 100x40 logo
		// inset becomes 200x80 at x 6.4 and y 880, and its top touches the screen's top edge.
		float lpo_X = m_pGame.W_LCD / 320.0f;
		float lpo_Y = m_pGame.H_LCD / 480.0f;

		m_guiMainBg.pixelInset = new Rect( 0.0f, 0.0f, m_pGame.W_LCD, m_pGame.H_LCD );

		Rect logo = m_guiLogo.pixelInset;
		logo.width = logo.width * lpo_X;
		logo.height = logo.height * lpo_Y;
		logo.x = m_pGame.W_LCD * 0.01f;
		logo.y = m_pGame.H_LCD - logo.height;
		m_guiLogo.pixelInset = logo;

		// Language codes 1, 2 and 3 each swap in their own logo texture; any other value keeps the
		// texture assigned in the scene.
		if( m_pGame.m_Language == 1 )
			m_guiLogo.texture = (Texture2D)Resources.Load("2DImages/Menu/minilogo_k");
		if( m_pGame.m_Language == 2 )
			m_guiLogo.texture = (Texture2D)Resources.Load("2DImages/Menu/minilogo_c");
		if( m_pGame.m_Language == 3 )
			m_guiLogo.texture = (Texture2D)Resources.Load("2DImages/Menu/minilogo_j");
	}

	void restore_touch_effect()
	{
		if( m_objSelected == null )
			return;
		
		if( m_objSelected.name == ("icon_divide") )
		{
			m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/icondivide" );
		}
		else if( m_objSelected.name == ("icon_push") )
		{
			m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/iconpush" );
		}
		else if( m_objSelected.name == ("icon_block") )
		{
			m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/iconblock" );
		}
		else if( m_objSelected.name == ("icon_up") )
		{
			m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/iconup" );
		}
		else if( m_objSelected.name == ("icon_cross") )
		{
			m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/iconcross" );
		}
		else if( m_objSelected.name == ("icon_option") )
		{
			m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/iconoption" );
		}
		else if( m_objSelected.name == ("icon_help") )
		{
			m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/iconhelp" );
		}
		else if( m_objSelected.name == ("icon_score") )
		{
			m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/iconrank" );
		}
		else if( m_objSelected.name == ("icon_exit") )
		{
			m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/iconexit" );
		}
	}

	void select_icon()
	{
		// Runs only from EventOnTouchUp with a non-null selection, and plays effect 0 before the
		// destination is chosen.
		m_pGame.play_effect_sound(m_audioEffect[0]);

		if( m_objSelected.name == ("icon_divide") )
		{
			m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/icondivide_over" );
			goNextScene(CPManager.SCENE_GDIVIDE);
		}
		else if( m_objSelected.name == ("icon_push") )
		{
			m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/iconpush_over" );
			goNextScene(CPManager.SCENE_GPUSH);
		}
		else if( m_objSelected.name == ("icon_block") )
		{
			m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/iconblock_over" );
			goNextScene(CPManager.SCENE_GBLOCK);
		}
		else if( m_objSelected.name == ("icon_up") )
		{
			m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/iconup_over" );
			goNextScene(CPManager.SCENE_GUP);
		}
		else if( m_objSelected.name == ("icon_cross") )
		{
			m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/iconcross_over" );
			goNextScene(CPManager.SCENE_GCROSS);
		}
		else if( m_objSelected.name == ("icon_option") )
		{
			m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/iconoption_over" );
			goNextScene(CPManager.SCENE_MOPTION);
		}
		else if( m_objSelected.name == ("icon_help") )
		{
			m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/iconhelp_over" );
			goNextScene(CPManager.SCENE_MHELP);
		}
		else if( m_objSelected.name == ("icon_score") )
		{
			m_objSelected.renderer.material = (Material)Resources.Load( "Materials/icons/iconrank_over" );
			goNextScene(CPManager.SCENE_MSCORE);
		}
		else if( m_objSelected.name == ("icon_exit") )
		{
			// Exit changes neither scene nor material. It opens the exit dialog and sets
			// STATE_DLGEXIT, which stops input until a pressed_exit_ handler runs.
			pressedExitButton();
		}
	}

	void pressedExitButton( )
	{
		load_exitgame_dlg();
		
		m_state = STATE_DLGEXIT;
		m_steptime = m_curtime;
	}

	void goNextScene( byte state )
	{
		// The sound and loading animation start now, but change_scene waits for the 1.5 s check in
		// Update, and touches are ignored in the meantime.
		load_loading_ani();
		m_gostate = state;
		
		m_state = STATE_GONEXT;
		m_steptime = m_curtime;
	}

	private void load_loading_ani()
	{
		m_pGame.play_effect_sound(m_audioEffect[1]);
		
		GameObject pref = (GameObject)Resources.Load("Prefabs/common/ani_loading...");
			
		GameObject.Instantiate( pref, Vector3.zero, Quaternion.identity);
	}

	private void load_exitgame_dlg()
	{
		GameObject pref = (GameObject)Resources.Load("Prefabs/common/dlg_exitgame");

		GameObject goal = (GameObject)GameObject.Instantiate( pref, Vector3.zero, Quaternion.identity);
		// sset_main hands the dialog this menu object. Apart from Start, the public pressed_
		// methods below are the only code here that sets m_state back to STATE_NORMAL.
		goal.SendMessage ("sset_main", gameObject);
	}

	private void load_purchase_dlg()
	{
		m_state = STATE_DLGPURCHASE;

		GameObject pref = (GameObject)Resources.Load("Prefabs/common/dlg_purchase");

		GameObject goal = (GameObject)GameObject.Instantiate( pref, Vector3.zero, Quaternion.identity);
		goal.SendMessage ("sset_main", gameObject);
	}

	private void load_connectfail_dlg()
	{
		m_state = STATE_DLGCONNECTFAIL;
		
		GameObject pref = (GameObject)Resources.Load("Prefabs/common/dlg_connectfail");
		
		GameObject goal = (GameObject)GameObject.Instantiate( pref, Vector3.zero, Quaternion.identity);
		goal.SendMessage ("sset_main", gameObject);
	}

	public void pressed_exit_exit()
	{
		m_pGame.QuitGame();
	}

	public void pressed_exit_cancel()
	{
		// Returning to STATE_NORMAL resumes touch handling; the dialog object itself is not
		// touched here.
		m_state = STATE_NORMAL;
	}

	public void pressed_purchase_yes()
	{
		purchaseSuccess();
	}

	public void pressed_purchase_no()
	{
		m_state = STATE_NORMAL;	
		print("NO");
	}

	public void pressed_connectfail_yes()
	{
		m_state = STATE_NORMAL;	
		print("YES");
	}

	public void pressed_connectfail_no()
	{
		m_state = STATE_NORMAL;	
		print("NO");
	}

	public void purchaseSuccess()
	{
		// Stores 1 under the fre key through CPManager, clears the shared free flag and reloads
		// the main menu, so the next Start leaves the game icons with their normal materials.
		m_pGame.PlayerPrefsSetInt("fre", 1);
		m_pGame.m_gameFree = false;
		
		m_pGame.change_scene(CPManager.SCENE_MAIN);
	}
}
