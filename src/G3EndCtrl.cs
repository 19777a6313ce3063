using System;

using UnityEngine;
using System.Runtime;
using System.Runtime.CompilerServices;

/****クラス概説
 * EnemyBodyとの衝突での終了判定。
 * +終了時はSendMessageでm_objMgrを呼び出す。
 */
[AddComponentMenuAttribute("Game 3 Scripts/G3EndCtrl")]
[Serializable]
public class G3EndCtrl : MonoBehaviour
{
	public GameObject m_objMgr;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	//当たったか判定
	void OnCollisionEnter(Collision other)
	{
		if( other.gameObject.tag == "EnemyBody" )
			if( m_objMgr != null )
				m_objMgr.SendMessage("EndGame", 0x01);
	}
	
	void OnTriggerExit ( Collider other )
	{
	}

}
