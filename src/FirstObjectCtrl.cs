//
// Game Name : G3_Clash
// 2014. 08
using UnityEngine;

[AddComponentMenu("Game 3 Scripts/First Object")]
public class FirstObjectCtrl : MonoBehaviour
{
    public Material[]   m_material;
    public GameObject   m_objPlane;
    public GameObject[] m_objCube;
        
    /// <summary>
    /// number of materials, read once in Start; m_index walks up and down inside it, in the
    /// direction m_bInc gives.
    /// </summary>
    byte                m_nMaterials;
    int                 m_index;
    bool                m_bInc;
    bool                m_bPosInc;
    /// <summary>
    /// phase of Update: 1 pushed up while the plane changes materials, 2 under gravity, 3 settling,
    /// 4 at rest with nothing more to do, 100 falling out after replace_state(1).
    /// </summary>
    byte                m_step;
    Vector3             m_posPlane;

    float               m_curtime;
    float               m_steptime;
    float               m_starttime;

	// Use this for initialization
	void Start ()
    {
        m_nMaterials = (byte)m_material.Length;
        m_posPlane = m_objPlane.transform.position;
        m_index = 0;
        m_bInc = true;
        m_bPosInc = false;
        m_step = 1;
        m_starttime = Time.time;
	}
	
	// Update is called once per frame
	void Update ()
    {
        m_curtime = Time.time;
        if (m_step == 1)
        {
            // after 1.2 seconds gravity takes over, and the start time is reset so that phase 2
            // counts its 3 seconds from here.
            if ((m_curtime - m_starttime) > 1.2)
            {
                rigidbody.useGravity = true;
                m_starttime = m_curtime;
                m_step = 2;
            }
            else
            {
                rigidbody.AddForce(Vector3.up * 10);
                // m_steptime starts at zero, so the first change comes on the first frame after
                // 0.2 seconds of game time, and later ones every 0.2 seconds.
                if ((m_curtime - m_steptime) > 0.2)
                {
                    if (m_bInc)
                    {
                        m_index++;
                    }
                    else
                    {
                        m_index--;

                    }
                    // at either end the index turns back: with 3 materials it runs 1, 2, 2, 1, 0,
                    // 1, 2, 2, so the last material shows twice in a row and the first only once.
                    if (m_index < 0)
                    {
                        m_index = 1;
                        m_bInc = true;
                    }
                    else if (m_index >= m_nMaterials)
                    {
                        m_index = m_nMaterials - 1;
                        m_bInc = false;
                    }

                    // the plane bobs between 0.1 below its start position and the start position
                    // itself.
                    if (m_bPosInc)
                    {
                        m_posPlane.y += 0.1f;
                        m_bPosInc = false;
                    }
                    else
                    {
                        m_posPlane.y -= 0.1f;
                        m_bPosInc = true;
                    }
                    m_objPlane.transform.position = m_posPlane;
                    m_objPlane.renderer.material = m_material[m_index];
                    m_steptime = m_curtime;
                }
            }
        }
        else if (m_step == 2)
        {
            if ((m_curtime - m_starttime) > 3f)
            {
                m_objCube[0].rigidbody.mass = 1000f;
                load_push_dust_ani();
                m_step = 3;
            }
        }
        else if (m_step == 3)
        {
            // phase 3 waits for the velocity to be exactly zero; turning gravity off then holds
            // the object where it stopped.
            if (rigidbody.velocity == Vector3.zero)
            {
                rigidbody.useGravity = false;
                m_step = 4;
            }
        }
        else if (m_step == 100)
        {
            if (transform.position.y < -25f)
            {
                Destroy(gameObject);
            }
        }
	}

    void load_push_dust_ani()
    {
        GameObject obj = (GameObject)Resources.Load("Prefabs/Game3/push_dust");
        GameObject obj2 = (GameObject)Instantiate(obj, Vector3.zero, Quaternion.identity);
        obj2.SendMessage("sset_start");
    }

    /// <summary>
    /// only state 1 is handled: the second cube stops blocking, gravity pulls the object through
    /// it, and phase 100 destroys it once it is below y -25.
    /// </summary>
    public void replace_state(int state)
    {
        if (state == 1)
        {
            m_objCube[1].collider.isTrigger = true;
            rigidbody.useGravity = true;
            m_step = 100;
        }
    }
}
