/*
 * Drives the launched player piece as a byte state machine: Start leaves it in STATE_READY, an
 * incoming sset_free message launches it, Buffer collisions during flight either land it on a new
 * platform or end the game, and falling into "wall_under" ends it too. Every state change stamps
 * m_steptime, and Update compares that with m_curtime (Time.time) to time each stage. After a
 * landing the piece is stopped, lowered, and raised back with the bar in 0.05 s steps before
 * returning to READY. Effects and the manager are reached only through SendMessage strings, and
 * sset_pause saves state and velocity.
 */
using UnityEngine;


[AddComponentMenu("Game 5 Scripts/Player Control")]
public class G5PlayerCtrl : MonoBehaviour
{
	
	public GameObject       m_manager = null;
	public GameObject		m_sprite = null;
	public GameObject       m_objBar = null;
	public GameObject 		m_prefCrash = null;
	public GameObject       m_prefCrash2 = null;
    public GameObject       m_prefDead = null;

	G5Manager       m_pManager;

    /// <summary>
    /// State codes; m_state is 0 until Start sets READY, and m_prevstate holds the state that
    /// sset_pause(false) restores.
    /// </summary>
    byte    STATE_PREPARE1          = 1;
    byte    STATE_PREPARE2			= 2;
	byte    STATE_PREREADY1         = 3;
    byte    STATE_PREREADY2         = 4;
    byte    STATE_READY             = 5;
    byte    STATE_PREFLY            = 6;
    byte    STATE_FLY               = 7;
    byte    STATE_ONGROUND          = 8;
    byte    STATE_OVER              = 9;
    byte    STATE_PAUSE             = 10;
    
    byte    m_state = 0;
	byte    m_prevstate = 0;
	/// <summary>
	/// Launch spot captured in Start; it is the x limit for the post-landing slide and the position
	/// restored before each shot.
	/// </summary>
	Vector3 m_vStop;
    Vector3 m_vBarPos;
	/// <summary>
	/// Set to 1 after landing on a new platform; while set, Update waits for the piece's x to reach
	/// or pass m_vStop.x, then snaps it there and clears the flag.
	/// </summary>
	byte    m_bBarMove;
    /// <summary>
    /// Name of the platform last landed on; hitting a Buffer with the same name again ends the game
    /// instead of scoring a landing.
    /// </summary>
    string m_strCurrent;
  
    public Vector3 eulerAngleVelocity = new Vector3(0, 20, 0);
    
    Vector3 m_vVelocityBuf;
    bool m_bGravityBuf;
    Vector3 m_vBuffer;

    float m_curtime = 0;
    float m_steptime = 0;
     
	void Start ()
	{
        // Random.seed can be negative, so Abs keeps the remainder in 0..3, choosing one of four
        // numbered materials.
        int c = Mathf.Abs(Random.seed) % 4;
        m_sprite.renderer.material = (Material)Resources.Load("Materials/Items/trapezoid_color" + c);
		
		m_vStop = gameObject.transform.position;
        m_vBarPos = m_objBar.transform.position;

		m_strCurrent = "ground_gray1";
		m_state = STATE_READY;

        m_prevstate = m_state;
	}

	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Buffer")
		{
            // Only a flying piece reacts, so contacts while resting or being reset never
            // re-trigger a landing.
            if (m_state == STATE_FLY)
            {
				m_manager.SendMessage("receive_message", "BACKGROUND_MOVE_STOP");
                if (other.gameObject.name == m_strCurrent)
				{
					m_state = STATE_OVER;
					m_manager.SendMessage("receive_message", "SCREEN_MOVE_STOP");
				}
				else
                {
					m_vBuffer = Camera.main.WorldToScreenPoint(transform.position);
					GameObject crash = (GameObject)Instantiate(m_prefCrash, Vector3.zero, Quaternion.identity);
					
					crash.SendMessage("sset_xPos", m_vBuffer.x);
					crash.SendMessage("sset_yPos", m_vBuffer.y);
					crash.SendMessage("sset_start");

					m_strCurrent = other.gameObject.name;
					m_bBarMove = 1;
					other.gameObject.SendMessage("sset_active");
					m_state = STATE_ONGROUND;
				}

				// Restarting the timer makes the ONGROUND 4.5 s wait and the OVER 1.5 s wait count
				// from the moment of impact.
				m_steptime = m_curtime;
            }
        }
        else if (other.gameObject.tag == "EnemyBody")
        {
			// Hitting an enemy spawns an effect and informs the manager but leaves m_state
			// unchanged.
			m_vBuffer = Camera.main.WorldToScreenPoint(other.gameObject.transform.position);
			GameObject crash = (GameObject)Instantiate(m_prefCrash2, Vector3.zero, Quaternion.identity);
					
			crash.SendMessage("sset_xPos", m_vBuffer.x);
			crash.SendMessage("sset_yPos", m_vBuffer.y);
			crash.SendMessage("sset_start");
            
            m_manager.SendMessage("receive_message", "CRASH_ENEMY");
        }
	}
	
	void OnTriggerEnter(Collider other)
	{
        // "wall_under" is fatal; "wall_under1" only restarts the step timer, which delays
        // whichever timed state is running.
        if (other.gameObject.name == "wall_under")
		{
			//particle on screen
			m_vBuffer = Camera.main.WorldToScreenPoint(transform.position);
			GameObject deadpart = (GameObject)Instantiate(m_prefDead, new Vector3(0,0.03f,0), Quaternion.identity);
					
			deadpart.SendMessage("sset_xPos", m_vBuffer.x);
			deadpart.SendMessage("sset_yPos", m_vBuffer.y);
			deadpart.SendMessage("sset_start"); 
			
			m_manager.SendMessage("receive_message", "BACKGROUND_MOVE_STOP");
            m_manager.SendMessage("receive_message", "SCREEN_MOVE_STOP");
            
			m_state = STATE_OVER;
			m_steptime = m_curtime;
		}
        else if (other.gameObject.name == "wall_under1")
        {
            m_steptime = m_curtime;
        }
	}

	void Update()
	{
        m_curtime = Time.time;

		if (m_bBarMove == 1)
		{
            m_vBuffer = transform.position;
			if (m_vBuffer.x <= m_vStop.x)
			{
                m_vBuffer.x = m_vStop.x;
				transform.position = m_vBuffer;
				
				m_bBarMove = 0;
				if (m_state == STATE_PREREADY1)
				{
					m_state = STATE_PREREADY2;
				}
                else if (m_state == STATE_ONGROUND)
                {
                    // Backdating by 4.0 s means the 4.5 s ONGROUND check fires 0.5 s after the
                    // snap: snapped at t=10 gives m_steptime 6, so StopPlayer runs once t exceeds
                    // 10.5.
                    m_steptime = m_curtime - 4.0f;
                }
				m_manager.SendMessage("receive_message", "SCREEN_MOVE_STOP");
			}
		}
        if (m_state == STATE_PREFLY)
        {
            // The 0.5 s PREFLY delay keeps early Buffer contacts just after launch from counting
            // as a landing.
            if (m_curtime - m_steptime > 0.5f)
            {
                m_state = STATE_FLY;
            }
        }
        else if (m_state == STATE_FLY)
        {
            // Spins 0.5 degrees about y per frame, so the spin rate follows the frame rate.
            transform.Rotate(new Vector3(0, 0.5f, 0));
        }
        else if (m_state == STATE_ONGROUND)
        {
			if (m_curtime - m_steptime  > 4.5f)
            {
                StopPlayer();
            }
        }
        else if (m_state == STATE_PREPARE1)
        {
			PreparePlayer1();
		}
		else if (m_state == STATE_PREPARE2)
		{
			PreparePlayer2();
		}
		else if (m_state == STATE_PREREADY2)
		{
			// After the bar is back, the piece and bar are restored to their Start positions and
			// the manager is told to score and arm the next shot.
			if (m_curtime - m_steptime > 0.05f)
			{				
				rigidbody.WakeUp();
				transform.position = m_vStop;
                m_objBar.transform.position = m_vBarPos;
                
				m_manager.SendMessage("sset_score"); 
				
				m_manager.SendMessage("receive_message", "READY_SHOOT");
				
				m_bBarMove = 0;

                m_state = STATE_READY;
                m_steptime = m_curtime;
			}
		}
        else if (m_state == STATE_OVER)
        {
            // The piece removes itself 1.5 s after the game-over stage begins, after telling the
            // manager.
            if (m_curtime - m_steptime > 1.5f)
            {
                m_manager.SendMessage("receive_message", "GAMEOVER");
                Destroy(gameObject);
            }
        }
	}
	
	/// <summary>
	/// Launch: gravity and solid collisions are turned on, a one-off rotation by eulerAngleVelocity
	/// is applied, and the bar is hidden until PreparePlayer1 shows it again.
	/// </summary>
	void sset_free()
	{
		rigidbody.useGravity = true;
		collider.isTrigger = false;
		transform.Rotate(eulerAngleVelocity);
        m_objBar.SetActiveRecursively(false);
		
        m_state = STATE_PREFLY;
		m_steptime = m_curtime;
	}
    
    /// <summary>
    /// Sleeping with gravity off and the collider as a trigger lets the reset moves reposition the
    /// piece without physics pushing it.
    /// </summary>
    void StopPlayer()
    {
        rigidbody.Sleep();
        rigidbody.useGravity = false;
        collider.isTrigger = true;

        m_state = STATE_PREPARE1;
        m_steptime = m_curtime;
    }
    
    /// <summary>
    /// Lays the piece flat at y -6.9 and places the bar with its original x offset from the launch
    /// spot: with m_vStop.x 2, m_vBarPos.x 1 and the piece at x 5, the bar goes to x 4, lowered by
    /// twice the collider height.
    /// </summary>
    void PreparePlayer1()
    {
        transform.eulerAngles = new Vector3(270, 0, 0);
        m_vBuffer = transform.position;
        m_vBuffer.y = -6.9f;
        transform.position = m_vBuffer;

        m_vBuffer = m_vBarPos;
        m_vBuffer.x = transform.position.x - (m_vStop.x - m_vBarPos.x);
        m_vBuffer.y = m_vBuffer.y - collider.bounds.size.y * 2;
        m_objBar.transform.position = m_vBuffer;

        m_objBar.SetActiveRecursively(true);

        m_state = STATE_PREPARE2;
        m_steptime = m_curtime;
    }
    
    /// <summary>
    /// Every 0.05 s the bar rises 0.5 and the piece 0.46 until the bar reaches m_vBarPos.y; then
    /// PREREADY1 is chosen if the horizontal slide is still pending, otherwise PREREADY2.
    /// </summary>
    void PreparePlayer2()
    {
        if (m_curtime - m_steptime > 0.05f)
		{
            m_vBuffer = m_objBar.transform.position;
			m_vBuffer.y += 0.5f;
			if (m_vBuffer.y >= m_vBarPos.y)
			{
				m_vBuffer.y = m_vBarPos.y;
			    transform.eulerAngles = new Vector3(270, 0, 0);
				
				if (m_bBarMove == 0)
				{
	                m_state = STATE_PREREADY2;
				}
                else
                {
                    m_state = STATE_PREREADY1;
                }
			}
            m_objBar.transform.position = m_vBuffer;

            m_vBuffer = transform.position;
            m_vBuffer.y += 0.46f;
			if (m_state == STATE_PREREADY1)
			{
				// While the slide is pending the piece is held at the launch height so it arrives
				// level with m_vStop.
				m_vBuffer.y = m_vStop.y;
			}
            transform.position = m_vBuffer;
            
            m_steptime = m_curtime;
        }
    }
    
    /// <summary>
    /// Ignored while READY; pausing saves the velocity, the gravity and the current state, and
    /// resuming restores them.
    /// </summary>
    public void sset_pause(bool bPause)
    {
		if (m_state == STATE_READY) { return; }
		
    	if (bPause)
    	{
    		m_vVelocityBuf = rigidbody.velocity;
    		rigidbody.Sleep();
    		m_bGravityBuf = rigidbody.useGravity;
    		rigidbody.useGravity = false;
			
			m_prevstate = m_state;

	        m_state = STATE_PAUSE;
	    }
	    else
	    {
	    	rigidbody.WakeUp();
	    	rigidbody.velocity = m_vVelocityBuf;
	    	rigidbody.useGravity = m_bGravityBuf;
			
	        m_state = m_prevstate;
	    }
	}
}
