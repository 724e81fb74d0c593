/*
 * Finds the sprite named sihouette_girl_grave_ plus the index in that Resources sheet and puts it
 * on this object's SpriteRenderer.
 */
using UnityEngine;

public class SpriteChar : MonoBehaviour {

	public void SetChar(int idx)
	{
		var name = "sihouette_girl_grave_" + idx.ToString ();
		Sprite[] sprite_array 
		= Resources.LoadAll<Sprite> ("sihouette_girl_grave");

		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer> ();

		Sprite sp = System.Array.Find (sprite_array, (sprite) => {
				return sprite.name.Equals (name); 
			}); 

		spriteRenderer.sprite = sp;
	}
}
