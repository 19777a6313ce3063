/*
 * Shows a loading indicator that lights one object of m_objSpot at a time, bouncing back and forth
 * every 0.2 seconds, and destroys itself after 1.5 seconds. DontDestroyOnLoad keeps it alive
 * across a scene load.
 */
using UnityEngine;

[AddComponentMenu("Common Scripts/Loading... Animation")]
[System.Serializable]
public class AniLoading: MonoBehaviour {
	public GameObject[]	m_objSpot; // spot image
	
	private int			m_index;
	private bool		m_isInc = true;
	private float		m_curtime;
	private float		m_steptime;
	private float		m_starttime;
	
	/**************************** Start ******************************/
	public void Start () {
		DontDestroyOnLoad(this);
		m_steptime = Time.time;
		m_starttime = m_steptime;
	}
	/**************************** Update ******************************/
	public void Update () {
		m_curtime = Time.time;
		if (m_curtime - m_starttime > 1.5f) Object.Destroy(gameObject);
		else if (m_curtime - m_steptime > 0.2f) {
			// All spots are hidden first so that exactly one is visible after each step.
			for (int i=0; i<m_objSpot.Length; i++) m_objSpot[i].active = false;
			
			m_objSpot[m_index].active = true;
			if (m_isInc == true) m_index++; else m_index--;
			
			// The index is stepped back by one at each end, so the end spots show twice. With 3
			// spots the order is 0,1,2,2,1,0,0,1.
			if (m_index >= m_objSpot.Length) {
				m_index--;
				m_isInc = false;
			} else if (m_index < 0) {
				m_index++;
				m_isInc = true;
			}
			m_steptime = m_curtime;
		}
	}
	
	/*************************** Sub main ***************************/
	public void Main () {}
}
