/*
 * On Start, keeps this object active with chance OnKakuritu; otherwise deactivates it.
 */
using UnityEngine;

public class ItemRandomScript : MonoBehaviour {

	public	float	OnKakuritu = 0.6f;		//出現確率

	void Start() {
		if ( Random.Range( 0 , 1.0f ) < OnKakuritu ) {
			this.gameObject.SetActive( true );
		} else {
			this.gameObject.SetActive( false );
		}
	}
}
