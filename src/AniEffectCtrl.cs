/*
 * Plays a frame-by-frame sprite animation on this object's GUITexture, then destroys the object
 * once its cycles are done. A caller sets the position with sset_xPos and sset_yPos and then calls
 * sset_start. sset_start picks the cycle count from m_EffectType, shows the first frame and arms
 * the timer; Update does nothing until then. Whenever more than m_limitTime seconds have passed,
 * Update moves m_imgIdx and sset_image resizes and places the texture for that frame. An
 * unrecognised effect type destroys the object at start.
 */
using UnityEngine;

[AddComponentMenu("Common Scripts/Ani Effect")]
[System.Serializable]
public class AniEffectCtrl: MonoBehaviour {
	/// <summary>
	/// Codes compared with m_EffectType: type 1 runs three cycles centred at the bottom of the
	/// screen, and types 2 to 5 run once around m_posImage.
	/// </summary>
	private byte TYPE_PUSH_DUST = 1;
	private byte TYPE_TOUCH_IMG = 2;
	private byte TYPE_COLOR_IMG = 3;
	private byte TYPE_CLOUD_EFF = 4;
	private byte TYPE_CROSS_WATER = 5;
	
	public Texture2D[]	m_imgEffect;		// array of images
	public float		m_limitTime = 0.3f;	// time between images
	public int			m_EffectType;		// mode of effect
	
	public float		m_imageScale = 1.0f;//scale of image
	
	/// <summary>
	/// Number of full passes through the frames before the object destroys itself.
	/// </summary>
	private byte		m_cycleCount;		// cycle count
	private byte		m_cycleType;		// 0 - forward; 1 - backword
	
	private Vector2		m_posImage;			// x,y of image
	
	private byte		m_nImages;
	private int			m_imgIdx;			// index of image
	private byte		m_nCycle;			// current cycle count
	private bool		m_bInc;				// increment image to play forward
	/// <summary>
	/// While 0, Update returns at once; sset_start sets it to 1 and DestroyMe sets it back to 0.
	/// </summary>
	private byte		m_stepstate;		// 0 - end; 1 - start
	
	/// <summary>
	/// Divisor that turns a texture's pixel size into its drawn size; sset_start rescales it for
	/// the screen.
	/// </summary>
	private float		m_fImgScale = 1.5f;	//change it if you want to resize
	private float		m_curtime;
	private float		m_steptime;
	
	/**************************** Start ******************************/
	public void Start () {
		
	}
	/**************************** Update ******************************/
	public void Update () {
		int LOOP_FOREVER		= 0;
		int LOOP_FORWARD_ONLY	= 1;
		
		m_curtime = Time.time;
		// Skips frames until sset_start has run, and after DestroyMe.
		if (m_stepstate < 1) return;
		if (m_curtime - m_steptime > m_limitTime) {
			if (m_bInc == true) m_imgIdx++; else m_imgIdx--;
			
			// Type 0 wraps to frame 0 until the cycles are used up. Example with 4 frames and 3
			// cycles: the index runs 0 to 3 three times, and on the third overflow m_nCycle
			// reaches 3, so the index is clamped to 3.
			if (m_cycleType == LOOP_FOREVER) {
				if (m_imgIdx >= m_nImages) {
					m_nCycle++;
					if (m_nCycle >= m_cycleCount) {
						m_imgIdx = m_nImages - 1;
						// Destroy takes effect at the end of the frame, so sset_image below still
						// runs and needs the clamped index.
						DestroyMe();
					} else m_imgIdx = 0;
				}
			} else if (m_cycleType == LOOP_FORWARD_ONLY) {
				if (m_imgIdx >= m_nImages) {
					m_imgIdx = m_nImages - 2;
					m_bInc = false;
				} else if (m_imgIdx < 0) {
					m_nCycle++;
					if (m_nCycle >= m_cycleCount) {
						m_imgIdx = 0;
						DestroyMe();
					} else {
						m_imgIdx = 1;
						m_bInc = true;
					}
				}
			}
			
			sset_image();
			m_steptime = m_curtime;
		}
	}
	/************************** Sub routine **************************/
	public void sset_xPos (float xx) {
		m_posImage.x = xx;
	}
	public void sset_yPos (float yy) {
		m_posImage.y = yy;
	}
	public void sset_start () {
		m_nImages = (byte)m_imgEffect.Length;
		m_imgIdx = 0;
		m_nCycle = 0;
		m_bInc = true;
		
		// Example: a 960-pixel-high screen gives 1.5 / 2 = 0.75, so textures are drawn at 1.33
		// times their pixel size; an m_imageScale of 2 halves the divisor again.
		m_fImgScale = m_fImgScale / (Screen.height / 480.0f);
		m_fImgScale = m_fImgScale / m_imageScale;
		if (m_EffectType == TYPE_PUSH_DUST) {
			m_cycleCount = 3;
			m_cycleType = 0;
			sset_image();
			m_stepstate = 1;
			m_steptime = Time.time;
		} else if (m_EffectType==TYPE_TOUCH_IMG || m_EffectType==TYPE_COLOR_IMG ||
			m_EffectType==TYPE_CLOUD_EFF || m_EffectType==TYPE_CROSS_WATER) {
			m_cycleCount = 1;
			m_cycleType = 0;
			sset_image();
			m_stepstate = 1;
			m_steptime = Time.time;
		} else Object.Destroy(gameObject);
	}
	
	/*************************** for effect image ***************************/
	private void sset_image () {
		// For any type not handled below, the image stays at -100, -100.
		float xx = -100, yy = -100;
		guiTexture.texture = m_imgEffect [m_imgIdx];
		// pixelInset is a struct property, so each edit copies the Rect, changes it and assigns it
		// back.
		Rect inset = guiTexture.pixelInset;
		inset.width = m_imgEffect[m_imgIdx].width / m_fImgScale;
		guiTexture.pixelInset = inset;
		inset = guiTexture.pixelInset;
		inset.height = m_imgEffect[m_imgIdx].height / m_fImgScale;
		guiTexture.pixelInset = inset;
		
		if (m_EffectType == TYPE_PUSH_DUST) {
			xx = (Screen.width-guiTexture.pixelInset.width)/2;
			yy = 0;
		} else if (m_EffectType==TYPE_TOUCH_IMG || m_EffectType==TYPE_COLOR_IMG ||
			m_EffectType==TYPE_CLOUD_EFF ) {
			xx = m_posImage.x-guiTexture.pixelInset.width/2;
			yy = m_posImage.y-guiTexture.pixelInset.height/2;
		} else if (m_EffectType == TYPE_CROSS_WATER) {
			xx = m_posImage.x-guiTexture.pixelInset.width/2;
			yy = m_posImage.y;
		}
		inset = guiTexture.pixelInset;
		inset.x = xx;
		guiTexture.pixelInset = inset;
		inset = guiTexture.pixelInset;
		inset.y = yy;
		guiTexture.pixelInset = inset;
	}
	
	private void DestroyMe () {
		// Clearing the state stops Update from advancing again before the deferred destroy
		// happens.
		m_stepstate = 0;
		Object.Destroy(gameObject);
	}
	
	/*************************** Sub main ***************************/
	public void Main () {}
}
