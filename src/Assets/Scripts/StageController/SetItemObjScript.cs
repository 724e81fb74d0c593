/*
 * Spawns a pooled pickup visual as a child of this object, choosing the pool from ItemKind and the
 * run's state. Gold and silver fall back to bronze once the stage's count reaches its cap, and
 * weapon kinds appear only when the player has a weapon in that slot. Every other kind shows
 * bronze.
 */
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

public class SetItemObjScript : MonoBehaviour {
	public EN_DROP_ITEM_KIND ItemKind;
	private RunGameManager RGManager;

    // Use this for initialization
    void Start () {
		RGManager = RunGameManager.Instance;
	}
	
	/// <summary>
	/// Needs Start to have cached RGManager, and false does nothing. Each spawned object is reset
	/// to local zero under this transform. Example: with 10 gold coins already counted, 10 &lt; 10
	/// fails, so a bronze coin is shown.
	/// </summary>
	public void SetAnimeObj(bool on_flg) {
		if (on_flg) {
			if (ItemKind == EN_DROP_ITEM_KIND.COIN_GOLD || ItemKind == EN_DROP_ITEM_KIND.COIN_SILVER) {
				int CoinNum;
				int MaxNum;
				int Pno;
				if (ItemKind == EN_DROP_ITEM_KIND.COIN_GOLD) {
					CoinNum = RGManager.GetStageGCoinNum;
					MaxNum = 10;
					Pno = (int)EN_POOL_OBJ.COIN_GOLD;
				} else {
					CoinNum = RGManager.GetStageSCoinNum;
					MaxNum = 30;
					Pno = (int)EN_POOL_OBJ.COIN_SILVER;
				}
				if (CoinNum < MaxNum) {
					GameObject go = RGManager.PlayerPoolObj[Pno].GetInstance (this.gameObject.transform);
					if (go != null) {
						go.transform.localPosition = Vector3.zero;
					}
				} else {
					GameObject go=RGManager.PlayerPoolObj[(int)EN_POOL_OBJ.COIN_BRONZE].GetInstance(this.gameObject.transform);
					if (go != null) {
						go.transform.localPosition = Vector3.zero;
					}
				}
			} else if (ItemKind == EN_DROP_ITEM_KIND.BUKI1 || ItemKind == EN_DROP_ITEM_KIND.BUKI2) {
				int Pno = 0;
				if (ItemKind == EN_DROP_ITEM_KIND.BUKI1) {
					if (RGManager.PlayerData.BukiType [0] != EN_BUKI_TYPE.NON) {
						Pno = (int)EN_POOL_OBJ.BUKI1;
					}
				} else {
					if (RGManager.PlayerData.BukiType [1] != EN_BUKI_TYPE.NON) {
						Pno = (int)EN_POOL_OBJ.BUKI2;
					}
				}
				if (Pno != 0) {
					GameObject go = RGManager.PlayerPoolObj[Pno].GetInstance (this.gameObject.transform);
					if (go != null) {
						go.transform.localPosition = Vector3.zero;
					}
				}
			} else {
				GameObject go=RGManager.PlayerPoolObj[(int)EN_POOL_OBJ.COIN_BRONZE].GetInstance(this.gameObject.transform);
				if (go != null) {
					go.transform.localPosition = Vector3.zero;
				}
			}
		}
	}
}
