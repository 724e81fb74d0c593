/*
 * Plays a cut-in as a chain of iTween moves, each started from the previous one's oncomplete
 * callback. First the character slides in. Then the character drifts while the text panel is
 * shown, slides in and drifts. Finally both slide off while their alpha tweens play in reverse.
 * All moves ignore the time scale, so they run in real time even when Time.timeScale is changed.
 * At the end the object in OyaObj receives a CutInEnd message and this object destroys itself.
 */
using UnityEngine;

public class CutInScript : MonoBehaviour {

	public	GameObject	CharObj;
	public	GameObject	MojiBackObj;
	public	UILabel		MojiLabel;

	[HideInInspector]
	public GameObject	OyaObj;

	void Start() {

		// oncompletetarget sends each callback to this object, so the next step is found by method
		// name.
		iTween.MoveTo( CharObj , iTween.Hash( "x" , 64.0f , "time" , 0.2f , "oncomplete" , "CharMoveInEnd" , "easeType" , iTween.EaseType.linear , "islocal" , true , "ignoretimescale" , true , "oncompletetarget" , this.gameObject ) );
	}

	void CharMoveInEnd() {
		iTween.MoveTo( CharObj , iTween.Hash( "x" , -64.0f , "time" , 1.6f , "oncomplete" , "CharMoveOutStart" , "easeType" , iTween.EaseType.linear , "islocal" , true , "ignoretimescale" , true , "oncompletetarget" , this.gameObject ) );

		// The text panel is first shown only after the character has arrived.
		MojiBackObj.SetActive( true );
		iTween.MoveTo( MojiBackObj , iTween.Hash( "x" , 32.0f , "time" , 0.2f , "oncomplete" , "MojiMoveInEnd" , "easeType" , iTween.EaseType.linear , "islocal" , true , "ignoretimescale" , true , "oncompletetarget" , this.gameObject ) );

		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_GUN,false);
	}
	void MojiMoveInEnd() {
		iTween.MoveTo( MojiBackObj , iTween.Hash( "x" , -32.0f , "time" , 1.4f , "easeType" , iTween.EaseType.linear , "islocal" , true , "ignoretimescale" , true ) );
	}

	void CharMoveOutStart() {
		iTween.MoveTo( CharObj , iTween.Hash( "x" , -1000.0f , "time" , 0.2f , "oncomplete" , "CharMoveOutEnd" , "easeType" , iTween.EaseType.linear , "islocal" , true , "ignoretimescale" , true , "oncompletetarget" , this.gameObject ) );
		iTween.MoveTo( MojiBackObj , iTween.Hash( "x" , -630.0f , "time" , 0.2f , "easeType" , iTween.EaseType.linear , "islocal" , true , "ignoretimescale" , true ) );

		CharObj.GetComponent<TweenAlpha>().PlayReverse();
		MojiBackObj.GetComponent<TweenAlpha>().PlayReverse();
		MojiLabel.gameObject.GetComponent<TweenAlpha>().PlayReverse();
	}

	void CharMoveOutEnd() {
		if ( OyaObj != null ) {
			OyaObj.SendMessage( "CutInEnd" );
		}
		Destroy( this.gameObject , 0.2f );
	}

	public void SetCutInMoji( string ts ) {
		MojiLabel.text = ts;
	}

}
