/*
 * Keeps a block idle until it lands, then lets it move and plays its landing animation. It removes
 * itself on stage change.
 */
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

public class TekiBlockScript : MonoBehaviour {
    public string GroundAnimeName=string.Empty;
    private bool FirestGroundFlg;
    public LayerMask MaskLayer;
	public float RaySize=1.2f;
	public Script_SpriteStudio_Root SSRoot;

    void Start()
    {
        FirestGroundFlg = false;
    }

    // Update is called once per frame
    void Update () {
		if (!FirestGroundFlg) {
			// Casts a line RaySize long along the object's down direction against MaskLayer. The
			// first hit enables MovingObject and plays GroundAnimeName, and no further casts are
			// made.
			bool flg = Physics2D.Linecast (transform.position, transform.position - transform.up * this.RaySize, MaskLayer);
			if (flg) {
				this.gameObject.GetComponent<MovingObject> ().enabled = true;
				this.FirestGroundFlg = true;
				if (!string.IsNullOrEmpty (GroundAnimeName)) {
					var anim_no = SSRoot.IndexGetAnimation (GroundAnimeName);
						SSRoot.AnimationPlay (
							anim_no,
							1,
							-1,
							0.0f,
							Script_SpriteStudio_Root.PlayStyle.NO_CHANGE,
							string.Empty,
							int.MinValue,
							string.Empty,
							int.MaxValue
						);
				}
			}
		}
		// Checked every frame, whether grounded or not.
		if (RunGameManager.Instance != null) {
			if (RunGameManager.Instance.Status == EN_GAME_STATUS.STAGE_CHANGE) {
				Destroy (this.gameObject);
			}
		}
	}
}
