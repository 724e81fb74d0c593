/*
 * Runs the equipment screen. Four slot rows show the saved costume, handgun and two sub weapons.
 * Tapping a slot records in SetKind which slot is being changed and opens the item list, preset to
 * that slot's current item. SelectItem writes the chosen item into that slot, saves and redraws
 * the rows. Back closes an open list first; otherwise it closes the whole screen and reports
 * through the registered callback whether anything was changed.
 */
using UnityEngine;

//装備画面のプレハブにつける
public class EquipmentScript : MonoBehaviour
{
	public ItemSoubiScript		SoubiSc;				//アイテム一覧(枠を押すまで非表示)
	public ItemChangeScript[]	SetItemSc;				//装備枠 COS・WP1(ハンドガン)・WP2(武器1)・WP3(武器2)の順

	PlayerDataManagerScript		PDataMSc;
	System.Action<bool>			BackButtonCallBack;
	EN_SET_KIND					SetKind;				//一覧で変更中の枠
	/// <summary>
	/// Set by every successful SelectItem and never cleared; BackButton hands it to the callback.
	/// </summary>
	bool						ChangeFlg;

	void Awake()
	{
		PDataMSc = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance;
		SetKind = EN_SET_KIND.NON;
		ChangeFlg = false;

		// The player data singleton must already exist when this prefab wakes, because
		// SetSoubiView reads its GameData at once.
		SetSoubiView();
	}

	public void SetCallBackFunc(System.Action<bool> callBack)
	{
		BackButtonCallBack = callBack;
	}

	//装備枠の表示
	void SetSoubiView()
	{
		SetItemSc[0].SetSelectObj(PDataMSc.GameData.CosItem, EN_EQKIND.CHANGE, CallBack_CostumeButton);
		SetItemSc[1].SetSelectObj(PDataMSc.GameData.MainBuki, EN_EQKIND.CHANGE, CallBack_HGButton);
		SetItemSc[2].SetSelectObj(PDataMSc.GameData.Sub1Buki, EN_EQKIND.CHANGE, CallBack_Wp1Button);
		SetItemSc[3].SetSelectObj(PDataMSc.GameData.Sub2Buki, EN_EQKIND.CHANGE, CallBack_Wp2Button);
	}

	public void CallBack_CostumeButton(int no)
	{
		SetKind = EN_SET_KIND.COS;
		SoubiSc.gameObject.SetActive(true);
		SoubiSc.SelectCostume(PDataMSc.GameData.CosItem);
	}

	public void CallBack_HGButton(int no)
	{
		SetKind = EN_SET_KIND.WP1;
		SoubiSc.gameObject.SetActive(true);
		SoubiSc.SelectHG(PDataMSc.GameData.MainBuki);
	}

	public void CallBack_Wp1Button(int no)
	{
		// The button named Wp1 edits slot WP2, which is Sub1Buki. The other sub weapon, Sub2Buki,
		// is passed first, and the slot's own item is passed second.
		SelectBuki(EN_SET_KIND.WP2, PDataMSc.GameData.Sub2Buki, PDataMSc.GameData.Sub1Buki, 1);
	}

	public void CallBack_Wp2Button(int no)
	{
		SelectBuki(EN_SET_KIND.WP3, PDataMSc.GameData.Sub1Buki, PDataMSc.GameData.Sub2Buki, 2);
	}

	//サブ武器：もう一方の枠の武器タイプ、この枠の武器とタイプを渡す
	void SelectBuki(EN_SET_KIND skind, EN_ITEM_KIND other_item, EN_ITEM_KIND set_item, int no)
	{
		SetKind = skind;
		SoubiSc.gameObject.SetActive(true);
		// The integer value of each EN_ITEM_KIND is used directly as an index into
		// ExItemData.param.
		SoubiSc.SelectWp(PDataMSc.ExItemData.param[(int)other_item].ItemType, set_item, PDataMSc.ExItemData.param[(int)set_item].ItemType, no);
	}

	//一覧で選んだアイテムを変更中の枠に装備する
	public void SelectItem(EN_ITEM_KIND item)
	{
		// SetKind is NON before any slot is tapped and after Back closes the list; that case
		// reaches default and returns without saving or redrawing.
		switch (SetKind)
		{
			case EN_SET_KIND.COS:
				PDataMSc.GameData.CosItem = item;
				break;
			case EN_SET_KIND.WP1:
				PDataMSc.GameData.MainBuki = item;
				break;
			case EN_SET_KIND.WP2:
				PDataMSc.GameData.Sub1Buki = item;
				break;
			case EN_SET_KIND.WP3:
				PDataMSc.GameData.Sub2Buki = item;
				break;
			default:
				return;
		}

		// Saving and redrawing happen only after a slot has actually changed, so every row shows
		// the saved data.
		ChangeFlg = true;
		PDataMSc.SaveData();
		SetSoubiView();
	}

	//一覧が開いていれば一覧を閉じ、なければ装備画面を閉じる
	public void BackButton()
	{
		// The OK sound plays on every press, whether the press closes only the list or the whole
		// screen.
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK, false);
		if (SoubiSc.gameObject.activeSelf)
		{
			SoubiSc.gameObject.SetActive(false);
			SetKind = EN_SET_KIND.NON;
			return;
		}
		if (BackButtonCallBack != null)
		{
			// The callback runs before Destroy, which removes this screen object together with the
			// item list under it.
			BackButtonCallBack(ChangeFlg);
		}
		Destroy(this.gameObject);
	}
}
