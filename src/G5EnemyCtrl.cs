/*
 * Controls a moving item that is tinted one of four random gray materials according to m_type.
 * Once sset_speed and sset_start are called, it moves each frame: type 1 sweeps left and right,
 * type 2 spins, and type 3 sweeps up and down. Touching the Player swaps in the colored material
 * and removes the item after 0.1 s, and any other collision removes it at once. Every 2 s it also
 * destroys itself if it has drifted past x = -20.
 */
using UnityEngine;

[AddComponentMenu("Game 5 Scripts/Enemy Control")]
public class G5EnemyCtrl : MonoBehaviour
{
	public GameObject m_objChild;
	public Transform m_transLimit;
	
	private bool m_bFly;
	private int m_color;
	private byte m_state;
	private byte m_prevstate;
	private byte m_bFirst;
	private byte m_direct;
	private Vector3 m_vBuffer;
	private float m_curtime;
	private float m_steptime;
	private float	m_movetime;
	private float m_delete_steptime;
	
	public int m_type = 1;
	public float m_speed = 0.1f;
	public float m_limit = 1.0f;
	
	public Vector3 m_Pos;

	void Start ()
	{
		// The result is a color index from 0 to 3, used to pick both the gray and the colored
		// material variants.
		m_color = (int)(Random.value*101);
		m_color = m_color % 4;
		if( m_type == 1 )
		{
			m_objChild.renderer.material = (Material)Resources.Load("Materials/Items/square_gray"+m_color);
		}
		else if( m_type == 2 )
		{
			m_objChild.renderer.material = (Material)Resources.Load("Materials/Items/recth_gray"+m_color);
		}
		else
		{
			m_objChild.renderer.material = (Material)Resources.Load("Materials/Items/circle_gray"+m_color);
		}
		m_state = 0;
	}

	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Player")
		{
			if( m_type == 1 )
			{
				m_objChild.renderer.material = (Material)Resources.Load("Materials/Items/square_color"+m_color);
			}
			else if( m_type == 2 )
			{
				m_objChild.renderer.material = (Material)Resources.Load("Materials/Items/recth_color"+m_color);
			}
			else
			{
				m_objChild.renderer.material = (Material)Resources.Load("Materials/Items/circle_color"+m_color);
			}
			// Destruction is deferred through state 100 so the colored material is visible briefly
			// before the object is removed.
			DestroyMe(); 
		}
		else 
		{
			Destroy(gameObject);
		}
	}

	void Update ()
	{
		m_Pos = transform.position;
		
		m_curtime = Time.time;
		// Pausing sets state 10, which matches neither branch, so movement stops while the
		// off-screen check below still runs.
		if( m_state == 100 )
		{
			if( m_curtime - m_steptime > 0.1f )
				Destroy(gameObject);
		}
		else if( m_state == 1 )
		{
			if( m_bFly )
				fly();
		}
		if( m_curtime - m_delete_steptime > 2.0f )
		{
			if( transform.position.x < -20.0f )
				Destroy(gameObject);
			m_delete_steptime = m_curtime;
		}		
	}

	public void sset_size( float fScale )
	{
		m_vBuffer = transform.localScale;
		m_vBuffer = m_vBuffer * fScale;
		transform.localScale = m_vBuffer;
	}

	public void sset_speed( float fScale )
	{
		// fly runs only after this call, so an item that never receives a speed stays still even
		// after sset_start.
		m_bFly = true;
		m_speed = m_speed * fScale;
	}

	public void sset_limit( float fScale )
	{
		m_limit = m_limit * fScale;
	}

	public void sset_start()
	{
		m_state = 1;
		m_bFirst = 0;
		// The direction comes from the parity of Random.seed. For type 2, direction 1 negates the
		// speed, which reverses the spin.
		if( (Mathf.Abs(Random.seed)%2) == 0 )
		{
			m_direct = 0;
		}
		else
		{
			m_direct = 1;
			if( m_type == 2 )
				m_speed = -m_speed;
		}
		m_steptime = Time.time;
		m_movetime = m_steptime;
	}
	
	public void sset_pause(bool bPause)
	{
		if( bPause )
		{
			m_prevstate = m_state;
			m_state = 10;
		}
		else
		{
			m_state = m_prevstate;
		}
	}
	
	void fly()
	{
		if( m_type == 1 )
			fly1();
		else if( m_type == 2 )
			fly2();
		else if( m_type == 3 )
			fly3();
	}
	
	// Left - Right
	void fly1()
	{
		// The first leg lasts m_limit and each later leg lasts twice as long. With a limit of 1 s,
		// the item moves one way for 1 s and then sweeps 2 s each way, so it oscillates evenly
		// around its start.
		if( m_curtime - m_steptime > m_limit )
		{
			if( m_direct == 0 )
				m_direct = 1;
			else
				m_direct = 0;
				
			if( m_bFirst == 0 )	
			{
				m_limit = m_limit * 2.0f;
				m_bFirst = 1;
			}					
			m_steptime = m_curtime;
		}
		else if( m_curtime - m_movetime > 0.05f )
		{
			m_vBuffer = transform.position;
			if( m_direct == 0 )
			{
				m_vBuffer.x -= m_speed;
			}
			else
			{
				m_vBuffer.x += m_speed;
			}
			transform.position = m_vBuffer;

			m_movetime = m_curtime;
		}
	}
	
	// Rotation
	void fly2()
	{
		// The rotation is applied per frame without a time factor, so the spin rate depends on the
		// frame rate.
		transform.Rotate( Vector3.forward * m_speed);
	}
	
	// Bottom - Up
	void fly3()
	{
		if( m_curtime - m_steptime > m_limit )
		{
			if( m_direct == 0 )
				m_direct = 1;
			else
				m_direct = 0;
				
			if( m_bFirst == 0 )	
			{
				m_limit = m_limit * 2.0f;
				m_bFirst = 1;
			}					
			m_steptime = m_curtime;
		}
		else if( m_curtime - m_movetime > 0.05f )
		{
			m_vBuffer = transform.position;
			if( m_direct == 0 )
			{
				m_vBuffer.y -= m_speed;
			}
			else
			{
				m_vBuffer.y += m_speed;
			}
			transform.position = m_vBuffer;

			m_movetime = m_curtime;
		}
	}
	//_____________________________________________________________
	void DestroyMe()
	{
		m_state = 100;
		m_steptime = m_curtime;
	}
}
