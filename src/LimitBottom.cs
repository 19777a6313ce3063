//
// Game Name : G2_KNOOGLE
// 2014. 08
using UnityEngine;

public class LimitBottom : MonoBehaviour
{
    public LimitBottom()	{}
    // Use this for initialization
    void Start ()
    {
        
	}
    
    void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag == "Player")
        {
        }
        Destroy(other.gameObject);
    }
    void OnTriggerExit(Collider other)
    {
        if(other.name == "Wall_Bottom")
        {
        }
    }
	// Update is called once per frame
	void Update ()
    {
	}
}
