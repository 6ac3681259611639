using UnityEngine;

public class GUIPreserve : MonoBehaviour {

	private Vector3 m_oScale, m_nScale; //original and new scale
	private Vector3 m_oPos, m_nPos; //original and new position
	private Vector3 m_loadedPos;
	private float m_refRatio;

	void Start () {
		m_loadedPos = this.transform.position;
		Optimize ();
	}
	
	/// <summary>
	/// Rescales this object against a 1024x768 reference so it keeps the 536x402 pixel proportion
	/// on any screen, then shifts it by half the size change.
	/// </summary>
	void Optimize() {
		//calculate the ratio
		m_refRatio = 1024f/768f;

		//set original values
		m_oScale = this.transform.localScale;
		m_nScale = m_oScale;
		
		// Temporarily converts the original scale to pixel units; it is divided back after the new
		// scale is computed.
		m_oScale.x *= 536f;
		m_oScale.y *= 402f;
		
		//optimize the scale
		if((float)Screen.width / Screen.height < m_refRatio) {
			// On screens narrower than 4:3, width drives the scale and height follows the 536:402
			// proportion.
			m_nScale.x *= Screen.width;
			m_nScale.y = m_oScale.y*m_nScale.x/m_oScale.x;
		} else {
			m_nScale.y *= Screen.height;
			m_nScale.x = m_oScale.x*m_nScale.y/m_oScale.y;
		}
		
		//calculate the new scale in regard to the original screen resolution
		m_nScale.x /= Screen.width;
		m_nScale.y /= Screen.height;
		
		m_oScale.x /= 536f;
		m_oScale.y /= 402f;
		
		this.transform.localScale = m_nScale;
		
		//optimize the position
		this.transform.position = m_loadedPos + (m_nScale - m_oScale)*0.5f;
	}
}
