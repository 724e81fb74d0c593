/*
 * Shows a number through this object's sprite font.
 */
using UnityEngine;

public class HakaScript : MonoBehaviour {

	public SpriteFont NumSpriteFont;

	public void SetDeadNum( int num ) {
		NumSpriteFont.SetNum( num );
	}
}
