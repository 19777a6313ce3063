/*
 * The ball of UP. It rests in a circle and moves with it; a touch on that circle sends it up
 * (BALLFREE), keeping the circle's sideways speed, and gravity brings it down. Another circle that
 * it passes through catches it (BALLSTOP): a higher one scores and asks the manager for a new
 * circle above the top one. The sides of the screen turn it back (CRASHWALL); falling out below
 * ends the game (GAMEOVER). While it rests high on the screen, the manager lowers the circles step by step.
 */
using UnityEngine;

[AddComponentMenu("Game 1 Scripts/Ball Control")]
public class G1BallCtrl : MonoBehaviour
{
	byte		STATE_NONE = 0;
	byte		STATE_STOP = 1;
	byte		STATE_FREE = 2;
	byte		STATE_OVER = 3;
	byte		STATE_PAUSE = 10;

	public Vector3		m_posPrev;			// where the ball left its circle
	public float		m_fJumpSpeed = 3.2f;
	public int			m_nScore = 100;

	G1Manager	m_pManager;
	GameObject	m_objCircle;			// the circle the ball rests in
	GameObject	m_objLeave;				// the circle it left, which can't catch it again
	byte		m_state;
	byte		m_prevstate;
	Vector3		m_vBuffer;
	Vector3		m_vVelocityBuf;
	bool		m_bGravityBuf;

	void Start()
	{
		m_pManager = (G1Manager)FindObjectOfType(typeof(G1Manager));
		rigidbody.useGravity = false;
		m_state = STATE_NONE;
	}

	void OnTriggerEnter( Collider other )
	{
		if( other.gameObject.tag != "EnemyBody" || other.gameObject == m_objLeave )
			return;
		if( m_state == STATE_NONE || m_state == STATE_FREE )
			catch_ball( other.gameObject );
	}

	void Update()
	{
		if( m_state == STATE_STOP )
		{
			if( m_objCircle == null )
				return;
			m_vBuffer = m_objCircle.transform.position;
			m_vBuffer.z = transform.position.z;
			transform.position = m_vBuffer;

			// keeps the resting ball low on the screen
			if( m_vBuffer.y > -m_pManager.m_yLimitScreen * 0.6f )
				m_pManager.DownCircles();
		}
		else if( m_state == STATE_FREE )
		{
			m_vBuffer = rigidbody.velocity;
			float xLimit = m_pManager.m_xLimitScreen - collider.bounds.extents.x;
			if( (transform.position.x > xLimit && m_vBuffer.x > 0) || (transform.position.x < -xLimit && m_vBuffer.x < 0) )
			{
				m_vBuffer.x = -m_vBuffer.x;
				rigidbody.velocity = m_vBuffer;
				m_pManager.BallAction( "CRASHWALL" );
			}
			if( transform.position.y < -m_pManager.m_yLimitScreen )
			{
				m_state = STATE_OVER;
				rigidbody.useGravity = false;
				rigidbody.velocity = Vector3.zero;
				m_pManager.BallAction( "GAMEOVER" );
			}
		}
	}

	public void jump( GameObject objCircle, float xSpeed )
	{
		if( m_state != STATE_STOP || objCircle != m_objCircle )
			return;

		m_objLeave = m_objCircle;
		m_objCircle = null;
		m_posPrev = transform.position;
		rigidbody.useGravity = true;
		rigidbody.velocity = new Vector3( xSpeed, m_fJumpSpeed, 0 );
		m_state = STATE_FREE;
		m_pManager.BallAction( "BALLFREE" );
	}

	void catch_ball( GameObject objCircle )
	{
		GameObject	objPrev = m_objLeave;
		bool		bFree = (m_state == STATE_FREE);

		m_objCircle = objCircle;
		m_objLeave = null;
		rigidbody.useGravity = false;
		rigidbody.velocity = Vector3.zero;
		m_state = STATE_STOP;

		if( !bFree )
			return;
		m_pManager.BallAction( "BALLSTOP" );
		if( objPrev != null && objCircle.transform.position.y > objPrev.transform.position.y )
		{
			m_pManager.IncreaseScore( m_nScore );
			m_pManager.create_last_circle();
		}
	}

	public void sset_pause( bool bPause )
	{
		if( bPause )
		{
			m_vVelocityBuf = rigidbody.velocity;
			m_bGravityBuf = rigidbody.useGravity;
			rigidbody.useGravity = false;
			rigidbody.Sleep();
			m_prevstate = m_state;
			m_state = STATE_PAUSE;
		}
		else
		{
			rigidbody.WakeUp();
			rigidbody.useGravity = m_bGravityBuf;
			rigidbody.velocity = m_vVelocityBuf;
			m_state = m_prevstate;
		}
	}
}
