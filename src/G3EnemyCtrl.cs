/*
 * Drives one falling piece through a byte-coded state machine. A manager calls set_object, which
 * picks a gray material by type and color, locks the body to horizontal motion, scales the push
 * force by the manager's game level and starts PREPARE. Update then pushes the piece sideways, and
 * the side walls reverse it. set_down switches it to a gravity drop, and hitting an "EnemyBody"
 * while dropping recolors it, notifies the manager and settles through CRASH, STOP or SLOPE until
 * it falls below -25 and is destroyed.
 */
using UnityEngine;

[AddComponentMenu("Game 3 Scripts/Enemy Control")]
public class G3EnemyCtrl : MonoBehaviour 
{
	/// <summary>
	/// State codes are bytes, but they are stored in the int m_state, so comparisons widen them
	/// implicitly.
	/// </summary>
	private byte STATE_NONE = 0;
	private byte STATE_PREPARE = 1;
	private byte STATE_XMOVE = 2;
	private byte STATE_YMOVE = 3;
	private byte STATE_CRASH = 4;
	private byte STATE_STOP = 5;
	private byte STATE_SLOPE = 6;
	private byte STATE_PAUSE = 7;
	private byte STATE_DESTROY = 100;
	
	/// <summary>
	/// Type 1 paints the child renderer; type 2 and any other value paint this object's own
	/// renderer.
	/// </summary>
	public int m_type;				// 1 - trapezoid, 2 - square, 3 - recth
	public GameObject m_objChild;
	public int m_color;
	
	private G3Manager m_pManager;
	/// <summary>
	/// Base sideways force. set_object scales this field in place, so the multiplier applies once
	/// for each call.
	/// </summary>
	private float X_SPEED = 100.0f;
	public int m_state;
	public int m_state_prev;
	private float m_curtime;
	private float m_steptime;
	private Vector3 m_vBuffer;
	/// <summary>
	/// Together with m_vBuffer and m_fBuffer, this holds the rigidbody settings that sset_pause
	/// restores. m_vBuffer is also scratch space in OnTriggerEnter.
	/// </summary>
	private byte m_byBuffer;
	private float m_fBuffer;
	
	
	// Use this for initialization
	void Awake() 
	{
		m_state = STATE_NONE;
	}
	
	void Start() 
	{
		
	}
	
	void OnCollisionEnter(Collision other)
	{
		// Only a dropping piece (YMOVE) crashes; contacts in any other state are ignored.
		if (other.gameObject.tag == "EnemyBody")
		{
			if(m_state == STATE_YMOVE)
				CrashEnemy();
		}
	}
	
	void OnTriggerEnter(Collider other)
	{	
		if (other.gameObject.name == "wall-l")
		{
			if (m_state==STATE_XMOVE)
			{
				// Bounces only while moving sideways, by negating x velocity and keeping y and z.
				m_vBuffer = rigidbody.velocity;
				m_vBuffer.x = -m_vBuffer.x;
				rigidbody.velocity = m_vBuffer;
				
			}
		}
		else if(other.gameObject.name == "wall-r")
		{
			if (m_state==STATE_XMOVE)
			{
				m_vBuffer = rigidbody.velocity;
				m_vBuffer.x = -m_vBuffer.x;
				rigidbody.velocity = m_vBuffer;
			}
		}
		else if(other.gameObject.name == "wall-b")
		{
			// The heavy mass, high drag and zeroed velocity bring the piece to rest on the bottom
			// wall.
			rigidbody.mass = 2000.0f;
			rigidbody.drag = 2.5f;
			rigidbody.velocity = Vector3.zero;
		}
		else if(other.gameObject.tag == "Wall" && m_pManager != null)
		{
			m_pManager.EndGame(1);
		}
	}
	
	// Update is called once per frame
	void Update() 
	{
		m_curtime = Time.time;
		
		if(m_state == STATE_PREPARE)	// setting object direction.
		{
			// Waits more than one second from the m_steptime set in set_object.
			if(m_curtime - m_steptime > 1.0f)
			{
				moving_start();
				
				m_state = STATE_XMOVE;
				m_steptime = m_curtime;
			}
		}
		else if(m_state == STATE_CRASH)		// object state : shock
		{
			// After two seconds, a body at rest snaps its rotation and stops. A moving one enters
			// SLOPE, which later stops without resetting rotation.
			if(m_curtime - m_steptime > 2.0f)	
			{
				if(rigidbody.velocity == Vector3.zero)
				{
					sset_rotate_zero();
					m_state = STATE_STOP;
				}
				else
				{
					m_state = STATE_SLOPE;
				}
				
				m_steptime = m_curtime;
			}
		}
		else if(m_state == STATE_STOP)
		{
			// Destroy happens only after the piece drops below y -25, one frame after STOP becomes
			// DESTROY.
			if(transform.position.y < -25.0f)
			{
				m_state = STATE_DESTROY;
			}
		}
		else if(m_state == STATE_SLOPE)
		{
			if(rigidbody.velocity == Vector3.zero)
			{
				m_state = STATE_STOP;
			}
		}
		else if(m_state == STATE_DESTROY)
		{
			if(transform.position.y < -25.0f)
			{
				Destroy(gameObject);
			}
		}
	}
	
	

	
	public void set_object(GameObject pMgr, int ncolor)
	{
		m_pManager = pMgr.GetComponent<G3Manager>();
		m_color = ncolor;
		
		Material material;
		
		if(m_type == 1)
		{
			material = (Material)Resources.Load("Materials/Items/trapezoid_gray" + m_color);	// default
			m_objChild.renderer.material = material;
		}
		else if(m_type == 2)
		{
			material = (Material)Resources.Load("Materials/Items/square_gray" + m_color);
			renderer.material = material;
		}
		else
		{
			material = (Material)Resources.Load("Materials/Items/recth_gray" + m_color);
			renderer.material = material;
		}
		
		
		rigidbody.constraints = RigidbodyConstraints.FreezePositionY|RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotation;

		// Example: level 4 fails the >8 and >5 tests but passes >2, so the force is 100*2 = 200.
		// Level 0 or below keeps 100.
		if(m_pManager.m_game_level > 8)
			X_SPEED *= 3.0f;
		else if(m_pManager.m_game_level > 5)
			X_SPEED *= 2.5f;
		else if(m_pManager.m_game_level > 2)
			X_SPEED *= 2;
		else if(m_pManager.m_game_level > 0)
			X_SPEED *= 1.5f;
		
		m_state = STATE_PREPARE;
		m_steptime = Time.time;	
	}
	
	public void sset_size(float fScale)
	{
		Vector3 vec = transform.localScale;
		vec *= fScale;
		transform.localScale = vec;
	}
	
	public void set_down(int nWind)
	{
		// Example: nWind 25 gives an x velocity of 2.5.
		float fx = nWind / 10.0f;
		// 테스트 하면서 곡률을 10분의 1로 맞춤 20130131
		rigidbody.velocity = new Vector3(fx, -4.5f, 0);	
		rigidbody.useGravity = true;
		
		// Frees Y movement and Z rotation so the piece can fall and tip.
		rigidbody.constraints = RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationY;
		
		m_state = STATE_YMOVE;
		// Uses the time from the last Update, not the current Time.time.
		m_steptime = m_curtime;
	}
	
	public void replace_state(int state)
	{
		// Any value other than 1 is ignored.
		if(state == 1)
		{
			m_state = STATE_DESTROY;
		}
	}
	
	// private  function
	private void moving_start()
	{
		// Direction depends only on the parity of the current random seed.
		if( (UnityEngine.Random.seed % 2) == 0)
			rigidbody.AddForce(Vector3.right*-X_SPEED);
		else
			rigidbody.AddForce(Vector3.right*X_SPEED);
	}
	
	private void CrashEnemy()
	{
		Material material;
		
		if(m_type == 1)
		{
			material = (Material)Resources.Load("Materials/Items/trapezoid_color" + m_color);
			m_objChild.renderer.material = material;
		}
		else if(m_type == 2)
		{
			material = (Material)Resources.Load("Materials/Items/square_color" + m_color);
			renderer.material = material;
		}
		else
		{
			material = (Material)Resources.Load("Materials/Items/recth_color" + m_color);
			renderer.material = material;
		}
		
		if(m_pManager != null)
		{
			m_pManager.CrashEnemy();
		}
		
		m_state = STATE_CRASH;
		m_steptime = m_curtime;
	}
	
	private void sset_rotate_zero()
	{
		if(m_type == 1)
		{
			transform.eulerAngles = new Vector3(270.0f, 0.0f, 0.0f);
		}
		else
		{
			transform.eulerAngles = Vector3.zero;
		}	
	}
	
	/// <summary>
	/// Compares against the same angles that sset_rotate_zero sets.
	/// </summary>
	private bool is_object_rotate_init()
	{
		Vector3 eulurzero = transform.eulerAngles;
		Vector3 OriginalAngle = new Vector3(270.0f, 0.0f, 0.0f);
		
		if(m_type == 1)
		{
			OriginalAngle = new Vector3(270.0f, 0.0f, 0.0f);
		}
		else
		{
			OriginalAngle = Vector3.zero;
		}
		
		if(eulurzero == OriginalAngle)
			return true;
		
		return false;
	}
	
	private void sset_pause(bool bPause)
	{
		// Pause and resume must alternate. A second pause would record STATE_PAUSE as the previous
		// state, and resume would restore it.
		if(bPause)
		{
			m_vBuffer = rigidbody.velocity;
			if(rigidbody.useGravity == true)
				m_byBuffer = 1;
			else
				m_byBuffer = 0;
			
			m_fBuffer = rigidbody.drag;
			
			rigidbody.drag = 10000.0f;
			rigidbody.useGravity = false;
			rigidbody.Sleep();
			
			m_state_prev = m_state;
			m_state = STATE_PAUSE;
		}
		else
		{
			rigidbody.velocity = m_vBuffer;
			if(m_byBuffer == 1)
				rigidbody.useGravity = true;
			else
				rigidbody.useGravity = false;
			
			rigidbody.drag = m_fBuffer;
			rigidbody.WakeUp();
			
			m_state = m_state_prev;
		}
	}
}
