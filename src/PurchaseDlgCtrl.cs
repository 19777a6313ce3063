/*
 * Runs a two-button yes/no purchase dialog. Start scales the dialog to the screen width and
 * centers it. It then positions the buttons relative to the dialog and builds slightly enlarged
 * hit areas from them. A press highlights the touched button, and a release inside that same
 * button plays a sound, destroys the dialog and sends pressed_purchase_yes or pressed_purchase_no
 * to the object set by sset_main. Android system keys count as No.
 */
using UnityEngine;

public class PurchaseDlgCtrl : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
		m_idxGo = 0;
		place_dlg_image();
		sset_touch_area();
	}
	
	// Update is called once per frame
	void Update () 
	{
		OnTouchEvent();
			
		if (Application.platform == RuntimePlatform.Android) {
			// escape back to quit.
			if (Input.GetKey(KeyCode.Home) || Input.GetKey( KeyCode.Escape ) || Input.GetKey(KeyCode.Menu)) {
				// Destroy takes effect at the end of the frame and Update is not called again
				// afterward, so a held key sends only one message.
				PressedNoButton();
			}
		}
	}
	
	bool IsThumbInsideBounds(Vector2 pos, Rect analogBounds)
	{
		return analogBounds.Contains( pos );
	}
	
	void OnTouchEvent()
	{
		Vector3 pos = Input.mousePosition;
		
		if (Input.GetMouseButtonDown(0)) {
			EventOnTouchDown(pos, 0);
		} else if (Input.GetMouseButtonUp(0)) {
			EventOnTouchUp( pos, 0);
		}
	}
	
	void EventOnTouchDown(Vector3 posTouch, int idFinger)
	{
		// Index 1 means Yes and 2 means No. The matching button image is enabled as the pressed
		// highlight.
		m_idxGo = 0;
		if (IsThumbInsideBounds(posTouch, m_rtButton[0])) {
			m_idxGo = 1;
			m_guiButtons[0].enabled = true;
		}
		else if (IsThumbInsideBounds(posTouch, m_rtButton[1])) {
			m_idxGo = 2;
			m_guiButtons[1].enabled = true;
		}
	}
	
	void EventOnTouchUp(Vector3 posTouch, int idFinger)
	{
		// bCheck records whether an action fired. If none did, the highlight for the pressed
		// button is turned off again.
		byte bCheck = 0;
		if (IsThumbInsideBounds(posTouch, m_rtButton[0])) {
			if (m_idxGo == 1) {
				bCheck = 1;
				PressedYesButton();
			}
		}
		else if (IsThumbInsideBounds(posTouch, m_rtButton[1])) {
			if (m_idxGo == 2) {
				bCheck = 1;
				PressedNoButton();
			}
		}
		
		if (bCheck == 0) {
			if (m_idxGo == 1) {
				m_guiButtons[0].enabled = false;
			}
			else if (m_idxGo == 2) {
				m_guiButtons[1].enabled = false;
			}
		}
		
		// Clearing the index means a release without a matching press on the next frame does
		// nothing.
		m_idxGo = 0;
	}

	void 		place_dlg_image()
	{
		int 	i;
		// Layout is designed for a 320-pixel-wide screen. At 640 wide, a 280x200 dialog becomes
		// 560x400 and is centered.
		float	fScale = Screen.width/320.0f;
		Rect 	rect = m_guiDlg.pixelInset;

		rect.width *= fScale;
		rect.height *= fScale;
		rect.x = (Screen.width - rect.width) * 0.5f;
		rect.y = (Screen.height - rect.height) * 0.5f;
		m_guiDlg.pixelInset = rect;
	
		
		for (i=0; i<m_guiButtons.Length; i++) {
			rect = m_guiButtons[i].pixelInset;
			rect.width *= fScale;
			rect.height *= fScale;
			// Button insets are stored as offsets inside the unscaled dialog. They are scaled by
			// the same factor and then shifted by the dialog's position.
			rect.x = fScale * rect.x + m_guiDlg.pixelInset.x;
			rect.y = fScale * rect.y + m_guiDlg.pixelInset.y;
			m_guiButtons[i].pixelInset = rect;
		}
	}
 
	void 		sset_touch_area()
	{
		for (int i=0; i<m_guiButtons.Length; i++) {
			m_rtButton[i] = m_guiButtons[i].pixelInset;
			// The hit area is 20% wider, centered on the button. It is also moved down by 5% of
			// the button width and made 10% taller.
			m_rtButton[i].x -= m_rtButton[i].width * 0.1f;
			m_rtButton[i].width *= 1.2f;
			m_rtButton[i].y -= m_rtButton[i].width * 0.05f;
			m_rtButton[i].height *= 1.1f;
		}
	}
	
	void 		PressedYesButton()
	{
		audio.Play();
		Destroy(gameObject);
		if (m_objMgr != null) {
			m_objMgr.SendMessage("pressed_purchase_yes");	
		}
	}
	
	void		PressedNoButton()
	{
		audio.Play();
		Destroy(gameObject);
		if (m_objMgr != null) {
			m_objMgr.SendMessage("pressed_purchase_no");	
		}
	}
	
	public	void sset_main(GameObject obj)
	{
		m_objMgr = obj;
	}
	
	GameObject 		m_objMgr;
	public	GUITexture 		m_guiDlg;
	public 	GUITexture[] 	m_guiButtons;

	byte			m_idxGo;
	
	Rect[] 	m_rtButton = new Rect[2];
}
