/*
 * Places a group of bars at a column derived from the visible screen extent and spaces the second
 * and third bars above and below the first. It can optionally flip bars between +45 and -45
 * degrees. Start measures the screen, aligns the bars and may flip one at random once. After that,
 * Update rolls a chance every two to three seconds to start a flip. The flip is animated one
 * degree per frame until it reaches the opposite angle, and no new roll happens while it runs.
 */
using UnityEngine;

[AddComponentMenu("Game 2 Scripts/Bar Align")]
public class G2BarAlign : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
		init_limit_screen();
		m_nObjCount = _objBar.Length;
		
		align_x();
		align_y();
		
		if (_enalbeRot) {
			init_rotate();
		}
	}
	
	void init_limit_screen()
	{
		// Casts a ray through the top-right screen corner and takes the point at a distance equal
		// to the camera height. Its absolute x and y serve as the half-width and half-height
		// limits.
		Vector3 cam_pos = Camera.main.transform.position;
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width, Screen.height, 0));
		Vector3 pt = ray.GetPoint(cam_pos.y);
		m_xLimitScreen = Mathf.Abs(pt.x);
		m_yLimitScreen = Mathf.Abs(pt.y);
	}
	
	void align_x()
	{
		Vector3 vPos = transform.position;
		
		float	fRest;
		int		buffer;
		float	fStep = m_xLimitScreen / 3.0f;
		
		// Rounds the limit down to a multiple of 0.05. For example, a limit of 2.37 gives 47 and
		// then 2.35, so _index 1 lands at 2.35 - 0.79 = 1.56.
		buffer = (int)(m_xLimitScreen * 20);
		fRest = buffer/(20.0f);
		vPos.x = (fRest) - _index * fStep;
		
		transform.position = vPos;
	}
	
	void align_y()
	{
		if (m_nObjCount > 1) {
			// The spacing is 37/110 of the vertical limit; a limit of 5 puts the bars about 1.68
			// units apart. Only the first three bars are positioned.
			float	fScale = m_yLimitScreen * 37.0f/(55.0f*2);
			Vector3 vPos;
			
			vPos = _objBar[1].transform.position;
			vPos.y = _objBar[0].transform.position.y - fScale;
			_objBar[1].transform.position = vPos;
			
			if (m_nObjCount > 2) {
				vPos = _objBar[2].transform.position;
				vPos.y = _objBar[0].transform.position.y + fScale;
				_objBar[2].transform.position = vPos;	
			}
		}
	}
	
	void init_rotate()
	{
		int	nRand;
		float fRand = Random.value;
		
		// A single random value sets both the roll interval (2 to 3 seconds) and a 20% chance of
		// flipping one bar at start.
		m_limit_time = 2.0f + fRand;
		nRand = (int)(fRand*100);
		if (nRand < 20) {
			nRand = nRand % m_nObjCount;
			rotate_bar(nRand);	
		}
	}
	
	void rotate_bar(int idx)
	{
		if (idx < 0) {
			idx = 0;
		}
		else if (idx >= m_nObjCount) {
			idx = m_nObjCount - 1;
		}
		
		int		diff;
		Vector3 vEAngle = _objBar[idx].transform.eulerAngles;
		// eulerAngles reports -45 as 315, so only a reading that truncates to exactly 45 flips to
		// -45. Every other angle becomes 45.
		diff = (int)vEAngle.x;
		if (diff == 45) {
			vEAngle.x = -45;	
		}
		else {
			vEAngle.x = 45;
		}
		_objBar[idx].transform.eulerAngles = vEAngle;
	}
	
	void occure_rotate()
	{
		int		nRand;
		float fRand = Random.value;
		
		nRand = (int)(fRand*100);
		// With the default _rotPercent of 2, a flip starts on 2% of rolls. Because nRand is then 0
		// or 1, only the first two bars can be picked.
		if (nRand < _rotPercent) {
			m_nRotIdx = nRand % m_nObjCount;
			
			nRand = (int)_objBar[m_nRotIdx].transform.eulerAngles.x;
			if (nRand == 45) {
				// Mode 1 animates from 45 down to -45. Mode 2 starts at -45 and climbs to 45
				// whatever the bar's current angle.
				m_nRotAni = 1;
				m_obj_angle = 45;
			}
			else {
				m_nRotAni = 2;
				m_obj_angle = -45;
			}
		}
	}
	
	void rotate_bar_ani()
	{
		Vector3 vEAngle = _objBar[m_nRotIdx].transform.eulerAngles;
		if (m_nRotAni == 1) {
			m_obj_angle -= 1;
			// Each frame moves one degree, so a full flip takes 90 frames. Overshooting clamps the
			// angle and returns to idle mode 0.
			if (m_obj_angle < -45) {
				m_obj_angle = -45;
				m_nRotAni = 0;
			}
		}
		else if (m_nRotAni == 2) {
			m_obj_angle += 1;
			if (m_obj_angle > 45) {
				m_obj_angle = 45;
				m_nRotAni = 0;
			}
		}
		vEAngle.x = m_obj_angle;
		_objBar[m_nRotIdx].transform.eulerAngles = vEAngle;
	}
	
	void Update () 
	{
		if (!_enalbeRot) {
			return;
		}
		
		if (m_nRotAni > 0) {
			rotate_bar_ani();
		}
		else {
			// The interval timer only runs while no flip is animating.
			if (Time.time - m_step_time > m_limit_time) {
				m_step_time = Time.time;
				occure_rotate();
			}
		}
	}
	
	public	int			_index;
	public	GameObject[]	_objBar;
    public  int         _rotPercent = 2;
	public	bool		_enalbeRot;
	
	float				m_xLimitScreen;
	float				m_yLimitScreen;
	int					m_nObjCount;
	
	float				m_step_time;
	float				m_limit_time;
	/// <summary>
	/// 0 means idle, 1 means turning toward -45 and 2 means turning toward 45.
	/// </summary>
	byte				m_nRotAni;
	int					m_nRotIdx;
	int					m_obj_angle;
}
