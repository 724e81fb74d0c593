/*
 * Plays a short pop-up on its own GameObject. The label and sprite fade in over 0.1 seconds while
 * the object rises from the local origin to y 60 in 0.5 seconds. They fade out over 0.1 seconds
 * starting at 0.4 seconds, and PosEnd deactivates the object when the move finishes.
 */
using UnityEngine;

public class PointFusokuScript : MonoBehaviour {
	[SerializeField]public UILabel LabelSc;
	[SerializeField]public UISprite SpriteSc;

	public void DrawPointFusokuObj() {
		// Stopping running tweens first lets a second call restart the pop-up from the beginning
		// instead of overlapping the previous one.
		iTween.Stop(this.gameObject);
		this.gameObject.SetActive(true);
		this.gameObject.transform.localPosition = Vector3.zero;

		Color lcol = LabelSc.color;
		lcol.a = 0;
		LabelSc.color = lcol;

		Color scol = SpriteSc.color;
		scol.a = 0;
		SpriteSc.color = scol;
		iTween.MoveTo(this.gameObject,iTween.Hash("y",60f,"time",0.5f,"oncomplete","PosEnd","easeType",iTween.EaseType.linear,"islocal",true));
		iTween.ValueTo(this.gameObject,iTween.Hash("from",0f,"to",1f,"time",0.1f,"onupdate","ValueChange"));
		iTween.ValueTo(this.gameObject,iTween.Hash("from",1f,"to",0f,"time",0.1f,"onupdate","ValueChangeEnd","delay",0.4f));
	}
	private void ValueChange(float val) {
		Color lcol = LabelSc.color;
		lcol.a = val;
		LabelSc.color = lcol;
		
		Color scol = SpriteSc.color;
		scol.a = val;
		SpriteSc.color = scol;
	}
	private void ValueChangeEnd(float val) {
		Color lcol = LabelSc.color;
		lcol.a = val;
		LabelSc.color = lcol;
		
		Color scol = SpriteSc.color;
		scol.a = val;
		SpriteSc.color = scol;
	}
	private void PosEnd() {
		iTween.Stop(this.gameObject);
		this.gameObject.SetActive(false);
	}
}
