/*
 * Shows a two-button dialog scaled to the screen width and turns a press-and-release on one button
 * into a message to the manager object set through sset_main. Start places the images and then
 * builds hit rectangles from them. A release over the pressed button plays the clip, destroys the
 * dialog and sends pressed_connectfail_yes or pressed_connectfail_no. On Android, the Home, Escape
 * or Menu key acts as the second button.
 */
using System;
using UnityEngine;

public class ConnectFailDlgCtrl : MonoBehaviour
{

	private GameObject m_objMgr;

	public GUITexture m_guiDlg;				
	public GUITexture[] m_guiButtons;

	/// <summary>
	/// Holds one rectangle for each of the two buttons; the touch handlers read indexes 0 and 1 of
	/// both arrays.
	/// </summary>
	private Rect[] m_rtButton = new Rect[2];
	/// <summary>
	/// 0 when no press is active, otherwise 1 or 2 for the button the press started on.
	/// </summary>
	private Byte m_idxGo;

	// Use this for initialization
	void Start ()
	{
		m_idxGo = 0;
		place_dlg_image();
		// This runs after place_dlg_image so that the hit rectangles match the scaled buttons.
		sset_touch_area();
	}
	
	// Update is called once per frame
	void Update ()
	{
		OnTouchEvent();
		if( Application.platform == RuntimePlatform.Android ){
			if( Input.GetKey( KeyCode.Home ) || Input.GetKey( KeyCode.Escape ) || Input.GetKey( KeyCode.Menu ) ){
				PressedNoButton();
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

		m_idxGo = 0;
		if( IsThumbInsideBounds( posTouch, m_rtButton[0] ) ){
			m_idxGo = 1;
			m_guiButtons[0].enabled = true;
		}else if( IsThumbInsideBounds( posTouch, m_rtButton[1] ) ){
			m_idxGo = 2;
			m_guiButtons[1].enabled = true;
		}
	}
	
	private void EventOnTouchUp( Vector3 posTouch, int idFinger ) {
		Byte bTrue = 0;
		if( IsThumbInsideBounds( posTouch, m_rtButton[0] ) ){
			if( m_idxGo == 1 ){
				bTrue = 1;
				PressedYesButton();
			}
		}else if( IsThumbInsideBounds( posTouch, m_rtButton[1] ) ){
			if( m_idxGo == 2 ){
				bTrue = 1;
				PressedNoButton();
			}
		}
		// A release over empty space or over the other button unlights the pressed button and
		// sends nothing.
		if( bTrue == 0 ){
			if( m_idxGo == 1 ){
				m_guiButtons[0].enabled = false;
			}else if( m_idxGo == 2 ){
				m_guiButtons[1].enabled = false;
			}
		}
		m_idxGo = 0;
	}
	
	private void place_dlg_image(){
		int ii;
		float adjWidth;
		Rect rect;

		// Both sides scale by the width ratio. On a 640-pixel-wide screen adjWidth is 2, so a
		// 200x100 frame becomes 400x200 and is centred.
		adjWidth = Screen.width / 320.0f;

		// dlg_frame
		rect = m_guiDlg.pixelInset;
		rect.width = adjWidth * rect.width;
		rect.height = adjWidth * rect.height;
		rect.x = (Screen.width - rect.width) * 0.5f;
		rect.y = (Screen.height - rect.height) * 0.5f;
		m_guiDlg.pixelInset = rect;
		// to yes/no buttons
		for( ii=0;ii<m_guiButtons.Length; ii++){
			rect = m_guiButtons[ii].pixelInset;
			rect.width = adjWidth * rect.width;
			rect.height = adjWidth * rect.height;
			// Button insets are offsets from the frame's corner, so the frame must be placed
			// first.
			rect.x = adjWidth * rect.x + m_guiDlg.pixelInset.x;
			rect.y = adjWidth * rect.y + m_guiDlg.pixelInset.y;
			m_guiButtons[ii].pixelInset = rect;
		}
	}
	
	private void sset_touch_area(){
		int ii;
		for( ii=0;ii<m_guiButtons.Length;ii++){
			m_rtButton[ii] = m_guiButtons[ii].pixelInset;
			// Widens each hit area to 120% and raises it to 110% about its centre. A 100x40 button
			// at (50,60) gets (40,58,120,44).
			m_rtButton[ii].x = m_rtButton[ii].x - m_rtButton[ii].width * 0.1f;
			m_rtButton[ii].width = m_rtButton[ii].width * 1.2f;
			m_rtButton[ii].y = m_rtButton[ii].y - m_rtButton[ii].height * 0.05f;
			m_rtButton[ii].height = m_rtButton[ii].height * 1.1f;
		}
	}

	private void PressedYesButton(){
		AudioSource.PlayClipAtPoint( audio.clip, Camera.main.transform.position );
		Destroy( gameObject );
		if( m_objMgr != null ){
			m_objMgr.SendMessage( "pressed_connectfail_yes" );
		}
	}
	
	private void PressedNoButton(){
		AudioSource.PlayClipAtPoint( audio.clip, Camera.main.transform.position );
		// Destroy takes effect after the frame, so the message below is still sent.
		Destroy( gameObject );
		if( m_objMgr != null ){
			m_objMgr.SendMessage( "pressed_connectfail_no" );
		}
	}
	public void sset_main( GameObject obj ){
		m_objMgr = obj;
	}
}
