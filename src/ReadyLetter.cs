/*
 * Jitters its object around its starting position. Every m_limittime seconds it steps m_direct
 * through 0 to 3 and offsets the position by m_movedev up, right, down or left. Awake picks m_bInc
 * at random, so letters turn their cycle in different directions.
 */
using UnityEngine;

[AddComponentMenu("Common Scripts/Ready Letter Control")]
[System.Serializable]
public class ReadyLetter: MonoBehaviour {
	private float		m_curtime;
	private float		m_steptime;
	public float		m_limittime = 0.1f;	// 반복간격
	private float		m_movedev = 0.002f;	// 흔들이는 정도
	
	private int			m_direct;			// 흔들림 방향
	private Vector3		m_originalPos;		// 원래 위치
	private bool		m_bInc;				// 흔들림의 증감 설정
	
	/**************************** Awake ******************************/
	public void Awake () {
		m_originalPos = transform.position;
		
		if (Random.value > 0.5f) m_bInc = true;
		else m_bInc = false;
	}
	/**************************** Update ******************************/
	public void Update () {
		m_curtime = Time.time;
		if (m_curtime - m_steptime > m_limittime) {
			if (m_bInc == true) m_direct++; else m_direct--;
			
			// Wraps the direction within 0 to 3 whichever way it is turning.
			if (m_direct > 3) m_direct = 0;
			else if (m_direct < 0) m_direct = 3;
			
			Vector3 pos = transform.position;
			// Each step changes only one axis and the other keeps its last offset, so the object
			// sits on diagonal corners: after left (x-) comes up (y+), giving (x-, y+).
			if (m_direct == 0) {
				pos.y = m_originalPos.y + m_movedev;
			} else if (m_direct == 1) {
				pos.x = m_originalPos.x + m_movedev;
			} else if (m_direct == 2) {
				pos.y = m_originalPos.y - m_movedev;
			} else {
				pos.x = m_originalPos.x - m_movedev;
			}
			transform.position = pos;
			m_steptime = m_curtime;
		}
	}
	
	/*************************** Sub main ***************************/
	public void Main () {}
}
