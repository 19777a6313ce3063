/*
 * Runs a game-over animation. The object falls under its rigidbody until y drops below 0, then it
 * is snapped to the origin and bobs up and down for _overTime seconds. After that it sends
 * GameOverAniEnd to the manager object passed to sset_main and destroys itself. _state goes from 0
 * to 1 to 100.
 */
using UnityEngine;

[AddComponentMenu("Common Scripts/Game Over Control")]
[System.Serializable]
public class AniGameOver: MonoBehaviour {
	public float		_overTime = 3.0f;
	private GameObject	m_objMgr;
	
	private byte		_state;	// 0: drop; 1: deflate; other: end
	private float		m_curtime;
	private float		m_steptime;
	
	private byte		m_bPosInc;	// 0: false- dec; 1: true - inc;
	
	/**************************** Start ******************************/
	public void Start () {
		
	}
	/**************************** Update ******************************/
	public void Update () {
		m_curtime = Time.time;
		if (_state == 0) {
			if (transform.position.y < 0) {
				transform.position = Vector3.zero;
				// With gravity off and very high drag, physics hardly moves the body while Update
				// moves it by hand.
				rigidbody.useGravity = false;
				rigidbody.drag = 1000;
				_state = 1;
				m_steptime = m_curtime;
			}
		} else if (_state == 1) {
			if (m_curtime - m_steptime > _overTime) _state = 100;
			else {
				Vector3 pos = transform.position;
				// The bob moves 0.01 per frame and reverses past ±0.05, so its speed depends on
				// the frame rate.
				if (m_bPosInc==0) {
					pos.y = transform.position.y - 0.01f;
				} else {
					pos.y = transform.position.y + 0.01f;
				}
				transform.position = pos;
				if (transform.position.y < -0.05f) m_bPosInc = 1;
				else if (transform.position.y > 0.05f) m_bPosInc = 0;
			}
		} else {
			// The message is sent only if sset_main supplied an object.
			if (m_objMgr!=null) m_objMgr.SendMessage("GameOverAniEnd");
			Object.Destroy(gameObject);
		}
	}
	
	/*************************** Sub routine ***************************/
	public void sset_main (GameObject obj) {
		m_objMgr = obj;
	}
	
	/*************************** Sub main ***************************/
	public void Main () {}
}
