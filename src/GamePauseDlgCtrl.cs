/*
 * Drives a pause dialog that drops into place under physics, offers Resume, Main Menu and Exit
 * Game, then falls away. A byte state machine in Update runs the flow: 0 falling in, 1 settling,
 * 10 taking input, 20 waiting on the exit dialog, 100 falling out. The creator must call sset_rate
 * and sset_score before Start for them to affect the layout and the shown score. Resume and Main
 * Menu report through GamePauseDlgEnd once the dialog has fallen below y -2. Exit Game hides this
 * dialog and opens a child dialog, whose answer returns through pressed_exit_exit or
 * pressed_exit_cancel.
 */
using System;
using UnityEngine;

[AddComponentMenu( "Common Scripts/Game Pause Dialog" ) ]
public class GamePauseDlgCtrl : MonoBehaviour {

	public GUITexture m_guiDlg;
	public GUITexture m_guiNewScore;
	public GUITexture m_guiButton;	
	
	public Texture2D[] m_imgEffect = new Texture2D[3];

	private GameObject m_objMgr;
	private GameObject m_objNums;
	private float m_fRate;
	private int m_score;
	private bool m_bNewScore;
	
	private float m_xButton;
	private float[] m_yButton = new float[3];
	private Rect[] m_rtButton = new Rect[3];
	private Byte m_state;
	/// <summary>
	/// 1, 2 or 3 for the button pressed; after a release it also becomes the result code sent to
	/// the manager.
	/// </summary>
	private Byte m_idxGo;
	private float m_curtime;
	private float m_steptime;
	private Vector3 m_vBuffer;
	
	void Awake()
	{
		m_state = 0;
		m_idxGo = 0;
		m_fRate = 1.4f;
	}
	// Use this for initialization
	void Start () {

		place_dlg_image();
		load_score_num();
		sset_touch_area();
		
	}
	
	// Update is called once per frame
	void Update () {
		m_curtime = Time.time;
		if( m_state == 0 && transform.position.y < 0.020f ){
			// Gravity off and heavy drag stop the fall, and 0.1 seconds later state 1 snaps y to
			// exactly 0.
			rigidbody.useGravity = false;
			rigidbody.drag = 1000;
			m_state = 1;
			m_steptime = m_curtime;
		} else if( m_state == 1 ){
			if( m_curtime - m_steptime > 0.1f ){
				m_vBuffer = transform.position;
				m_vBuffer.y = 0;
				transform.position = m_vBuffer;
				m_state = 10;
			}
		} else if( m_state == 10 ){
			OnTouchEvent();
			if( Application.platform == RuntimePlatform.Android ){
				if( Input.GetKey( KeyCode.Home ) || Input.GetKey( KeyCode.Escape ) || Input.GetKey( KeyCode.Menu ) ){
					PressedMainMenuButton();
				}
			}
		} else if( m_state == 20 ){

		} else if( m_state == 100 ){
			// Once the dialog falls below -2, the result is sent and the object is removed; state
			// 101 stops Update from sending again before Destroy completes.
			if( transform.position.y < -2 ){
				if( m_objMgr != null ){
					m_objMgr.SendMessage( "GamePauseDlgEnd", m_idxGo );
				}
				Destroy( gameObject );
				m_state = 101;
			}
		}
	}
	
	private bool IsThumbInsideBounds( Vector2 pos, Rect analogBounds ) {
		return analogBounds.Contains( pos );
	}

	private void OnTouchEvent() {
		Vector3 posTouch;
		
		posTouch = Input.mousePosition;
		if( Input.GetMouseButtonDown( 0 ) ){
			EventOnTouchDown( posTouch, 0);
		}else if( Input.GetMouseButtonUp( 0 ) ){
			EventOnTouchUp( posTouch, 0 );
		}
	}

	private void EventOnTouchDown( Vector3 posTouch, int idFinger ) {
		Rect rect;

		m_idxGo = 0;
		if( IsThumbInsideBounds( posTouch, m_rtButton[0] ) ){
			m_idxGo = 1;
		}else if( IsThumbInsideBounds( posTouch, m_rtButton[1] ) ){
			m_idxGo = 2;
		}else if( IsThumbInsideBounds( posTouch, m_rtButton[2] ) ){
			m_idxGo = 3;
		}
		// The single highlight texture moves to the pressed row and shows that row's effect image.
		if( m_idxGo > 0 ){
			m_guiButton.enabled = true;
			m_guiButton.texture = m_imgEffect[m_idxGo - 1];
			rect = m_guiButton.pixelInset;
			rect.x = m_xButton;
			rect.y = m_yButton[m_idxGo - 1];
			m_guiButton.pixelInset = rect;
		}
	}
	
	private void EventOnTouchUp( Vector3 posTouch, int idFinger ) {
		// The highlight stays visible only for Resume and Main Menu while the dialog falls out. A
		// release over a different button than the one pressed does nothing.
		m_guiButton.enabled = false;
		if( IsThumbInsideBounds( posTouch, m_rtButton[0] ) ){
			if( m_idxGo == 1 ){
				m_guiButton.enabled = true;
				PressedResumeButton();
			}
		}else if( IsThumbInsideBounds( posTouch, m_rtButton[1] ) ){
			if( m_idxGo == 2 ){
				m_guiButton.enabled = true;
				PressedMainMenuButton();
			}
		}else if( IsThumbInsideBounds( posTouch, m_rtButton[2] ) ){
			if( m_idxGo == 3 ){
				PressedExitGameButton();
			}
		}
	}
	
	private void place_dlg_image(){
		Rect rect;
		
		rect = m_guiDlg.pixelInset;
		rect.width = rect.width * m_fRate;
		rect.height = rect.height * m_fRate;
		rect.x = (Screen.width - rect.width ) / 2;
		rect.y = (Screen.height - rect.height ) / 2;
		// Keeps a dialog taller than the screen pinned to the bottom edge rather than pushed below
		// it.
		if( rect.y < 0 )
			rect.y = 0;
		m_guiDlg.pixelInset = rect;
		
		rect = m_guiButton.pixelInset;
		rect.width = rect.width * m_fRate;
		rect.height = rect.height * m_fRate;
		// Only the highlight's size is set here; its position is assigned on each press.
		m_guiButton.pixelInset = rect;	

		rect = m_guiNewScore.pixelInset;
		rect.width = rect.width * m_fRate;
		rect.height = rect.height * m_fRate;
		rect.x = m_guiDlg.pixelInset.x - m_guiDlg.pixelInset.width * 0.06f;
		rect.y = m_guiDlg.pixelInset.y + m_guiDlg.pixelInset.height * 0.7f;
		m_guiNewScore.pixelInset = rect;
	}

	private void load_score_num(){
		GameObject obj;
		GameObject objNum;
		NumberControl num;
		float numPosX;
		float numPosY;
		float numPosZ;
		Rect rect;

		rect = m_guiDlg.pixelInset;
		numPosX = rect.x + rect.width / 2;
		numPosY = rect.y + rect.height * 0.63f;
		// The digits sit centred (align 1) at 63% of the frame height, one z unit above the frame.
		numPosZ = m_guiDlg.gameObject.transform.position.z + 1;

		obj = Resources.Load("Prefabs/common/num_grp") as GameObject;
		objNum = Instantiate( obj, Vector3.zero, Quaternion.identity ) as GameObject;
		num = objNum.GetComponent<NumberControl>();
		num.sset_image( "2DImages/number/bignum", 1.0f, 7 );
		num.sset_scale( 0.6f * Screen.height / 320.0f );
		num.sset_pos( numPosX,numPosY,numPosZ, 1 );
		num.sset_number( m_score,false);

		objNum.transform.position = transform.position;
		// Parenting means the digits are destroyed together with the dialog.
		objNum.transform.parent = gameObject.transform;

		m_objNums = objNum;

	}

	private void sset_touch_area(){
		int ii;
		m_xButton = m_guiDlg.pixelInset.x + m_guiDlg.pixelInset.width * 0.14736842f;
		// The rows are placed at fixed fractions of the frame, from top to bottom: Resume, Main
		// Menu, Exit.
		m_yButton[0] = m_guiDlg.pixelInset.y + m_guiDlg.pixelInset.height * 0.37848607f;
		m_yButton[1] = m_guiDlg.pixelInset.y + m_guiDlg.pixelInset.height * 0.20916335f;
		m_yButton[2] = m_guiDlg.pixelInset.y + m_guiDlg.pixelInset.height * 0.047808766f;
		
		for( ii=0;ii<3;ii++){
			m_rtButton[ii] = new Rect( m_xButton, m_yButton[ii], m_guiButton.pixelInset.width, m_guiButton.pixelInset.height);
			// Same enlargement as the other dialogs: 120% width and 110% height about the button's
			// centre.
			m_rtButton[ii].x = m_rtButton[ii].x - m_rtButton[ii].width * 0.1f;
			m_rtButton[ii].width = m_rtButton[ii].width * 1.2f;
			m_rtButton[ii].y = m_rtButton[ii].y - m_rtButton[ii].height * 0.05f;
			m_rtButton[ii].height = m_rtButton[ii].height * 1.1f;
		}
	}
	
	private void DisappearDlg(){
		rigidbody.useGravity = true;
		rigidbody.drag = 0;
		m_state = 100;
	}

	private void load_exitgame_dlg(){
		GameObject obj;
		GameObject objDlg;
		obj = Resources.Load( "Prefabs/common/dlg_exitgame") as GameObject;
		objDlg = Instantiate( obj, Vector3.zero, Quaternion.identity ) as GameObject;
		// The child dialog reports back by calling pressed_exit_exit or pressed_exit_cancel on
		// this object.
		objDlg.SendMessage( "sset_main", gameObject );		
	}

	private void PressedResumeButton(){
		audio.Play();
		m_idxGo = 1;
		DisappearDlg();
	}

	private void PressedMainMenuButton(){
		audio.Play();
		m_idxGo = 2;
		DisappearDlg();
	}

	private void PressedExitGameButton(){
		audio.Play();
		m_idxGo = 3;
		m_guiDlg.enabled = false;
		m_guiNewScore.enabled = false;
		m_objNums.SetActiveRecursively(false);		
		load_exitgame_dlg();
		// State 20 ignores input until the child dialog answers.
		m_state = 20;
	}

	public void sset_rate( float fRate ){
		m_fRate = fRate;
	}
	public void sset_score( int score ){
		m_score = score;
	}
	public void sset_newscore( bool bTrue ){
		m_bNewScore = bTrue;
		if( m_bNewScore ){
			m_guiNewScore.enabled = true;
		}
	}
	public void sset_main( GameObject obj ){
		m_objMgr = obj;
	}
	public void pressed_exit_exit(){
		if( m_objMgr != null ){
			// This sends the exit code directly, without the fall-out animation.
			m_objMgr.SendMessage( "GamePauseDlgEnd", 3 );
		}
	}
	public void pressed_exit_cancel(){
		m_guiDlg.enabled = true;
		m_objNums.SetActiveRecursively(true);
		
		if( m_bNewScore ){
			m_guiNewScore.enabled = true;
		}
		m_state = 10;
	}
}
