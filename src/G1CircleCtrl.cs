/*
 * A circle of UP. It swings from side to side across the screen; its kind (the index G1Manager
 * gives it, 0..3) chooses its colour and speed, and the game level speeds it up. A touch on it
 * sends the ball up when the ball rests in it.
 */
using UnityEngine;

[AddComponentMenu("Game 1 Scripts/Circle Control")]
public class G1CircleCtrl : MonoBehaviour
{
	byte		STATE_NONE = 0;
	byte		STATE_MOVE = 1;
	byte		STATE_PAUSE = 10;

	public float	m_xSpeed;		// signed, units a second
	public float	m_xRange;

	G1Manager	m_pManager;
	G1BallCtrl	m_pBall;
	int			m_index;
	byte		m_state;
	byte		m_prevstate;
	Vector3		m_vBuffer;

	void Awake()
	{
		m_state = STATE_NONE;
	}

	void Update()
	{
		if( m_state != STATE_MOVE )
			return;

		m_vBuffer = transform.position;
		m_vBuffer.x += m_xSpeed * Time.deltaTime;
		if( (m_vBuffer.x > m_xRange && m_xSpeed > 0) || (m_vBuffer.x < -m_xRange && m_xSpeed < 0) )
			m_xSpeed = -m_xSpeed;
		transform.position = m_vBuffer;
	}

	public void init_circle( GameObject objMgr, GameObject objBall, int index )
	{
		m_pManager = objMgr.GetComponent<G1Manager>();
		m_pBall = objBall.GetComponent<G1BallCtrl>();
		m_index = index;

		renderer.material = (Material)Resources.Load( "Materials/Items/circle_color" + m_index );

		m_xRange = Mathf.Max( Mathf.Abs(transform.position.x), m_pManager.m_xLimitScreen / 3.33f );
		m_xSpeed = (0.6f + 0.3f * m_index) * (1.0f + m_pManager.m_game_level * 0.1f);
		if( transform.position.x > 0 )
			m_xSpeed = -m_xSpeed;

		m_state = STATE_MOVE;
	}

	public void TouchCircle()
	{
		m_pBall.jump( gameObject, m_xSpeed );
	}

	public void sset_pause( bool bPause )
	{
		if( bPause )
		{
			m_prevstate = m_state;
			m_state = STATE_PAUSE;
		}
		else
		{
			m_state = m_prevstate;
		}
	}
}
