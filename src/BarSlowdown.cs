/*
 * When an object tagged Player hits this bar, its x and y velocity are divided by _val and z is
 * left as it is. Example: with _val 2, a velocity of (4, 6, 1) becomes (2, 3, 1); a _val below 1
 * speeds the body up instead.
 */
using UnityEngine;

[AddComponentMenu("Game 2 Scripts/Bar Slow Down")]
[System.Serializable]
public class  BarSlowdown: MonoBehaviour {
	public float	_val = 1.0f;
	
	/************************ OnCollisionEnter *************************/
	public void OnCollisionEnter (Collision other) {
		if (other.gameObject.tag == "Player") {
			Vector3 vel = other.rigidbody.velocity;
			vel.x = other.rigidbody.velocity.x / _val;
			other.rigidbody.velocity = vel;
			vel = other.rigidbody.velocity;
			vel.y = other.rigidbody.velocity.y / _val;
			other.rigidbody.velocity = vel;
		}
	}
	
	/*************************** Sub routine ***************************/
	public void OnTriggerExit (Collider other) {}
	
	/**************************** Update ******************************/
	public void Update () {}
	
	/*************************** Sub main ***************************/
	public void Main () {}
}
