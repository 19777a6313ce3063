//
// Game Name : CROSS
// The manager of CROSS, played in landscape. A tap while the piece is ready launches it towards
// the next ground, and the background scrolls while it flies. After a landing on a new ground the
// map (the grounds and the enemy generator with its enemies) and the piece move left until the
// piece is back at its launch spot; the piece then scores and gets ready again. Landing on the
// ground it left, or falling under, ends the game.
using UnityEngine;

[AddComponentMenu("Game 5 Scripts/Game Manager")]
public class G5Manager : MonoBehaviour
{
    CPManager       m_pGame;

    /// <summary>
    /// states below STATE_GAME_PLAYING (1 to 4, then 9) are the start-up steps run by SceneFadeAni;
    /// in 11, 12, 100 and 101 Update does nothing, so the dialogs and the game over animation drive
    /// the game.
    /// </summary>
    byte            STATE_NONE = 0;
    byte            STATE_FADEIN = 1;
    byte            STATE_FADEOUT = 100;
    byte            STATE_GAME_PLAYING = 10;
    byte            STATE_DLG_GAMEPAUSE = 11;
    byte            STATE_DLG_GAMESCORE = 12;
    byte            m_state;

    public byte     m_game_level = 0;
    /// <summary>
    /// game type 4 maps to mode 4 in save_score, the same digit as the keys 4rnm and 4rs0 read at
    /// start-up.
    /// </summary>
    byte            m_game_type = 4;
    int             m_game_score = 0;
    int             m_game_topscore = 0;

    public GameObject[]     m_prefabEffects;
    public GameObject       m_objPlayer;
    public Transform        m_trsMap;
    public GUITexture[]     m_guiBg;
    public GUITexture[]     m_guiWave;

    public Vector3          m_vShoot = new Vector3(5.0f, 9.0f, 0.0f);  // launch velocity
    public float            m_fMapSpeed = 8.0f;                         // units a second
    public float            m_fBgSpeed = 60.0f;                         // pixels a second

    float           m_yLimitScreen;
    bool            m_bReady;
    bool            m_bBgMove;
    bool            m_bMapMove;

    float           m_curtime;
    float           m_steptime;

    NumberControl   m_pCurrentScore;
    NumberControl   m_pTopScore;
    /// <summary>
    /// set to 1 on the first game over, so EndGame(1) starts the game over animation just once.
    /// </summary>
    byte            m_bGameOverState;

    AudioClip       m_audioBG;
    public AudioClip[]  m_audioEff;

    void Awake()
    {
        // ShootPlayer reads this gravity to aim, so changing it changes the arc of every shot.
        Physics.gravity = new Vector3(0, -9, 0);
        m_pGame = (CPManager)FindObjectOfType(typeof(CPManager));
        m_pGame.SetScreenOrientation(ScreenOrientation.LandscapeLeft);
        m_state = STATE_NONE;
    }

    void Start()
    {
        // a ray through the top right corner of the screen, taken as far as the camera's height;
        // the absolute y of that point is used as the top of the screen, where the game over
        // animation appears.
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width, Screen.height, 0));
        m_yLimitScreen = Mathf.Abs(ray.GetPoint(Camera.main.transform.position.y).y);

        m_bReady = true;
        m_state = STATE_FADEIN;
        m_steptime = Time.time;
    }

    void Update()
    {
        m_curtime = Time.time;
        if (m_state < STATE_GAME_PLAYING)
        {
            SceneFadeAni();
        }
        else if (m_state == STATE_GAME_PLAYING)
        {
            if (m_bBgMove)
                ScrollBackground();
            if (m_bMapMove)
                MoveMap();

            OnTouchEvent();
            // GetKey is true on every frame a key is held, but the pause sets the state to 11, so
            // Update stops reaching here and the dialog opens only once.
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.GetKey(KeyCode.Home) || Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Menu))
                {
                    PressedPauseButton();
                }
            }
        }
    }

    void OnTouchEvent()
    {
        RaycastHit hit;
        Vector3 posTouch = Input.mousePosition;

        if (!Input.GetMouseButtonDown(0))
            return;
        // a hit on the pause button wins; any other press shoots only while the piece is ready.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(posTouch), out hit) && hit.collider.name == "pause_btn")
        {
            PressedPauseButton();
        }
        else if (m_bReady)
        {
            ShootPlayer(posTouch);
        }
    }

    void SceneFadeAni()
    {
        float diff = m_curtime - m_steptime;
        if (m_state == STATE_FADEIN)
        {
            if (diff > 0.1f)
            {
                // the absolute seed modulo 5 picks one of five tracks, GAMEBG0 to GAMEBG4.
                m_audioBG = (AudioClip)Resources.Load("Sounds/GAMEBG" + Mathf.Abs(Random.seed) % 5);
                m_state = 2;
                m_steptime = m_curtime;
            }
        }
        else if (m_state == 2)
        {
            if (diff > 0.1f)
            {
                string str = m_pGame.PlayerPrefsGetString("000");
                // copies the player's name to the name key of mode 4, which save_score reads to
                // label a new entry; the top score shown is rank 0 of the mode 4 table.
                m_pGame.PlayerPrefsSetString("4rnm", str);
                m_game_topscore = m_pGame.PlayerPrefsGetInt("4rs0");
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
                // the first call of ReadyAniEnd moves to state 9, which SceneFadeAni doesn't
                // handle, so the game waits there until ReadyAniEnd is called again and play
                // starts.
                ReadyAniEnd();
                m_steptime = m_curtime;
            }
        }
    }

    //___________________________________________________________________________
    void ShootPlayer(Vector3 posTouch)
    {
        // cleared here and set again only by the READY_SHOOT message, so taps during a flight
        // don't shoot.
        m_bReady = false;
        ani_touch(posTouch);

        // aims at the middle of the next ground ahead: the sideways speed that lands there at the
        // launch's upward speed
        Vector3 vShoot = m_vShoot;
        float xPlayer = m_objPlayer.transform.position.x, xGround = float.MaxValue;
        foreach (GameObject ground in GameObject.FindGameObjectsWithTag("Buffer"))
            if (ground.collider.bounds.min.x > xPlayer)
                xGround = Mathf.Min(xGround, ground.collider.bounds.center.x);
        // a flight that lands at its launch height lasts 2·vy/g, so the sideways speed is
        // distance·g/(2·vy); with the ground 10 ahead, g 9 and vy 9 this gives 5, the x of the
        // default launch velocity. Only grounds whose left edge is ahead of the piece count.
        vShoot.x = (xGround - xPlayer) * -Physics.gravity.y / (2 * vShoot.y);
        m_objPlayer.rigidbody.velocity = vShoot;
        m_objPlayer.SendMessage("sset_free");
        m_bBgMove = true;
    }

    void ScrollBackground()
    {
        scroll_guis(m_guiBg, m_fBgSpeed * Time.deltaTime);
        scroll_guis(m_guiWave, m_fBgSpeed * 1.5f * Time.deltaTime);
    }

    // moves the images left; one that leaves the screen goes behind the last
    void scroll_guis(GUITexture[] guis, float dist)
    {
        Rect rc;
        // xRight is the right edge of the rightmost image after this frame's move; each image that
        // wraps is placed there and pushes it on, so two that wrap in the same frame line up.
        float xRight = 0;
        for (int i = 0; i < guis.Length; i++)
            xRight = Mathf.Max(xRight, guis[i].pixelInset.x + guis[i].pixelInset.width - dist);
        for (int i = 0; i < guis.Length; i++)
        {
            rc = guis[i].pixelInset;
            rc.x -= dist;
            // an image wraps only once its right edge has passed 0: with width 100, an image at x
            // -98 moved by 5 lands at -103, its right edge at -3, and so goes to xRight.
            if (rc.x + rc.width < 0)
            {
                rc.x = xRight;
                xRight += rc.width;
            }
            guis[i].pixelInset = rc;
        }
    }

    void MoveMap()
    {
        Vector3 vMove = new Vector3(-m_fMapSpeed * Time.deltaTime, 0, 0);
        // the piece moves with the map, so it stays on its ground while the map slides left.
        m_trsMap.position = m_trsMap.position + vMove;
        if (m_objPlayer != null)
            m_objPlayer.transform.position = m_objPlayer.transform.position + vMove;
    }

    public void receive_message(string strVal)
    {
        // BACKGROUND_MOVE_STOP hands the motion from the background to the map, and
        // SCREEN_MOVE_STOP halts the map.
        if (strVal == "READY_SHOOT")
        {
            m_bReady = true;
        }
        else if (strVal == "BACKGROUND_MOVE_STOP")
        {
            m_bBgMove = false;
            m_bMapMove = true;
        }
        else if (strVal == "SCREEN_MOVE_STOP")
        {
            m_bMapMove = false;
        }
        else if (strVal == "CRASH_ENEMY")
        {
            // effect 1 is the crash sound; 0 plays on a tap and 2 on a score.
            m_pGame.play_effect_sound(m_audioEff[1]);
            if (m_pGame.m_bEnableVib)
            {
                m_pGame.play_vibrator();
            }
        }
        else if (strVal == "GAMEOVER")
        {
            EndGame(1);
        }
    }

    public void sset_score()
    {
        m_game_score += 100;
        // each call adds 100, and the level rises once the score reaches 500 times the next level,
        // up to 9: at 500 level 0 becomes 1, at 1000 it becomes 2.
        if (m_game_level < 9 && m_game_score >= 500 * (m_game_level + 1))
        {
            m_game_level++;
        }
        sset_score_text();
        // only the shown top score follows here; the stored table changes in save_score.
        if (m_game_score > m_game_topscore)
        {
            m_game_topscore = m_game_score;
            sset_topscore_text();
        }
        m_pGame.play_effect_sound(m_audioEff[2]);
    }

    void PressedPauseButton()
    {
        GameObject obj = (GameObject)Resources.Load("Prefabs/common/dlg_pause");
        GameObject obj2 = (GameObject)Instantiate(obj, new Vector3(0, 1, 10), Quaternion.identity);
        obj2.SendMessage("sset_rate", 0.74f * Screen.height / 480);
        obj2.SendMessage("sset_score", m_game_score);
        // the top score already follows the score upward, so a score equal to it means the old
        // best was reached or beaten; a score of zero never counts.
        if (m_game_score >= m_game_topscore && m_game_score > 0)
        {
            obj2.SendMessage("sset_newscore", true);
        }
        obj2.SendMessage("sset_main", gameObject);
        m_state = STATE_DLG_GAMEPAUSE;
        // the enemies and the piece freeze, and the music stops until GamePauseDlgEnd(1) resumes
        // it.
        PauseObjects(true);
        m_pGame.stop_bg_sound();
        AudioClip audio = (AudioClip)Resources.Load("Sounds/MENU");
        m_pGame.play_effect_sound(audio);
    }

    void PauseObjects(bool bPause)
    {
        foreach (GameObject obj in GameObject.FindGameObjectsWithTag("EnemyBody"))
        {
            obj.SendMessage("sset_pause", bPause);
        }
        if (m_objPlayer != null)
        {
            m_objPlayer.SendMessage("sset_pause", bPause);
        }
    }

    void load_top_score_number()
    {
        GameObject obj = (GameObject)Resources.Load("Prefabs/common/num_grp");
        GameObject obj2 = (GameObject)Instantiate(obj, Vector3.zero, Quaternion.identity);
        m_pTopScore = obj2.GetComponent<NumberControl>();
        m_pTopScore.sset_image("2DImages/number/num", 0.95f, 7);
        m_pTopScore.sset_scale(0.4f * Screen.height / 320);
        m_pTopScore.sset_pos(Screen.width * 0.01f, Screen.height * 0.92f, 2f, 0);
    }

    void load_current_score_number()
    {
        GameObject obj = (GameObject)Resources.Load("Prefabs/common/num_grp");
        GameObject obj2 = (GameObject)Instantiate(obj, Vector3.zero, Quaternion.identity);
        m_pCurrentScore = obj2.GetComponent<NumberControl>();
        m_pCurrentScore.sset_image("2DImages/number/num", 1f, 7);
        m_pCurrentScore.sset_scale(0.4f * Screen.height / 320);
        m_pCurrentScore.sset_pos(Screen.width * 0.97f, Screen.height * 0.02f, 2f, 2);
    }

    void save_score()
    {
        byte mode;
        int i, j, a, c;
        string str;

        // the game type chooses the digit that begins every key of the table; this manager's type
        // 4 gives 4.
        if (m_game_type == 1)       mode = 3;
        else if (m_game_type == 2)  mode = 5;
        else if (m_game_type == 3)  mode = 2;
        else if (m_game_type == 4)  mode = 4;
        else                        mode = 1;

        str = mode + "rsm";
        // the last score is kept under the rsm key whatever its rank.
        m_pGame.PlayerPrefsSetInt(str, m_game_score);

        j = 100;
        // finds the first of the 20 ranks whose score is not above this one; a key never set reads
        // as 0. Setting i to 100 ends the loop, and j left at 100 means no place, so nothing is
        // saved.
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
        // inserts at rank j by shifting the later scores and names down one rank, so the entry at
        // rank 19 drops out. With 900, 500, 300 and a new 500, j is 1 and the table becomes 900,
        // 500 (new), 500, 300, since a tie goes above the older score.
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
        m_pCurrentScore.sset_number(m_game_score, true);
    }

    void sset_topscore_text()
    {
        m_pTopScore.sset_number(m_game_topscore, true);
    }

    void ani_touch(Vector3 posTouch)
    {
        GameObject obj2 = (GameObject)Instantiate(m_prefabEffects[0], Vector3.zero, Quaternion.identity);
        obj2.SendMessage("sset_xPos", posTouch.x);
        obj2.SendMessage("sset_yPos", posTouch.y);
        obj2.SendMessage("sset_start");
        m_pGame.play_effect_sound(m_audioEff[0]);
    }

    void load_gamescore_dlg()
    {
        GameObject obj = (GameObject)Resources.Load("Prefabs/common/dlg_gamescore");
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
        GameObject obj = (GameObject)Resources.Load("Prefabs/common/ani_gameover");
        // the animation starts at y m_yLimitScreen, the top of the screen found in Start, and the
        // music stops with it.
        GameObject obj2 = (GameObject)Instantiate(obj, new Vector3(0, m_yLimitScreen, 0), Quaternion.identity);
        obj2.SendMessage("sset_main", gameObject);
        m_pGame.stop_bg_sound();
    }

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

    public void GameOverAniEnd()
    {
        load_gamescore_dlg();
    }

    /// <summary>
    /// 1 resumes the game, 2 leaves for the main menu after state 101 stops Update, and 3 quits.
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
    /// 1 plays CROSS again by reloading its scene, and 2 goes to the main menu.
    /// </summary>
    public void GameScoreDlgMsg(int val)
    {
        if (val == 1)
        {
            EndGame(4);
        }
        else if (val == 2)
        {
            EndGame(2);
        }
    }

    public void EndGame(int val)
    {
        if (val == 1)
        {
            // a game over counts only during play and only once, so the game over animation
            // appears once even if GAMEOVER arrives again.
            if (m_state == STATE_GAME_PLAYING && m_bGameOverState == 0)
            {
                m_state = STATE_FADEOUT;
                m_bGameOverState = 1;
                ani_gameover();
            }
        }
        else if (val == 2)
        {
            // every way out (2 menu, 3 quit, 4 replay) saves the score into the table before the
            // scene changes.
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
            m_pGame.change_scene(CPManager.SCENE_GCROSS);
        }
    }
}
