/*
 * The wind of PUSH, shown as the anemometer's flag. It sits on the prefabs wind1 to wind3, one for
 * each strength of the wind. wind_load places the flag at the manager's wind mark and runs its
 * frames up from the first or down from the last; when they have run, it lets the manager start
 * the wind (EnableNextWind). wind_start turns the flag to the side the wind blows to; wind_unload takes it
 * away when another wind replaces it.
 */
using UnityEngine;

[AddComponentMenu("Game 3 Scripts/Wind Control")]
public class G3WindCtrl : MonoBehaviour
{
	byte		STATE_NONE = 0;
	byte		STATE_LOAD = 1;
	byte		STATE_BLOW = 2;

	public Texture2D[]	m_imgFlag;			// frames of the flag
	public float		m_limitTime = 0.1f;		// time of a frame

	G3Manager	m_pManager;
	int			m_index;
	bool		m_bInc;
	int			m_nDirect = 1;
	byte		m_state;
	float		m_curtime;
	float		m_steptime;

	void Awake()
	{
		m_state = STATE_NONE;
	}

	void Update()
	{
		m_curtime = Time.time;
		if( m_state == STATE_LOAD )
		{
			if( m_curtime - m_steptime > m_limitTime )
			{
				if( m_bInc )	m_index++;
				else			m_index--;

				if( m_index < 0 || m_index >= m_imgFlag.Length )
				{
					m_index = m_bInc ? m_imgFlag.Length - 1 : 0;
					m_state = STATE_BLOW;
					m_pManager.EnableNextWind();
				}
				sset_image();
				m_steptime = m_curtime;
			}
		}
	}

	public void wind_load( GameObject objMgr, int idxStart, bool bInc )
	{
		m_pManager = objMgr.GetComponent<G3Manager>();
		m_bInc = bInc;
		if( idxStart == 0 )
			m_index = 0;
		else
			m_index = m_imgFlag.Length - 1;

		sset_image();
		m_state = STATE_LOAD;
		m_steptime = Time.time;
	}

	public void wind_start( int nWind )
	{
		if( nWind < 0 )
			m_nDirect = -1;
		else
			m_nDirect = 1;
		sset_image();
	}

	public void wind_unload( int val )
	{
		m_state = STATE_NONE;
		Destroy( gameObject );
	}

	// the flag hangs from the mark, to the right or mirrored to the left
	void sset_image()
	{
		float	fRate = Screen.height / 480.0f;
		Texture2D img = m_imgFlag[m_index];

		guiTexture.texture = img;
		guiTexture.pixelInset = new Rect( m_pManager.m_posWindMark.x, m_pManager.m_posWindMark.y - img.height * fRate,
			m_nDirect * img.width * fRate, img.height * fRate );
	}
}
