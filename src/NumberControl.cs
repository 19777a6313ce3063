/*
 * Draws an integer as a row of digit GUITextures loaded from Resources by path plus digit.
 * sset_image, sset_pos and sset_scale store settings, and sset_number fills the textures and lays
 * them out. Slot 0 holds the lowest digit and is placed rightmost.
 */
using System;
using UnityEngine;

[ AddComponentMenu("Common Scripts/Number Control") ]
public class NumberControl : MonoBehaviour {

	public GUITexture[] m_guiNum;
	public bool m_bUseComma;
	public string m_strPath;
	public float m_space;
	private bool m_bNewCreate = true;

	private Vector3 m_position;
	private float m_fScale = 1.0f;
	private Byte m_align;
	private Byte m_count;
	private int m_limit;

	void Awake(){
	}
	// Use this for initialization

	void Start () {
	}

	public void sset_image( string p_path, float p_space, int p_limit) {
		m_strPath = p_path;
		m_space = p_space;
		m_limit = p_limit;

		// The limit never exceeds the number of available slots.
		if( m_limit > m_guiNum.Length )
			m_limit = m_guiNum.Length;
	}

	public void sset_pos( float xx, float yy, float zz, Byte align ){
		m_position.x = xx;
		m_position.y = yy;
		m_position.z = zz;
		m_align = align;
	}

	public void sset_scale(float fScale){

		m_fScale = fScale;

	}
	public void sset_layer(int p_layer) {
		for(int ii=0;ii<m_guiNum.Length;ii++)
			m_guiNum[ii].gameObject.layer = p_layer;
	}

	public bool sset_number( int num, bool bUseComma ){
		int val;
		byte cnt;
		Texture2D img;

		m_bUseComma = bUseComma;

		// An empty path destroys the whole number object and returns false.
		if( m_strPath == string.Empty ){
			Destroy( gameObject );
			return false;
		}

		val = Mathf.Abs( num );
		cnt = 1;
		// Digits are taken lowest first. With commas on, every fourth slot takes image 10 without
		// consuming a digit. For example, 1234 fills slots with 4, 3, 2, the comma image and 1, so
		// m_count is 5. Zero still yields one digit.
		while( val >= 0 ) {
			if( cnt % 4 ==0 && m_bUseComma == true ){
				img = Resources.Load( m_strPath + 10) as Texture2D;
			}else{
				img = Resources.Load( m_strPath + val % 10 ) as Texture2D;
				val /= 10;
			}
			m_guiNum[cnt-1].texture = img;
			// A missing texture aborts with false, leaving m_count and the enable states from the
			// previous call.
			if( m_guiNum[cnt-1].texture == null ){ 
				return false;
			}
			// The inset is reset to the image size so that place_guis scales each slot only once
			// per call.
			m_guiNum[cnt-1].pixelInset = new Rect( 0, 0, img.width, img.height );

			cnt ++;
			if( cnt > m_limit){	cnt --; break; }

			if( val <= 0 ){		cnt --; break; }
		}
		m_count = cnt;

		for( cnt= 0;cnt<m_guiNum.Length; cnt++){
			if( cnt < m_count ){
				m_guiNum[cnt].enabled = true;
			}else{
				m_guiNum[cnt].enabled = false;
			}
		}
		if( m_bNewCreate ){
			m_bNewCreate = false;	
		}
		place_guis();
		return true;
	}

	public void change_number( int num ){
		sset_number( num, m_bUseComma );	
	}

	private void place_guis(){
		byte ii;
		float adjustWidth = 0;

		float posX;
		float posY;
		Rect rect;
		for( ii=0;ii< m_count; ii++){
			rect = m_guiNum[ii].pixelInset;
			rect.width *= m_fScale;
			rect.height *= m_fScale;
			m_guiNum[ii].pixelInset = rect;
		}
		for( ii=0;ii< m_count; ii++){
			adjustWidth += m_guiNum[ii].pixelInset.width * m_space;
		}

		if(  m_align == 0){
			// Each slot steps left by its width times m_space. Align 0 therefore ends the row at
			// m_position.x on its left side, 1 centres it there, and any other value ends it there
			// on its right side.
			posX =  m_position.x + adjustWidth;
		}else if( m_align == 1){	//center
			posX =  m_position.x + adjustWidth/2;
		}else{
			posX = m_position.x;
		}
		posY = m_position.y;
		for( ii=0;ii< m_count; ii++){
			rect = m_guiNum[ii].pixelInset;
			posX -= rect.width * m_space;
			rect.x = posX;
			rect.y = posY;
			m_guiNum[ii].pixelInset = rect;
			Vector3 vPos = m_guiNum[ii].transform.position;
			vPos.z = m_position.z;
			m_guiNum[ii].transform.position = vPos;
		}
	}
}
