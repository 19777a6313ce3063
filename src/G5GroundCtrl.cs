/*
 * Recycles a ground segment. Each frame, once its x reaches the limit transform's x, it jumps back
 * to the spawn transform and gets a fresh random gray material.
 */
using System;

using UnityEngine;
using System.Runtime;
using System.Runtime.CompilerServices;


/****クラス概説
 * 地面（鉄道を横切る部分）３つの制御
 * +位置変更。地面地点の位置が限界に達する場合、生成位置まで移動する。
 */
[AddComponentMenuAttribute("Game 5 Scripts/Ground Control")]
[Serializable]
public class G5GroundCtrl : MonoBehaviour
{
	// このゲームオブジェクトは鉄道の下のグラウンドです。
	// これは他３枚のゲームオブジェクトを生成する限界を設定します。
	public Transform	m_transLimit;

	// 新たにオブジェクトは生成する出発点のTransform
	public Transform	m_transGen;

	public GameObject	m_objGround;

	private int			m_color;

	public bool			m_bFirst;

	public void Start()
	{
		reset_object();
		if (m_bFirst == true)
			sset_active();
	}
    public void Update()
	{
		if (transform.position.x <= m_transLimit.position.x)
		{
			transform.position = m_transGen.position;
			reset_object();
		}
	}


    public void sset_active()
	{
		m_objGround.renderer.material = Resources.Load( "Materials/map5/ground_color" + m_color) as Material;
		return;
	}
	
	void reset_object()
	{
		// Picks an index from 0 to 3. Random.value can be 1.0, which gives 100 % 4 = 0, so the
		// range still holds. sset_active loads the colored material with this same index.
		m_color = (int)((UnityEngine.Random.value)*100);
		m_color %= 4;

		m_objGround.renderer.material = Resources.Load( "Materials/map5/ground_gray" + m_color) as Material;

		return;
	}

}
