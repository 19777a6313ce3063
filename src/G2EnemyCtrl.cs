/*
 * Handles collisions for a colored ground piece. A ball whose color matches is reported to the
 * manager as good, handed over for the crash animation and destroyed. A mismatched ball is
 * reported as bad and destroyed. Hitting a side wall wraps the piece across by nine of its widths.
 * set_values must supply the manager and color before any collision, since both reports go through
 * m_manager.
 */
using UnityEngine;

[AddComponentMenu("Game 2 Scripts/Enemy Control")]
public class G2EnemyCtrl : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
		m_width = collider.bounds.size.x;
	}
	
	void OnCollisionEnter(Collision other) {
		if (other.gameObject.tag == "Player")
		{
			G2BallCtrl balctrl = other.gameObject.GetComponent<G2BallCtrl>();
			if (m_color == balctrl.m_color) {
				m_manager.SendMessage("EventAction", "BALLGOOD");
				ExploBall(other.gameObject);
			}
			else {
				m_manager.SendMessage("EventAction", "BALLBAD");
				Destroy(other.gameObject);
			}
		}
		else {
			if (other.gameObject.name == "wall_left") {
				Vector3	vPos = transform.position;
				// With a width of 0.5, touching the left wall moves the piece 4.5 units to the
				// right. The right wall mirrors this.
				vPos.x += m_width*9;
				transform.position = vPos;
			}
			else if (other.gameObject.name == "wall_right") {
				Vector3	vPos = transform.position;
				vPos.x -= m_width*9;
				transform.position = vPos;
			}
			
		}
	}
	
	void OnTriggerEnter(Collider other) 
	{
	
    }

	// Update is called once per frame
	void Update () 
	{
	}
	
	public	void set_values(GameObject objMgr, int ncolor)
	{
		m_manager = objMgr;
		m_color = ncolor;
		init_ball();
	}
	
	void	init_ball()
	{
		// The name is offset by one, so color 0 loads divide_ground1. The ball's material uses its
		// color number directly.
		Material m = (Material)Resources.Load("Materials/Items/divide_ground" + (m_color+1));
		renderer.material = m;
	}
	
	void 		ExploBall(GameObject objBall)
	{
		// The manager receives the ball object before its destruction is requested.
		m_manager.SendMessage("ani_crash", objBall);
		Destroy(objBall);
	}
	
	public  	GameObject		m_prefExplo;
	
	public	GameObject	m_manager;
	int			m_color;
	float		m_width;
}
