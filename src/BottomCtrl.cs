//
// Game Name : G3_Clash
// 2014. 08
using UnityEngine;

/// <summary>
/// Remembers the last body tagged EnemyBody that hits this object, and how it hit, so that
/// remove_enemy can act on it later. m_bNo carries that choice between the two calls, and a new
/// collision replaces the earlier one. Bodies not named GameObject are also slowed at once, by
/// zeroing their velocity and raising their drag.
/// </summary>
[AddComponentMenu("Game 3 Scripts/Bottom Control")]
public class BottomCtrl : MonoBehaviour
{
    public GameObject   m_objDelete;
    public byte         m_bNo;
	// Use this for initialization
	void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "EnemyBody")
        {
            if(other.gameObject.name == "GameObject")
                m_bNo = 1;
            else
            {
                m_bNo = 0;
                other.gameObject.rigidbody.drag = 2;
                other.gameObject.rigidbody.velocity = Vector3.zero;
            }           
            m_objDelete = other.gameObject;
        }
    }
    void remove_enemy()
    {
        if (m_objDelete != null)
        {
            if (m_bNo == 1)
            {
                m_objDelete.SendMessage("replace_state", 1);
            }
            else
            {
                // The other bodies become triggers first, so they stop colliding. A body named
                // Cube_b is left at that and gets no replace_state message.
                m_objDelete.collider.isTrigger = true;
                if(m_objDelete.name != "Cube_b")
                m_objDelete.SendMessage("replace_state", 1);
            }
        }
    }
}
