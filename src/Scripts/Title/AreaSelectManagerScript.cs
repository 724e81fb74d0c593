/*
 * Runs the area-selection screen. Start creates one scroll button for each reachable area and
 * gives them to SelectAreaScript, then centres the last-played area one frame later. Centring
 * after a drag and the next and back buttons all go through SetPage, which tracks the selected
 * index in NowBanner, enlarges that button and sets the mission and challenge buttons. Every input
 * first checks the shared ButtonLock flag. Start holds the lock for half a second, starting a game
 * or returning home holds it until the scene changes, and closing the store or equipment dialog
 * releases it. Scene changes load in the background while the screen fades out, and the new scene
 * activates when the fade tween finishes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;

//! エリア選択画面管理クラス
public class AreaSelectManagerScript : MonoBehaviour
{
	//! エリアボタンプレハブ
	public GameObject PreScrollAreaObj;
	
	//! エリアボタンの親
	public GameObject ScrollObj;
	
	//! プレイヤーデータクラス
	private PlayerDataManagerScript PDataMSc;
	
	//! 広告管理クラス
	private AdManager AdMSc;
	
	//! シーン切り替え時に使用するフェードオブジェクト
	public GameObject FadeObj;

	//! シーン切り替え時に使用するオブジェクト
	private AsyncOperation Async;
	
	//! ボタン処理中フラグ
	private bool ButtonLock;
	
	//! ボタン処理中を解除するまでのカウント
	private float ButtonLockCt;
	
	//! エリアボタン登録数
	private int BannerCount;
	
	//! 現在のエリアボタン
	private int NowBanner;

	//! エリアボタンをセンター位置に配置するクラス
	public UICenterOnChild ScrollCenter;
	
	//! 作成されたエリアボタンリスト
	private List<Transform> AreaList;
	
	// 妖力ポイントラベル
	public UILabel	PointLabel;
	
	// 小判ポイントラベル
	public UILabel	KyoukaPointLabel;
	
	// New表示オブジェクト
	public GameObject NewObj;
	
	// Upグレード表示オブジェクト
	public GameObject UpObj;
	
	// ミッションボタン
	public GameObject MissionObj;
	
	// 強敵ボタン
	public GameObject ChallengeObj;
	
	// アップグレート説プレハブ
	public GameObject PreUpGradeObj;
	
	// 装備品ダイアログプレハブ
	public GameObject PreSoubiObj;
	
	// ダイアログ像を格納するオブジェクト
	public GameObject FrontPanelObj;
	
	// 強敵選択ダイアログプレハブ
	public GameObject PreChallengeDialogObj;
	
	// ミッション表示ダイアログプレハブ
	public GameObject PreMissionDialogObj;

	// 強敵New表示オブジェクト
	public GameObject ChallengeNewObj;
	
	//! 通常エリアのドロップアイテム
	public EN_ITEM_KIND[,] NormalAreaDropItem = new EN_ITEM_KIND[,]
	{
		{ EN_ITEM_KIND.EN_AR       , EN_ITEM_KIND.EN_COS_FOX     , EN_ITEM_KIND.EN_OY },
		{ EN_ITEM_KIND.EN_COS_RIBON, EN_ITEM_KIND.EN_COS_DINOSAUR, EN_ITEM_KIND.EN_RS },
		{ EN_ITEM_KIND.EN_COS_SAILOR, EN_ITEM_KIND.EN_COS_CAT, EN_ITEM_KIND.EN_SW },
		{ EN_ITEM_KIND.EN_COS_SAILOR_TUUGAKU, EN_ITEM_KIND.EN_COS_CAT, EN_ITEM_KIND.EN_RD },
		{ EN_ITEM_KIND.EN_COS_FOX   , EN_ITEM_KIND.EN_COS_DINOSAUR, EN_ITEM_KIND.EN_RL },
		{ EN_ITEM_KIND.EN_COS_AKAZUKIN, EN_ITEM_KIND.EN_COS_KNITHAT, EN_ITEM_KIND.EN_COS_MAID},
		{ EN_ITEM_KIND.EN_COS_CHINA , EN_ITEM_KIND.EN_COS_WOLF    , EN_ITEM_KIND.EN_COS_ANGEL },
		{ EN_ITEM_KIND.EN_COS_PENGUIN, EN_ITEM_KIND.EN_COS_MAID   , EN_ITEM_KIND.EN_COS_SHARK },
		{ EN_ITEM_KIND.EN_COS_AKAZUKIN, EN_ITEM_KIND.EN_HG2       , EN_ITEM_KIND.EN_RD2 },
		{ EN_ITEM_KIND.EN_COS_CHINA   , EN_ITEM_KIND.EN_AR2            , EN_ITEM_KIND.EN_RL2 },
		{ EN_ITEM_KIND.EN_COS_DEVIL   , EN_ITEM_KIND.EN_COS_RABBIT     , EN_ITEM_KIND.EN_COS_CANDY }
	};

	//! C1エリアのドロップアイテム
	public EN_ITEM_KIND[,] C1AreaDropItem = new EN_ITEM_KIND[,]
	{
		{ EN_ITEM_KIND.EN_OY2   , EN_ITEM_KIND.EN_SW2, EN_ITEM_KIND.EN_AR2 },
		{ EN_ITEM_KIND.EN_HG2, EN_ITEM_KIND.EN_COS_SHARK, EN_ITEM_KIND.EN_RS2 },
		{ EN_ITEM_KIND.EN_COS_CHINA, EN_ITEM_KIND.EN_RL2, EN_ITEM_KIND.EN_COS_MAID },
		{ EN_ITEM_KIND.EN_OY2, EN_ITEM_KIND.EN_RD2, EN_ITEM_KIND.EN_COS_KNITHAT },
		{ EN_ITEM_KIND.EN_COS_ANGEL   , EN_ITEM_KIND.EN_RS2     , EN_ITEM_KIND.EN_COS_PENGUIN },
		{ EN_ITEM_KIND.EN_COS_KNITHAT, EN_ITEM_KIND.EN_KOUSEN_HG, EN_ITEM_KIND.EN_HG3 },
		{ EN_ITEM_KIND.EN_COS_PENGUIN , EN_ITEM_KIND.EN_CAT_AR, EN_ITEM_KIND.EN_AR3 },
		{ EN_ITEM_KIND.EN_COS_ANGEL   , EN_ITEM_KIND.EN_TUNA_RL, EN_ITEM_KIND.EN_OY3 },
		{ EN_ITEM_KIND.EN_COS_AKAZUKIN, EN_ITEM_KIND.EN_FLOWR_HG, EN_ITEM_KIND.EN_RS3 },
		{ EN_ITEM_KIND.EN_COS_CHINA   , EN_ITEM_KIND.EN_TRMPET_AR, EN_ITEM_KIND.EN_RD3}
	};
	
	//! C2エリアのドロップアイテム
	public EN_ITEM_KIND[,] C2AreaDropItem = new EN_ITEM_KIND[,]
	{
		{EN_ITEM_KIND.EN_AR3   , EN_ITEM_KIND.EN_FLOWR_HG, EN_ITEM_KIND.EN_OY3 },
		{EN_ITEM_KIND.EN_COS_CANDY, EN_ITEM_KIND.EN_COS_ALICE     , EN_ITEM_KIND.EN_RS3 },
		{EN_ITEM_KIND.EN_COS_KIMONO   , EN_ITEM_KIND.EN_COS_GUNDAM, EN_ITEM_KIND.EN_SW3 },
		{EN_ITEM_KIND.EN_COS_RABBIT, EN_ITEM_KIND.EN_CAT_AR       , EN_ITEM_KIND.EN_RD3 },
		{EN_ITEM_KIND.EN_TRMPET_AR, EN_ITEM_KIND.EN_KANOKE_RL     , EN_ITEM_KIND.EN_RL3 },
		{EN_ITEM_KIND.EN_RS3       , EN_ITEM_KIND.EN_DRAGON_AR    , EN_ITEM_KIND.EN_OY4 },
		{EN_ITEM_KIND.EN_RD3   , EN_ITEM_KIND.EN_COS_ALICE, EN_ITEM_KIND.EN_RS4 },
		{EN_ITEM_KIND.EN_TRMPET_AR   , EN_ITEM_KIND.EN_HORAGAI_HG    , EN_ITEM_KIND.EN_SW4 },
		{EN_ITEM_KIND.EN_AR3   , EN_ITEM_KIND.EN_COS_WITCH          , EN_ITEM_KIND.EN_RD4 },
		{EN_ITEM_KIND.EN_RL3, EN_ITEM_KIND.EN_COS_GUNDAM, EN_ITEM_KIND.EN_MACHINE_RL}
	};
	
	//! C3エリアのドロップアイテム
	public EN_ITEM_KIND[,] C3AreaDropItem = new EN_ITEM_KIND[,]
	{
		{EN_ITEM_KIND.EN_AR3   , EN_ITEM_KIND.EN_FLOWR_HG, EN_ITEM_KIND.EN_OY3 },
		{EN_ITEM_KIND.EN_COS_CANDY, EN_ITEM_KIND.EN_COS_ALICE     , EN_ITEM_KIND.EN_RS3 },
		{EN_ITEM_KIND.EN_COS_KIMONO   , EN_ITEM_KIND.EN_COS_GUNDAM, EN_ITEM_KIND.EN_SW3 },
		{EN_ITEM_KIND.EN_COS_RABBIT, EN_ITEM_KIND.EN_CAT_AR       , EN_ITEM_KIND.EN_RD3 },
		{EN_ITEM_KIND.EN_TRMPET_AR , EN_ITEM_KIND.EN_KANOKE_RL    , EN_ITEM_KIND.EN_RL3 },
		{EN_ITEM_KIND.EN_RS3       , EN_ITEM_KIND.EN_DRAGON_AR    , EN_ITEM_KIND.EN_OY4 },
		{EN_ITEM_KIND.EN_RD3   , EN_ITEM_KIND.EN_COS_ALICE, EN_ITEM_KIND.EN_RS4 },
		{EN_ITEM_KIND.EN_TRMPET_AR   , EN_ITEM_KIND.EN_HORAGAI_HG    , EN_ITEM_KIND.EN_SW4 },
		{EN_ITEM_KIND.EN_AR3   , EN_ITEM_KIND.EN_COS_WITCH          , EN_ITEM_KIND.EN_RD4 },
		{EN_ITEM_KIND.EN_RL3, EN_ITEM_KIND.EN_COS_GUNDAM, EN_ITEM_KIND.EN_MACHINE_RL}
	};
	
	//! Awake処理
	void Awake()
	{
		// プレイヤー情報クラスを取得
		PDataMSc = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance;
		
		// 広告管理クラスを取得
		AdMSc = SingletonMonoBehaviour<AdManager>.Instance;
		
		// ボタンカウント
		BannerCount = 0;
		
		//!表示順処理用リスト初期化
		NowBanner = 0;

		// Holds the created buttons in creation order. SetPage and the paging buttons index this
		// list directly by the number NowBanner holds.
		AreaList = new List<Transform>();
	}

	/**
	 *  初期化処理
	**/
	void Start()
	{
		// Input starts locked. Update counts down these 0.5 seconds before any button, drag or
		// dialog action is accepted.
		ButtonLock    = true;
		ButtonLockCt  = 0.5f;
		BannerCount = 0;

		bool viewflg = true;
		// Covers areas 0 to 9. Area 10 is never in this loop and is only added by the i == 9
		// branch below.
		for (int i = 0; i < 10; i ++)
		{
			EN_AREA_STATUS st = PDataMSc.GameData.AreaStatus[i];
			// viewflg stays true until the first NOT_CLEAR area has been given a button. After
			// that, further NOT_CLEAR areas are skipped, while areas with any other status still
			// get one. Example: areas 0 to 3 cleared and the rest NOT_CLEAR gives buttons 0 to 4,
			// so BannerCount is 5.
			if (st != EN_AREA_STATUS.NOT_CLEAR || viewflg == true)
			{		// ロックされていないエリアと最初のロックエリアまではボタンを表示
				// エリアボタンを作成
				GameObject obj = NGUITools.AddChild(ScrollObj, PreScrollAreaObj);
				// DragBanner reads the area number back from this name, so the prefix and number
				// format must stay in step with it.
				obj.name = "ScrollAreaObj" + i;
				
				//! エリアボタンのＳＣを取得
				SelectAreaScript asSc = obj.GetComponent<SelectAreaScript>();
				
				//! エリアボタンのデータ設定
				asSc.SetAreaData( i, st );
				
				// エリアボタンリストに追加
				AreaList.Add( obj.transform );
				
				//! ボタン個数カウントアップ
				BannerCount ++;
				
				// The locked area that is shown is the one the player can attempt next, and it
				// ends the visible run of locked areas.
				if( st == EN_AREA_STATUS.NOT_CLEAR)
				{	// エリアボタンのロックがかかっていたら、ボタン表示を停止
					viewflg = false;
				}
				else
				{	// 最終エリアなら特別エリアのボタンも作成
					// The extra area 10 button exists only when area 9 is not NOT_CLEAR, and it is
					// given area 9's status.
					if (i == 9)
					{
						// エリアボタンを作成
						obj = NGUITools.AddChild(ScrollObj, PreScrollAreaObj);
						obj.name = "ScrollAreaObj" + 10;

						//! エリアボタンのＳＣを取得
						asSc = obj.GetComponent<SelectAreaScript>();

						//! エリアボタンのデータ設定
						asSc.SetAreaData( 10, st );

						// エリアボタンリストに追加
						AreaList.Add( obj.transform );

						//! ボタン個数カウントアップ
						BannerCount ++;
					}
				}
			}
		}

		//! オブジェクト画面センター配置関数を設定
		ScrollCenter.onCenter = DragBanner;

		// ポイント表示
		PointDraw();
		
		// フェードインスタート
		FadeObj.SetActive( true );
		
		// ストアボタン表示の設定
		PDataMSc.CheckStoreNew( UpObj );
		
		// Newバッジ表示の設定
		PDataMSc.CheckNewBadge( NewObj );
		
		// バナー広告表示
		AdMSc.ShowCustomBanner();

		// SetPage stores the old value of NowBanner, so -1 makes the first call snap the centred
		// button to full size instead of tweening it.
		NowBanner = -1;
		
		// 全開クリエリアＮｏがボタンの総数を超えていたら全開エリアＮｏとEXエリアＮｏを最大値に制限する
		if( (AreaList.Count - 1) < PDataMSc.GameData.ZenkaiAreaNo )
		{
			// Keeps the saved area inside the list. Example: with 5 buttons and a saved area of 7,
			// both saved numbers become 4, and SetPage can then index AreaList.
			PDataMSc.GameData.ZenkaiAreaNo = AreaList.Count - 1;
			PDataMSc.GameData.ExZenkaiAreaNo = PDataMSc.GameData.ZenkaiAreaNo;
		}
		
		StartCoroutine(SetScrollCoroutine());
	}

	/**
	 *  初期座標設定コルーチン
	**/
	private IEnumerator SetScrollCoroutine()
	{
		// Waits one frame so that SetPage runs after the newly added buttons have had their own
		// Start, and not inside this Start.
		yield return null;
		SetPage( PDataMSc.GameData.ZenkaiAreaNo );
	}
	
	/**
	 *  更新処理
	**/
	void Update()
	{
		// ボタンロック中の処理
		if ((ButtonLock == true) && (ButtonLockCt >= 0))
		{		// ボタン処理のロック
			// ロック経過時間をマイナス
			ButtonLockCt -= Time.deltaTime;
			
			// Setting the count to -1 stops the countdown branch above. The lock then stays
			// released until a method sets it again.
			if (ButtonLockCt <= 0)
			{		// ボタンロックを解除
				ButtonLockCt = -1.0f;
				ButtonLock = false;
			}
		}
	}
	
	/**
	 *  ポイント表示処理
	**/
	private void PointDraw()
	{
		// The format adds thousands separators and shows at least one digit, so 1234567 becomes
		// "1,234,567" and 0 becomes "0".
		PointLabel.text = string.Format("{0:#,##0}", PDataMSc.GameData.Point );
		KyoukaPointLabel.text = string.Format("{0:#,##0}", PDataMSc.GameData.SkinTicket );
	}

	/**
	 *  ドラッグ後の表示センターに配置されたオブジェクトの処理
	**/
	public void DragBanner( GameObject obj )
	{
		// ボタンロック中の処理
		if (CheckButton() == true) return;

		// 選択の配置したボタンのオブジェクト名を取得
		string selectobjname = obj.name;
		// ボタンオブジェクト名から数値以外の文字を取り除く
		string selectnum = selectobjname.Replace("ScrollAreaObj", string.Empty);
		// オブジェクト名から配置されたボタン番号を取得
		int selectbanner = int.Parse(selectnum);
		
		// DragBanner is the UICenterOnChild callback. It strips the "ScrollAreaObj" prefix from
		// the centred object's name and parses the rest, so "ScrollAreaObj10" gives 10. int.Parse
		// throws if the rest is not a number. Re-centring the button that is already selected does
		// nothing.
		if(selectbanner == NowBanner)
		{		// 同じボタンを選択していたらなにもしない
			return;
		}
		
		SetPage( selectbanner );
	}
	
	/**
	 *  エリアボタンページ設定処理
	**/
	public void SetPage( int no )
	{
		// old_banner keeps the previous selection so the loop below can shrink only that button.
		// It is -1 on the first call from Start.
		int old_banner = NowBanner;
		NowBanner = no;

		// no is used directly as the AreaList index, so it must lie between 0 and AreaList.Count -
		// 1.
		ScrollCenter.CenterOn(AreaList[NowBanner]);
		
		for(int i=0; i<BannerCount; i++)
		{
			// Only two buttons change here: the newly selected one grows and the previous one
			// shrinks. The others keep their small default look from SetAreaData.
			if((i == NowBanner))
			{		// 表示アイテムが場所に配置されたアイテムだったら
				// アイテムのＡｃｔｉｖｅをＯｎに設定
				if(old_banner == -1)
				{
					// On the first call the enlarged state is set directly with no tween: full
					// scale, and depth 3 and 4 so the button draws above its neighbours at 1 and
					// 2.
					SelectAreaScript sc = AreaList[i].gameObject.GetComponent<SelectAreaScript>();
					sc.BackSprite.gameObject.transform.localScale = Vector3.one;
					sc.BackSprite.depth = 3;
					
					for(int j=0; j<3; j++)
					{
						sc.DropItemSp[j].depth = 4;
					}
				}
				else
				{
					AreaList[i].gameObject.SetActive(true);
					SelectAreaScript sc = AreaList[i].gameObject.GetComponent<SelectAreaScript>();
					sc.ScaleChange( true );
				}
			}
			else if(i == old_banner)
			{		// 以前表示していたアイテムだったら
				// When no equals old_banner, the first branch above is taken, so this shrink is
				// skipped and the button stays enlarged.
				AreaList[i].gameObject.SetActive(true);
				SelectAreaScript sc = AreaList[i].gameObject.GetComponent<SelectAreaScript>();
				sc.ScaleChange( false );
			}
		}
		
		
		// The area 10 button has no mission or challenge content, so both buttons are hidden and
		// made untouchable, and its New badge is turned off.
		if (NowBanner == 10)
		{	// 特別ボタンの時、ミッション表示を修正
			MissionView(false);
			ChallengeButtonView(0);
			ChallengeNewObj.SetActive(false);
		}
		else
		{	// ミッション表示を元に戻す
			MissionView(true);
			// 現在表示中のエリアでロックがかかっていたら強敵ボタンを非表示に設定
			if (PDataMSc.GameData.AreaStatus[NowBanner] == EN_AREA_STATUS.NOT_CLEAR)
			{	// 強敵ボタンは表示しない
				ChallengeButtonView(0);
			}
			else
			{	// 強敵ボタンを設定に合わせて表示
				ChallengeButtonView(1);
			}
			
			// The New badge follows the saved flag for this area. ChallengeButtonOn clears that
			// flag when the dialog is opened.
			if (PDataMSc.GameData.ChallengeNewFlg[NowBanner] == true)
			{
				ChallengeNewObj.SetActive( true );
			}
			else
			{
				ChallengeNewObj.SetActive( false );
			}

		}
		
	}
	
	/**
	 *  ミッションボタンの表示と非表示の設定処理
	 * @param flg true = 表示、false = 非表示 
	**/
	private void MissionView( bool flg )
	{
		// Disabling the collider blocks touches, and alpha 0 hides the sprite. The object itself
		// stays active.
		MissionObj.GetComponent<BoxCollider>().enabled = flg;

		if( flg == true )
		{
			MissionObj.GetComponent<UISprite>().alpha = 1.0f;
		}
		else
		{
			MissionObj.GetComponent<UISprite>().alpha = 0.0f;
		}
	}
	
	/**
	 *  強敵ボタンの表示と非表示、タッチの有効無効を設定する処理
	 * @param kind ボタン設定の種類 0 = 非表示 1 = 表示
	**/
	private void ChallengeButtonView( int kind )
	{
		// kind 0 hides the challenge button and disables its touch. Any other value shows it and
		// enables touch.
		if (kind == 0)
		{	// 非表示
			ChallengeObj.GetComponent<BoxCollider>().enabled = false;
			ChallengeObj.GetComponent<UISprite>().alpha = 0.0f;
		}
		else
		{	// 表示
			ChallengeObj.GetComponent<BoxCollider>().enabled = true;
			ChallengeObj.GetComponent<UISprite>().alpha = 1.0f;
		}
	}
	
	/**
	 *  エリアボタン次ページボタンオンの処理
	**/
	public void NextAreaClick()
	{
		// ボタンロック中の処理
		if (CheckButton() == true) return;

		// クリックＳＥ
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK, false);

		// At the last button this does nothing more, although the click sound has already played.
		// BackAreaClick stops the same way at index 0.
		if((NowBanner == BannerCount-1))	return;
		
		SetPage(NowBanner+1);
	}
	
	/**
	 *  エリアボタン前ページボタンオンの処理
	**/
	public void BackAreaClick()
	{
		if (CheckButton() == true) return;

		// クリックＳＥ
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK, false);

		if(NowBanner == 0)	return;
		
		SetPage(NowBanner-1);
	}

	/**
	 *  ボタンのタッチ確認処理
	**/
	bool CheckButton()
	{
		//! ボタンロック中ならなにもしない
		if(ButtonLock == true)
		{
			// Returns ButtonLock as it is. Whether the countdown has ended is handled only in
			// Update.
			return true;
		}

		return false;
	}

	/**
	 *  エリアボタンが押された時の処理
	**/
	public void StartButtonOn( int area_no, int ch_no )
	{
		//! ボタンロック中ならなにもしない
		if (CheckButton() == true) return;

		//! クリックＳＥ
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK, false);

		//! ボタンをロックしてロック時間を不限にしておく
		ButtonLock = true;
		// A count of -1 means Update never releases this lock, so no more input is taken while the
		// scene changes.
		ButtonLockCt = -1.0f;

		// 選択したエリアと着せ替えキャラ番号を記憶しておく
		PDataMSc.SelectArea		= area_no;
		// ch_no is 0 when the area button is pressed, or the challenge kind + 1 when the call
		// comes from ChallengeDialogCallBack.
		PDataMSc.SelectShuukai	= ch_no;

		// 全開クリアエリアをここでプレイを開始したエリアに変更しておく
		PDataMSc.GameData.ZenkaiAreaNo = area_no;
		// ZenkaiAreaNo makes the next visit to this screen centre this area. ShareStageClear reads
		// ExZenkaiAreaNo, where the value 10 selects the special-area message.
		PDataMSc.GameData.ExZenkaiAreaNo = area_no;

		StartCoroutine(ChangeGameGamen("ChangeMainScene"));
	}

	/**
	 *  小判所持数上げるよボタンがクリックされた時の処理
	**/
	public void KyoukaButtonOn()
	{
		// ボタンロック中の処理
		if (CheckButton() == true) return;

		// バナー広告非表示処理
		AdMSc.HideCustomBanner();

		//! クリックＳＥ
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK, false);

		// The upgrade dialog is created under FrontPanelObj. This does not set ButtonLock;
		// StoreClose is reached through the callback when the dialog reports back.
		GameObject gobj = NGUITools.AddChild( FrontPanelObj, PreUpGradeObj );
		UpgradeGamenScript usc = gobj.GetComponent<UpgradeGamenScript>();
		// The dialog's bool result is passed through BackKyoukaDialog to StoreClose.
		usc.SetCallBackFunc( ((bool powerup_flg) => { BackKyoukaDialog( powerup_flg ); }) );
	}

	/**
	 *  アップグレードダイアログを閉じた時の処理
	**/
	private void BackKyoukaDialog( bool flg )
	{
		// アップグレート後処理
		StoreClose( flg );
	}

	/**
	 *  妖気アップダイアログを閉じた時の処理
	**/
	private void StoreClose( bool powerup_flg )
	{
		// ポイント表示
		PointDraw();

		// ストアニューマーク表示
		PDataMSc.CheckStoreNew( UpObj );

		// バナー広告表示処理
		AdMSc.ShowCustomBanner();

		// This release also ends any start-up countdown still running, because the count is set
		// straight to -1.
		ButtonLockCt = -1.0f;
		ButtonLock = false;
	}

	/**
	 *  装備品ボタンがクリックされた時の処理
	**/
	public void SoubiButtonOn()
	{
		// ボタンロック中の処理
		if (CheckButton() == true) return;

		// バナー広告非表示処理
		AdMSc.HideCustomBanner();

		//! クリックＳＥ
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK, false);

		// 装備品ページ
		GameObject soubiPage = NGUITools.AddChild( FrontPanelObj, PreSoubiObj );
		// The dialog's bool result is not used by BackSoubiDialog. Closing it only refreshes
		// points, shows the banner again and releases the lock.
		EquipmentScript ESc = soubiPage.GetComponent<EquipmentScript>();
		ESc.SetCallBackFunc( ((bool flg) => { BackSoubiDialog( flg ); }) );

		// NEWバッジのチェック
		PDataMSc.ClearNewBadge( NewObj );
	}

	/**
	 *  装備品ダイアログを閉じた時の処理
	**/
	private void BackSoubiDialog( bool flg )
	{
		// ポイント表示
		PointDraw();

		// バナー広告表示処理
		AdMSc.ShowCustomBanner();
		
		// ボタンロック中の強制解除処理
		ButtonLockCt = -1.0f;
		ButtonLock = false;
	}
	
	/**
	 *  強敵ボタンが押されたの処理
	 *  強敵選択ダイアログを表示するだけ
	**/
	public void ChallengeButtonOn()
	{
		// ボタンロック中の処理
		if (CheckButton() == true) return;

		// バナー広告非表示処理
		AdMSc.HideCustomBanner();

		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK, false);

		// 指定のエリアのステータスに合わせて押せる強敵ボタンを制限して表示
		// 挑戦選択ダイアログ作成
		GameObject gobj = NGUITools.AddChild( FrontPanelObj, PreChallengeDialogObj );
		ChallengeDialogScript Csc = gobj.GetComponent<ChallengeDialogScript>();
		Csc.SetButtonCallBack((int kind) => { ChallengeDialogCallBack( kind ); });
		
		// Maps the selected area's clear status to the number passed to the dialog: C3_CLEAR or
		// C2_CLEAR gives 3, C1_CLEAR gives 2, NORMAL_CLEAR gives 1, and any other status gives 0.
		if ((PDataMSc.GameData.AreaStatus[NowBanner] == EN_AREA_STATUS.C3_CLEAR) || (PDataMSc.GameData.AreaStatus[NowBanner] == EN_AREA_STATUS.C2_CLEAR))
		{	// C３チャレンジまでクリア
			Csc.SetChallengeButton(3, NowBanner);
		}
		else if (PDataMSc.GameData.AreaStatus[NowBanner] == EN_AREA_STATUS.C1_CLEAR)
		{	// C２チャレンジまでクリア
			Csc.SetChallengeButton(2, NowBanner);
		}
		else if (PDataMSc.GameData.AreaStatus[NowBanner] == EN_AREA_STATUS.NORMAL_CLEAR)
		{	// C１チャレンジまでクリア
			Csc.SetChallengeButton(1, NowBanner);
		}
		else
		{	// クリアしていなければ挑戦できない
			Csc.SetChallengeButton(0, NowBanner);
		}
		
		
		// Opening the dialog clears and saves the area's New flag, so the badge stays off in later
		// SetPage calls.
		if( PDataMSc.GameData.ChallengeNewFlg[NowBanner] == true )
		{	// 今回開放フラグがONだったらフラグをOFFにしてＮＥＷ表示をOFFにする
			PDataMSc.GameData.ChallengeNewFlg[NowBanner] = false;
			PDataMSc.SaveData();
			
			ChallengeNewObj.SetActive( false );
		}
	}

	/**
	 *  チャレンジボタンをクリックしたた時の呼び出しされる処理
	**/
	private void ChallengeDialogCallBack( int kind )
	{
		//! クリックＳＥ
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK, false);

		// A kind of 3 means cancel and only shows the banner again. Any other kind starts the
		// selected area with ch_no kind + 1, so kind 0 gives 1.
		if ( kind != 3 )
		{		// 挑戦ボタンが選ばれたらエリア開始処理
			//! エリアボタンが押された時の処理
			StartButtonOn( NowBanner, 	kind + 1 );
		}
		else
		{		// チャレンジキャンセルだった場合はバナー広告表示処理
			AdMSc.ShowCustomBanner();
		}
	}
	
	/**
	 *  ミッションボタンが押されたの処理
	 *  状態表示ダイアログを表示するだけ
	**/
	public void MissionButtonOn()
	{
		// ボタンロック中の処理
		if (CheckButton() == true) return;

		//! クリックＳＥ
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK, false);

		AdMSc.HideCustomBanner();

		// ステージミッション作成
		GameObject gobj = NGUITools.AddChild( FrontPanelObj, PreMissionDialogObj );
		MissionDialogScript msc = gobj.GetComponent<MissionDialogScript>();
		// The dialog's callback value is ignored here. Closing it plays the click sound and shows
		// the banner again.
		msc.SetButtonCallBack((int kind) => { MissionDialogCallBack( kind ); });

		// 現在表示しているのエリアを渡す
		msc.SetMissionDialog( NowBanner, false );
	}

	/**
	 *  ミッションボタンをクリックしたた時の呼び出しされる処理
	**/
	private void MissionDialogCallBack( int kind )
	{
		//! クリックＳＥ
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK, false);

		// バナー広告表示処理
		AdMSc.ShowCustomBanner();
	}

	/**
	 *  メニューボタンを押したときにホーム画面に戻る
	**/
	public void BackHomeButtonOn()
	{
		//! ボタンロック中ならなにもしない
		if (CheckButton() == true) return;

		//! ボタンをロックしてロック時間を不限にしておく
		ButtonLock = true;
		// The lock never expires here, so the screen takes no more input until TitleScene loads.
		ButtonLockCt = -1.0f;

		// 全面広告を表示するフラグをＯＮにしておく
		PDataMSc.ZenmenKoukokuFlg = true;
		
		//! クリックＳＥ
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK, false);
		
		StartCoroutine(ChangeGameGamen("TitleScene"));
	}

	/// <summary>
	/// Turns the fade overlay off. Nothing in this class calls it.
	/// </summary>
	public void FadeInEnd()
	{
		FadeObj.SetActive( false );
	}

	private void FadeOutEnd( )
	{
		// FadeOutEnd is the fade tween's finish handler. Allowing activation here lets the
		// preloaded scene replace this one only once the screen has faded.
		Async.allowSceneActivation = true;
	}

	/**
	 *  画面切り替え処理のコルーチン
	**/
	private IEnumerator ChangeGameGamen( string scene_name )
	{
		// 不要なアセットをアンロード
		Resources.UnloadUnusedAssets();
		
		// ガベコレでメモリを解放する
		System.GC.Collect();
		System.GC.WaitForPendingFinalizers( );	// この行はガベコレの処理を確実に終了させるためのものです
		System.GC.Collect();

		// With activation switched off, the scene loads in the background and waits until
		// FadeOutEnd releases it.
		Async = SceneManager.LoadSceneAsync( scene_name );
		Async.allowSceneActivation = false;

		// Progress stops at about 0.9 while activation is held, so 0.899 is used as "loaded". The
		// loop checks again on each later frame.
		while( Async.progress < 0.899f )							// シーン読み込み中は.9で止まっている？
		{
			yield return new WaitForSeconds(0.0f);
		}

		// バナー広告非表示処理
		AdMSc.HideCustomBanner();

		TweenAlpha ta = FadeObj.GetComponent<TweenAlpha>();
		// EventDelegate.Set replaces any existing onFinished handlers, so FadeOutEnd is the only
		// one that runs.
		EventDelegate.Set( ta.onFinished, FadeOutEnd );

		ta.enabled = true;
		FadeObj.SetActive( true );
		// Plays the alpha tween backwards, and its end triggers FadeOutEnd.
		ta.PlayReverse();
	}
}
