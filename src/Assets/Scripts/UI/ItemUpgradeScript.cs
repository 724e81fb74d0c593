/*
 * Fills one row of the upgrade screen for a single item: its level, ticket cost, icon, name and
 * texts, greyed out when the upgrade can't be bought. SetUpgradeObj must run first, since it
 * stores the item and the parent screen that UpgradeButtonOn calls. After a purchase the row
 * rereads player data through SetPowerUpLabels.
 */
using UnityEngine;

//強化画面のアイテムのプレハブにつける
public class ItemUpgradeScript : MonoBehaviour
{
	public UILabel				LvLabel;
	public UILabel				LvNumLabel;
	public UISprite				PointSprite;
	public UILabel				PointNumLabel;
	public UISprite				RightSprite;
	public UISprite				KindIconSprite;
	public UILabel				NameLabel;
	public UILabel				KoukaLabel;
	public UILabel				SetumeiLabel;
	public LevelupScript		LevelupSc;
	public UISprite				LvMaxSprite;

	public UISprite				WakuSprite;

	PlayerDataManagerScript		PDataMSc;
	UpgradeGamenScript			UpgradeGSc;

	EN_ITEM_KIND				ItemKind;

	bool						ButtonEnable;

	void Awake()
	{
		PDataMSc = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance;
	}

	//親リストアイテムを渡す
	public void SetUpgradeObj(EN_ITEM_KIND item_kind, GameObject upgrade_obj)
	{
		UpgradeGSc = upgrade_obj.GetComponent<UpgradeGamenScript>();
		ItemKind = item_kind;
		SetPowerUpLabels(ItemKind);
	}

	#region ラベルとスプライトのセット

	//-------------------------
//レベルの表示
	void SetLv(string ts)
	{
		// "Max" hides the level text, point icon and arrow and shows the max sprite; any other
		// string becomes the level number.
		if (ts.Equals("Max"))
		{
			LvLabel.gameObject.SetActive(false);
			LvMaxSprite.gameObject.SetActive(true);
			LvNumLabel.gameObject.SetActive(false);
			PointSprite.gameObject.SetActive(false);
			RightSprite.gameObject.SetActive(false);
		}
		else
		{
			LvMaxSprite.gameObject.SetActive(false);
			LvNumLabel.text = ts;
		}
	}

	void SetPoint(string ts)
	{
		// A null or empty string hides the cost label, as happens at max level.
		if (string.IsNullOrEmpty(ts))
		{
			PointNumLabel.gameObject.SetActive(false);
		}
		else
		{
			PointNumLabel.gameObject.SetActive(true);
			PointNumLabel.text = ts;
		}
	}

	//Enableの設定はアイテムごとに固定してあるので、そのまま引数で渡す
	//黒で表示するやつ
	void SetEnable(bool tb)
	{
		// Enabled rows are fully opaque; disabled rows use the same colors at 0.7 alpha.
		Color	c = Color.black;
		Color	d = Color.white;
		Color	Maincolor = new Color(0.623f, 0.027f, 0.027f, 1.0f);

		//回数制限
		if (!tb)
		{
			c = new Color(0, 0, 0, 0.7f);
			Maincolor = new Color(0.623f, 0.027f, 0.027f, 0.7f);
			d = new Color(1.0f, 1.0f, 1.0f, 0.7f);
		}

		LvLabel.color = c;
		LvNumLabel.color = c;
		PointSprite.color = d;
		PointNumLabel.color = c;
		RightSprite.color = c;
		KindIconSprite.color = d;
		NameLabel.color = c;
		KoukaLabel.color = Maincolor;
		SetumeiLabel.color = c;
		LvMaxSprite.color = d;
		WakuSprite.color = c;

		// UpgradeButtonOn checks this flag, so it is refreshed on every redraw.
		ButtonEnable = tb;
	}
	#endregion

	//ちょっとかっこつける用に、強化したあとラベルの内容を書き換えるのに使う
	public void RedrawPowerUp()
	{
		SetPowerUpLabels(ItemKind);
	}

	void SetPowerUpLabels(EN_ITEM_KIND item_kind)
	{
		long				setCost;
		int					itemLv;
		int					maxLv;

		Entity_ItemData.Param	pItem = PDataMSc.ExItemData.param[(int)item_kind];

		itemLv = PDataMSc.GameData.SkinItems[(int)item_kind];
		// The cost comes from the item's UseItemNumPattern row at index itemLv-1; for level 3 that
		// is ItemLvupUse[2]. It is read even at max level, so itemLv must be at least 1 and the
		// row needs an entry at that index.
		maxLv = pItem.MaxLv;

		//必要ポイント計算 ※レベルはゲームデータではMAX9で表示
		setCost = PDataMSc.ExItemLvPData.param[(int)pItem.UseItemNumPattern].ItemLvupUse[itemLv-1];

		//パラメータにセットする
		if (maxLv == itemLv)
		{
			SetLv("Max");
			SetPoint(string.Empty);
			// -1 marks that there is nothing to buy, for the check below.
			setCost = -1;
		}
		else
		{
			SetLv(string.Empty + itemLv);
			SetPoint(string.Format("{0:#,##0}", setCost));
		}
		KindIconSprite.spriteName = pItem.IconName;
		NameLabel.text = pItem.Name;
		KoukaLabel.text = pItem.SkillKouka;
		SetumeiLabel.text = pItem.Setumei;

		// Example: a cost of 800 with 500 tickets disables the row, while a cost of 500 with 500
		// tickets enables it.
		if (setCost > (long)PDataMSc.GameData.SkinTicket || setCost == -1)
		{
			SetEnable(false);
		}
		else
		{
			SetEnable(true);
		}
	}

	public void UpgradeButtonOn()
	{
		if (ButtonEnable)
		{
			// Starts the Up animation; UpgradeGSc then handles the purchase, and the labels are
			// reread afterwards so they show the level and tickets it left.
			LevelupSc.DrawPowerUpObj();
			UpgradeGSc.ItemUpgradeButtonOn(ItemKind);

			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_POWERUP, false);

			//この時見た目だけ先に進むように書き換えてしまおう。
			SetPowerUpLabels(ItemKind);
		}
	}
}
