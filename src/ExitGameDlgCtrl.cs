/*
 * Shows an exit-confirmation dialog whose text material follows the game's language setting. It
 * picks buttons with a physics raycast from the main camera and reports the choice to the object
 * given through sset_main. Exit keeps the dialog alive and plays its sound, while Cancel destroys
 * it.
 */
using UnityEngine;

[ AddComponentMenu("Common Scripts/Exit Game Dialog") ]
public class ExitGameDlgCtrl : MonoBehaviour
{

	private GameObject m_objMgr;

	public GameObject m_objTxt;
	public Material m_matKorean;
	public Material m_matChinese;
	public Material m_matJapaness;
	private CPManager m_pGame;

	void Start(){
		m_pGame = (CPManager)FindObjectOfType(typeof(CPManager));
		// Index 1, 2 or 3 selects the Korean, Chinese or Japanese material; any other value keeps
		// the inspector material.
		sset_language( m_pGame.m_Language );
	}

	void Update()
	{
		OnTouchEvent();
		if( Application.platform == RuntimePlatform.Android ){
			if( Input.GetKeyDown( KeyCode.Home ) || Input.GetKeyDown( KeyCode.Escape ) || Input.GetKeyDown( KeyCode.Menu ) ){
	            PressedExitButton();
			}
		}
	}
	
	private void OnTouchEvent( )
	{
		Vector3 posTouch;
		
		posTouch = Input.mousePosition;
		if( Input.GetMouseButtonDown( 0 ) ){
			EventOnTouchDown( posTouch, 0);
		}
	}

	private void EventOnTouchDown( Vector3 posTouch, int idFinger ) {
		RaycastHit hit;

		// Buttons are matched by collider name, so they need colliders named button-l and
		// button-r.
		if( Physics.Raycast( Camera.main.ScreenPointToRay( posTouch ), out hit ) ){
			if( hit.collider.name == "button-l") {
				PressedExitButton();
			} else if( hit.collider.name == "button-r" ) {
				PressedCancelButton();
			}
		}		
	}

	private void PressedExitButton(){
		// m_objMgr is not null-checked here, so sset_main must be called before the first press.
		m_objMgr.SendMessage( "pressed_exit_exit" );
		audio.Play();
	}
	private void PressedCancelButton(){
		m_objMgr.SendMessage( "pressed_exit_cancel" );
		AudioSource.PlayClipAtPoint( audio.clip, Camera.main.transform.position );
		Destroy( gameObject );
	}

	public void sset_main( GameObject obj ){
		m_objMgr = obj;
	}

	public void sset_language( int idx ){
		switch( idx ){
		case 1:
			m_objTxt.renderer.material = m_matKorean;
			break;
		case 2:
			m_objTxt.renderer.material = m_matChinese;
			break;
		case 3:
			m_objTxt.renderer.material = m_matJapaness;
			break;
		}
	}
}
