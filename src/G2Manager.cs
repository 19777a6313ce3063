//
// Game Name : G2_KNOOGLE
// 2014. 08
using UnityEngine;
using System;

/// <summary>
/// Runs one round of a game in which falling coloured balls meet a row of enemy objects that the
/// player slides sideways from the bottom strip of the screen. Start measures the visible world
/// area, builds that row and its walls, and Update walks a timed fade-in before playing starts.
/// During play it spawns balls on a shrinking random timer. Ball results come back through
/// EventAction: a good hit scores and may raise the level, and a bad one starts game over. m_state
/// decides what runs. The pause dialog, score dialog and game-over animation report back through
/// the public callbacks, which resume play or call EndGame. EndGame stores a ranked score table
/// through CPManager before changing scene or quitting.
/// </summary>
[AddComponentMenu("Game 2 Scripts/Game Manager")]
public class G2Manager : MonoBehaviour
{
	/// <summary>
	/// Found in Awake and used for stored values, sound, vibration and scene changes, so every
	/// method that uses it depends on Awake having found one.
	/// </summary>
	CPManager		m_pGame;

    byte            STATE_NONE = 0;

    Vector3         m_posTouchDown;
    bool            m_bTouchDown;

    public byte     m_game_level = 0;
    int             m_game_score = 0;
    int             m_game_topscore = 0;

    public GameObject[]     m_prefabEffects;
    public GameObject       m_prefabBall;

    public GameObject       m_prefabEnemy;
    public Transform        m_objEnemyGrp;
    public Transform        m_gen_left;
    public Transform        m_gen_right;
    public Transform        m_wall_left;
    public Transform        m_wall_right;
    public GameObject       m_objUpAni;
    G2BallCtrl              m_pBall;

    Rect            m_rtBottom;
    float           m_xLimitScreen;
    float           m_yLimitScreen;
    /// <summary>
    /// The group's x when the current drag began. Each move sets the position relative to this, so
    /// drag offsets never add up across frames.
    /// </summary>
    float           m_xPrevEnemyGrp = 0;
    /// <summary>
    /// Width of one enemy collider. It spaces the row and bounds how far one drag can move the
    /// group.
    /// </summary>
    float           m_wEnemyObj = 0;
    float           m_xEnemyGrpPos;

    float           m_curtime;
    /// <summary>
    /// Start time of the current fade step, or of the last ball spawn during play.
    /// </summary>
    float           m_steptime;

    /// <summary>
    /// 0 before Start, 1–4 and 9 during fade-in, 10 playing, 11 pause dialog, 12 score dialog, 100
    /// game-over animation, and 101 when leaving from pause. Update acts only below 10 and at 10,
    /// so the other values stop spawning and input.
    /// </summary>
    byte            m_state;
    byte            STATE_FADEIN = 1;
    byte            STATE_FADEOUT = 100;
    byte            STATE_GAME_PLAYING = 10;
    byte            STATE_DLG_GAMEPAUSE = 11;
    byte            STATE_DLG_GAMESCORE = 12;
    NumberControl   m_pCurrentScore;
    NumberControl   m_pTopScore;
    /// <summary>
    /// Set once game over begins, so later BALLBAD events cannot start the animation again.
    /// </summary>
    byte            m_bGameOverState;
    byte			m_game_type = 1;
    /// <summary>
    /// Seconds until the next ball. GenerateBall overwrites it after every spawn.
    /// </summary>
    public float	m_limit_time = 2.5f;

    AudioClip       m_audioBG;
    public AudioClip[]  m_audioEff;

	// Use this for initialization
	void Awake ()
	{
        // Gravity is global, so this setting affects every rigidbody in the scene.
        Physics.gravity = new Vector3(0, -9, 0);
		m_pGame = (CPManager)FindObjectOfType(typeof(CPManager));
        m_state = STATE_NONE;
    }
    
    void Start()
    {
        // Screen limits must exist before init_enemy, which places the row and walls against them.
        init_limit_screen();
        sset_touch_area();
        init_enemy();

        m_state = STATE_FADEIN;
        m_steptime = Time.time;
    }
    void Update()
    {
        m_curtime = Time.time;
        if(m_state < STATE_GAME_PLAYING)
        {
            SceneFadeAni();
        }
        else if (m_state == STATE_GAME_PLAYING)
        {
            // GenerateBall resets m_steptime, so one ball comes per elapsed interval and not one
            // per frame.
            if ((m_curtime - m_steptime) > m_limit_time)
            {
                GenerateBall();
            }
            OnTouchEvent();
            if (Application.platform == RuntimePlatform.Android)
            {
                // Holding a key repeats the check each frame, but the first call switches m_state
                // to the pause dialog, so only one dialog opens.
                if (Input.GetKey(KeyCode.Home) || Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Menu))
                {
                    PressedPauseButton();
                }
            }
        }else if(m_state == STATE_FADEOUT)
        {
            
        }
    }

    bool IsThumbInsideBounds(Vector2 pos, Rect analogBounds)
    {
        return analogBounds.Contains(pos);
    }

    /// <summary>
    /// Treats the mouse button as finger 0. Every frame that is neither a press nor a release
    /// counts as a move, and the move handler ignores those unless a drag is active.
    /// </summary>
    void OnTouchEvent()
    {
        Vector3 posTouch = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            EventOnTouchDown(posTouch, 0);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            EventOnTouchUp(posTouch, 0);
        }
        else
        {
            EventOnTouchMove(posTouch, 0);
        }        
    }

    void ResetTouchValues()
    {
        m_bTouchDown = false;
        m_posTouchDown = Vector3.zero;
    }

    void EventOnTouchDown(Vector3 posTouch, int idFinger)
    {
        Ray ray;
        RaycastHit hit;

        m_bTouchDown = true;
        m_posTouchDown = posTouch;
        // A press in the bottom strip starts a drag from the group's current x. A press elsewhere
        // can only hit the pause button.
        if (IsThumbInsideBounds(posTouch, m_rtBottom))
        {
            m_xPrevEnemyGrp = m_objEnemyGrp.position.x;
            ani_touch(posTouch);
        }
        else
        {
            ray = Camera.main.ScreenPointToRay(posTouch); //마우스커서 위치를 향하는 Ray(광선) 생성 
            if (!Physics.Raycast(ray, out hit))
            {
                return;
            }
            if (hit.collider.name == "pause_btn")
            {
                PressedPauseButton();
            }
        }
    }

    void EventOnTouchMove(Vector3 posTouch, int idFinger)
    {
        Ray ray;
        Vector3 pos;
        Vector3 posMove;

        if (!m_bTouchDown)
        {
            return;
        }
        // The current point and the start point are taken at the same distance along their camera
        // rays (the camera's y), so their difference is a world-space drag offset.
        ray = Camera.main.ScreenPointToRay(posTouch);
        posMove = ray.GetPoint(Camera.main.transform.position.y);
        ray = Camera.main.ScreenPointToRay(m_posTouchDown);
        pos = ray.GetPoint(Camera.main.transform.position.y);

        posMove -= pos;
        pos = m_objEnemyGrp.position;
        // Clamps the drag to three enemy widths either way. With a width of 1, a 5-unit drag moves
        // the group only 3 from where it started.
        if (posMove.x > m_wEnemyObj * 3)
        {
            posMove.x = m_wEnemyObj * 3;
        }
        else if (posMove.x < -m_wEnemyObj * 3)
        {
            posMove.x = -m_wEnemyObj * 3;
        }
        pos.x = m_xPrevEnemyGrp + posMove.x;
        m_objEnemyGrp.position = pos;
    }

    void EventOnTouchStationary(Vector3 posTouch, int idFinger)
    {
    }

    void EventOnTouchUp(Vector3 posTouch, int idFinger)
    {
        if (m_bTouchDown)
        {
            // Stores the final position as the base for the next drag.
            m_xPrevEnemyGrp = m_objEnemyGrp.position.x;
        }
        ResetTouchValues();
    }

    /// <summary>
    /// Each fade step waits more than 0.1 s before it runs. Step 1 picks the background music, step
    /// 2 loads and shows the top score, step 3 shows the current score and starts the music, and
    /// step 4 moves to 9. This method has no branch for 9, so play starts when ReadyAniEnd or a
    /// pause resume sets 10.
    /// </summary>
    void SceneFadeAni()
    {
        if (m_state < STATE_GAME_PLAYING)
        {
            float diff = m_curtime - m_steptime;
            if (m_state == STATE_FADEIN)
            {
                if (diff > 0.1f)
                {
                    // A seed of -7 gives 7 % 5 = 2, which loads Sounds/GAMEBG2, so one of five
                    // clips is chosen.
                    m_audioBG = (AudioClip)Resources.Load("Sounds/GAMEBG" + Mathf.Abs(UnityEngine.Random.seed) % 5);
                    m_state = 2;
                    m_steptime = m_curtime;
                }
            }
            else if (m_state == 2)
            {
                if (diff > 0.1f)
                {
                    // The name stored under 000 is copied to 3rnm, the name key that save_score
                    // inserts for mode 3. 3rs0 is the first slot of that table, so the shown top
                    // score is the best saved score.
                    string str = m_pGame.PlayerPrefsGetString("000");
                    m_pGame.PlayerPrefsSetString("3rnm", str);
                    m_game_topscore = m_pGame.PlayerPrefsGetInt("3rs0");
                    load_top_score_number();
                    sset_topscore_text();
                    m_state = 3;
                    m_steptime = m_curtime;
                }
            }
            else if (m_state == 3)
            {
                if (diff > 0.1f)
                {
                    load_current_score_number();
                    sset_score_text();
                    m_pGame.play_bg_sound(m_audioBG);
                    m_state = 4;
                    m_steptime = m_curtime;
                }
            }
            else if (m_state == 4)
            {
                if (diff > 0.1f)
                {
                    if (m_state == 9)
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
    void init_limit_screen()
	{
        Vector3 vecCam = Camera.main.transform.position;
        // A ray through the top-right screen corner, taken at the camera's height, gives the x and
        // y extents used as the play limits.
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width, Screen.height, 0));
        Vector3 I_point = ray.GetPoint(vecCam.y);
        m_xLimitScreen = Mathf.Abs(I_point.x);
        m_yLimitScreen = Mathf.Abs(I_point.y);
	}
    void sset_touch_area()
    {
        m_rtBottom.x = 0;
        m_rtBottom.y = 0;
        m_rtBottom.width = Screen.width;
        // Unity screen coordinates start at the bottom left, so this is the lowest thirteenth of
        // the screen. A 1280-pixel-high screen gives about 98 pixels.
        m_rtBottom.height = Screen.height / 13f;
    }
    void init_enemy()
    {
        GameObject obj;
        G2EnemyCtrl objCtrl;
        Vector3 pos;
        float x;
        float y;
        int type = 0, i;

        x = -m_xLimitScreen;
        y = -m_yLimitScreen;
        type = 0;
        obj = (GameObject)Instantiate(m_prefabEnemy, new Vector3(x, y, 0), Quaternion.identity);
        pos = obj.transform.position;
        // Only the first enemy is measured and raised, by 1.35 collider heights. Its y is then
        // reused for every other enemy.
        pos.y += obj.collider.bounds.size.y * 1.35f;
        y = pos.y;
        obj.transform.position = pos;
        obj.transform.parent = m_objEnemyGrp;
        objCtrl = obj.GetComponent<G2EnemyCtrl>();
        objCtrl.set_values(gameObject, type);
        m_wEnemyObj = obj.collider.bounds.size.x;

        x = -m_xLimitScreen;
        type = 0;
        // Three enemies go to the left, one width apart, with types 2, 1, 0. Five go to the right
        // with types 1, 2, 0, 1, 2, so the nine types read 0, 1, 2 repeating from left to right.
        for (i = 0; i < 3; i++)
        {
            x -= m_wEnemyObj;
            if (((--type) < 0)) type = 2;
            obj = (GameObject)Instantiate(m_prefabEnemy, new Vector3(x, y, 0), Quaternion.identity);
            obj.transform.parent = m_objEnemyGrp;
            objCtrl = obj.GetComponent<G2EnemyCtrl>();
            objCtrl.set_values(gameObject, type);
        }
        // obj is still the leftmost enemy here, so the left wall sits one width past it.
        x = obj.transform.position.x - m_wEnemyObj;
        pos = m_wall_left.position;
        pos.x = x;
        m_wall_left.position = pos;

        x = -m_xLimitScreen;
        type = 0;
        for (i = 0; i < 5; i++)
        {
            x += m_wEnemyObj;
            if (((++type) > 2)) type = 0;
            obj = (GameObject)Instantiate(m_prefabEnemy, new Vector3(x, y, 0), Quaternion.identity);
            obj.transform.parent = m_objEnemyGrp;
            objCtrl = obj.GetComponent<G2EnemyCtrl>();
            objCtrl.set_values(gameObject, type);
        }
        // The right wall sits two widths past the rightmost enemy.
        x = obj.transform.position.x + (m_wEnemyObj * 2);
        pos = m_wall_right.position;
        pos.x = x;
        m_wall_right.position = pos;

        pos = m_objEnemyGrp.transform.localScale;
        // Tall screens narrow the group on x. For 1920×1080 held upright, 1920/1080 ≈ 1.78 gives a
        // scale of 0.85, and a ratio between 1.6 and 1.7 gives 0.9.
        x = Screen.height / (Screen.width * 1.0f);
        if (x > 1.6f)
        {
            if (x > 1.7f)
            {
                y = 0.85f;
            }
            else
            {
                y = 0.9f;
            }
            pos.x = y;
            m_objEnemyGrp.localScale = pos;
        }
    }
    void GenerateBall()
    {
        Vector3 pos;
        int color;
        float rnd;
        GameObject obj;

        // One random value picks both the side and the colour. For example, 0.37 is below 0.5, so
        // the ball spawns on the left, and (int)(0.37 × 100) % 3 = 1.
        rnd = UnityEngine.Random.value;
        if (rnd < 0.5)
        {
            pos = m_gen_left.position;
        }
        else
        {
            pos = m_gen_right.position;
        }
        pos.x = UnityEngine.Random.Range(pos.x - 0.3f, pos.x + 0.3f);
        color = (int)(rnd * 100);
        color = color % 3;
        obj = (GameObject)Instantiate(m_prefabBall, pos, Quaternion.identity);
        m_pBall = obj.GetComponent<G2BallCtrl>();
        m_pBall.set_color(color);
        m_steptime = m_curtime;
        // The next wait falls by 5% per level. At level 2 with rnd 0.37 it is 2.37 × 0.9025 ≈ 2.14
        // s.
        m_limit_time = (2 + rnd) * Mathf.Pow(0.95f, m_game_level);
    }

    public void sset_score()
    {
        byte level = m_game_level;
        // Each good ball is worth 30 points. The switch raises the level at most one step per
        // call, and level 9 is the last one.
        m_game_score += 30;
        switch(m_game_level)
        {
            case 0:
                // For example, a score that moves from 480 to 510 takes level 0 to level 1. The
                // later thresholds rise by 500 up to 4000, then jump to 5000.
                if (m_game_score >= 500)
                {
                    m_game_level = 1;
                }
                break;
            case 1:
                if (m_game_score >= 1000)
                {
                    m_game_level = 2;
                }
                break;
            case 2:
                if (m_game_score >= 1500)
                {
                    m_game_level = 3;
                }
                break;
            case 3:
                if (m_game_score >= 2000)
                {
                    m_game_level = 4;
                }
                break;
            case 4:
                if (m_game_score >= 2500)
                {
                    m_game_level = 5;
                }
                break;
            case 5:
                if (m_game_score >= 3000)
                {
                    m_game_level = 6;
                }
                break;
            case 6:
                if (m_game_score >= 3500)
                {
                    m_game_level = 7;
                }
                break;
            case 7:
                if (m_game_score >= 4000)
                {
                    m_game_level = 8;
                }
                break;
            case 8:
                if (m_game_score >= 5000)
                {
                    m_game_level = 9;
                }
                break;
        }
        if (m_game_level != level)
        {
            // This shortens only the wait already running, because GenerateBall recomputes the
            // wait from the level at the next spawn.
            m_limit_time = m_limit_time * 0.95f;
        }
        sset_score_text();
        if (m_game_score > m_game_topscore)
        {
            m_game_topscore = m_game_score;
            sset_topscore_text();
        }
        
        m_objUpAni.SendMessage("sset_start");
    }

	public void EventAction(string strVal)
	{
        // Results that arrive while paused, in a dialog or after game over are dropped.
        if (m_state == STATE_GAME_PLAYING)
        {
            if (strVal == "BALLGOOD")
            {
                m_pGame.play_effect_sound(m_audioEff[1]);
                if (m_pGame.m_bEnableVib)
                {
                    m_pGame.play_vibrator();
                }
                sset_score();
            }
            else if (strVal == "BALLBAD")
            {
                EndGame(1);
                if (m_pGame.m_bEnableVib)
                {
                    m_pGame.play_vibrator();
                }
            }
        }
	}
    void PressedPauseButton()
    {
        GameObject obj;

        obj = (GameObject)Resources.Load("Prefabs/common/dlg_pause");
        GameObject obj2 = (GameObject)Instantiate(obj, new Vector3(0, 1, 10), Quaternion.identity);
        // Scales the dialog against a 480-pixel-high screen.
        obj2.SendMessage("sset_rate", 0.74f * Screen.height / 480);
        obj2.SendMessage("sset_score", m_game_score);
        // The top score is raised as soon as the current score passes it, so equality here means
        // this round set the best score.
        if (m_game_score >= m_game_topscore && m_game_score > 0)
        {
            obj2.SendMessage("sset_newscore", true);
        }
        obj2.SendMessage("sset_main", gameObject);
        m_state = STATE_DLG_GAMEPAUSE;
        // Only objects tagged Player are put to sleep. The state change stops spawning and input.
        PauseObjects(true);
        m_pGame.stop_bg_sound();
        AudioClip audio = (AudioClip)Resources.Load("Sounds/MENU");
        m_pGame.play_effect_sound(audio);
    }
    void load_top_score_number()
    {
        GameObject obj, obj2;
        Vector3 pos;
        float x, y, z;

        pos = Vector3.zero;
        x = Screen.width * 0.01f;
        y = Screen.height * 0.95f;
        z = 2f;
        obj = (GameObject)Resources.Load("Prefabs/common/num_grp");
        obj2 = (GameObject)Instantiate(obj, pos, Quaternion.identity);
        m_pTopScore = obj2.GetComponent<NumberControl>();
        m_pTopScore.sset_image("2DImages/number/num", 0.95f, 7);
        m_pTopScore.sset_scale(0.4f * Screen.height / 320);
        m_pTopScore.sset_pos(x, y, z, 0);
    }
    void load_current_score_number()
    {
        GameObject obj, obj2;
        Vector3 pos;
        float x, y, z;

        pos = Vector3.zero;
        x = Screen.width * 0.97f;
        y = Screen.height * 0.95f;
        z = 2f;
        obj = (GameObject)Resources.Load("Prefabs/common/num_grp");
        obj2 = (GameObject)Instantiate(obj, pos, Quaternion.identity);
        m_pCurrentScore = obj2.GetComponent<NumberControl>();
        m_pCurrentScore.sset_image("2DImages/number/num", 1f, 7);
        m_pCurrentScore.sset_scale(0.4f * Screen.height / 320);
        m_pCurrentScore.sset_pos(x, y, z, 2);
    }
    void save_score()
    {
        byte mode;
        int i, j, a, c;
        string str;

        // Maps the game type to a key prefix. Only 1 is assigned in this class, which gives prefix
        // 3 and matches the keys read during fade-in.
        if (m_game_type == 1)
        {
            mode = 3;
        }
        else if (m_game_type == 2)
        {
            mode = 5;
        }
        else if (m_game_type == 3)
        {
            mode = 2;
        }
        else if (m_game_type == 4)
        {
            mode = 4;
        }
        else
        {
            mode = 1;
        }
        str = mode + "rsm";
        // The latest score is stored under its own key, whether or not it ranks.
        m_pGame.PlayerPrefsSetInt(str, m_game_score);

        j = 100;
        // Finds the first of 20 slots whose stored score is at most the current score. Setting i
        // to 100 ends the loop early. With stored scores 900 and 700 and a new score of 700, j
        // becomes 1, so a tie ranks ahead of the older entry.
        for (i = 0; i < 20; i++)
        {
            str = mode + "rs" + i;
            a = m_pGame.PlayerPrefsGetInt(str);
            if (m_game_score >= a)
            {
                j = i;
                i = 100;
            }
        }
        if (j >= 20) return;

        a = m_game_score;
        str = mode + "rnm";
        string str2 = m_pGame.PlayerPrefsGetString(str);
        // Writes the new score and name into slot j and carries each displaced pair one slot down.
        // The pair in slot 19 is dropped.
        for (i = j; i < 20; i++)
        {
            str = mode + "rs" + i;
            c = m_pGame.PlayerPrefsGetInt(str);
            m_pGame.PlayerPrefsSetInt(str, a);
            str = mode + "rn" + i;
            string str3 = m_pGame.PlayerPrefsGetString(str);
            m_pGame.PlayerPrefsSetString(str, str2);
            a = c;
            str2 = str3;
        }
    }

    void sset_score_text()
    {
        int score = m_game_score;
        m_pCurrentScore.sset_number(score, true);
    }
    void sset_topscore_text()
    {
        int score = m_game_topscore;
        m_pTopScore.sset_number(score, true);        
    }

    void ani_touch(Vector3 posTouch)
    {
        GameObject obj2;

        obj2 = (GameObject)Instantiate(m_prefabEffects[0], Vector3.zero, Quaternion.identity);
        obj2.SendMessage("sset_xPos", posTouch.x);
        obj2.SendMessage("sset_yPos", posTouch.y);
        obj2.SendMessage("sset_start");
        m_pGame.play_effect_sound(m_audioEff[0]);
    }

    public void ani_crash(GameObject obj)
    {
        GameObject obj2;
        Vector3 posScreen;

        // The effect takes screen coordinates, as ani_touch passes them, so the object's world
        // position is converted first.
        posScreen = Camera.main.WorldToScreenPoint(obj.transform.position);        
        obj2 = (GameObject)Instantiate(m_prefabEffects[1], Vector3.zero, Quaternion.identity);
        obj2.SendMessage("sset_xPos", posScreen.x);
        obj2.SendMessage("sset_yPos", posScreen.y);
        obj2.SendMessage("sset_start");
    }

    void load_gamescore_dlg()
    {
        GameObject obj;

        obj = (GameObject)Resources.Load("Prefabs/common/dlg_gamescore");
        GameObject obj2 = (GameObject)Instantiate(obj, new Vector3(0, 1, 10), Quaternion.identity);
        obj2.SendMessage("sset_rate", 0.74f * Screen.height / 480);
        obj2.SendMessage("sset_score", m_game_score);
        if (m_game_score >= m_game_topscore && m_game_score > 0)
        {
            obj2.SendMessage("sset_newscore", true);
        }
        obj2.SendMessage("sset_gametype", m_game_type);
        obj2.SendMessage("sset_main", gameObject);
        m_state = STATE_DLG_GAMESCORE;
    }
    void ani_gameover()
    {
        GameObject obj;

        obj = (GameObject)Resources.Load("Prefabs/common/ani_gameover");
        // Placed at the top world limit found by init_limit_screen.
        GameObject obj2 = (GameObject)Instantiate(obj, new Vector3(0, m_yLimitScreen, 0), Quaternion.identity);
        obj2.SendMessage("sset_main", gameObject);

        m_pGame.stop_bg_sound();
    }
    /// <summary>
    /// From any state other than 9 this moves to 9, and from 9 it starts play. A call made during
    /// play therefore drops back to 9 and stops spawning.
    /// </summary>
    public void ReadyAniEnd()
    {
        if (m_state == 9)
        {
            m_state = STATE_GAME_PLAYING;
        }
        else
        {
            m_state = 9;
        }
    }
    /// <summary>
    /// After the game-over animation, the score dialog opens and sets state 12.
    /// </summary>
    public void GameOverAniEnd()
    {
        load_gamescore_dlg();
    }
    /// <summary>
    /// 1 resumes play, music and physics. 2 saves and goes to the main scene, first setting 101 so
    /// Update does nothing. 3 saves and quits. Any other value is ignored.
    /// </summary>
    public void GamePauseDlgEnd(int val)
    {
        if (val == 1)
        {
            m_state = STATE_GAME_PLAYING;
            PauseObjects(false);
            m_pGame.resume_bg_sound();
        }
        else if (val == 2)
        {
            m_state = 101;
            EndGame(2);
        }
        else if (val == 3)
        {
            EndGame(3);
        }
    }

    /// <summary>
    /// 1 saves and moves to the SCENE_GDIVIDE scene, 2 saves and returns to the main scene, and any
    /// other value does nothing.
    /// </summary>
    public void GameScoreDlgMsg(int val)
    {
        if(val == 1)
        {
            EndGame(4);
        }else if(val == 2)
        {
            EndGame(2);
        }
    }

    void PauseObjects(bool bPause)
    {
        GameObject[] objGrps;

        objGrps = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject obj in objGrps)
        {
            if (bPause)
            {
                obj.rigidbody.Sleep();
            }
            else
            {
                obj.rigidbody.WakeUp();
            }
        }
    }

    /// <summary>
    /// 1 starts the game-over animation, but only from play and only once. 2, 3 and 4 save the
    /// score and then leave the scene or quit. 0 and any other value do nothing.
    /// </summary>
    public void EndGame(int val)
    {
        if (val == 0)
        {

        }
        else if (val == 1)
        {
            if (m_state == STATE_GAME_PLAYING && m_bGameOverState == 0)
            {
                m_state = STATE_FADEOUT;
                m_bGameOverState = 1;
                ani_gameover();
            }
        }
        else if (val == 2)
        {
            save_score();
            m_pGame.change_scene(CPManager.SCENE_MAIN);
        }
        else if (val == 3)
        {
            save_score();
            m_pGame.QuitGame();
        }
        else if (val == 4)
        {
            save_score();
            m_pGame.change_scene(CPManager.SCENE_GDIVIDE);
        }
    }
}
