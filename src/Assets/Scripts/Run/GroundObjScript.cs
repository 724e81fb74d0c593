/*
 * Lets other code swap this ground piece's sprite. The renderer is cached in Awake, so SetSprite
 * depends on Awake having run.
 */
using UnityEngine;

public class GroundObjScript : MonoBehaviour {

	public EN_GROUND_KIND	GroundKind;

	[HideInInspector]
	private	SpriteRenderer		SpRenderer;

	void Awake() {
		SpRenderer = this.gameObject.GetComponent<SpriteRenderer>();
	}
	public void SetSprite( Sprite	sp ) {
		SpRenderer.sprite = sp;
	}
}
