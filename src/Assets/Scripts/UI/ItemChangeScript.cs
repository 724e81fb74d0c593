/*
 * Shows one item row, used both in the item list and for the equipment slots. SetSelectObj fills
 * the icon, name and skin level for a kind from the player data. For EN_NON_ITEM it shows "---"
 * and hides the icon and the level. It then sets the equipped or change mark. A tap hands the kind
 * back, as an int, to the registered callback.
 */
using UnityEngine;

//装備画面のアイテム1行のプレハブにつける(装備枠にも使う)
public class ItemChangeScript : MonoBehaviour
{
	public UISprite				IconSprite;
	public UILabel				NameLabel;
	public UILabel				LvNumLabel;
	public GameObject			CheckObj;				//装備中マーク
	public GameObject			ChangeObj;				//装備枠の「変更」マーク

	public EN_ITEM_KIND			ItemKind;

	System.Action<int>			ParentCallBack;

	public void SetSelectObj(EN_ITEM_KIND item_kind, EN_EQKIND eq, System.Action<int> callBack = null)
	{
		PlayerDataManagerScript	PDataMSc = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance;
		bool					tb = item_kind != EN_ITEM_KIND.EN_NON_ITEM;

		ItemKind = item_kind;
		ParentCallBack = callBack;

		//装備なしならアイコンとレベルは出さない
		IconSprite.gameObject.SetActive(tb);
		LvNumLabel.gameObject.SetActive(tb);
		if (tb)
		{
			Entity_ItemData.Param	pItem = PDataMSc.ExItemData.param[(int)item_kind];

			IconSprite.spriteName = pItem.IconName;
			NameLabel.text = pItem.Name;
			// The level text is the kind's SkinItems entry turned into a string; for example, a
			// value of 3 shows "3".
			LvNumLabel.text = string.Empty + PDataMSc.GameData.SkinItems[(int)item_kind];
		}
		else
		{
			NameLabel.text = "---";
		}

		SetEquip(eq);
	}

	public void SetEquip(EN_EQKIND eq)
	{
		// At most one mark is shown; any other EN_EQKIND value hides both marks.
		CheckObj.SetActive(eq == EN_EQKIND.CHECK);
		ChangeObj.SetActive(eq == EN_EQKIND.CHANGE);
	}

	public void ItemButtonOn()
	{
		// A row with no callback ignores taps and plays no sound.
		if (ParentCallBack != null)
		{
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK, false);
			ParentCallBack((int)ItemKind);
		}
	}
}
