/*
 * Spins its object about one local axis chosen by m_nDirect at m_rotAniSpeed degrees per second.
 * Scaling by Time.deltaTime makes the speed independent of frame rate, and any value other than 1,
 * 2 or 3 leaves the object still.
 */
using UnityEngine;

[AddComponentMenu("Common Scripts/Rotate Object")]
[System.Serializable]
public class RotateObject: MonoBehaviour {
	public float	m_rotAniSpeed = 100.0f;
	public int		m_nDirect = 3; // z: 3; y: 2; x: 1
	
	/**************************** Update ******************************/
	public void Update () {
		if (m_nDirect == 3) transform.Rotate (0, 0, m_rotAniSpeed * Time.deltaTime);
		else if (m_nDirect == 2) transform.Rotate (0, m_rotAniSpeed * Time.deltaTime, 0);
		else if (m_nDirect == 1) transform.Rotate (m_rotAniSpeed * Time.deltaTime, 0, 0);
	}
	
	/*************************** Sub main ***************************/
	public void Main () {}
}
