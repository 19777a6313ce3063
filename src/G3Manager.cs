/*
 * Runs one game scene as a timed state machine driven from Update: a fade-in sequence loads the
 * wind object, background music and score displays, then the playing state handles taps, wind
 * changes, piece drops and scoring, and dialogs or the game-over sequence take over until EndGame
 * saves the score table and leaves the scene. A piece is created hanging from a line bar placed a
 * fixed number of piece heights above the last dropped piece; tapping its strip releases it. The
 * tap turns the hanging object into m_objEnemy, and a later CrashEnemy call schedules the next
 * piece. m_steptime is shared by the fade steps and the post-crash delays, so only one of those
 * timers runs at a time.
 */
using UnityEngine;

[AddComponentMenu("Game 3 Scripts/Game Manager")]

public class G3Manager : MonoBehaviour 
{
	/// <summary>
	/// Shared scene manager that provides prefs storage, sound, vibration and scene changes; looked
	/// up once in Awake.
	/// </summary>
	CPManager	m_pGame;

    public byte m_game_level;
    /// <summary>
    /// Never reassigned here, so save_score always maps it to table prefix 5 and the dialogs
    /// receive 2.
    /// </summary>
    byte        m_game_type     = 2;
    int         m_game_score;
    int         m_game_topscore;

	/// <summary>
	/// Values below STATE_FADEOUT are fade-in steps (1, 2, 3, 4, 50); 100 and above are fade-out
	/// steps; 10 to 12 are handled directly in Update.
	/// </summary>
	byte	STATE_NONE			= 0;
    byte 	STATE_FADEIN		= 1;
	byte	STATE_FADEOUT		= 100;
	
    byte 	STATE_GAME_PLAYING  = 10;
    byte 	STATE_DLG_GAMEPAUSE = 11;
    byte 	STATE_DLG_GAMESCORE = 12;
    /// <summary>
    /// Compared against the constants above and also set to the bare step numbers 2, 3, 4, 50, 101
    /// and 102.
    /// </summary>
    byte	m_state;

    public GameObject[]	m_prefabEnemies;
    public GameObject[] m_prefabEffects;

    public Transform    m_limtop;
    public GameObject   m_objBottom;
    public Transform	m_trsLineBar;
    public Transform	m_trsLineBall;
    
    public GUITexture	m_guiPushScore;
    public GUITexture	m_guiPause;
    public GUITexture	m_guiWindMarkTmp;
    
    float   m_yLimitScreen;
    
    /// <summary>
    /// The most recently released piece; its y position becomes the target that the next hanging
    /// piece is measured from.
    /// </summary>
    public GameObject   m_objEnemy;
    /// <summary>
    /// The piece currently hanging from the line bar; null between a tap and the next ready_player
    /// call.
    /// </summary>
    GameObject		    m_objPlayer;
    
    //wind
    GameObject	        m_objWind;
    /// <summary>
    /// Signed wind strength, kept within plus or minus 1, 2 or 3 depending on level; its absolute
    /// value picks the wind prefab.
    /// </summary>
    int                 m_nWind;
    bool				m_bWindStart;
    float               m_time_wind_step;
    /// <summary>
    /// Number of piece heights between the last dropped piece and the line bar that holds the next
    /// one.
    /// </summary>
    public float		DEV_ENEMY_GEN_POS   = 10f;
    public float 		m_time_wind_limit   = 1f;
    public Vector2		m_posWindMark;
    
    //player
    float   m_xEnemy;
    float   m_yDestEnemy;
    /// <summary>
    /// Height of the first spawned piece's collider, reused for every later piece when placing the
    /// bar.
    /// </summary>
    float   m_hEmeny;
    Rect    m_rtPause;
    Rect    m_rtPlayer;
    
    byte	m_nPrePlayerState;
    /// <summary>
    /// 1 once any piece has been released, so a later tap can make the previous one heavy.
    /// </summary>
    byte	m_isEnemyPlayer;
    /// <summary>
    /// Set by CrashEnemy when a piece lands above m_limtop; Update handles it 0.2 s later.
    /// </summary>
    byte    m_bDownState;
    /// <summary>
    /// Taps on the piece strip release a piece only while this is 1; cleared on release, set again
    /// by ready_player.
    /// </summary>
    byte    m_bEnalbeDown;

    //PushScore animation
    byte 		m_bPushScoreAni;
    public 		Texture2D[]	m_imgPushScore;
    float		m_time_ps_step;
    float 		m_time_ps_limit = 0.2f;
    /// <summary>
    /// Frame counter for ani_push_score, from 0 to 6.
    /// </summary>
    byte 		m_step_ps;

	//core time
	float 		m_curtime;
	/// <summary>
	/// Start time of the current fade step or post-crash delay, compared with m_curtime.
	/// </summary>
	float 		m_steptime;
    
    NumberControl   m_pCurrentScore;
    NumberControl   m_pTopScore;
    byte m_bGameOverState;
    
    //sound
    AudioClip       m_audioBG;
    public AudioClip[] m_audioEff;

    //Internal Variables
    Vector3 m_vBuffer;
    	
    void Awake()
    {
		// Changes the global physics gravity for every rigidbody in the scene, not just this
		// game's pieces.
		Physics.gravity = new Vector3(0, -1.5f, 0);

		m_pGame = (CPManager)FindObjectOfType(typeof(CPManager));

		m_state = STATE_NONE;
		
		m_nPrePlayerState	= 0;
		m_isEnemyPlayer		= 0;
		m_bDownState		= 0;	
		m_bEnalbeDown		= 1;
		
		m_bPushScoreAni		= 0;
    }

    void Start()
    {
		init_limit_screen();
		sset_touch_area();

        // Update only runs the fade sequence in states outside the playing and dialog states, so
        // this starts it on the first frame.
        m_state = STATE_FADEIN;
        m_steptime = Time.time;
    }

    void Update()
    {
		m_curtime = Time.time;
		
		// Per-frame gameplay work happens only here; the pause, score and fade-out states do
		// nothing in Update and wait for dialog or animation callbacks.
		if (m_state == STATE_GAME_PLAYING)
		{
			// Wind only changes from level 1 upward; at level 0 it stays at the strength it
			// started with.
			if (m_game_level > 0)
			{
				WindControl();
			}
			
			if (m_bPushScoreAni == 1)
			{
				ani_push_score();
			}
			
			// The landed-high branch runs first, and resets m_steptime, so the next piece appears
			// 0.2 s after this one rather than 0.2 s after the crash.
			if (m_bDownState == 1)
			{
                if ((m_curtime - m_steptime) > 0.2f)
                {
					m_objEnemy.rigidbody.mass = 50f;
					m_bPushScoreAni = 1;
					
					load_push_dust_ani();
					
					m_bDownState = 0;
					m_steptime = m_curtime;
				}
			}
			else if (m_nPrePlayerState == 1)
            {
                if ((m_curtime - m_steptime) > 0.2f)
                {
					ready_player();
					sset_score();
					
					m_nPrePlayerState = 0;
				}
			}
			
			// Keeps the bar tracking the last released piece while it falls or settles, so the
			// hanging piece stays DEV_ENEMY_GEN_POS heights above it.
			if (m_objEnemy != null)
			{
				m_yDestEnemy = m_objEnemy.transform.position.y;
				
				PlayerControl();
			}
			
			OnTouchEvent();
			
			// Once PressedPauseButton switches to the pause state, this branch stops running, so a
			// held key opens the dialog only once.
			if (Application.platform == RuntimePlatform.Android)
			{
				if	(Input.GetKey (KeyCode.Home) || 
	        		 Input.GetKey (KeyCode.Escape) ||
	        		 Input.GetKey (KeyCode.Menu))
	        	{
					PressedPauseButton();
	        	}
			}
        }
        else if (m_state == STATE_DLG_GAMEPAUSE || 
 			     m_state == STATE_DLG_GAMESCORE ||
				 m_state == STATE_FADEOUT)
        {
        }
        else
        {
            SceneFadeAni();
        }
    }
    
    bool IsThumbInsideBounds(Vector2 pos, Rect analogBounds)
    {
		// The Vector3 touch position is converted to a Vector2, dropping z; both rectangles are in
		// screen pixels with origin at the bottom left.
		return analogBounds.Contains (pos);
	}
	
	//touch control
	void OnTouchEvent()
	{
		int i = 0;
		
		// Only the first mouse button is read, and every touch is reported as finger 0.
		Vector3 posTouch = Input.mousePosition;
		
		if (Input.GetMouseButtonDown(0))	EventOnTouchDown(posTouch, i);
    	else if (Input.GetMouseButtonUp(0))		EventOnTouchUp(posTouch, i);
    	else		EventOnTouchMove(posTouch, i);
	}

	void ResetTouchValues()
	{
	}
	
	void EventOnTouchDown(Vector3 posTouch, int idFinger)
	{
		if (IsThumbInsideBounds(posTouch, m_rtPause))
		{
			PressedPauseButton();
		}
		else if (IsThumbInsideBounds(posTouch, m_rtPlayer))
		{
			if (m_bEnalbeDown == 1)
			{
				ani_touch(posTouch);
				PressedDownEnemy();
			}
		}
	}
	
	void EventOnTouchMove(Vector3 posTouch, int idFinger)
	{
	
	}
	
	void EventOnTouchStationary(Vector3 posTouch, int idFinger)
	{
	
	}
	
	void EventOnTouchUp(Vector3 posTouch, int idFinger)
	{
		ResetTouchValues();
	}
	
	void init_limit_screen()
	{
		// Casts a ray through the top-right screen corner and takes the point at a distance equal
		// to the camera's y; the absolute y of that point serves as the vertical screen limit,
		// used as the first drop target and the game-over animation height.
		Vector3 v = Camera.main.transform.position;
		Ray point = Camera.main.ScreenPointToRay(new Vector3(Screen.width,Screen.height,0));
		Vector3 anotherpoint = point.GetPoint(v.y);
		m_yLimitScreen = Mathf.Abs(anotherpoint.y);
	}
	
	void sset_touch_area()
	{
		Rect rect;
		float x, y;
		float width, height;
		
		rect = m_guiPause.pixelInset;
		// Scales the pause button from a 320 by 480 layout. Example: a 40 by 40 inset on a 640 by
		// 960 screen becomes 80 by 80.
		rect.width   *= Screen.width / 320.0f;
		rect.height  *= Screen.height / 480.0f;
		
		m_guiPause.pixelInset = rect;
		
		// GUITexture positions are 0 to 1 viewport fractions, so multiplying by the screen size
		// gives pixels; a position of (0.9, 0.95) on 640 by 960 gives (576, 912).
		x =	Screen.width  * m_guiPause.gameObject.transform.position.x;
		y =	Screen.height * m_guiPause.gameObject.transform.position.y;
		
		width  = m_guiPause.pixelInset.width;
		height = m_guiPause.pixelInset.height;
		
		// Hit area is twice the button size and starts half a button left of and below its
		// position; with the numbers above it is (536, 872, 160, 160).
		m_rtPause = new Rect(x-width/2, y-height/2, width*2, height*2);
	}
    
    //Animation function
    void SceneFadeAni()
    {
        float timer;
        
        timer = m_curtime - m_steptime;
        
        // Each fade-in step waits 0.1 s after the previous one before moving on, so loading is
        // spread over several frames.
        if (m_state < STATE_FADEOUT)
        {
            if (m_state == STATE_FADEIN)
            {
                // Saves the wind marker position from a placeholder GUI texture and then destroys
                // it, so this step can run only once.
                m_posWindMark = new Vector2(m_guiWindMarkTmp.pixelInset.x, m_guiWindMarkTmp.pixelInset.y);
                DestroyImmediate(m_guiWindMarkTmp.gameObject);
                
                wind_load(0, true);
                m_state = 2;
                m_steptime = m_curtime;
            }
            else if (m_state == 2)
            {
                if (timer > 0.1f)
                {
                	wind_start();
					// Random.seed modulo 5 picks one of five background clips whose names end in 0
					// to 4; Abs keeps a negative seed from producing a negative suffix.
					m_audioBG = (AudioClip)Resources.Load("Sounds/GAMEBG"+Mathf.Abs(Random.seed)%5);
                    m_state = 3;
                    m_steptime = m_curtime;
                }
            }
            else if (m_state == 3)
            {
                if (timer > 0.1f)
                {
					// Copies a stored name into the name key that save_score reads for table
					// prefix 5, and reads slot 0 of that table as the top score to beat.
					string name = m_pGame.PlayerPrefsGetString("000");
					m_pGame.PlayerPrefsSetString("5rnm", name);						
					m_game_topscore = m_pGame.PlayerPrefsGetInt("5rs0");
                	load_top_score_number();
					sset_topscore_text();

                    m_state = 4;
                    m_steptime = m_curtime;
                }
            }
            else if (m_state == 4)
            {
                if (timer > 0.1f)
                {
                	load_current_score_number();
                	sset_score_text();
                	m_pGame.play_bg_sound(m_audioBG);
      
                    m_state = 50;
                    m_steptime = m_curtime;
                }
            }
            else if (m_state == 50)
            {
                // State 50 is also set by ReadyAniEnd, so play begins on the frame after that
                // call.
                m_state = STATE_GAME_PLAYING;
            }
        }
        else if (m_state < 200)
        {
            if (m_state == STATE_FADEOUT)
            {
			}
            else if (m_state == 101)
            {
                m_state = 102;
            }
        }
    }
    
    void wind_load(int idxStart, bool bInc)
    {
		// WindControl stays idle until wind_start runs again, for example through EnableNextWind.
		m_bWindStart = false;
		GameObject	objPrefab;
		G3WindCtrl	pWind;
		
		// Strengths 0 and plus or minus 1 share the same prefab, because a zero strength is raised
		// to 1.
		int fps = Mathf.Abs(m_nWind);
		if (fps == 0)	fps = 1;
		
		objPrefab = (GameObject)Resources.Load("Prefabs/Game3/wind" + fps);
		// Replaces the reference to any previous wind object; WindControl unloads the old one
		// before calling this.
		m_objWind = (GameObject)Instantiate(objPrefab, Vector3.zero, Quaternion.identity);
		
		if (m_objWind != null)
		{
			pWind = m_objWind.GetComponent<G3WindCtrl>();
			pWind.wind_load(gameObject, idxStart, bInc);
		}
		
		AudioClip   audio = (AudioClip)Resources.Load("Sounds/GAMEBG/EFF5");
		m_pGame.play_effect_sound(audio);
    }
    
    void wind_start()
    {
		m_objWind.SendMessage("wind_start", m_nWind);
		m_bWindStart = true;
    }
    
    void WindControl()
    {
        int     sign;
        byte    flag_mid;
        int     val;
        bool    bInc;
        
        // Changes happen at most once per m_time_wind_limit seconds, each time stepping the
        // strength up or down by one at random.
        if (!m_bWindStart)	return;
        if ((m_curtime - m_time_wind_step) < m_time_wind_limit)	return;
        
        if (Random.value > 0.5)
        {
			++m_nWind;
			sign = 1;
		}
		else
		{
			--m_nWind;
			sign = -1;
		}
		
		// Strength caps: level 8 and up allows plus or minus 3, levels 5 to 7 allow 2, lower
		// levels allow 1.
		if (m_game_level >= 8)		flag_mid = 3;
		else if (m_game_level >= 5) flag_mid = 2;
		else						flag_mid = 1;
	
        // A step past the cap is undone and sign is cleared, so no wind reload happens. Example:
        // at level 5, a strength of 2 stepping up to 3 is clamped back to 2 with no change.
        if (m_nWind > flag_mid)
        {
			m_nWind = flag_mid;
			sign = 0;		
		}
		else if (m_nWind < -flag_mid)
		{
			m_nWind = -flag_mid;
			sign = 0;
		}
		
		// flag_mid is reused here to mean that no reload is needed.
		flag_mid = 0;
		val = 0;
		bInc = true;
		
        if (sign != 0)
        {
        	if (sign > 0)
        	{
				// Moving from 0 to 1 keeps the same prefab, so nothing reloads; a rise that stays
				// at or below 0 reloads with start index 100 and bInc false, and a rise above 1
				// reloads with start 0 and bInc true.
				if (m_nWind == 1)			flag_mid = 1;
				else if (m_nWind < 1)
				{
					val = 100;
					bInc = false;
				}
			}
			else
			{
				// Mirror of the case above: 1 down to 0 skips the reload, a drop that stays above
				// 0 reloads with start 100 and bInc false, and a drop below 0 reloads with start 0
				// and bInc true.
				if (m_nWind == 0)		flag_mid = 1;
				else if (m_nWind > 0)
				{
					val = 100;
					bInc = false;
				}
			}

			if (flag_mid == 0 && m_objWind != null)
			{
				G3WindCtrl	pWind;
				
				pWind = m_objWind.GetComponent<G3WindCtrl>();
				pWind.wind_unload(val);
				
				wind_load(val, bInc);
			}
        }
        
        m_time_wind_step = m_curtime;
    }
	
	//player
	void init_player()
	{
		// The first piece is measured from the bottom limit of the screen; later PlayerControl
		// measures from the last released piece.
		m_yDestEnemy = -m_yLimitScreen;
		
		int     flag;
		float   val;
		float   xPos, yPos;
		float   rand_val = Random.value;
		
		// Picks a value from 0 to 3 that is handed to the piece's control script.
		flag  = (int)(rand_val*100);
		flag  %= 4;
		
		m_objPlayer = (GameObject)Instantiate(m_prefabEnemies[0], Vector3.zero, Quaternion.identity);
		m_hEmeny = m_objPlayer.collider.bounds.size.y;
		
		// Example: with a screen limit of 5, a piece height of 0.5 and the default 10, the bar is
		// placed at y = -5 + 5 = 0.
		yPos = m_yDestEnemy + m_hEmeny * DEV_ENEMY_GEN_POS;
		
		Vector3 vPos = m_trsLineBar.position;
		vPos.y = yPos;
		m_trsLineBar.position = vPos;

		val = get_dev_linebar_player(0);
		// The piece is hung one collider height below the bar plus a per-type offset; with the
		// example above, -0.5 + 0.38 gives y = -0.12.
		yPos = yPos - m_objPlayer.collider.bounds.size.y + val;
		
		xPos = m_objPlayer.collider.bounds.size.x;
		xPos = -xPos/2;
		
		m_objPlayer.transform.position = new Vector3(xPos, yPos, 0f);
		
		val = get_dev_lineball_player(0);
		
		vPos = m_trsLineBall.position;
		// The line ball sits at the piece's horizontal middle, since the piece was shifted left by
		// half its width, and at its top edge plus a per-type offset.
		vPos.x = m_objPlayer.transform.position.x + m_objPlayer.collider.bounds.size.x/2;
		vPos.y = m_objPlayer.transform.position.y + m_objPlayer.collider.bounds.size.y + val;
		m_trsLineBall.position = vPos;

		get_player_touch_area();

		// Parenting the ball to the piece and the piece to the bar makes both follow the bar when
		// PlayerControl moves it; PressedDownEnemy undoes this.
		m_trsLineBall.parent = m_objPlayer.transform;
		m_objPlayer.transform.parent = m_trsLineBar;
		// Gravity stays off while the piece hangs, so it stays with the bar until released.
		m_objPlayer.rigidbody.useGravity = false;
		
		G3EnemyCtrl	pEnemyObject;
		
		pEnemyObject = m_objPlayer.GetComponent<G3EnemyCtrl>();
		pEnemyObject.set_object(gameObject, (byte)flag);
	}
	
	float get_dev_linebar_player(int nType)
	{
		float y;
		
		// Type 1 pieces are rotated in ready_player, so they use different bar and ball offsets
		// from the other types.
		if (nType == 1)	y = -0.1f;
		else			y = 0.38f;
		
		return y;
	}
	
	float get_dev_lineball_player(int nType)
	{
		float y;
		
		if (nType == 1)	y = 0.08f;
		else			y = 0f;
		
		return y;
	}
	
	void get_player_touch_area()
	{
		Vector3 v = Camera.main.WorldToScreenPoint(m_objPlayer.transform.position);
		
		float height;
		// Tap strip spans the full screen width and three twentieths of its height. Example: on a
		// 960-pixel screen with the piece at screen y 500, it covers y 452 to 596.
		height = (float)Screen.height/20;
		
		m_rtPlayer = new Rect(0, v.y-height, Screen.width, height*3);
	}
	
	void ready_player()
	{
		int     flag;
		int		nType;
		float   val, xPos, yPos;
		
		float   rand_val = Random.value;
		
		flag  = (int)(rand_val*100);
		flag  %= 4;
		
		rand_val = Random.value;
		
		// Piece type by level: level 0 gives only type 0; levels 1 to 3 give type 2 or type 0 with
		// equal odds; level 4 and up give 30% type 0, 30% type 1 and 40% type 2.
		if (m_game_level < 1)
		{
			nType = 0;
		}
		else if (m_game_level < 4)
		{
			if (rand_val < 0.5f)	nType = 2;
			else					nType = 0;
		}
		else
		{
			if (rand_val < 0.3f)	nType = 0;
			else if (rand_val < 0.6f)	nType = 1;
			else					nType = 2;
		}
		
		m_objPlayer = (GameObject)Instantiate(m_prefabEnemies[nType], Vector3.zero, Quaternion.identity);
		
		// From level 4 a random size value is sent to the piece, with a range from -0.9 to 1.1 at
		// levels 4 to 7 and from -0.8 to 1.2 above level 7.
		if (m_game_level > 7)
		{
			rand_val = Random.Range(-0.8f, 1.2f);
			m_objPlayer.SendMessage("sset_size", rand_val);
		}
		else if (m_game_level > 3)
		{
			rand_val = Random.Range(-0.9f, 1.1f);
			m_objPlayer.SendMessage("sset_size", rand_val);
		}
		
		yPos = m_yDestEnemy + m_hEmeny * DEV_ENEMY_GEN_POS;
		
		Vector3 vPos = m_trsLineBar.position;
		vPos.y = yPos;
		m_trsLineBar.position = vPos;
		
		val = get_dev_linebar_player(nType);
		yPos = yPos - m_objPlayer.collider.bounds.size.y + val;
		
		xPos = m_objPlayer.collider.bounds.size.x;
		
		// Type 1 is rotated 270 degrees about x and centred at x = 0, so the ball is placed at its
		// x directly instead of half a width further right.
		if (nType == 1)
		{
			xPos = 0f;
			m_objPlayer.transform.eulerAngles = new Vector3(270,0,0);
		}		
		else
		{
			xPos = -xPos/2;
		}
		
		m_objPlayer.transform.position = new Vector3(xPos, yPos, 0f);
		
		val = get_dev_lineball_player(nType);
		
		vPos = m_trsLineBall.position;
		
		if (nType == 1)
			vPos.x = m_objPlayer.transform.position.x;
		else
			vPos.x = m_objPlayer.transform.position.x + m_objPlayer.collider.bounds.size.x/2;
		
		vPos.y = m_objPlayer.transform.position.y + m_objPlayer.collider.bounds.size.y + val;
		m_trsLineBall.position = vPos;

		get_player_touch_area();

		m_trsLineBall.parent = m_objPlayer.transform;
		m_objPlayer.transform.parent = m_trsLineBar;
		
		m_objPlayer.rigidbody.useGravity = false;
		// Resets mass, since PressedDownEnemy and the delayed landing step in Update raise earlier
		// pieces to 50 or 500.
		m_objPlayer.rigidbody.mass = 1;
		
		G3EnemyCtrl	pEnemyObject;
		
		pEnemyObject = m_objPlayer.GetComponent<G3EnemyCtrl>();
		pEnemyObject.set_object(gameObject, (byte)flag);
		
		// Allows the next tap to release this piece.
		m_bEnalbeDown = 1;
	}
	
    void PlayerControl()
    {
        if (m_objPlayer == null)	return;
        
        float   yPos;

        // Moves the bar, and with it the hanging piece, to keep the same height above the last
        // released piece, then moves the tap strip to match.
        yPos = m_yDestEnemy + (m_hEmeny * DEV_ENEMY_GEN_POS);
		Vector3 vPos = m_trsLineBar.position;
		vPos.y = yPos;
		m_trsLineBar.position = vPos;

		get_player_touch_area();
    }
    
    public void sset_score()
    {
    	// Each piece adds 100. The level rises by at most one per call once the score reaches that
    	// level's threshold, so 300 at level 0 gives level 1; level 9 is the highest.
    	m_game_score = m_game_score + 100;
    	
    	if (m_game_level == 0)
    	{
			if (m_game_score >= 300)	m_game_level = 1;   		
   		}
    	else if (m_game_level == 1)
    	{
			if (m_game_score >= 600)	m_game_level = 2;
   		}
    	else if (m_game_level == 2)
    	{
			if (m_game_score >= 1000)	m_game_level = 3;
   		}
    	else if (m_game_level == 3)
    	{
			if (m_game_score >= 1500)	m_game_level = 4;
   		}
    	else if (m_game_level == 4)
    	{
			if (m_game_score >= 2000)	m_game_level = 5;
   		}
    	else if (m_game_level == 5)
    	{
			if (m_game_score >= 2500)	m_game_level = 6;
   		}
    	else if (m_game_level == 6)
    	{
			if (m_game_score >= 3000)	m_game_level = 7;
   		}
    	else if (m_game_level == 7)
    	{
			if (m_game_score >= 3500)	m_game_level = 8;
   		}
    	else if (m_game_level == 8)
    	{
			if (m_game_score >= 5000)	m_game_level = 9;
   		}
    	
    	sset_score_text();
    	
    	// The top score shown in play follows the current score as soon as it is higher; it is
    	// stored only through save_score.
    	if (m_game_score > m_game_topscore)
    	{
    		m_game_topscore = m_game_score;
    		sset_topscore_text();
    	}
    	
		// Restarts the push-score animation timing from now.
		m_bPushScoreAni = 1;
		m_time_ps_step = m_curtime;
    }
	
	void load_top_score_number()
	{
		GameObject	objPrefab;
		GameObject  objNumber;
		
		float   xPos, yPos;
		float   xRate, yRate, rate;
		
		xRate = 0.05f;
		yRate = 0.02f;
		rate = 3;
		
		// The top score is drawn 5% of the screen width from the left edge and the current score
		// 95% across, both 2% of the height from the bottom.
		xPos = Screen.width * xRate;
		yPos = Screen.height * yRate;
		
		objPrefab = (GameObject)Resources.Load("Prefabs/common/num_grp");
		objNumber = (GameObject)Instantiate(objPrefab, Vector3.zero, Quaternion.identity);
		
		m_pTopScore = objNumber.GetComponent<NumberControl>();
		m_pTopScore.sset_image("2DImages/number/num", 0.95f, 7);
		// Digit scale follows screen height with 320 pixels as the reference, so a 960-pixel
		// screen gives 0.6 * 3 = 1.8.
		m_pTopScore.sset_scale(0.6f * Screen.height/320);
		m_pTopScore.sset_pos(xPos, yPos, rate, 0);
	}
	
	void load_current_score_number()
	{
		GameObject  objPrefab;
		GameObject  objNumber;
		
		float   xPos, yPos;
		float   xRate, yRate, rate;
		
		xRate = 0.95f;
		yRate = 0.02f;
		rate = 3;
		
		xPos = Screen.width * xRate;
		yPos = Screen.height * yRate;
		
		objPrefab = (GameObject)Resources.Load("Prefabs/common/num_grp");
		objNumber = (GameObject)Instantiate(objPrefab, Vector3.zero, Quaternion.identity);
		
		m_pCurrentScore = objNumber.GetComponent<NumberControl>();
		m_pCurrentScore.sset_image("2DImages/number/num", 1f, 7);
		m_pCurrentScore.sset_scale(0.6f * Screen.height/320);
		m_pCurrentScore.sset_pos(xPos, yPos, rate, 2);
	}
	
	void save_score()
	{
		int     i, idx;
        byte    type;
        string  keyName;
        int     sco;
        string  name;
        
        // Maps the game type to the prefix of its prefs keys; the default game type 2 gives prefix
        // 5.
        if (m_game_type == 1)       type = 3;
        else if (m_game_type == 2)  type = 5;
        else if (m_game_type == 3)  type = 2;
        else if (m_game_type == 4)  type = 4;
        else                        type = 1;
        
        
        keyName = type + "rsm";
        m_pGame.PlayerPrefsSetInt(keyName, m_game_score);
        
        // Finds the first of 20 slots whose stored score is not above the new one; setting i to
        // 100 ends the loop early. If none match, idx stays 100 and the table is unchanged.
        idx = 100;
        for (i=0;i<20;i++)
        {
            keyName = type + "rs" + i;
			sco = m_pGame.PlayerPrefsGetInt(keyName);
			
			if (m_game_score >= sco)
			{
				idx = i;
				i = 100;
			}
		}
		
		// Example: with slots 900, 500 and 300 and a score of 600, idx is 1; a tie also places the
		// new score above the existing entry.
		if (idx >= 20)  return;
		
		sco = m_game_score;
        keyName = type + "rnm";
		name = m_pGame.PlayerPrefsGetString(keyName);
        
        // Shifts entries down from idx: each slot gets the carried score and name, and its old
        // values are carried to the next slot, so the old slot 19 entry is dropped.
        for (i=idx;i<20;i++)
        {
            keyName = type + "rs" + i;
            int temp = m_pGame.PlayerPrefsGetInt(keyName);
			m_pGame.PlayerPrefsSetInt(keyName, sco);
			
			{
				string keyStrTemp;
				
				keyStrTemp = type + "rn" + i;
				string nameTemp = m_pGame.PlayerPrefsGetString(keyStrTemp);
				m_pGame.PlayerPrefsSetString(keyStrTemp, name);
				
				sco = temp;
				name = nameTemp;
			}
        }
	}
	
    void sset_score_text()
    {
    	int nScore = m_game_score;
    	
		m_pCurrentScore.sset_number(nScore, true);
    }
    
    void sset_topscore_text()
    {
    	int nScore = m_game_topscore;
    	
		m_pTopScore.sset_number(nScore, true);
    }
    
    void ani_touch(Vector3 posTouch)
    {
		GameObject  objEffect;
		
		objEffect = (GameObject)Instantiate(m_prefabEffects[0], Vector3.zero, Quaternion.identity);
		
		objEffect.SendMessage("sset_xPos", posTouch.x);
		objEffect.SendMessage("sset_yPos", posTouch.y);
		objEffect.SendMessage("sset_start");
		
		m_pGame.play_effect_sound(m_audioEff[0]);
    }
    
    void ani_crash()
    {
		GameObject  objEffect;
		Vector3 vPos;
		        
        // The first effect goes at the released piece's screen position, the second at the
        // screen's horizontal centre at the same height.
        vPos = Camera.main.WorldToScreenPoint(m_objEnemy.transform.position);
        
		objEffect = (GameObject)Instantiate(m_prefabEffects[2], Vector3.zero, Quaternion.identity);
		
		objEffect.SendMessage("sset_xPos", vPos.x);
		objEffect.SendMessage("sset_yPos", vPos.y);
		objEffect.SendMessage("sset_start");
        
		objEffect = (GameObject)Instantiate(m_prefabEffects[1], Vector3.zero, Quaternion.identity);
		
		vPos.x = Screen.width/2f;
		objEffect.SendMessage("sset_xPos", vPos.x);
		objEffect.SendMessage("sset_yPos", vPos.y);
		objEffect.SendMessage("sset_start");
		
		// Lowers the bar and line ball by 0.15 world units after each crash.
		vPos = m_trsLineBar.position;
		vPos.y = vPos.y - 0.15f;
		m_trsLineBar.position = vPos;
		
		vPos = m_trsLineBall.position;
		vPos.y = vPos.y - 0.15f;
		m_trsLineBall.position = vPos;
    }
    
    void ani_push_score()
    {
        // Shows push-score frames 0, 1, 2, 1, 0 and 1, each after m_time_ps_limit, then step 6
        // resets the counter and stops the animation; with 0.2 s per frame this lasts about 1.2 s.
        if (m_step_ps == 0)
        {
			if (m_curtime - m_time_ps_step > m_time_ps_limit)
            {
                m_guiPushScore.texture = m_imgPushScore[0];
                m_step_ps = 1;
                m_time_ps_step = m_curtime;
			}
		}
        else if (m_step_ps == 1)
        {
			if (m_curtime - m_time_ps_step > m_time_ps_limit)
            {
                m_guiPushScore.texture = m_imgPushScore[1];
                m_step_ps = 2;
                m_time_ps_step = m_curtime;
			}
		}
        else if (m_step_ps == 2)
        {
			if (m_curtime - m_time_ps_step > m_time_ps_limit)
            {
                m_guiPushScore.texture = m_imgPushScore[2];
                m_step_ps = 3;
                m_time_ps_step = m_curtime;
			}
		}
        else if (m_step_ps == 3)
        {
			if (m_curtime - m_time_ps_step > m_time_ps_limit) 
            {
                m_guiPushScore.texture = m_imgPushScore[1];
                m_step_ps = 4;
                m_time_ps_step = m_curtime;
			}
		}
        else if (m_step_ps == 4)
        {
			if (m_curtime - m_time_ps_step > m_time_ps_limit) 
            {
                m_guiPushScore.texture = m_imgPushScore[0];
                m_step_ps = 5;
                m_time_ps_step = m_curtime;
			}
		}
        else if (m_step_ps == 5)
        {
			if (m_curtime - m_time_ps_step > m_time_ps_limit) 
            {
                m_guiPushScore.texture = m_imgPushScore[1];
                m_step_ps = 6;
                m_time_ps_step = m_curtime;
			}
		}
		else if (m_step_ps == 6)
        {
			m_step_ps = 0;
			m_bPushScoreAni = 0;
		}
    }
    
    void load_push_dust_ani()
    {
		GameObject   objPrefab;
		GameObject   objEffect;
				
		objPrefab = (GameObject)Resources.Load("Prefabs/Game3/push_dust");
		objEffect = (GameObject)Instantiate(objPrefab, Vector3.zero, Quaternion.identity);

		objEffect.SendMessage("sset_start");
    }
    
    void ani_gameover()
    {
		GameObject   objPrefab;
		GameObject   objDlg;
		
		objPrefab = (GameObject)Resources.Load("Prefabs/common/ani_gameover");
		// Created at the upper screen limit; this object receives its callbacks through sset_main.
		objDlg = (GameObject)Instantiate(objPrefab, new Vector3(0f, m_yLimitScreen, 0f), Quaternion.identity);

		objDlg.SendMessage("sset_main", gameObject);
		
		m_pGame.stop_bg_sound();
    }
    
    void load_gamescore_dlg()
    {
		GameObject   objPrefab;
		
		objPrefab = (GameObject)Resources.Load("Prefabs/common/dlg_gamescore");
		GameObject objDlg = (GameObject)Instantiate(objPrefab, new Vector3(0f, 1f, 10f), Quaternion.identity);
		
		objDlg.SendMessage("sset_rate", (0.74f*Screen.height/480));
		objDlg.SendMessage("sset_score", m_game_score);
		
		// The new-score flag is set when the score at least equals the top score, which sset_score
		// keeps equal to any higher current score.
		if (m_game_score >= m_game_topscore && m_game_score > 0)
			objDlg.SendMessage("sset_newscore", true);
			
		objDlg.SendMessage("sset_gametype", m_game_type);
		objDlg.SendMessage("sset_main", gameObject);
		
		m_state = STATE_DLG_GAMESCORE;
    }
	
    //External Functions
    void PauseObjects(bool bPause)
    {
		// Only objects tagged EnemyBody that are clones of these three prefabs receive the pause
		// message.
		GameObject[] trapequoid = GameObject.FindGameObjectsWithTag("EnemyBody");
		
		foreach(GameObject one in trapequoid)
        {
			if (one.name == "trapezoid(Clone)" ||
			    one.name == "square(Clone)" ||
			    one.name == "recth(Clone)")
			{
  	 			if (bPause)
			    {
				    one.SendMessage("sset_pause", true);
    			}
			    else
			    {
				    one.SendMessage("sset_pause", false);
			    }
			}
		}
	}
	
    void PressedPauseButton()
    {
		GameObject   objPrefab;
		
		objPrefab = (GameObject)Resources.Load("Prefabs/common/dlg_pause");
		GameObject objDlg = (GameObject)Instantiate(objPrefab, new Vector3(0f, 1f, 10f), Quaternion.identity);
		
		objDlg.SendMessage("sset_rate", (0.74f*Screen.height/480));
		objDlg.SendMessage("sset_score", m_game_score);
		
		if (m_game_score >= m_game_topscore && m_game_score > 0)
			objDlg.SendMessage("sset_newscore", true);
		
		objDlg.SendMessage("sset_main", gameObject);
		
		// Update does nothing in this state, so play resumes only through GamePauseDlgEnd.
		m_state = STATE_DLG_GAMEPAUSE;
		
		PauseObjects(true);
		m_pGame.stop_bg_sound();
		
		AudioClip audio = (AudioClip)Resources.Load("Sounds/MENU");
		m_pGame.play_effect_sound(audio);
    }
    
    void PressedDownEnemy()
    {    
        // The previously released piece is made heavy before the new one drops.
        if (m_isEnemyPlayer == 1)
        {
			m_objEnemy.rigidbody.mass = 50f;
		}
        
        if (m_objPlayer != null)
        {
			// Detaches the piece and ball from the bar so the bar's later moves no longer carry
			// them.
			m_trsLineBall.parent = null;
			m_objPlayer.transform.parent = null;

			G3EnemyCtrl	pEnemyObject;
		
			pEnemyObject = m_objPlayer.GetComponent<G3EnemyCtrl>();
			// Passes the current signed wind strength to the piece as it is released.
			pEnemyObject.set_down(m_nWind);

			m_objEnemy = m_objPlayer;
			m_objPlayer = null;
	        m_isEnemyPlayer = 1;
		}
		
		// Taps stay ignored until ready_player spawns the next piece, even when no piece was
		// hanging.
		m_bEnalbeDown = 0;
    }
	
	public void CrashEnemy()
	{
		// A landing above m_limtop removes a piece from the bottom object, makes this piece much
		// heavier and triggers the delayed dust and push-score step in Update.
		if (m_objEnemy.transform.position.y > (m_limtop.position.y))
		{
			m_objBottom.SendMessage("remove_enemy");
			m_objEnemy.rigidbody.mass = 500f;
			
			m_pGame.play_effect_sound(m_audioEff[2]);
			m_bDownState = 1;
		}
		
	    m_pGame.play_effect_sound(m_audioEff[1]);

    	if (m_pGame.m_bEnableVib)
    	{
    		m_pGame.play_vibrator();
    	}
    	
		ani_crash();
		
		// In every case the next piece is spawned 0.2 s later by Update, once any pending landing
		// step has run.
		m_nPrePlayerState = 1;
		m_steptime = m_curtime;
	}
    
    public void SetWindMarkXPos(float x)
    {
        m_posWindMark.x = x;
    }
    
    public void SetWindMarkYPos(float y)
    {
        m_posWindMark.y = y;
    }

	public void EnableNextWind()
	{
		wind_start();
	}
	
	public void ReadyAniEnd()
	{
		// Spawns the first piece and ends the fade-in at the next Update.
		m_state = 50;
		init_player();
	}
	
	public void GameOverAniEnd()
	{
		m_state = 101;
		load_gamescore_dlg();
	}
	
	public void GamePauseDlgEnd(int val)
	{
		// 1 resumes play and music, 2 saves and returns to the main scene, 3 saves and quits.
		if (val == 1)		//continue
		{
			m_state = STATE_GAME_PLAYING;
			PauseObjects(false);
			m_pGame.resume_bg_sound();
		}
		else if (val == 2)	//retry
		{
			m_state = 101;
			EndGame(2);
		}
		else if (val == 3)	//ending
		{
			EndGame(3);
		}
	}
	
	public void GameScoreDlgMsg(int val)
	{
		// 1 saves and opens the other scene, 2 saves and returns to the main scene; other values
		// do nothing.
		if (val == 1)	EndGame(4);		//push
		else if (val == 2) 	EndGame(2);		//retry
	}
	
	public void EndGame(int val)
	{
		if (val == 0)		//restart
		{
		}
		else if (val == 1)	//gameover
		{
            // Game over runs only from the playing state and only once per game, guarded by
            // m_bGameOverState.
            if (m_state == STATE_GAME_PLAYING && m_bGameOverState == 0)
            {
                m_state = STATE_FADEOUT;
                m_bGameOverState = 1;
                
                if (m_objPlayer != null)    m_objPlayer.SetActiveRecursively(false);
                
                ani_gameover();
            }
		}
		else if (val == 2)	//new game
		{
			// Every path that leaves the scene saves the score table first.
			save_score();			
			m_pGame.change_scene(CPManager.SCENE_MAIN);
		}
		else if (val == 3)	//game ending
		{
			save_score();
			m_pGame.QuitGame();	
		}
		else if (val == 4)	//go to title
		{
			save_score();				
			m_pGame.change_scene(CPManager.SCENE_GPUSH);
		}
	}
	
}
