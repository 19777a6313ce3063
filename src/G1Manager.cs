/*
 * Runs one round of a vertical climbing game: it sets up the playfield, steps through a timed
 * start-up sequence, handles input and scrolling during play, and leads into the pause, game-over
 * and score dialogs. Awake finds the shared CPManager, which is used for preferences, audio,
 * vibration and scene changes. Start measures the visible world bounds and then spawns six circles
 * that alternate between the left and right sides. Update dispatches on m_state, and the ball,
 * dialogs and animations report back through BallAction, ReadyAniEnd, GameOverAniEnd,
 * GamePauseDlgEnd and GameScoreDlgMsg. Every exit path except game-over passes through EndGame,
 * which saves the ranking before it leaves.
 */
using UnityEngine;

[AddComponentMenu("Game 1 Scripts/Game Manager")]
public class G1Manager : MonoBehaviour
{
	private CPManager	m_pGame;
	/// <summary>
	/// m_state also takes the unnamed values 2 to 5 and 9 during start-up, and 101 when the player
	/// leaves from the pause dialog. Any value below STATE_GAME_PLAYING sends Update into
	/// SceneFadeAni.
	/// </summary>
	byte		STATE_NONE = 0;
	byte		STATE_FADEIN = 1;
	byte		STATE_FADEOUT = 100;
	
	byte STATE_GAME_PLAYING = 10;
	byte STATE_DLG_GAMEPAUSE = 11;
	byte STATE_DLG_GAMESCORE = 12;
	
	private byte 	m_game_type;
	/// <summary>
	/// IncreaseScore raises this at fixed score thresholds. It moves at most one level per call and
	/// stops at 9.
	/// </summary>
	public byte 	m_game_level;
	private int		m_game_score;
	private int		m_game_topscore;
	
	public GameObject[] m_prefabEffects;	
	public GameObject	m_prefabCircle;

	public GameObject	m_objBall;
	public GameObject	m_wallset;
	public GameObject	m_objUpAni;
	public GUITexture[]	m_guiBgs;
	public GUITexture[]	m_guiWall;
	public Texture2D[]	m_imgBgs;
	
	/// <summary>
	/// This is the highest circle spawned so far. create_last_circle places the next circle on the
	/// opposite side of it and above it.
	/// </summary>
	public GameObject	m_objLastCircle;
	
	/// <summary>
	/// These are the half-width and half-height of the visible area in world units, filled in by
	/// init_limit_screen.
	/// </summary>
	public float m_xLimitScreen;
	public float m_yLimitScreen;
	
	private G1BallCtrl	m_pBall = null;
	/// <summary>
	/// This is the vertical spacing between circles, set to m_yLimitScreen / 2.8 in create_circles.
	/// </summary>
	private float m_yCircleDev;
	/// <summary>
	/// A value of 1 makes Update call ScrollMap. BALLFREE sets it to 1, and BALLSTOP (2) and
	/// GAMEOVER (0) stop scrolling.
	/// </summary>
	private int			m_scroll_state = 0;
	/// <summary>
	/// These are baselines captured at BALLFREE. ScrollMap places the circle group and backgrounds
	/// absolutely from them rather than adding to their current positions.
	/// </summary>
	private float		m_yPrevCGrp;
	private float		m_yPrevBg;
	/// <summary>
	/// While this is true, ScrollMap skips its background-recycling check. create_last_circle
	/// clears it, so the check runs at most once per new circle.
	/// </summary>
	private bool		m_bMapChange;
	private int			m_nBgImage;
	
	private float		m_curtime;
	private float		m_steptime;
	
	private byte		m_state;
	
	private NumberControl	m_pCurrentScore;
	private NumberControl	m_pTopScore;
	
	/// <summary>
	/// This latch makes the game-over branch of EndGame run only once per round.
	/// </summary>
	private byte	m_bGameOverState;
	
	private AudioClip		m_audioBG;
	public AudioClip[]		m_audioEff;
	
	void Awake()
	{
		// Gravity is set weaker than Unity's default, so physics bodies in this scene fall more
		// slowly.
		Physics.gravity = new Vector3(0.0f, -4.0f, 0.0f);
		
		m_pGame = (CPManager)FindObjectOfType(typeof(CPManager));
		
		m_state = STATE_NONE;
	}
	
	// Use this for initialization
	void Start ()
	{
		// init_limit_screen must run before create_circles, because the circle positions are
		// derived from m_xLimitScreen and m_yLimitScreen.
		m_pBall = m_objBall.GetComponent<G1BallCtrl>();
		m_scroll_state = 0;
		
		init_limit_screen();
		init_background();
		
		create_circles();
		
		m_state = STATE_FADEIN;
		m_steptime = Time.time;
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_curtime = Time.time;
		
		// States below STATE_GAME_PLAYING include the start-up stages and STATE_NONE. STATE_NONE
		// is also the state left by PauseObjects(true), which has no branch in SceneFadeAni, so
		// nothing updates while paused.
		if (m_state < STATE_GAME_PLAYING)
		{
			SceneFadeAni();
		}
		else if (m_state == STATE_GAME_PLAYING)
		{
			if( m_scroll_state == 1 )
				ScrollMap();

			OnTouchEvent();
			
			if( Application.platform == RuntimePlatform.Android )
			{
				// GetKey stays true for every frame the key is held, but the first
				// PressedPauseButton takes the state out of STATE_GAME_PLAYING, so only one dialog
				// is created.
				if(Input.GetKey(KeyCode.Menu)||Input.GetKey(KeyCode.Escape)||Input.GetKey(KeyCode.Home))
				{
					// Game Pause
					PressedPauseButton();
				}
			}
		}
		else if (m_state == STATE_FADEOUT )
		{
			
		}
	}
	
	/*------------------------------------------------------------*\
		터치 이벤트 루틴
	\*------------------------------------------------------------*/
	void OnTouchEvent()
	{
		Vector3 posTouch = Input.mousePosition;
		// Only the press is acted on. The release handler is empty.
		if (Input.GetMouseButtonDown(0))
		{
			EventOnTouchDown( posTouch, 0 );
		}
		else if (Input.GetMouseButtonUp(0))
		{
			EventOnTouchUp( posTouch, 0 );
		}
	}

	void EventOnTouchDown( Vector3	posTouch, int idFinger )
	{
		RaycastHit	hit;
		// Check HitBox
		if (Physics.Raycast(Camera.main.ScreenPointToRay(posTouch), out hit))
		{
			if (hit.collider.tag == "EnemyBody")
			{
				GameObject	obj;
				obj = hit.collider.gameObject;
				G1CircleCtrl   p = obj.GetComponent<G1CircleCtrl>();
				p.TouchCircle();
				ani_touch(posTouch);
			}
			else if (hit.collider.name == "pause_btn")
			{
				// Show Game Pause
				PressedPauseButton();
			}
		}
	}

	void EventOnTouchUp( Vector3 posTouch, int idFinger )
	{
	}
		
	//___________________________________________________________________________
	// 장면 변환 시 어둠에서 밝음으로 화면 점차 변화 이펙트 처리    
	void SceneFadeAni()
	{
		float	time;
		
		// This is the time elapsed since the current stage began. Each stage resets m_steptime
		// when it advances, so stages 2 to 5 each wait more than 0.1 s.
		time = m_curtime - m_steptime;
		if (m_state < STATE_FADEOUT)
		{ //Fade In
			if (m_state == STATE_FADEIN )
			{
				string	strOldName;
				// Stage 1 runs without waiting: it copies one stored string preference into
				// another and advances immediately.
				strOldName = m_pGame.PlayerPrefsGetString("000");
				m_pGame.PlayerPrefsSetString("1rnm", strOldName);
				m_state = 2;
				m_steptime = m_curtime;
			}
			else if (m_state == 2)
			{
				if(time > 0.1f)
				{
					// The absolute value of Random.seed modulo 5 picks one of GAMEBG0 to GAMEBG4.
					// The clip is only loaded here and is started in stage 4.
					m_audioBG = (AudioClip)Resources.Load( "Sounds/GAMEBG"+(Mathf.Abs(Random.seed)%5));
					m_state = 3;
					m_steptime = m_curtime;
				}
			}
			else if (m_state == 3)
			{
				if(time > 0.1f)
				{
					m_game_topscore = m_pGame.PlayerPrefsGetInt("1rs0");
					load_top_score_number();
					sset_topscore_text();
					m_state = 4;
					m_steptime = m_curtime;
				}
			}			
			else if (m_state == 4)
			{
				if(time > 0.1f)
				{
					// The current-score display is created only in this stage. IncreaseScore
					// returns early until play starts, so sset_score_text is not reached before
					// m_pCurrentScore exists.
					load_current_score_number();
					sset_score_text();
					
					m_pGame.play_bg_sound(m_audioBG);
					
					m_state = 5;
					m_steptime = m_curtime;
				}
			}
			else if (m_state == 5)
			{
				if(time > 0.1f)
				{ //start over
					// Because m_state is 5 here, this check is false and the stage always moves to
					// 9. SceneFadeAni has no branch for 9, so play begins only when ReadyAniEnd is
					// called while in 9.
					if( m_state == 9 )
					{
						m_state = STATE_GAME_PLAYING;
					}
					else
					{
						m_state = 9;
					}
					m_steptime = m_curtime;
				}
			}
		}
		else 
		{
		}		
	}	

	//___________________________________________________________________________
	void init_limit_screen()
	{
		Vector3	pos = Camera.main.transform.position;
		
		// The ray passes through the top-right screen corner and is sampled at a distance equal to
		// the camera height. The absolute x and y of that point give the half-extents of the view.
		Ray ray = Camera.main.ScreenPointToRay (new Vector3 (Screen.width, Screen.height, 0.0f));
		Vector3 xzPosition = ray.GetPoint(pos.y);
		
		m_xLimitScreen = Mathf.Abs(xzPosition.x);
		m_yLimitScreen = Mathf.Abs(xzPosition.y);
		
		// The wall set receives this manager, presumably so it can read the screen limits.
		m_wallset.SendMessage( "SetPos", this);
	}
	
	//___________________________________________________________________________
	void init_background()
	{
		int	ii;
		int nIndex;
		
		nIndex = m_nBgImage;
		for( ii = 0 ; ii < m_guiBgs.Length ; ++ii )
		{
			// The index wraps with a single subtraction, which stays in range only while
			// m_nBgImage + ii is less than twice m_imgBgs.Length.
			nIndex = m_nBgImage + ii;
			if( nIndex >= m_imgBgs.Length )
				nIndex -= m_imgBgs.Length;
			m_guiBgs[ii].texture = m_imgBgs[nIndex];
		}
	}

	//___________________________________________________________________________
	void create_circles()
	{
		int 	ii;
		// 좌우 교체로 적이 출현한다.
		bool	bLeft;
		if( Random.value < 0.5f )
			bLeft = true;
		else
			bLeft = false;
		
		// For example, with m_yLimitScreen = 5.6 the spacing is 2.0, and the first circle sits at
		// y = -3.6.
		m_yCircleDev = m_yLimitScreen / 2.8f;
		float	xPos;
		float	yPos;
		int		index;
		yPos = -m_yLimitScreen + m_yCircleDev;
		for( ii = 0 ; ii < 6 ; ++ii )
		{
			// The horizontal offset is random in the range [m_xLimitScreen/4.76,
			// m_xLimitScreen/3.33]; with a limit of 5 that is about [1.05, 1.50]. The sign comes
			// from bLeft, which flips after each circle.
			xPos = Random.Range( m_xLimitScreen / 4.76f, m_xLimitScreen / 3.33f );
			if( bLeft )	xPos = -xPos;
						
			if( ii == 0 )	// 볼을 정위치에 놓는다.
			{
				Vector3	v;
				v = m_objBall.transform.position;
				// The ball keeps its y and z and is moved only horizontally, to line up with the
				// first circle.
				m_objBall.transform.position = new Vector3(xPos, v.y, v.z);
			}
			
			GameObject	obj;
			G1CircleCtrl	p;
				
			obj = (GameObject)Instantiate( m_prefabCircle , new Vector3( xPos, yPos, 0 ), Quaternion.identity );
			obj.transform.parent = transform;
			
			p = obj.GetComponent<G1CircleCtrl>();
			
			xPos = Random.Range(0.0f, 3.99f);
			// The float is truncated, which yields a circle variant index from 0 to 3.
			index = (int)xPos;
			p.init_circle( gameObject, m_objBall, index);
			if( ii == 5 )
				m_objLastCircle = obj;
			
			// Each gap is the spacing plus or minus 0.2, so circles are not evenly stacked.
			yPos += Random.Range( m_yCircleDev - 0.2f, m_yCircleDev + 0.2f );			
			bLeft = !bLeft;
		}
	}

	//___________________________________________________________________________
	void ScrollMap()
	{
		int 	ii;
		int		nIndex;
		float	v;
		float	moveDist;
		
		Vector3		pos;
		Rect		rect;
		
		float 		scrollSpeed = 20.0f;
		
		// This is how far the ball rose since its previous recorded position. Downward moves are
		// clamped to -0.5 so that a fall cannot drag the map far.
		moveDist = m_objBall.transform.position.y - m_pBall.m_posPrev.y;
		if( moveDist < -0.5f )
			moveDist = -0.5f;
		
		// Map1
		pos = transform.position;
		// The group moves opposite to the ball, scaled by 1/0.8. For example, a 0.4 rise puts the
		// group 0.5 below the baseline captured at BALLFREE.
		v = m_yPrevCGrp - (moveDist / 0.8f);
		pos.y = v;
		transform.position = pos;

		// Map2
		rect = m_guiBgs[0].pixelInset;
		// The first background moves 20 pixels per world unit. For example, a 0.4 rise lowers it
		// by 8 pixels, and the remaining panels are stacked directly above it.
		rect.y = m_yPrevBg + (-moveDist) * scrollSpeed;
		m_guiBgs[0].pixelInset = rect;
		for( ii = 1 ; ii < m_guiBgs.Length ; ++ii )
		{
			rect = m_guiBgs[ii].pixelInset;
			rect.y = m_guiBgs[ii-1].pixelInset.y + m_guiBgs[ii-1].pixelInset.height;
			m_guiBgs[ii].pixelInset = rect;
		}
		if( !m_bMapChange )
		{
			m_bMapChange = true;
			// A panel is recycled once it is 1.3 heights below the screen bottom. It is moved
			// above the top panel, the array is rotated so index 0 is the new bottom, the textures
			// are reassigned from the advanced m_nBgImage, and the baseline is updated.
			if( m_guiBgs[0].pixelInset.y < -(m_guiBgs[0].pixelInset.height*1.3))
			{
				m_nBgImage++;
				if( m_nBgImage >= m_imgBgs.Length )
					m_nBgImage = 0;
					
				rect = m_guiBgs[0].pixelInset;
				rect.y = m_guiBgs[m_guiBgs.Length-1].pixelInset.y + m_guiBgs[m_guiBgs.Length-1].pixelInset.height;
				m_guiBgs[0].pixelInset = rect;
				GUITexture		texture;
				texture = m_guiBgs[0];
				for( ii = 0 ; ii < m_guiBgs.Length-1 ; ++ii )
					m_guiBgs[ii] = m_guiBgs[ii+1];
				m_guiBgs[m_guiBgs.Length-1] = texture;
				for( ii = 0 ; ii < m_guiBgs.Length ; ++ii )
				{
					nIndex = m_nBgImage + ii;
					if( nIndex >= m_imgBgs.Length )
						nIndex -= m_imgBgs.Length;
					m_guiBgs[ii].texture = m_imgBgs[nIndex];
				}

				m_yPrevBg = m_guiBgs[0].pixelInset.y;
			}
		}

		// The walls form two columns of two panels: 0 and 1 stacked on one side, and 2 and 3
		// stacked on the other at the same heights as 0 and 1.
		rect = m_guiWall[0].pixelInset;
		rect.y = m_yPrevBg + (-moveDist) * scrollSpeed;
		m_guiWall[0].pixelInset = rect;
		rect = m_guiWall[1].pixelInset;
		rect.y = m_guiWall[0].pixelInset.y + m_guiWall[0].pixelInset.height;
		m_guiWall[1].pixelInset = rect;
		rect = m_guiWall[2].pixelInset;
		rect.y = m_guiWall[0].pixelInset.y;
		m_guiWall[2].pixelInset = rect;
		rect = m_guiWall[3].pixelInset;
		rect.y = m_guiWall[2].pixelInset.y + m_guiWall[2].pixelInset.height;
		m_guiWall[3].pixelInset = rect;	
		// When a bottom panel drops more than 80 pixels past its own height below zero, each
		// column swaps its pair. On the next frame the former upper panel becomes the base and the
		// other is stacked above it.
		if( m_guiWall[0].pixelInset.y < -(m_guiWall[0].pixelInset.height + 80.0f) )
		{
			GUITexture	texture;
			texture = m_guiWall[0];
			m_guiWall[0] = m_guiWall[1];
			m_guiWall[1] = texture;
			texture = m_guiWall[2];
			m_guiWall[2] = m_guiWall[3];
			m_guiWall[3] = texture;			
		}		
	}
	
	//___________________________________________________________________________
	public void create_last_circle()
	{
		float	xPos;
		float	yPos;
		int		index;
		// This uses the same offset range as create_circles. The sign is chosen opposite to the
		// last circle so the left-right alternation continues.
		xPos = Random.Range( m_xLimitScreen / 4.76f, m_xLimitScreen / 3.33f );

		Vector3	pos;		
		pos = m_objLastCircle.transform.position;
		if( pos.x > 0 )
			xPos = -xPos;

		yPos = pos.y;
		yPos += Random.Range( m_yCircleDev, m_yCircleDev + 0.2f );
		
		GameObject	obj;
		G1CircleCtrl	p;
			
		obj = (GameObject)Instantiate( m_prefabCircle , new Vector3( xPos, yPos, pos.z ), Quaternion.identity );
		obj.transform.parent = transform;
		
		p = obj.GetComponent<G1CircleCtrl>();
		
		xPos = Random.Range(0.0f, 3.99f);
		index = (int)xPos;
		p.init_circle( gameObject, m_objBall, index);
		m_objLastCircle = obj;
		
		// Clearing this flag lets the next ScrollMap test whether a background panel needs
		// recycling.
		m_bMapChange = false;
	}	

	//___________________________________________________________________________
	public void DownCircles()
	{
		Vector3	pos;
		pos = transform.position;
		// This lowers the circle group by 0.1. While m_scroll_state is 1, ScrollMap rewrites the
		// group's y from m_yPrevCGrp each frame, so the shift holds only while scrolling is off.
		pos.y = pos.y - 0.1f;
		transform.position = pos;
	}
	
	//___________________________________________________________________________
	public void BallAction( string strVal )
	{
		if( strVal == "GAMEOVER" )
		{
			m_scroll_state = 0;			
			
			// GameOver Process
			EndGame(1);
		}
		else if( strVal == "BALLFREE" )
		{
			// The baselines are captured at the moment the ball is released, so every ScrollMap
			// offset is measured from here.
			m_scroll_state = 1;
			m_yPrevCGrp = transform.position.y;
			m_yPrevBg = m_guiBgs[0].pixelInset.y;
	
			m_pGame.play_effect_sound(m_audioEff[1]);
			ani_crash();
		}
		else if( strVal == "BALLSTOP" )
		{
			// A value of 2 makes Update stop calling ScrollMap, which freezes the map where the
			// ball landed.
			m_scroll_state = 2;
			if( m_pGame.m_bEnableVib )
			{
				m_pGame.play_vibrator();
			}
		}
		else if( strVal == "CRASHWALL" )
		{
			m_pGame.play_effect_sound(m_audioEff[2]);
			if( m_pGame.m_bEnableVib )
			{
				m_pGame.play_vibrator();
			}
		}
	}
	
	//___________________________________________________________________________
	public void IncreaseScore( int val )
	{
		// Score is ignored outside active play, which includes while a dialog is open or after
		// game-over.
		if( m_state != STATE_GAME_PLAYING )
			return;
		m_game_score = m_game_score + val;
		// Levels rise every 500 points up to level 8 at 4000, then level 9 at 5000. Because only
		// the current level's threshold is tested, a jump from 400 to 1100 at level 0 reaches only
		// level 1, and level 2 follows on the next call.
		if( m_game_level == 0 )
		{
			if( m_game_score >= 500 )		m_game_level = 1;
		}
		else if( m_game_level == 1 )
		{
			if( m_game_score >= 1000 )		m_game_level = 2;
		}
		else if( m_game_level == 2 )
		{
			if( m_game_score >= 1500 )		m_game_level = 3;
		}
		else if( m_game_level == 3 )
		{
			if( m_game_score >= 2000 )		m_game_level = 4;
		}
		else if( m_game_level == 4 )
		{
			if( m_game_score >= 2500 )		m_game_level = 5;
		}
		else if( m_game_level == 5 )
		{
			if( m_game_score >= 3000 )		m_game_level = 6;
		}
		else if( m_game_level == 6 )
		{
			if( m_game_score >= 3500 )		m_game_level = 7;
		}
		else if( m_game_level == 7 )
		{
			if( m_game_score >= 4000 )		m_game_level = 8;
		}
		else if( m_game_level == 8 )
		{
			if( m_game_score >= 5000 )		m_game_level = 9;
		}

		sset_score_text();
		
		// The top score on screen tracks the live score. The stored value is written only by
		// save_score.
		if( m_game_score > m_game_topscore )
		{
			m_game_topscore = m_game_score;
			sset_topscore_text();
		}
		
		m_objUpAni.SendMessage("sset_start");
	}

	void PressedPauseButton()
	{
		GameObject	obj;
		
		obj = (GameObject)Resources.Load( "Prefabs/common/dlg_pause");
		GameObject	dlg;
		dlg = (GameObject)Instantiate(obj, new Vector3(0.0f, 1.0f, 10.0f), Quaternion.identity);
		// The dialog is scaled relative to a 480-pixel-high screen. For example, a 960-pixel
		// screen gives 0.74 * 2 = 1.48.
		dlg.SendMessage( "sset_rate", 0.74f * Screen.height / 480.0f);
		
		dlg.SendMessage( "sset_score", m_game_score );
		// The new-record flag uses >=, because m_game_topscore was raised to equal the current
		// score whenever it was passed.
		if( m_game_score >= m_game_topscore && m_game_score > 0)
			dlg.SendMessage( "sset_newscore", true );
		
		dlg.SendMessage( "sset_main", gameObject );
		// PauseObjects(true) then overwrites this with STATE_NONE, so while the dialog is open the
		// state is STATE_NONE.
		m_state = STATE_DLG_GAMEPAUSE;
			
		PauseObjects( true );
		
		m_pGame.stop_bg_sound();
		AudioClip	clip;
		clip = (AudioClip)Resources.Load( "Sounds/MENU" );
		m_pGame.play_effect_sound(clip);
	}
	
	void PauseObjects( bool bPause )
	{
		GameObject[]	objs;
		// Each tagged circle and the ball receive the pause flag. The state is set here as well,
		// so callers do not need to set it themselves.
		objs = GameObject.FindGameObjectsWithTag( "EnemyBody");
		foreach (GameObject obj in objs)
		{
			if( bPause )
				obj.SendMessage( "sset_pause", true);
			else
				obj.SendMessage( "sset_pause", false);
		}
		if( bPause )
		{
			m_objBall.SendMessage( "sset_pause", true);
			m_state = STATE_NONE;
		}
		else
		{
			m_objBall.SendMessage( "sset_pause", false);
			m_state = STATE_GAME_PLAYING;
		}
	}	
	//___________________________________________________________________________
	void 	load_top_score_number()
	{
		
		GameObject	obj, objScore;
		float		xPos, yPos, Depth;
		// The top score is anchored near the top-left of the screen, and the current score in
		// load_current_score_number near the top-right. Both are scaled relative to a
		// 320-pixel-high screen.
		xPos = Screen.width * 0.05f;
		yPos = Screen.height * 0.02f;
		Depth = 3.0f;
		obj = (GameObject)Resources.Load( "Prefabs/common/num_grp");
		objScore = (GameObject)Instantiate(obj, Vector3.zero, Quaternion.identity);
		m_pTopScore = objScore.GetComponent<NumberControl>();
		m_pTopScore.sset_image( "2DImages/number/num", 0.95f, 7 );
		m_pTopScore.sset_scale( 0.6f * Screen.height / 320.0f );
		m_pTopScore.sset_pos( xPos, yPos, Depth, 0 );
	}	

	//___________________________________________________________________________
	void 	load_current_score_number()
	{
		
		GameObject	obj, objScore;
		float		xPos, yPos, Depth;
		xPos = Screen.width * 0.95f;
		yPos = Screen.height * 0.02f;
		Depth = 3.0f;
		obj = (GameObject)Resources.Load( "Prefabs/common/num_grp");
		objScore = (GameObject)Instantiate(obj, Vector3.zero, Quaternion.identity);
		m_pCurrentScore = objScore.GetComponent<NumberControl>();
		m_pCurrentScore.sset_image( "2DImages/number/num", 1, 7 );
		m_pCurrentScore.sset_scale(0.6f * Screen.height / 320.0f);
		m_pCurrentScore.sset_pos( xPos, yPos, Depth, 2 );
	}

	//___________________________________________________________________________
	void save_score()
	{
		byte ctype;
		// The game type is mapped to a ranking-table prefix. Any type other than 1 to 4, including
		// the default 0, uses prefix 1.
		if( m_game_type == 1 )
			ctype = 3;
		else if( m_game_type == 2 )
			ctype = 5;
		else if( m_game_type == 3 )
			ctype = 2;
		else if( m_game_type == 4 )
			ctype = 4;
		else
			ctype = 1;
		int ii;
		int	jj;
		int yy, yy2;

		string str2;
		// The last score is stored under its own key, whether or not it makes the ranking.
		str2 = ctype+"rsm";
		m_pGame.PlayerPrefsSetInt( str2, m_game_score );
		yy = 100;
		// This finds the first of 20 slots whose stored score is at or below the new score.
		// Setting ii to 100 ends the loop, and if no slot qualifies, yy stays 100 and the method
		// returns.
		for (ii = 0 ; ii < 20 ; ++ii )
		{
			str2 = ctype + "rs"+ii;
			yy2 = m_pGame.PlayerPrefsGetInt( str2 );
			if (m_game_score >= yy2 )
			{
				yy = ii;
				ii = 100;
			}
		}

		if( yy >= 20 ){
			return;
		}

		yy2 = m_game_score;

		str2 = ctype + "rnm";
		string str3, str4;
		// The name inserted with the score is read from the prefix + "rnm" key.
		str3 = m_pGame.PlayerPrefsGetString( str2 );
		// The new score and name are inserted at slot yy, and each later entry shifts down one
		// place, so the old slot 19 is dropped. For example, with scores 900, 700, 500 and a new
		// 800, slot 1 becomes 800, slot 2 becomes 700 and slot 3 becomes 500.
		for (ii = yy ; ii < 20 ; ++ii )
		{
			str2 = ctype + "rs" + ii;	// 점수
			jj = m_pGame.PlayerPrefsGetInt( str2 );
			m_pGame.PlayerPrefsSetInt( str2, yy2 );

			str2 = ctype + "rn"+ii;		// 닉네임
			str4 = m_pGame.PlayerPrefsGetString( str2 );
			m_pGame.PlayerPrefsSetString( str2, str3 );
			
			yy2 = jj;
			str3 = str4;
		}
	}	
	
	//___________________________________________________________________________
	void sset_score_text()
	{
		int nVal;
		nVal = m_game_score;
		m_pCurrentScore.sset_number( nVal, true );
	}

	//___________________________________________________________________________
	void sset_topscore_text()
	{
		int nVal;
		nVal =  m_game_topscore;
		m_pTopScore.sset_number( nVal, true );
	}
	
	//___________________________________________________________________________
	void ani_touch( Vector3 posTouch )
	{
		GameObject	obj;
		// The first effect prefab is placed at the touch's screen coordinates. The touch sound
		// always plays, and vibration plays only if it is enabled.
		obj = (GameObject)Instantiate( m_prefabEffects[0], Vector3.zero, Quaternion.identity );
		obj.SendMessage("sset_xPos", posTouch.x );
		obj.SendMessage("sset_yPos", posTouch.y );
		obj.SendMessage("sset_start");		
		m_pGame.play_effect_sound(m_audioEff[0]);
		
		// Play Vibrator
		if( m_pGame.m_bEnableVib )
		{
			m_pGame.play_vibrator();
		}
	}
	
	//___________________________________________________________________________
	public void ani_crash()
	{
		GameObject	obj;	
		Vector3					ptScreen;
		// The ball's world position is converted to screen coordinates, because the effect is
		// positioned in screen space like the touch effect.
		ptScreen = Camera.main.WorldToScreenPoint(m_objBall.transform.position);
		obj = (GameObject)Instantiate( m_prefabEffects[1], Vector3.zero, Quaternion.identity );
		obj.SendMessage("sset_xPos", ptScreen.x );
		obj.SendMessage("sset_yPos", ptScreen.y );
		obj.SendMessage("sset_start");
	}
	
	//___________________________________________________________________________
	void load_gamescore_dlg()
	{
		GameObject	obj;
		
		obj = (GameObject)Resources.Load( "Prefabs/common/dlg_gamescore");
		GameObject	dlg;
		dlg = (GameObject)Instantiate(obj, new Vector3(0.0f, 1.0f, 10.0f), Quaternion.identity);
		dlg.SendMessage( "sset_rate", 0.74f * Screen.height / 480.0f);
		
		dlg.SendMessage( "sset_score", m_game_score );
		if( m_game_score >= m_game_topscore && m_game_score > 0)
			dlg.SendMessage( "sset_newscore", true );
		
		dlg.SendMessage( "sset_gametype", m_game_type );
		dlg.SendMessage( "sset_main", gameObject );
		// The game-over path ends here. The score dialog reports back through GameScoreDlgMsg.
		m_state = STATE_DLG_GAMESCORE;
	}
	
	//___________________________________________________________________________
	void ani_gameover()
	{
		GameObject	obj;
		obj = (GameObject)Resources.Load( "Prefabs/common/ani_gameover");
		GameObject	ani;
		// The animation starts at the top edge of the view and reports back to GameOverAniEnd.
		ani = (GameObject)Instantiate( obj, new Vector3( 0.0f, m_yLimitScreen, 0.0f), Quaternion.identity);
		ani.SendMessage( "sset_main", gameObject);
		
		m_pGame.stop_bg_sound();
	}
	
	//___________________________________________________________________________
	public void ReadyAniEnd()
	{
		// The start-up sequence ends in state 9, so one call while in 9 starts play. A call from
		// any other state only sets 9 and needs a second call.
		if( m_state == 9 )
		{
			m_state = STATE_GAME_PLAYING;
		}
		else
		{
			m_state = 9;
		}
	}
	
	//___________________________________________________________________________	
	public void GameOverAniEnd()
	{
		load_gamescore_dlg();
	}

	//___________________________________________________________________________	
	public void GamePauseDlgEnd( int val )
	{
		// A value of 1 resumes play, 2 returns to the main scene and 3 quits. Only resuming
		// restarts the music and unpauses the objects.
		if( val == 1 )
		{
			m_state = STATE_GAME_PLAYING;
			m_pGame.resume_bg_sound();
			PauseObjects(false);
		}
		else if( val == 2 )	// Main Title
		{
			m_state = 101;
			EndGame(2);
		}
		else if( val == 3 )	// Exit Game
		{
			EndGame(3);
		}
	}
	
	//___________________________________________________________________________	
	public void GameScoreDlgMsg( int val )
	{
		if( val == 1 ) // Game Up Menu
		{
			EndGame(4);
		}
		else if( val == 2 )	// Main Title
		{
			EndGame(2);
		}
	}
	
	//___________________________________________________________________________	
	public void EndGame(int val)
	{
		if( val == 0 )
		{
			
		}
		else if( val == 1 )
		{ // for Game-Over
			// The game-over branch acts only during play and only once. It leaves the scene in
			// STATE_FADEOUT, where Update does nothing further.
			if( m_state == STATE_GAME_PLAYING && m_bGameOverState == 0)
			{
				m_state = STATE_FADEOUT;
				m_bGameOverState = 1;
				ani_gameover();
			}
		}
		else if( val == 2 )
		{
			// Values 2, 3 and 4 all save the ranking before leaving, so the score is kept
			// whichever way the round ends.
			save_score();
			m_pGame.change_scene( CPManager.SCENE_MAIN );
		}
		else if( val == 3 )
		{
			save_score();
			m_pGame.QuitGame();
		}
		else if( val == 4 )
		{	// Score dlg 
			save_score();
			m_pGame.change_scene( CPManager.SCENE_GUP );
		}
	}
}
