/*
 * Shows the end-of-game score dialog as a small physics-driven sequence. The dialog drops under
 * gravity until y is near 0, is held still by heavy drag, snaps to exactly 0 and then waits for
 * input. A press on a button, or an Android system key, turns gravity back on so it falls away.
 * Once below -2 it sends GameScoreDlgMsg with 1 for play again or 2 for main menu to the object
 * set by sset_main, then destroys itself. The caller's sset_rate and sset_score must come before
 * Start, which reads them to lay out the images and the score digits.
 */
using UnityEngine;

[AddComponentMenu("Common Scripts/Game Score Dialog")]
public class GameScoreDlgCtrl : MonoBehaviour {
	void 		Awake()
	{
		// Awake runs during instantiation, so setters called right after Instantiate override
		// these defaults.
		m_state = 0;
		m_idxGo = 0;
		m_fRate = 1.4f;
	}
	// Use this for initialization
	void Start () 
	{
		place_dlg_image();
		load_score_num();

		sset_touch_area();
		
		m_steptime = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_curtime = Time.time;
		if (m_state == 0) {
			if (transform.position.y < 0.02f) {
				rigidbody.useGravity = false;
				// Very high drag with gravity off brings the body almost to rest.
				rigidbody.drag = 1000.0f;
				m_state = 1;
				m_steptime = m_curtime;
			}
		}
		else if (m_state == 1) { 
			// After 0.1 s of settling, the height is forced to exactly 0 before input is accepted.
			if (m_curtime - m_steptime > 0.1f) {
				m_vBuffer = transform.position;
				m_vBuffer.y = 0;
				transform.position = m_vBuffer;
				m_state = 10;
			}
		}
		else if (m_state == 10) {
			OnTouchEvent();	
			
			if (Application.platform == RuntimePlatform.Android) {
				// escape back to quit.
				if (Input.GetKey(KeyCode.Home) || Input.GetKey( KeyCode.Escape ) || Input.GetKey(KeyCode.Menu)) {
					// This moves the state to 100, so a held key triggers only once.
					PressedMainMenuButton();
				}
			}
		}
		else if (m_state == 100) {
			// Destroying the object and moving to state 101 leaves no branch that could send the
			// message again.
			if (transform.position.y < -2.0) {
				if (m_objMgr != null) {
					m_objMgr.SendMessage("GameScoreDlgMsg", m_idxGo);
				}
				Destroy(gameObject);
				m_state = 101;
			}
		}
	}
	
	bool IsThumbInsideBounds(Vector2 pos, Rect analogBounds)
	{
		return analogBounds.Contains( pos );
	}
	
	void OnTouchEvent()
	{
		// Only the left mouse button is read, and the finger id passed on is always 0.
		Vector3 pos = Input.mousePosition;
		
		if (Input.GetMouseButtonDown(0)) {
			EventOnTouchDown(pos, 0);
		} else if (Input.GetMouseButtonUp(0)) {
			EventOnTouchUp( pos, 0);
		}
	}
	
	void EventOnTouchDown(Vector3 posTouch, int idFinger)
	{
		// Records which button the press started on (1 = play again, 2 = main menu). It moves the
		// highlight overlay to that button with the matching effect texture.
		m_idxGo = 0;
		if (IsThumbInsideBounds(posTouch, m_rtButton[0])) {
			m_idxGo = 1;
		}
		else if (IsThumbInsideBounds(posTouch, m_rtButton[1])) {
			m_idxGo = 2;
		}
		
		if (m_idxGo > 0) {
			m_guiButton.enabled = true;
			m_guiButton.texture = m_imgEffect[m_idxGo-1];
			Rect rect = m_guiButton.pixelInset;
			rect.x = m_xButton[m_idxGo-1];
			rect.y = m_yButton[m_idxGo-1];
			m_guiButton.pixelInset = rect;
		}
	}
	
	void EventOnTouchUp(Vector3 posTouch, int idFinger)
	{
		// An action fires only when the release lands inside the same button the press started on.
		// The highlight is then shown again so it stays visible while the dialog falls.
		m_guiButton.enabled = false;
		if (IsThumbInsideBounds(posTouch, m_rtButton[0])) {
			if (m_idxGo == 1) {
				m_guiButton.enabled = true;
				PressedPlayAgainButton();
			}
		}
		else if (IsThumbInsideBounds(posTouch, m_rtButton[1])) {
			if (m_idxGo == 2) {
				m_guiButton.enabled = true;
				PressedMainMenuButton();
			}
		}
	}
	
	void 	place_dlg_image()
	{
		Rect rect = m_guiDlg.pixelInset;

		rect.width *= m_fRate;
		rect.height *= m_fRate;
		rect.x = (Screen.width - rect.width)/2.0f;
		rect.y = (Screen.height - rect.height)/2.0f;
		// GUITexture insets are measured from the bottom. A dialog taller than the screen is
		// pinned to the bottom edge rather than centered below it.
		if (rect.y < 0) {
			rect.y = 0;
		}
		m_guiDlg.pixelInset = rect;

		rect = m_guiButton.pixelInset;
		rect.width *= m_fRate;
		rect.height *= m_fRate;
		m_guiButton.pixelInset = rect;
		
		rect = m_guiNewScore.pixelInset;
		rect.width *= m_fRate;
		rect.height *= m_fRate;
		// The new-score badge sits 6% of the dialog width left of the dialog, at 58% of its
		// height. The icon is centered horizontally at 75% of the height.
		rect.x = m_guiDlg.pixelInset.x - m_guiDlg.pixelInset.width*0.06f;
		rect.y = m_guiDlg.pixelInset.y + m_guiDlg.pixelInset.height * 0.58f;
		m_guiNewScore.pixelInset = rect;

		rect = m_guiIcon.pixelInset;
		rect.width *= m_fRate;
		rect.height *= m_fRate;
		rect.x = m_guiDlg.pixelInset.x + m_guiDlg.pixelInset.width/2.0f;
		rect.x -= rect.width/2.0f;
		rect.y = m_guiDlg.pixelInset.y + m_guiDlg.pixelInset.height * 0.75f;
		m_guiIcon.pixelInset = rect;
	}
	
	void 	load_score_num()
	{
		GameObject preload, pobj;
		NumberControl scorecrtl;
		float x, y, z;

		Rect	rcScore = m_guiDlg.pixelInset;

		x = rcScore.x + rcScore.width/2.0f;
		// The digits are centered at mid-width and 52% of the dialog height. Their scale is 0.6
		// per 320 screen pixels, so a 640-pixel-high screen gives 1.2.
		y = rcScore.y + rcScore.height*2.6f/5;
		z = m_guiDlg.gameObject.transform.position.z + 1.0f;

		preload = (GameObject)Resources.Load("Prefabs/common/num_grp");
		pobj = (GameObject)Instantiate(preload, Vector3.zero, Quaternion.identity);
		scorecrtl = pobj.GetComponent<NumberControl>();
		scorecrtl.sset_image("2DImages/number/bignum", 1.0f, 5);
		scorecrtl.sset_scale(0.6f*Screen.height/320.0f);
		scorecrtl.sset_pos(x, y, z, 1);
		scorecrtl.sset_number(m_score, false);
			
		pobj.transform.position = transform.position;
		// Parenting to the dialog makes the score fall with it.
		pobj.transform.parent = gameObject.transform;
	}
	
	void 	sset_touch_area()
	{
		// Button corners are fixed fractions of the dialog. With the dialog at x 40 and 380 wide,
		// the play-again button starts at 40 + 44 = 84.
		m_xButton[0] = m_guiDlg.pixelInset.x + m_guiDlg.pixelInset.width * 0.115789473684f;
		m_xButton[1] = m_guiDlg.pixelInset.x + m_guiDlg.pixelInset.width * 0.110526315789f;
		m_yButton[0] = m_guiDlg.pixelInset.y + m_guiDlg.pixelInset.height * 0.240425531915f;
		m_yButton[1] = m_guiDlg.pixelInset.y + m_guiDlg.pixelInset.height * 0.048936170212f;

		for (byte i=0; i<2; i++) {
			m_rtButton[i] = new Rect(m_xButton[i], m_yButton[i], m_guiButton.pixelInset.width, m_guiButton.pixelInset.height);
			// The hit area is 20% wider than the highlight image and extended equally on both
			// sides.
			m_rtButton[i].x -= m_rtButton[i].width * 0.1f;
			m_rtButton[i].width *= 1.2f;
		}

	}
	
	void		DisappearDlg()
	{
		rigidbody.useGravity = true;
		rigidbody.drag = 0.0f;
		// State 100 lets gravity carry the dialog down to the -2 threshold in Update.
		m_state = 100;
	}

	void 		load_exitgame_dlg()
	{
		GameObject preload, pobj;
		preload = (GameObject)Resources.Load("Prefabs/common/dlg_exitgame");
		pobj = (GameObject)Instantiate(preload, Vector3.zero, Quaternion.identity);
		pobj.SendMessage("sset_main", gameObject);
	}
	
	void 		PressedPlayAgainButton()
	{
		audio.Play();

		// m_idxGo is set here as well because the Android key path reaches these methods without a
		// touch.
		m_idxGo = 1;
		DisappearDlg();
	}
	
	void		PressedMainMenuButton()
	{
		audio.Play();
		m_idxGo = 2;
		DisappearDlg();
	}
	
	public void		sset_rate(float fRate)
	{
		m_fRate = fRate;
	}
	
	public void 		sset_score(int score)
	{
		m_score = score;
	}
	
	public void 		sset_newscore(bool bTrue)
	{
		m_bNewScore = bTrue;
		// Passing false leaves the badge's current enabled state untouched.
		if (m_bNewScore) {
			m_guiNewScore.enabled = true;
		}
	}
	
	public void	 	sset_gametype(int type)
	{
		Texture2D	tex = null;
		m_game_type = type;

		// Any type outside 0 to 4 leaves tex null and the icon unchanged.
		if (m_game_type == 0) {		// UP
			tex = (Texture2D)Resources.Load("2DImages/icons/iconup");
		}
		else if (m_game_type == 1) {		// Dividc
			tex = (Texture2D)Resources.Load("2DImages/icons/icondivide");
		}
		else if (m_game_type == 2) {		// Push
			tex = (Texture2D)Resources.Load("2DImages/icons/iconpush");
		}
		else if (m_game_type == 3) {		// Block
			tex = (Texture2D)Resources.Load("2DImages/icons/iconblock");
		}
		else if (m_game_type == 4) {		// Cross
			tex = (Texture2D)Resources.Load("2DImages/icons/iconcross");
		}
		
		if (tex != null) {
			m_guiIcon.texture = tex;
			// This resets the icon to its native size at the origin. place_dlg_image later scales
			// and places it only if this runs before Start.
			m_guiIcon.pixelInset = new Rect(0, 0, tex.width, tex.height);
		}
	}
	
	public void 		sset_main(GameObject obj)
	{
		m_objMgr = obj;
	}
	
	public 		GUITexture 	m_guiDlg;
	public 		GUITexture 	m_guiNewScore;
	public 		GUITexture 	m_guiIcon;

	public 		GUITexture 	m_guiButton;
	public 		Texture2D[] m_imgEffect = new Texture2D[2];
	Rect[] 		m_rtButton = new Rect[2];
	
	float[] 	m_xButton = new float[2];
	float[] 	m_yButton = new float[2];
	
	GameObject	m_objMgr;
	float 		m_fRate;
	
	int			m_score;
	bool		m_bNewScore;
	int 		m_game_type;		// 0: up, 1: divide, 2: push, 3: block, 4: cross
	
	/// <summary>
	/// 0 means falling, 1 settling, 10 waiting for input, 100 falling away and 101 finished.
	/// </summary>
	byte		m_state;
	byte		m_idxGo;
	
	float		m_curtime;
	float		m_steptime;
	Vector3		m_vBuffer;
}
