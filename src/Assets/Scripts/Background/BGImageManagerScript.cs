/*
 * Holds the scene's scrolling background layers and lets callers pause them, restore their speeds,
 * swap a layer's material, and replace one spawned background effect. StartBackGround copies
 * ParallaxSpeed[i] into Backgrounds[i], so both arrays are index-aligned and ParallaxSpeed needs
 * at least as many entries as Backgrounds.
 */
using UnityEngine;

public class BGImageManagerScript : MonoBehaviour {

	#region "定義"

	public Background[] Backgrounds;
	//背景の移動スピード
	public float[]		ParallaxSpeed;
	//背景レンダラー
	public MeshRenderer[]	BGMeshRenderer;
	//背景エフェクトのオブジェクト
	GameObject	BackParticleObj;

	#endregion


	#region "初期設定"

	void Awake() {
		BackParticleObj = null;
	}

	#endregion

	public void StopBackGround() {
		for (int i = 0; i < Backgrounds.Length; i ++) {
			// Zero stops scrolling because Background.Update returns early unless its speed is
			// above zero.
			Backgrounds[i].ParallaxSpeed = 0;
		}
	}
	public void StartBackGround() {
		for (int i = 0; i < Backgrounds.Length; i ++) {
			Backgrounds[i].ParallaxSpeed = ParallaxSpeed[i];
		}
	}

	/// <summary>
	/// バックグラウンドの変更を行います
	/// </summary>
	/// <param name="no">番号</param>
	/// <param name="mat">マテリアル</param>
	public void SetBackGround( int no , Material mat ) {
		BGMeshRenderer[no].material = mat;
	}

	public void SetBackParticle( GameObject go ) {
		//背景エフェクトの読み込み
		if ( BackParticleObj != null ) { Destroy( BackParticleObj ); }
		if ( go != null ) {
			BackParticleObj = (GameObject)Instantiate( go , Vector3.zero , Quaternion.identity );
		} else {
			BackParticleObj = null;
		}
	}


}
