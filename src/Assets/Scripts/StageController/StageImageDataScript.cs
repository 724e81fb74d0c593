/*
 * Holds per-stage visuals and stage kind, read by StageControllerScript when a stage is applied.
 */
using UnityEngine;

public class StageImageDataScript : MonoBehaviour {
	public Material BackMaterial;
	public Material DecoMaterial;
	public Sprite[] Ground_Sprite;
	public GameObject BackParticle;
	public EN_STAGE_KIND StageKind;
}
