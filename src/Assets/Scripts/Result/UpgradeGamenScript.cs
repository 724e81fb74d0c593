/*
 * Runs an upgrade screen where tabs switch between raising the player's stats and raising owned
 * items. Awake gets the player data singleton, works out which tabs are unlocked, fills the point
 * and ticket labels, and opens the player tab. Choosing a tab rebuilds the scroll list from one of
 * two prefabs, and each row is handed this game object. The public UpgradeButtonOn and
 * ItemUpgradeButtonOn spend points or skin tickets, raise a level, redraw every row and save.
 * BackButton passes whether anything was upgraded to the callback given through SetCallBackFunc,
 * then destroys the screen.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UpgradeGamenScript : MonoBehaviour {

	/// <summary>
	/// One sprite per tab, indexed by the int value of EN_SELECT_KIND, so its order must match
	/// SelectIconSpName, KindTitleString and SelectItemTypes.
	/// </summary>
	public	UISprite[]	KindSprites;
	/// <summary>
	/// Base sprite names per tab. SetActiveIcon appends "_active" for the selected tab.
	/// </summary>
	private string[]	SelectIconSpName = {
		"tab_chara",
		"tab_costume",
		"tab_HG",
		"tab_AR",
		"tab_FD",
		"tab_HG2",
		"tab_RD",
		"tab_SW",
		"tab_RL"
	};

	private string[]	KindTitleString = {
		"GIRL",
		"COSTUME",
		"HAND GUN",
		"ASSAULT RIFLE",
		"DESSERT",
		"MAGIC GUN",
		"ROD",
		"SWORD",
		"ROCKET LAUNCHER"
	};
	
	public UILabel			KindTitleLabel;
	public UILabel			PointNumLabel;
	public UILabel			STicketNumLabel;

	private PlayerDataManagerScript	PDataMSc;

	/// <summary>
	/// The tab whose rows are in ScrollObjList. RedrawScrollData reads it to pick which row
	/// component to fetch.
	/// </summary>
	private EN_SELECT_KIND		ActiveSelect;

	/// <summary>
	/// Per-tab unlock flags, filled by SetUsableSelect. The tab handlers and SetActiveIcon read
	/// them.
	/// </summary>
	private bool[]		UsableSelect;
	
	/// <summary>
	/// Becomes true after any player or item upgrade on this screen and is passed to the back
	/// callback.
	/// </summary>
	private bool		PowerUpFlg;

	public UIScrollView		ScrollView;

	[HideInInspector]
	public List<GameObject>		ScrollObjList;

	public GameObject			PrePlayerUpGradeObj;
	public GameObject			PreItemUpGradeObj;
	
	
	/// <summary>
	/// Indexed by EN_UPGRADE_KIND. PlayerUpgradeView only reads entries past index 5, because lower
	/// kinds are always shown.
	/// </summary>
	private EN_ITEM_TYPE[]	UpgradeSelectItemTypes = {
		// プレイヤー用
		EN_ITEM_TYPE.EN_NON_TYPE,
		EN_ITEM_TYPE.EN_SKIN_TYPE,
		EN_ITEM_TYPE.EN_NON_TYPE,
		EN_ITEM_TYPE.EN_SKIN_TYPE,
		EN_ITEM_TYPE.EN_NON_TYPE,
		EN_ITEM_TYPE.EN_HG_TYPE,
		EN_ITEM_TYPE.EN_AR_TYPE,
		EN_ITEM_TYPE.EN_OY_TYPE,
		EN_ITEM_TYPE.EN_RS_TYPE,
		EN_ITEM_TYPE.EN_RD_TYPE,
		EN_ITEM_TYPE.EN_SW_TYPE,
		EN_ITEM_TYPE.EN_RL_TYPE
	};
	
	/// <summary>
	/// Indexed by EN_SELECT_KIND. It gives the item type that unlocks a tab and the type that
	/// ItemUpgradeView filters rows by.
	/// </summary>
	private EN_ITEM_TYPE[]	SelectItemTypes = {
		// プレイヤー用
		EN_ITEM_TYPE.EN_NON_TYPE,
		EN_ITEM_TYPE.EN_SKIN_TYPE,
		EN_ITEM_TYPE.EN_HG_TYPE,
		EN_ITEM_TYPE.EN_AR_TYPE,
		
		EN_ITEM_TYPE.EN_OY_TYPE,
		EN_ITEM_TYPE.EN_RS_TYPE,
		EN_ITEM_TYPE.EN_RD_TYPE,
		EN_ITEM_TYPE.EN_SW_TYPE,
		EN_ITEM_TYPE.EN_RL_TYPE
	};
	
	
	private	Action<bool>		BackButtonCallBack;



	// Use this for initialization
	void Awake () {
		PowerUpFlg = false;

		//ラインナップ用リストクラス
		ScrollObjList = new List<GameObject>();

		// UsableSelect and the labels below need this reference, so it must be set first.
		PDataMSc = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance;

		UsableSelect = new bool[(int)EN_SELECT_KIND.END_COUNT];
		// Must run before SetActiveSelect, because SetActiveIcon reads UsableSelect to choose
		// locked icons.
		SetUsableSelect();
		
		SetPointNumLabel();
		SetTicketNumLabel();
		
		SetActiveSelect(EN_SELECT_KIND.PLAYER);
	}
	
	/// <summary>
	/// Must be called before BackButton, which invokes the stored callback without a null check.
	/// </summary>
	public void SetCallBackFunc( Action<bool> callBack  )
	{
		BackButtonCallBack = callBack;
	}

	private void SetUsableSelect()
	{
		for( int ii = 0; ii < (int)EN_SELECT_KIND.END_COUNT; ++ii ){
			// The first three tabs are always unlocked. The rest need the player to own an item of
			// the matching type.
			if (ii<3) {
				UsableSelect[ii] = true;
			} else {
				UsableSelect[ii] = PDataMSc.CheckPlayerItem(SelectItemTypes[ii]);
			}
		}
	}

	private void SetSelectTitle( EN_SELECT_KIND skind )
	{
		KindTitleLabel.text = KindTitleString[(int)skind];
	}





	private void SetActiveSelect(EN_SELECT_KIND skind)
	{
		ActiveSelect = skind;

		SetActiveIcon( skind );
		SetSelectScrollData(skind);
		SetSelectTitle ( skind );
	}





	private void SetActiveIcon( EN_SELECT_KIND skind )
	{
		for( int ii = 0; ii < (int)EN_SELECT_KIND.END_COUNT; ++ii ){
			// The selected tab is checked first, so it shows its active sprite even if its flag is
			// false.
			if ( skind == (EN_SELECT_KIND)(ii) ){
				KindSprites[ii].spriteName =SelectIconSpName[ii] + "_active";
				KindSprites[ii].color = Color.white;
			}else
			if( UsableSelect[ii] == false )
			{
				// A locked tab is drawn at 30% alpha with the lock sprite in place of its own
				// icon.
				KindSprites[ii].color = new Color( 1f, 1f, 1f, 0.3f );
				KindSprites[ii].spriteName = "tab_lock";
			}
			else
			{
				KindSprites[ii].spriteName = SelectIconSpName[ii];
				KindSprites[ii].color = Color.white;
			}
		}
	}




	private void RedrawScrollData()
	{

		// Rows built for the player tab carry PlayerUpgradeScript and the others carry
		// ItemUpgradeScript, so the branch must follow the tab that built the list.
		if( ActiveSelect == EN_SELECT_KIND.PLAYER ){
			RedrawPlayerUpgrade();
		}else{
			RedrawItemUpgrade();
		}
	}

	private void RedrawPlayerUpgrade()
	{
		int count = ScrollObjList.Count;
		for( int ii = 0; ii < count; ++ii )
			ScrollObjList[ii].GetComponent<PlayerUpgradeScript>().RedrawPowerUp();
	}

	private void RedrawItemUpgrade()
	{
		int count = ScrollObjList.Count;
		for( int ii = 0; ii < count; ++ii )
			ScrollObjList[ii].GetComponent<ItemUpgradeScript>().RedrawPowerUp();
	}

	private void SetSelectScrollData( EN_SELECT_KIND skind )
	{

		if( skind == EN_SELECT_KIND.PLAYER ){
			PlayerUpgradeView();
		}else{
			ItemUpgradeView(skind);
		}
	}

	private void ItemUpgradeView( EN_SELECT_KIND skind )
	{
		//以前のラインナップ一覧を削除
		for (int ii = ScrollObjList.Count-1; ii >= 0; --ii)
		{
			Destroy(ScrollObjList[ii]);
			ScrollObjList.Remove( ScrollObjList[ii] );
		}
		ScrollView.ResetPosition();

		int cntIndex = 0;
		// SkinItems and ExItemData.param share one index, the item kind, which is cast to
		// EN_ITEM_KIND below.
		int countItemNum = PDataMSc.GameData.SkinItems.Count;
		//強化できる武器の数だけ表示
		for( int ii = countItemNum-1; ii >= 0; --ii ){
			//アイテムを所持しているならば
			if ( PDataMSc.GameData.SkinItems[ii] != 0 ){

				if( PDataMSc.ExItemData.param[ii].ItemType == SelectItemTypes[(int)skind] ){
					//一覧に表示するアイテムを、一覧のシーンにセットする
					GameObject newDemoObj = NGUITools.AddChild( ScrollView.gameObject, PreItemUpGradeObj  );
					newDemoObj.GetComponent<ItemUpgradeScript>().SetUpgradeObj( (EN_ITEM_KIND)( ii ) ,this.gameObject );
					// Rows stack 140 units apart, counted only over shown rows. For example, the
					// third shown row sits 280 units below the first.
					newDemoObj.transform.localPosition += Vector3.down * 140f * cntIndex;
					ScrollObjList.Add( newDemoObj );
					++cntIndex;
				}
			}
		}
		// Reset again after adding rows so the view fits the new content.
		ScrollView.ResetPosition();

	}

	private void PlayerUpgradeView()
	{
		//以前のラインナップ一覧を削除
		for (int ii = ScrollObjList.Count-1; ii >= 0; --ii)
		{
			Destroy(ScrollObjList[ii]);
			ScrollObjList.Remove( ScrollObjList[ii] );
		}
		ScrollView.ResetPosition();


		int cntIndex = 0;
		bool check;
		for( int ii = 0; ii < (int)EN_UPGRADE_KIND.MAX_COUNT; ++ii ){
			// Upgrade kinds 0 through 5 are always listed. Higher kinds appear only if the player
			// owns an item of the type in UpgradeSelectItemTypes.
			if( ii <= 5 ){
				//これは絶対通る
				check = true;
			}else
				if( PDataMSc.CheckPlayerItem( UpgradeSelectItemTypes[ii] ) == true ){
				check = true;
			}else{
				check = false;
			}

			if( check == false ) continue;

			GameObject newDemoObj = NGUITools.AddChild( ScrollView.gameObject, PrePlayerUpGradeObj  );
			newDemoObj.GetComponent<PlayerUpgradeScript>().SetUpgradeObj( (EN_UPGRADE_KIND)(ii), this.gameObject );
			newDemoObj.transform.localPosition += Vector3.down * 140f * cntIndex;
			ScrollObjList.Add( newDemoObj );
			++cntIndex;
		}

		ScrollView.ResetPosition();
	}



	private void SetPointNumLabel()
	{
		// Grouped thousands with no decimals. For example, 1234567 shows as "1,234,567" under a
		// comma-grouping culture, and 0 shows as "0".
		PointNumLabel.text = string.Format("{0:#,##0}", PDataMSc.GameData.Point );
	}



	private void SetTicketNumLabel()
	{
		STicketNumLabel.text = string.Format("{0:#,##0}", PDataMSc.GameData.SkinTicket );
	}




	/// <summary>
	/// The banner_flg parameter is not read here.
	/// </summary>
	public void BackButton( bool banner_flg = true )
	{
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK, false );
		// Reports whether any upgrade happened during this screen's lifetime, then removes the
		// screen.
		BackButtonCallBack.Invoke( PowerUpFlg );
		Destroy( this.gameObject );
	}



	public void GirlUpgradeButtonOn()
	{
		// すでに押されて居たら何もしない
		if( ActiveSelect == EN_SELECT_KIND.PLAYER )
		{
			return;
		}
		// まだ使用できないならなにもしない
		if( UsableSelect[(int)EN_SELECT_KIND.PLAYER] == false )
		{
			return;
		}
		
		SetActiveSelect(  EN_SELECT_KIND.PLAYER );
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK, false );
	}
	
	public void CostumeUpgradeButtonOn()
	{
		// すでに押されて居たら何もしない
		if( ActiveSelect == EN_SELECT_KIND.COS )
		{
			return;
		}
		// まだ使用できないならなにもしない
		if( UsableSelect[(int)EN_SELECT_KIND.COS] == false )
		{
			return;
		}
		
		SetActiveSelect(  EN_SELECT_KIND.COS );
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK, false );
	}
	
	public void HGUpgradeButtonOn()
	{
		// すでに押されて居たら何もしない
		if( ActiveSelect == EN_SELECT_KIND.HG )
		{
			return;
		}
		// まだ使用できないならなにもしない
		if( UsableSelect[(int)EN_SELECT_KIND.HG] == false )
		{
			return;
		}
		
		SetActiveSelect(  EN_SELECT_KIND.HG );	
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK, false );
	}
	
	public void RSUpgradeButtonOn()
	{
		// すでに押されて居たら何もしない
		if( ActiveSelect == EN_SELECT_KIND.RS )
		{
			return;
		}
		// まだ使用できないならなにもしない
		if( UsableSelect[(int)EN_SELECT_KIND.RS] == false )
		{
			return;
		}
		
		SetActiveSelect(  EN_SELECT_KIND.RS );	
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK, false );
	}
	
	public void ARUpgradeButtonOn()
	{
		// すでに押されて居たら何もしない
		if( ActiveSelect == EN_SELECT_KIND.AR )
		{
			return;
		}
		// まだ使用できないならなにもしない
		if( UsableSelect[(int)EN_SELECT_KIND.AR] == false )
		{
			return;
		}
		
		SetActiveSelect(  EN_SELECT_KIND.AR );	
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK, false );
	}
	
	public void RLUpgradeButtonOn()
	{
		// すでに押されて居たら何もしない
		if( ActiveSelect == EN_SELECT_KIND.RL )
		{
			return;
		}
		// まだ使用できないならなにもしない
		if( UsableSelect[(int)EN_SELECT_KIND.RL] == false )
		{
			return;
		}
		
		SetActiveSelect(  EN_SELECT_KIND.RL );		
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK, false );
	}
	
	
	public void RDUpgradeButtonOn()
	{
		// すでに押されて居たら何もしない
		if( ActiveSelect == EN_SELECT_KIND.RD )
		{
			return;
		}
		// まだ使用できないならなにもしない
		if( UsableSelect[(int)EN_SELECT_KIND.RD] == false )
		{
			return;
		}
		
		SetActiveSelect(  EN_SELECT_KIND.RD );	
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK, false );
	}
	
	
	public void SWUpgradeButtonOn()
	{
		// すでに押されて居たら何もしない
		if( ActiveSelect == EN_SELECT_KIND.SW )
		{
			return;
		}
		// まだ使用できないならなにもしない
		if( UsableSelect[(int)EN_SELECT_KIND.SW] == false )
		{
			return;
		}
		
		SetActiveSelect(  EN_SELECT_KIND.SW );	
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK, false );
	}
	
	public void OYUpgradeButtonOn()
	{
		
		// すでに押されて居たら何もしない
		if( ActiveSelect == EN_SELECT_KIND.OY )
		{
			return;
		}
		// まだ使用できないならなにもしない
		if( UsableSelect[(int)EN_SELECT_KIND.OY] == false )
		{
			return;
		}
		
		SetActiveSelect(  EN_SELECT_KIND.OY );	
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK, false );
	}






	/// <summary>
	/// Called with the item kind of a row built by ItemUpgradeView.
	/// </summary>
	public void ItemUpgradeButtonOn(EN_ITEM_KIND item_kind)
	{
		// 必要なポイントの計算
		Entity_ItemData.Param param = PDataMSc.ExItemData.param[(int)item_kind];
		int itemLv = PDataMSc.GameData.SkinItems[(int)item_kind]; // 現在のアイテムレベル
		// The current level picks the cost entry, offset by one. For an item at level 3,
		// ItemLvupUse[2] of its cost pattern is charged. Level 0 items are never listed, so the
		// index starts at 0.
		long useTicket = PDataMSc.ExItemLvPData.param[ (int)param.UseItemNumPattern ].ItemLvupUse[ itemLv - 1 ];
		
		// Tickets are charged before the level rises, since the cost lookup above depends on the
		// old level.
		PDataMSc.ChangeSkinTicket( -useTicket );
		PDataMSc.GameData.SkinItems[(int)item_kind]++;
		
		SetTicketNumLabel();
		// Redrawing every row lets each row refresh its level and cost after the change.
		RedrawScrollData();
		PowerUpFlg = true;
		// Saves after each single upgrade, so nothing is lost if the screen is closed without
		// BackButton.
		PDataMSc.SaveData();
	}





	/// <summary>
	/// Called with the upgrade kind a row was built for. Each branch charges points for the next
	/// level of that stat and raises the level by one.
	/// </summary>
	public void UpgradeButtonOn( EN_UPGRADE_KIND ukind )
	{
		if (ukind == EN_UPGRADE_KIND.ATK) {
			AtkPowerUpButton();
		} else if (ukind == EN_UPGRADE_KIND.DEF) {
			DefPowerUpButton();
		} else if( ukind == EN_UPGRADE_KIND.JUMP ){
				JumpPowerUpButton();
		}else if( ukind == EN_UPGRADE_KIND.HP ){
				HpPowerUpButton();
		}else if( ukind == EN_UPGRADE_KIND.LUCK ){
				LuckPowerUpButton();
		}else if( ukind == EN_UPGRADE_KIND.HG ){
				HGPowerUpButton();
		}else if( ukind == EN_UPGRADE_KIND.AR ){
				ARPowerUpButton();
		}else if( ukind == EN_UPGRADE_KIND.RL ){
				RLPowerUpButton();
		}else if( ukind == EN_UPGRADE_KIND.RS ){
				RSPowerUpButton();
		}else if( ukind == EN_UPGRADE_KIND.RD ){
				RDPowerUpButton();
		}else if( ukind == EN_UPGRADE_KIND.SW ){
				SWPowerUpButton();
		}else if( ukind == EN_UPGRADE_KIND.OY ){
				OYPowerUpButton();
		}


		// These steps run even when no branch matched, so the flag is set and data is saved either
		// way.
		SetPointNumLabel();
		RedrawScrollData();
		PowerUpFlg = true;
		PDataMSc.SaveData();
	}



	
	
	
	/// <summary>
	/// Every PowerUp method below follows this shape: the current level indexes
	/// ExPlayerStatusData.param for the cost, that cost is subtracted through AddPoint, then the
	/// level is incremented. For example, at AtkLv 4 the charge is param[4].AtkPoint and the level
	/// becomes 5.
	/// </summary>
	private void AtkPowerUpButton()
	{
		int	lvNum  = PDataMSc.GameData.AtkLv;
		decimal p = PDataMSc.ExPlayerStatusData.param[lvNum].AtkPoint;
		PDataMSc.AddPoint( -p );
		PDataMSc.GameData.AtkLv++;		
	}
	private void DefPowerUpButton()
	{
		int	lvNum  = PDataMSc.GameData.DefLv;
		decimal p = PDataMSc.ExPlayerStatusData.param[lvNum].DefPoint;
		PDataMSc.AddPoint( -p );
		PDataMSc.GameData.DefLv++;
	}
	private void JumpPowerUpButton()
	{
		int	lvNum  = PDataMSc.GameData.JumpLv;
		decimal p = PDataMSc.ExPlayerStatusData.param[lvNum].JumpNumPoint;
		PDataMSc.AddPoint( -p );
		PDataMSc.GameData.JumpLv++;
	}
	private void HpPowerUpButton()
	{
		int	lvNum  = PDataMSc.GameData.HpLv;
		decimal p = PDataMSc.ExPlayerStatusData.param[lvNum].HpNumPoint;
		PDataMSc.AddPoint( -p );
		PDataMSc.GameData.HpLv++;
	}
	private void LuckPowerUpButton()
	{
		int	lvNum  = PDataMSc.GameData.LuckLv;
		decimal p = PDataMSc.ExPlayerStatusData.param[lvNum].LuckPoint;
		PDataMSc.AddPoint( -p );
		PDataMSc.GameData.LuckLv++;
	}	
	private void HGPowerUpButton()
	{
		int	lvNum  = PDataMSc.GameData.HGLv;
		decimal p = PDataMSc.ExPlayerStatusData.param[lvNum].HGPoint;	
		PDataMSc.AddPoint( -p );
		PDataMSc.GameData.HGLv++;
	}
	private void ARPowerUpButton()
	{
		int	lvNum  = PDataMSc.GameData.ARLv;
		decimal p = PDataMSc.ExPlayerStatusData.param[lvNum].ARPoint;				
		PDataMSc.AddPoint( -p );
		PDataMSc.GameData.ARLv++;
	}
	private void RLPowerUpButton()
	{
		int	lvNum  = PDataMSc.GameData.RLLv;
		decimal p = PDataMSc.ExPlayerStatusData.param[lvNum].RLPoint;
		PDataMSc.AddPoint( -p );
		PDataMSc.GameData.RLLv++;
	}	
	private void RSPowerUpButton()
	{
		int	lvNum  = PDataMSc.GameData.RSLv;
		decimal p = PDataMSc.ExPlayerStatusData.param[lvNum].RSPoint;
		PDataMSc.AddPoint( -p );
		PDataMSc.GameData.RSLv++;
	}	
	private void RDPowerUpButton()
	{
		int	lvNum  = PDataMSc.GameData.RDLv;
		decimal p = PDataMSc.ExPlayerStatusData.param[lvNum].RDPoint;
		PDataMSc.AddPoint( -p );
		PDataMSc.GameData.RDLv++;
	}	
	private void SWPowerUpButton()
	{
		int	lvNum  = PDataMSc.GameData.SWLv;
		decimal p = PDataMSc.ExPlayerStatusData.param[lvNum].SWPoint;
		PDataMSc.AddPoint( -p );
		PDataMSc.GameData.SWLv++;
	}		
	/// <summary>
	/// Last of the per-stat methods. Like the others, it relies on ExPlayerStatusData having an
	/// entry at the current OYLv.
	/// </summary>
	private void OYPowerUpButton()
	{
		int	lvNum  = PDataMSc.GameData.OYLv;
		decimal p = PDataMSc.ExPlayerStatusData.param[lvNum].OYPoint;
		PDataMSc.AddPoint( -p );
		PDataMSc.GameData.OYLv++;
	}


	
}
