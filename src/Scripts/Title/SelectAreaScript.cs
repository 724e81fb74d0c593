/*
 * Fills and animates one button in the area-selection scroll list. AreaSelectManagerScript calls
 * SetAreaData just after creating the button. That call sets the chapter name or the special name
 * for area 10, the mission stars, the three drop-item icons from the manager's NormalAreaDropItem
 * row, and the background sprite. It also sets the small default scale and the low drawing depth.
 * ScaleChange then moves the button between that default state and the enlarged state when the
 * manager's selection changes.
 */
using UnityEngine;

//! エリア選択時のスクロールビューの個別オブジェクトクラス
public class SelectAreaScript : MonoBehaviour
{
	//! エリア番号
	private int AreaNo;
	
	//! エリア選択スクリプト
	private AreaSelectManagerScript ASManagerSc;
	
	//! エリア名ラベル 
	public UILabel AreaNameLabel;

	//! サイズ変更用スケール
	public TweenScale Tw_Scale;
	
	//! エリア背景
	public UISprite BackSprite;
	
	//! エリア評価マーク
	public UISprite[] StartSp;
	
	//! ドロップアイテム
	public UISprite[] DropItemSp;
	
	//! エリア背景画像
	public UIAtlas  AreaAtlas1;
	/// <summary>
	/// Areas 0 to 7 use the first atlas and areas 8 to 10 use the second. AreaBannerNames has 11
	/// entries, indexed by area number.
	/// </summary>
	public UIAtlas  AreaAtlas2;
	private string[] AreaBannerNames = new string[]
	{	"area1_sakura",
		"area2_kinoko",
		"area3_crystal",
		"area4_universe",
		"area5_desert",
		"area6_sakura",
		"area7_kinoko",
		"area8_crystal",
		"area9_universe",
		"area10_desert",
		"area11_devil"
	};

	//! Startの処理
	void Start()
	{
		if (ASManagerSc == null)
		{
			// The manager is found by the GameObject name "AreaSelectManager", so that object must
			// exist under this name.
			ASManagerSc = GameObject.Find( "AreaSelectManager" ).GetComponent<AreaSelectManagerScript>();
		}
	}
	
	//! エリアの初期設定
	public void SetAreaData( int ano, EN_AREA_STATUS ch_st )
	{
		if (ASManagerSc == null)
		{
			// SetAreaData runs right after the manager creates this button, before the button's
			// Start, so it does the same lookup here.
			ASManagerSc = GameObject.Find( "AreaSelectManager" ).GetComponent<AreaSelectManagerScript>();
		}
		
		//! エリア番号を記憶しておく
		AreaNo = ano;

		if (ano == 10)
		{	// 夢幻回廊の場合は専用の表示にしておく
			AreaNameLabel.text = "夢幻回廊";

			// Area 10 has no missions, so all five star sprites are hidden and SetStars is not
			// called.
			StartSp[0].gameObject.SetActive(false);
			StartSp[1].gameObject.SetActive(false);
			StartSp[2].gameObject.SetActive(false);
			StartSp[3].gameObject.SetActive(false);
			StartSp[4].gameObject.SetActive(false);
		}
		else
		{	// 通常エリアの場合は番号に合わせたエリア名を表示する
			AreaNameLabel.text = "第 " + (AreaNo + 1) + " 章";
			
			//! ミッションのセット
			SetStars( SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.GameData.AreaMission[ano] );
		}

		//! ドロップアイテムの設定
		SetDropItem();
		
		//! エリア番号によって画像アトラスを変更
		if (AreaNo < 8)
		{
			// Example: area 8 gets AreaAtlas2 and the sprite name "area9_desert"... correction:
			// area 8 gets AreaAtlas2 and the ninth entry of AreaBannerNames.
			BackSprite.atlas = AreaAtlas1;
		}
		else
		{
			BackSprite.atlas = AreaAtlas2;
		}
		
		BackSprite.spriteName = AreaBannerNames[AreaNo];
		
		//! 通常表示サイズに変更
		BackSprite.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		// Depths 1 and 2 put this button behind the selected one, which ScaleChange or SetPage
		// raise to 3 and 4.
		BackSprite.depth = 1;
		for(int i=0; i<3; i++)
		{
			DropItemSp[i].depth = 2;
		}
		
	}

	//! ドロップアイテムの設定処理
	private void SetDropItem()
	{
		Entity_ItemData data = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.ExItemData;

		for(int i=0; i<3; i++)
		{
			// Casts the item kind to int to index the item table and uses that entry's IconName.
			// The name "NON" hides that icon slot instead of showing it.
			string filename = data.param[(int)ASManagerSc.NormalAreaDropItem[AreaNo, i]].IconName;
			if( filename != "NON" )
			{
				DropItemSp[i].spriteName = filename;
			}
			else
			{
				DropItemSp[i].gameObject.SetActive( false );
			}
		}
	}

	//! エリアボタンが押された時の処理
	public void StartButtonOn()
	{
		// An area button always starts with ch_no 0. Challenge starts come through the manager's
		// dialog callback instead.
		ASManagerSc.StartButtonOn( AreaNo, 0 );
	}

	//! 表示エリアのサイズ変更
	public void ScaleChange( bool sflg )
	{
		if( sflg == true )
		{
			BackSprite.depth = 3;
			for(int i=0; i<3; i++)
			{
				DropItemSp[i].depth = 4;
			}
			// The depth is raised before the grow tween, so the enlarged button draws above its
			// neighbours. When shrinking, it is lowered back to 1 and 2.
			Tw_Scale.PlayForward();
		}
		else
		{
			for(int i=0; i<3; i++)
			{
				DropItemSp[i].depth = 2;
			}
			BackSprite.depth = 1;
			Tw_Scale.PlayReverse();
		}
	}

	//! ミッションの表示
	void SetStars( ST_AREA_MISSION mission )
	{
		SetStar( StartSp[0], mission.M1 );
		SetStar( StartSp[1], mission.M2 );
		SetStar( StartSp[2], mission.M3 );
		SetStar( StartSp[3], mission.M4 );
		SetStar( StartSp[4], mission.M5 );
	}

	void SetStar( UISprite sp, bool clear_flg )
	{
		if (clear_flg == true)
		{
			// Each mission's clear flag chooses between the filled and the empty star sprite.
			sp.spriteName = "star";
		}
		else
		{
			sp.spriteName = "star_bg";
		}
	}
}
