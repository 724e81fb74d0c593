/*
 * Scrolls this object's material texture sideways over elapsed run time while the run manager
 * allows background movement.
 */
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

public class Background : MonoBehaviour {

	public float			ParallaxSpeed = 0.1f;

	Vector2			TempVec2;

	// Use this for initialization
	void Start () {
		TempVec2 = new Vector2( 0 , 0 );
	}
	
	// Update is called once per frame
	void Update () {
		//背景の２Dが自然移動しているか
		if ( !RunGameManager.Instance.CheckHaikeiMove() ) { return; }

		//背景が動くものであるか
		if ( ParallaxSpeed <= 0 ) { return; }

		float	pSpeed;
		// The layer speed is scaled by the level speed for the current stage kind, or by 10
		// without a LevelManager; then it is divided by 41. For example, 0.1 with no LevelManager
		// gives 0.1 * 10 / 41, about 0.0244 offset per unit of KeikaTime.
		if (LevelManager.Instance != null) {
			if (RunGameManager.Instance.NowStageKind == EN_STAGE_KIND.GROUND) {
				pSpeed = ParallaxSpeed * LevelManager.Instance.Speed;
			}else{
				pSpeed = ParallaxSpeed * LevelManager.Instance.TokuSpeed;
			}
		}else{
			pSpeed = ParallaxSpeed * 10.0f;
		}
		pSpeed /= 41;

		float	koutai;

		// Repeat wraps the offset into [0,1), so the tiled texture loops.
		koutai = Mathf.Repeat( RunGameManager.Instance.KeikaTime  * pSpeed , 1 );
		TempVec2.x = koutai;
		// sharedMaterial changes every renderer using this material.
		GetComponent<Renderer>().sharedMaterial.SetTextureOffset( "_MainTex" , TempVec2 );

	}
}
