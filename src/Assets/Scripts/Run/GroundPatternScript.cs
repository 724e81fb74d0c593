/*
 * Rerolls a ground pattern's contents. One random draw decides whether all coin items show, and a
 * second draw decides whether all weapon items show. Then each falling floor is reset. SetItem
 * runs both steps.
 */
using UnityEngine;

public class GroundPatternScript : MonoBehaviour {

	public GameObject[]	ItemObj;
	public GameObject[]	BukiObj;
	public GameObject[]	FallYukaObj;
	
	public float	OnRandom = 0.6f;
	public float	OnBukiRandom = 0.6f;

	/// <summary>
	/// アイテムのセットを行います
	/// </summary>
	public void SetItem() {
		SetItemRandom();
		SetFallYuka();
	}

	//落下床の初期設定
	void SetFallYuka() {
		for ( int i = 0 ; i < FallYukaObj.Length ; i++ ) {
			FallYukaObj[ i ].GetComponent<YukaFallScript>().ResetYuka();
		}
	}

	void SetItemRandom() {
		bool	OnFlg = false;

		//コインの表示チェック
		if ( ItemObj.Length > 0 ) {
			if ( OnRandom > 0 ) {
				// A single draw covers the whole group, so its items are shown or hidden together.
				// With OnRandom 0.6 they show about 60% of the time.
				if ( Random.Range( 0.0f , 1.0f ) <= OnRandom ) {
					OnFlg = true;
				}
			}

			for (int i = 0; i < ItemObj.Length; i++) {
				//オブジェクトの表示状態を決定
				ItemObj[ i ].SetActive( OnFlg );
				//コインに関しては、表示する場合はアニメーション再生を行う
				ItemObj[i].GetComponent<SetItemObjScript>().SetAnimeObj( OnFlg );
			}
		}

		// Resetting the flag keeps weapons hidden when their draw fails or OnBukiRandom is zero.
		OnFlg = false;
		//武器の表示チェック
		if ( BukiObj.Length > 0 ) {
			if ( OnBukiRandom > 0 ) {
				// The chance is scaled by a passive value. For example, 0.6 times 1.5 gives 0.9.
				// Any product of 1 or more always shows them.
				if ( Random.Range( 0.0f , 1.0f ) <= ( OnBukiRandom * (float)SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.Passive_Data[ (int)EN_PASSIVE_KIND.EN_TAMA_KAKU_UP ] ) ) {
					OnFlg = true;
				}
			}

			for ( int i = 0 ; i < BukiObj.Length ; i++ ) {
				//オブジェクトの表示状態を決定
				BukiObj[ i ].SetActive( OnFlg );
				//オブジェクトの表示を行う場合はアニメーションを再生する
				BukiObj[ i ].GetComponent<SetItemObjScript>().SetAnimeObj( OnFlg );
			}
		}

	}
}
