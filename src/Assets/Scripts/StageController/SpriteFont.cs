/*
 * Builds a number or text out of sprite children. SetNum shifts this object left by the digit
 * count, then SetText spawns one PreSpriteChar per character.
 */
using UnityEngine;

public class SpriteFont : MonoBehaviour {
	public GameObject PreSpriteChar;
	private const float FONT_SIZE = 0.15f;
	private static string _decode = "1234567890standrhDe.";

	public void SetNum(int num){
		var str = num.ToString ();

		Vector3 punit=this.gameObject.transform.localPosition;
		// These offsets roughly centre numbers of up to four digits; five or more digits fall into
		// the one-digit offset.
		if (str.Length == 4){
			punit.x = -0.241f;
		} else if (str.Length == 3) {
			punit.x = -0.157f;
		} else if (str.Length == 2) {
			punit.x = -0.079f;
		} else {
			punit.x = 0.005f;
		}
		this.gameObject.transform.localPosition = punit;

        SetText (str);
	}

	public void SetText(string text)
	{
		var offsetX = 0;

			foreach (var c in text) {
				if (c != ' ') {
					var pos = new Vector3 (offsetX*FONT_SIZE, 0, 0);
					GameObject character = Instantiate (PreSpriteChar);
					character.transform.parent = transform;
					character.transform.localPosition = pos;
					character.transform.localScale = new Vector3 (0.6f,0.6f,0.6f);
					// A character maps to its position in _decode, so '1' gives 0 and '0' gives 9.
					// Spaces spawn nothing but still advance offsetX.
					var ch_num=SpriteFont._decode.IndexOf (c);
					SpriteChar spriteChar = character.GetComponent<SpriteChar> ();
					
					spriteChar.SetChar (ch_num);
					}
				offsetX ++;
			}
	}
}
