/*
 * Shows the saved score table for one of five games, switched with two arrows. Start lays out
 * every GUI element against a 320x480 reference, builds enlarged touch rectangles, spawns the
 * loading prefab and enters the loading state. ProcessLoading then fills the table one step at a
 * time, at least 0.05 s apart: the icon and key prefix, nine rank rows from saved scores and
 * names, the player's own rank and score, and a one-second pause. Touches and Android keys are
 * read only after that, and an arrow press reruns the same sequence for the next game.
 */
using UnityEngine;

[AddComponentMenu("Menu Scripts/Score Manager")]
public class ScoreManager : MonoBehaviour
{
    CPManager m_pGame = null;
    public GUITexture m_guiWhite;
    public GUITexture m_guiMainBg;
    public GUITexture m_guiRankDlg;
    public GUITexture m_guiBackBtn;
    public GUITexture m_guiIcon;
    public GUITexture[] m_guiArrows;
    /// <summary>
    /// Rank digit images: index 0 is the ones digit and index 1 the tens digit, placed to its left.
    /// </summary>
    public GUITexture[] m_guiMyRank;
    public GameObject m_objMyScore;
    /// <summary>
    /// Rows, score numbers and names are parallel arrays indexed 0..8, with row 0 drawn highest.
    /// </summary>
    public GUITexture[] m_guiRank = new GUITexture[9];
    public GameObject[] m_objScore = new GameObject[9];
    public GUIText[] m_txtName = new GUIText[9];

    public Texture2D[] m_imgIcon;

    public GameObject m_prefabLoading;

    public GameObject m_prefabNumber;

    public Font m_font1;

    Rect[] m_rtArrows = new Rect[2];
    Rect m_rtBackBtn;

    /// <summary>
    /// Selected game, 0..4, wrapping at both ends; it picks the icon texture and the PlayerPrefs
    /// key prefix.
    /// </summary>
    int m_game_index;
    string m_strFieldPrev;
    /// <summary>
    /// Stays true while every row read so far had a positive score. The first empty row clears it,
    /// and every later row is then hidden without reading PlayerPrefs.
    /// </summary>
    bool m_bFlowDown;
    /// <summary>
    /// Position in ProcessLoading: 0 setup, 1..10 rows, 11 own rank, 12 pause, 100 finish. It is
    /// back at 0 whenever loading has ended.
    /// </summary>
    byte m_loadstep;
    byte m_state;   //  0: NOT INIT, 1: NORMAL STATE, 2: LOADING
    float m_curtime;
    float m_steptime;

    public AudioClip m_audioEff;
    public float m_wRate = 0.155f;
    public float m_hRate = 0.25f;

    private void test_setmyvalue()
    {
        PlayerPrefs.SetInt("1rsm", 21);
        PlayerPrefs.SetInt("2rsm", 12);
        PlayerPrefs.SetInt("3rsm", 1);
        PlayerPrefs.SetInt("4rsm", 17);
        PlayerPrefs.SetInt("5rsm", 8);
        PlayerPrefs.SetString("1rnm", "UP");
        PlayerPrefs.SetString("2rnm", "BLOCK");
        PlayerPrefs.SetString("3rnm", "DIVIDE");
        PlayerPrefs.SetString("4rnm", "CROSS");
        PlayerPrefs.SetString("5rnm", "push");
    }

    private void test_setscore()
    {
        for (int i = 1; i < 6; i++)
        {
            for (int j = 0; j < 18; j++)
            {
                string fldname = i + "rs" + j;
                PlayerPrefs.SetInt(fldname, i + 20 - j);
                fldname = i + "rn" + j;
                PlayerPrefs.SetString(fldname, "pl" + i + "-" + j);
            }
        }
    }

    void Awake()
    {
        m_pGame = (CPManager)FindObjectOfType(typeof(CPManager));
        m_game_index = 0;
        m_loadstep = 0;
        m_state = 0;
        m_bFlowDown = false;
    }

    void Start()
    {
        place_guis();
        sset_touch_area();
        Instantiate(m_prefabLoading, Vector3.zero, Quaternion.identity);
        // State 2 makes Update run ProcessLoading instead of reading input.
        m_state = 2;
        m_steptime = Time.time;
    }

    void Update()
    {
        m_curtime = Time.time;
        if (m_state == 1)
        {
            OnTouchEvent();
            if (Application.platform == RuntimePlatform.Android)
            {
                // Menu, Escape and Home are checked only on Android and only in state 1, and each
                // acts as the back button.
                if (Input.GetKey(KeyCode.Menu) ||
                    Input.GetKey(KeyCode.Escape) ||
                    Input.GetKey(KeyCode.Home))
                {
                    PressedBackButton();
                }
            }
        }
        else if (m_state == 2)
        {
            ProcessLoading();
        }
    }

    bool IsThumbInsideBounds(Vector2 pos, Rect analogBounds)
    {
        return analogBounds.Contains(pos);
    }

    void OnTouchEvent()
    {
        Vector3 pos = Input.mousePosition;

        if (Input.GetMouseButtonDown(0))
        {
            EventOnTouchDown(pos, 0);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            EventOnTouchUp(pos, 0);
        }
    }

    private void EventOnTouchDown(Vector3 posTouch, int idFinger)
    {
        // The checks run back, left, right, so a point inside overlapping rectangles takes the
        // first match. All three act on press, and the release handler does nothing.
        if (IsThumbInsideBounds(posTouch, m_rtBackBtn))
        {
            PressedBackButton();
        }
        else if (IsThumbInsideBounds(posTouch, m_rtArrows[0]))
        {
            PressedArrowLeft();
        }
        else if (IsThumbInsideBounds(posTouch, m_rtArrows[1]))
        {
            PressedArrowRight();
        }
    }

    private void EventOnTouchUp(Vector3 posTouch, int idFinger)
    {
    }

    private void place_guis()
    {
        // Sizes scale against 320x480, so 640x960 gives 2 and 2. Positions are fractions of the
        // screen or dialog: the dialog's corner sits at 12% of the width and 13% of the height.
        float wrate = Screen.width / 320.0f;
        float hrate = Screen.height / 480.0f;

        //  main bg
        m_guiMainBg.pixelInset = new Rect(0, 0, Screen.width, Screen.height);

        //  rank dialog
        Rect temp = m_guiRankDlg.pixelInset;

        temp.width = temp.width * wrate;
        temp.height = temp.height * hrate;
        temp.x = Screen.width * 0.12f;
        temp.y = Screen.height * 0.13f;
        m_guiRankDlg.pixelInset = temp;
        Rect dlg = m_guiRankDlg.pixelInset;

        //  back button
        temp = m_guiBackBtn.pixelInset;

        temp.width = temp.width * wrate;
        temp.height = temp.height * hrate;
        // Centred horizontally and nudged right by 5% of its width. Its top third overlaps the
        // dialog's bottom edge, since its top lands at dlg.y plus a third of its height.
        temp.x = (Screen.width - temp.width) / 2.0f + temp.width * 0.05f;
        temp.y = dlg.y - temp.height * 0.67f;

        m_guiBackBtn.pixelInset = temp;

        //  icon        
        temp = m_guiIcon.pixelInset;

        temp.width = temp.width * wrate;
        temp.height = temp.height * hrate;

        temp.x = dlg.x + dlg.width * 0.31f;
        // The icon's top reaches 30% of its own height above the dialog's top edge.
        temp.y = dlg.y + dlg.height - temp.height * 0.7f;
        m_guiIcon.pixelInset = temp;

        //  arrow left
        temp = m_guiArrows[0].pixelInset;

        temp.width = temp.width * wrate;
        temp.height = temp.height * hrate;

        temp.x = m_guiIcon.pixelInset.x - temp.width;
        temp.y = m_guiIcon.pixelInset.y + temp.height * 0.1f;
        m_guiArrows[0].pixelInset = temp;

        //  arrow right
        temp = m_guiArrows[1].pixelInset;

        temp.width = temp.width * wrate;
        temp.height = temp.height * hrate;

        // Subtracting the arrow's width places it beside the icon when that width is negative,
        // i.e. drawn leftward from x. With width -40, x is icon.x plus 0.9 of the icon width plus
        // 40, so the arrow starts at 90% of the icon.
        temp.x = m_guiIcon.pixelInset.x + m_guiIcon.pixelInset.width * 0.9f + -temp.width;
        temp.y = m_guiIcon.pixelInset.y + temp.height * 0.1f;
        m_guiArrows[1].pixelInset = temp;

        //  my rank
        temp = m_guiMyRank[1].pixelInset;

        temp.width = temp.width * wrate;
        temp.height = temp.height * hrate;

        temp.x = dlg.x + dlg.width * 0.22f;
        temp.y = dlg.y + dlg.height * 0.16f;
        m_guiMyRank[1].pixelInset = temp;
        // The ones digit sits one digit width right of the tens digit. temp then moves to 84% of
        // the dialog width to anchor the player's score number.
        temp.x = temp.x + temp.width;
        m_guiMyRank[0].pixelInset = temp;
        temp.x = dlg.x + dlg.width * 0.84f;
        m_objMyScore = (GameObject)Instantiate(m_prefabNumber, Vector3.zero, Quaternion.identity);
        NumberControl numCtrl = m_objMyScore.GetComponent<NumberControl>();
        numCtrl.sset_image("2DImages/number/scorenum", 0.9f, 7);
        // Number scale is screen height over 320: a 480-high screen gives 0.75 for the player's
        // score and 0.6 for each row score below.
        numCtrl.sset_scale(0.5f * Screen.height / 320);
        numCtrl.sset_layer(m_guiMyRank[0].gameObject.layer);
        numCtrl.sset_pos(temp.x, temp.y, m_guiMyRank[0].transform.position.z, 2);

        //  rank lines
        float stx;
        float sty;

        stx = dlg.x + dlg.width * 0.22f;
        sty = dlg.y + dlg.height * 0.7f;

        for (int i = 0; i < 9; i++)
        {
            temp = m_guiRank[i].pixelInset;
            temp.width = temp.width * wrate;
            temp.height = temp.height * hrate;
            temp.x = stx;
            temp.y = sty;
            m_guiRank[i].pixelInset = temp;
            // Pixel y grows upward, so rows run downward from 70% of the dialog height; with a 20
            // px row, each next row starts 32 px lower.
            sty -= temp.height * 1.6f;
        }

        temp.x = dlg.x + dlg.width * 0.84f;
        for (int i = 0; i < 9; i++)
        {
            // Each row's score number uses the row's y and layer and sits at 84% of the dialog
            // width.
            m_objScore[i] = (GameObject)Instantiate(m_prefabNumber, Vector3.zero, Quaternion.identity);
            numCtrl = m_objScore[i].GetComponent<NumberControl>();
            numCtrl.sset_image("2DImages/number/scorenum", 0.9f, 7);
            numCtrl.sset_scale(0.4f * Screen.height / 320);
            numCtrl.sset_layer(m_guiRank[i].gameObject.layer);
            numCtrl.sset_pos(temp.x, m_guiRank[i].pixelInset.y, m_guiRank[i].transform.position.z, 2);

        }

        temp.x = dlg.x + dlg.width * 0.47f;
        for (int i = 0; i < 9; i++)
        {
            m_txtName[i].pixelOffset = new Vector2(temp.x, m_guiRank[i].pixelInset.y);
            // Screens wider than 420 px use m_font1 for names. Every name shows PLAYER until
            // ChangeLine fills it.
            if (Screen.width > 420)
            {
                m_txtName[i].font = m_font1;
            }
            m_txtName[i].font.material.color = Color.black;
            m_txtName[i].text = "PLAYER";
        }
    }

    void sset_touch_area()
    {
        // Each rectangle grows by 20% of its size on every side: a 100x40 inset at (50,10) becomes
        // 140x56 at (30,2).
        float increate = 0.2f;

        //  back button
        Rect temp = m_guiBackBtn.pixelInset;

        temp.x = temp.x - temp.width * increate;
        temp.y = temp.y - temp.height * increate;
        temp.width = temp.width * (1 + increate * 2);
        temp.height = temp.height * (1 + increate * 2);
        m_rtBackBtn = temp;


        //  arrows
        temp = m_guiArrows[0].pixelInset;

        temp.x = temp.x - temp.width * increate;
        temp.y = temp.y - temp.height * increate;
        temp.width = temp.width * (1 + increate * 2);
        temp.height = temp.height * (1 + increate * 2);
        m_rtArrows[0] = temp;

        temp = m_guiArrows[1].pixelInset;

        // Negating the width and then shifting x left by it turns an inset drawn leftward from x
        // into a rectangle whose x is its left edge. x 200 with width -40 becomes x 152, width 56,
        // covering the drawn 160..200 plus 8 px on each side.
        temp.width = -temp.width;
        temp.x = temp.x - temp.width * increate - temp.width;
        temp.y = temp.y - temp.height * increate;
        temp.width = temp.width * (1 + increate * 2);
        temp.height = temp.height * (1 + increate * 2);
        m_rtArrows[1] = temp;
    }

    void ProcessLoading()
    {
        float timestep = 0.05f;     //  loading step time
        // Each step resets m_steptime, so steps run at least 0.05 s apart and the rows appear one
        // after another.
        if (m_curtime - m_steptime < timestep)
        {
            return;
        }
        //  ==========     0: set background, icon
        if (m_loadstep == 0)
        {
            // m_imgIcon needs a texture for each game index 0..4.
            m_guiIcon.texture = m_imgIcon[m_game_index];
            if (m_game_index == 0)
            {
                m_strFieldPrev = "1r";
            }
            else if (m_game_index == 1)
            {
                m_strFieldPrev = "2r";
            }
            else if (m_game_index == 2)
            {
                m_strFieldPrev = "3r";
            }
            else if (m_game_index == 3)
            {
                m_strFieldPrev = "4r";
            }
            else if (m_game_index == 4)
            {
                m_strFieldPrev = "5r";
            }
            // Rows start out visible; ChangeLine clears this at the first empty slot.
            m_bFlowDown = true;
            NextLoadStep();
        }
        //  ==========     1-9: set lines
        else if (m_loadstep == 1)
        {
            ChangeLine();
            NextLoadStep();
        }
        else if (m_loadstep == 2)
        {
            ChangeLine();
            NextLoadStep();
        }
        else if (m_loadstep == 3)
        {
            ChangeLine();
            NextLoadStep();
        }
        else if (m_loadstep == 4)
        {
            ChangeLine();
            NextLoadStep();
        }
        else if (m_loadstep == 5)
        {
            ChangeLine();
            NextLoadStep();
        }
        else if (m_loadstep == 6)
        {
            ChangeLine();
            NextLoadStep();
        }
        else if (m_loadstep == 7)
        {
            ChangeLine();
            NextLoadStep();
        }
        else if (m_loadstep == 8)
        {
            ChangeLine();
            NextLoadStep();
        }
        else if (m_loadstep == 9)
        {
            ChangeLine();
            NextLoadStep();
        }
        else if (m_loadstep == 10)
        {
            // ChangeLine returns at once for step 10 because it handles only 1..9, so this step
            // only adds another 0.05 s wait.
            ChangeLine();
            NextLoadStep();
        }
        else if (m_loadstep == 11)
        {
            ChangeMyValue();
            NextLoadStep();
        }
        //  ==========     12: one second delay
        else if (m_loadstep == 12)
        {
            // The pause counts from the end of step 11. With the twelve short steps before it, the
            // table accepts input roughly 1.65 s after loading starts.
            if (m_curtime - m_steptime > 1.0f)
            {
                m_loadstep = 100;
                m_steptime = m_curtime;
            }
        }
        else
        {
            // Step 100 lands here. Resetting m_loadstep to 0 prepares the next arrow press, and
            // state 1 turns input back on.
            m_loadstep = 0;
            m_state = 1;
            m_steptime = m_curtime;

        }
    }

    void NextLoadStep()
    {
        m_loadstep++;
        m_steptime = m_curtime;
    }

    void ChangeLine()
    {
        // Step n fills row n-1; steps outside 1..9 change nothing.
        if (m_loadstep < 1) return;
        if (m_loadstep > 9) return;
        if (!m_bFlowDown)
        {
            m_guiRank[m_loadstep - 1].enabled = false;
            m_txtName[m_loadstep - 1].enabled = false;
            m_objScore[m_loadstep - 1].SetActiveRecursively(false);
            return;
        }

        //  ===== get data from saved preferences
        string fld = m_strFieldPrev + "s" + (m_loadstep - 1);
        // Keys join the prefix, s or n, and the row index: game index 1 at step 4 reads score 2rs3
        // and name 2rn3.
        int score = m_pGame.PlayerPrefsGetInt(fld);
        fld = m_strFieldPrev + "n" + (m_loadstep - 1);
        string name = m_pGame.PlayerPrefsGetString(fld);
        // An empty saved name is shown as PLAYER.
        if (name == string.Empty) name = "PLAYER";
        //  ===== set username
        if (score > 0)
        {
            m_guiRank[m_loadstep - 1].enabled = true;
            m_txtName[m_loadstep - 1].enabled = true;
            m_txtName[m_loadstep - 1].text = name;

            m_objScore[m_loadstep - 1].SetActiveRecursively(true);
            m_objScore[m_loadstep - 1].SendMessage("change_number", score);
        }
        else
        {
            // A score of 0 or less hides this row and clears m_bFlowDown, so every later row is
            // hidden too, whatever its slot holds.
            m_bFlowDown = false;
            m_guiRank[m_loadstep - 1].enabled = false;
            m_txtName[m_loadstep - 1].enabled = false;
            m_objScore[m_loadstep - 1].SetActiveRecursively(false);
        }
    }

    void ChangeMyValue()
    {
        //  ===== get my rank
        string fld;
        // The player's own score is read from the prefix plus sm, e.g. 1rsm for game index 0.
        fld = m_strFieldPrev + "sm";
        int playerScore = m_pGame.PlayerPrefsGetInt(fld);

        int myrank = 0;
        int score;
        // Rank is the first of 20 slots holding exactly the player's score, so a tie takes the
        // earlier slot, and setting i to 100 ends the search. A score of 0 or less, or one not
        // found, leaves rank 0. Slots past row 9 still count, so ranks up to 20 can appear.
        for (int i = 0; i < 20; i++)
        {
            fld = m_strFieldPrev + "s" + i;
            score = m_pGame.PlayerPrefsGetInt(fld);
            if (playerScore > 0 && playerScore == score)
            {
                myrank = i + 1;
                i = 100;
            }
        }
        //  set 10th number
        score = myrank / 10;
        score %= 10;
        if (score > 0)
        {
            m_guiMyRank[1].enabled = true;
            m_guiMyRank[1].texture = (Texture2D)Resources.Load("2DImages/number/ranknum" + score);
        }
        else
        {
            m_guiMyRank[1].enabled = false;
        }

        //  set 1th number
        score = myrank % 10;
        if (myrank > 0)
        {
            m_guiMyRank[0].enabled = true;
            m_guiMyRank[0].texture = (Texture2D)Resources.Load("2DImages/number/ranknum" + score);
        }
        if (myrank <= 0)
        {
            m_guiMyRank[0].enabled = false;
        }
        // The player's score number is updated even when the rank is 0.
        m_objMyScore.SendMessage("change_number", playerScore);
    }

    void PressedBackButton()
    {
        // Back requests the main menu scene at once and then plays the effect sound.
        m_pGame.change_scene(CPManager.SCENE_MAIN);
        m_pGame.play_effect_sound(m_audioEff);
    }

    void PressedArrowLeft()
    {
        // Left wraps 0 to 4 and right wraps 4 to 0. Both restart state 2, and m_loadstep is
        // already 0 because the previous load reset it before input was accepted.
        m_game_index--;
        if (m_game_index < 0)
        {
            m_game_index = 4;
        }
        Instantiate(m_prefabLoading, Vector3.zero, Quaternion.identity);
        m_pGame.play_effect_sound(m_audioEff);
        m_state = 2;
        m_steptime = m_curtime;
    }

    void PressedArrowRight()
    {
        m_game_index++;
        if (m_game_index > 4)
        {
            m_game_index = 0;
        }
        Instantiate(m_prefabLoading, Vector3.zero, Quaternion.identity);
        m_pGame.play_effect_sound(m_audioEff);
        m_state = 2;
        m_steptime = m_curtime;
    }
}
