/*
 * Runs the result screen that follows a play: Start fills in the score labels, decides which
 * full-screen ad, custom banner and present button to show, saves the data and sends the rank. It
 * then opens at most one dialog and queues the rest through the On flags. Each dialog's callback
 * calls ViewDialog, which opens the next pending dialog in a fixed order: skin drop, rare monster,
 * mission, new clear. ButtonLock and ButtonLockCt, shared by every method here, gate the screen's
 * buttons while a dialog, a movie ad or a scene change is in progress. Update polls the
 * player-data singleton to learn when a rewarded movie has ended and when the rank has changed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

/// <summary>
/// Works mostly through the PlayerDataManagerScript and AdManager singletons, which are read in
/// Start and must exist before this scene loads.
/// </summary>
public class ResultManagerScript : MonoBehaviour {

	// ======================================================
	// ---- 定数宣言 ----

	//---- 階数→ステージクリア番号の表示 ----
	int[] StagenoToViewNo = new int[] { 0,1,2,3,5,6,7,8,10,11,12,13,15,16,17,18,20,21,22,23,24,
										26,27,28,29,30,32,33,34,35,36,38,39,40,41,42,44,45,46,47,48,
										50,51,52,53,54 };
											//ステージが複数あるからここいらないけど

	//---- エリア何クリア番号の表示 ----
	int[] AreaClearViewNo = new int[] { 4,9,14,19,25,
										31,37,43,49,55 };
												//ステージが複数あるからここいらないけど

	// ======================================================
	// ---- 変数宣言 ----

	//---- データ ----
	public UILabel TotalScoreLabel;
	public UILabel HiScoreLabel;
	public UILabel NowScoreLabel;

	public UILabel RankingLabel;		//何位かのラベル
	public UILabel LankingTextLabel;	//ラベル

	public GameObject UIFrontCameraObj;
	public GameObject PresentObj;

	/// <summary>
	/// Cached in Start; almost every method reads or writes its GameData, so nothing here may run
	/// before Start.
	/// </summary>
	private PlayerDataManagerScript PDataMSc;
	private AdManager AdMSc;

	/// <summary>
	/// While true, CheckButton makes every public button handler return at once.
	/// </summary>
	private bool ButtonLock;
	/// <summary>
	/// A value of zero or more counts down in Update and releases the lock when it reaches zero; -1
	/// holds the lock until a callback clears it.
	/// </summary>
	private float ButtonLockCt;

	public GameObject PreReviewDialogObj;

	public GameObject PreDougaDialogObj;
	public GameObject PreDougaNGDialogObj;
	/// <summary>
	/// Set only when this screen starts a movie ad, so Update restores the sound setting only for
	/// movies it muted itself.
	/// </summary>
	private bool DougaOn_Flg;
	public GameObject PrePointUpParticle;

	/// <summary>
	/// Both values are written by StageClearTextView; Start compares them to choose the bad-score
	/// icon.
	/// </summary>
	[HideInInspector]
	public int StageClearStartNo;
	[HideInInspector]
	public int StageClearEndNo;
	public GameObject PreResultStageClerObj;

	public UISprite KanjyouSprite;
	public GameObject StoreBadgeObj;
	public GameObject NewBadgeObj;
	public GameObject HighScoreObj;
	public GameObject HighScoreAnimeObj;

	// ----ダイアログ表示系---
	private bool SkinDialogOnFlg;
	/// <summary>
	/// Each On flag marks a dialog still waiting to be shown; the matching view method clears its
	/// flag before checking, so a dialog is tried at most once per flag set.
	/// </summary>
	private bool RareMonDialogOnFlg;
	/// <summary>
	/// Rolled when the rare monster dialog opens and granted in Update only if the movie succeeds.
	/// </summary>
	private int RareMonOkGetTicketNum;
	/// <summary>
	/// Tells Update and DougaNGDialogCallBack whether the current movie came from the present
	/// button or the rare monster dialog.
	/// </summary>
	private EN_DOUGA_KIND DougaKind;

	private bool MissionDialogOnFlg;

	private bool NewClearDialogOnFlg;

	public GameObject PreSkinDialog;
	public GameObject PreMissionDialog;
	public GameObject PreNewClearDialog;
	public GameObject PreRareMonDialog;
	public GameObject PreRareMonOKDialog;

	//---- ゲーム遷移で使うの ----
	public GameObject FadeObj;
	/// <summary>
	/// Kept in a field so FadeOutEnd can allow activation once the fade finishes.
	/// </summary>
	private AsyncOperation Async;

	public GameObject PreHowToDialog;

	public UISprite RestartButtonSprite;

	//---- お店と装備 ----
	public GameObject PreUpgradeGameObj;
	public GameObject PreSoubiObj;
	/// <summary>
	/// Set in Start from the result flags and reset to 0 by NewClearView after it has shown the
	/// dialog.
	/// </summary>
	private int NewClearDialogSt;		//0：終了 1:Area 2：クリア

	[HideInInspector]
	public UpgradeGamenScript UpgradeSc;
	[HideInInspector]
	public EquipmentScript EquipmentSc;

	[HideInInspector]
	public bool StoryTextFlg;

	//---- 黒い画面 ----

	public GameObject PreBlackBack;
	/// <summary>
	/// Only one instance is tracked; BlackBackOff destroys whichever was created last.
	/// </summary>
	private GameObject BlackBackObj;

	/// <summary>
	/// True only while the full-screen ad drawn over the black back is up, so BlackBackOff shows
	/// the banner again only then; every path that hides the banner for something else clears it.
	/// </summary>
	private bool BackCustomKoukokuFlg;

	// ======================================================
	void Start () {

		// ---- 初期化 ----
		bool save_on = false;				//データセーブの必要性

		// Start also fills in the labels and chooses the ads and dialogs before the screen can be
		// used.
		Application.targetFrameRate = 30;	//30FPS

		PDataMSc =  PlayerDataManagerScript.Instance;
		AdMSc = AdManager.Instance;

		// At 30 FPS this 0.5 second lock lasts about 15 frames, so a tap carried over from the
		// previous scene is ignored.
		ButtonLock = true;
		ButtonLockCt = 0.5f;

		DougaOn_Flg = false;

		StageClearStartNo = 0;
		StageClearEndNo = 0;

		SkinDialogOnFlg = false;
		MissionDialogOnFlg = false;
		NewClearDialogOnFlg = false;
		RareMonDialogOnFlg = false;
		RareMonOkGetTicketNum = 0;

		NewClearDialogSt = 0;

		StoryTextFlg = false;

		// When UrawazaFlg is set, no BGM is started here.
		if(PDataMSc.UrawazaFlg == false){
			SoundManager.Instance.PlayBGM(EN_BGM_KIND.BGM_RESULT);
		}

		// ---- フェードアウト ----

		FadeObj.SetActive(true);			//フェードアウトのゲームオブジェクトを表示

		// ---- スコア ----

		//---- 今回のポイントを表示 ---- :000.000
		NowScoreLabel.text = string.Format("{0:#,##0}",PDataMSc.KonkaiPoint);

		//---- 手持ちの全ポイントを表示 ----
		TotalScoreLabel.text = string.Format("{0:#,##0}",PDataMSc.GameData.Point);
		// Labels use thousands separators; for example 1234567 becomes "1,234,567".
		HiScoreLabel.text = string.Format("{0:#,##0}",PDataMSc.GameData.MaxPoint);

		// Hides both ranking labels when no rank is known yet; Update calls it again once
		// RankingKousin is set.
		RankingView();

		// ---- admobの初期化だけ行う ----
		if(AdMSc.InitAdmobZenmenFlg == false){
			// The interstitial is requested only once, and the flag stored on AdManager keeps it
			// from being requested again on later results.
			AdMSc.RequestInterstitial();
			AdMSc.InitAdmobZenmenFlg = true;
		}

		// ---- ゲーム下部のカスタムバナー表示｜全面広告 ----

		bool stview_flg = StageClearTextView();		//剛震ビュー表示フラグ
		bool present_flg = false;		//プレゼント秤表示するかどうか

		// The present button and a full-screen ad appear only when MovieKoukokuCt has reached zero
		// and a movie is ready; the count is then set back to 3.
		if(PDataMSc.GameData.MovieKoukokuCt <= 0){
			if(AdMSc.MoviewJyunbi()){
				PDataMSc.GameData.MovieKoukokuCt = 3;

				PresentObj.SetActive(true);
				save_on = true;
				present_flg = true;
			}else{
				// When no movie is ready, the count stays at zero, so the check runs again on the
				// next result.
				PDataMSc.GameData.MovieKoukokuCt = 0;
			}
		}else{
			PresentObj.SetActive(false);
		}

		// Nothing below may clear this flag after the alternate full-screen ad is started, except
		// a path that hides the banner for another dialog.
		BackCustomKoukokuFlg = false;
		if(present_flg){		//プレゼントボタンがあるときのみ表示
			// ZenmenKoukokuAdMobFlg swaps between the two kinds of full-screen ad: after an
			// interstitial it is set to true, so the next time the other kind is used, and that
			// kind sets it back. A stage clear forces the interstitial.
			if(PDataMSc.GameData.ZenmenKoukokuAdMobFlg ||stview_flg){
				AdMSc.ShowInterstitial();
				PDataMSc.GameData.ZenmenKoukokuAdMobFlg = false;
				AdMSc.ShowCustomBanner();		//カスタムバナー表示
			}else{
				// The black back covers the screen while the alternate ad runs; BlackBackOff
				// removes it and, with BackCustomKoukokuFlg set, shows the banner again.
				BlackBackOn();
				AdMSc.AdfuriZenmen(gameObject);
				PDataMSc.GameData.ZenmenKoukokuAdMobFlg = true;
				AdMSc.HideCustomBanner();		//カスタムバナー非表示

				BackCustomKoukokuFlg = true;
				Debug.Log("BackCustomKoukokuFlg = true");
			}

			// ZenmenKoukokuCt is reset to 3 whenever a full-screen ad is shown here.
			PDataMSc.GameData.ZenmenKoukokuCt = 3;

			save_on = true;
		}else{
			AdMSc.ShowCustomBanner();		//カスタムバナー表示
		}

		// This overrides every earlier choice, so the data is always saved below.
		save_on = true;

		//---- Analitics ----

		SetAnalitics(stview_flg);		//Analiticsにのみ

		// ---- エリアボス戦とFULLクリア戦以降フラグ (下のダイアログ表示より先に) ----
		if(PDataMSc.ResultNextAreaFlg || PDataMSc.ResultNewClearFlg){
			// A full new clear takes priority over an area clear when both flags are set.
			if(PDataMSc.ResultNewClearFlg){
				NewClearDialogSt = 2;
			}else{
				NewClearDialogSt = 1;
			}

			// RestartButton reads this sprite name to choose the area-select scene over a replay,
			// so the sprite name also serves as the screen's state.
			RestartButtonSprite.spriteName = "btn_next_area";

			PDataMSc.ResultNextAreaFlg = false;
			PDataMSc.ResultNewClearFlg = false;
		}

		// ---- アップグレード+xパワーアップ表示 ----
		if(PDataMSc.GameData.ReviewCt == 0 && stview_flg == false){

			// --- レビュー依頼 --- //
			BackCustomKoukokuFlg = false;
			// The review dialog wins over every other dialog; the others are only queued through
			// the flags and shown after ReviewCallBack.
			AdMSc.HideCustomBanner();

			Debug.Log ("レビュー依頼");

			// ---- ダイアログの表示(動画広告が表示されるか分かるように先回りして) ----

			GameObject ppup = NGUITools.AddChild(UIFrontCameraObj,PreReviewDialogObj);
			ppup.GetComponent<PopupScript>().SetButtonCallBack(ReviewCallBack);

			ButtonLock = true;
			// -1 keeps the lock on until ReviewCallBack releases it.
			ButtonLockCt = -1.0f;

			//--- レビュー依頼したらその後にダイアログを表示
			SkinDialogOnFlg = true;
			// Queued so ViewDialog can show them after the review answer.
			MissionDialogOnFlg = true;
			NewClearDialogOnFlg = true;

		}else if(stview_flg == true){
			//---- ステージクリア文章表示するならすぐに表示 ----
			SkinDialogOnFlg = true;
			// Queued for StageClearTextEnd, which calls ViewDialog once the stage clear text has
			// closed.
			MissionDialogOnFlg = true;
			NewClearDialogOnFlg = true;

			AdMSc.HideCustomBanner();		//カスタムバナー非表示

			// The next full-screen ad after a stage clear will be the interstitial.
			PDataMSc.GameData.ZenmenKoukokuAdMobFlg = false;		//新規なるとこれないんだよね・・・

		//---- 新皮膚表示 ----
		}else if(DropSkinView()){
			// The skin dialog was opened here, so only the later dialogs are queued for its
			// callback.
			MissionDialogOnFlg = true;
			NewClearDialogOnFlg = true;

			//おけーなかったらカスタムバナー表示
		}else{
			// Without a skin drop, the code tries the mission dialog and then the new clear dialog
			// directly, queueing any that follow.
			if(MissionView()){
				NewClearDialogOnFlg = true;
			}else{
				if(NewClearView() == false){

					// The banner is left hidden when the alternate full-screen ad is up, because
					// BlackBackOff shows it again later.
					if(BackCustomKoukokuFlg == false){
						AdMSc.ShowCustomBanner();		//カスタムバナー表示
					}
				}
			}
		}

		// ---- アイコン表示 ----
		if(PDataMSc.KonkaiPoint == PDataMSc.GameData.MaxPoint){
			// A score equal to the best score, including a new best score, takes priority over the
			// stage clear icon.
			SetKanjyouIcon(EN_KANJYOU_ICON.HISCORE);
		}else if(stview_flg == true || PDataMSc.AreaClearFlg == true){
			SetKanjyouIcon(EN_KANJYOU_ICON.STAGECLEAR);

		//関数にしないのはクリアしてないことあるから
		}else if(PDataMSc.GameData.StageClearNo != 0){
			// The end number is shifted by a fixed offset for lap 1, 2 or 3 before the comparison.
			// For example, on lap 1 with StageClearEndNo 10 and StageClearStartNo 20, chk_end_no
			// is 18, which is below 20, so the bad-score icon is shown.
			int chk_end_no = StageClearEndNo;
			if(PDataMSc.SelectShuukai == 1){
				chk_end_no += 8;
			}else if(PDataMSc.SelectShuukai == 2){
				chk_end_no += 16;
			}else if(PDataMSc.SelectShuukai == 3){
				chk_end_no += 26;
			}

			// If no branch sets the icon, the sprite's own setting is kept.
			if(chk_end_no < StageClearStartNo){
				SetKanjyouIcon(EN_KANJYOU_ICON.BADSCORE);
			}
		}

		//---- レアもしステージクリア以外でないかだと落ちるので ----
		RareMonDialogOnFlg = PDataMSc.RareTekiDialogOn;
		// Assigned only after the dialog choice above, so the flag is read only by a later
		// ViewDialog call from a callback or from StageClearTextEnd; the source flag is cleared so
		// it fires only once.
		PDataMSc.RareTekiDialogOn = false;

		// ---- データセーブ ----
		if(save_on){
			//ステージクリア番号は上で更新してます
			PDataMSc.SaveData();
		}

		// Badges are refreshed after the save, so they reflect the stored data.
		PDataMSc.CheckStoreNew(StoreBadgeObj);

		//文字の表示		大抵は数字のカンストするね☆
		if(PDataMSc.KonkaiPoint == PDataMSc.GameData.MaxPoint){
			// The animated label is shown only when the score equals the best score; otherwise the
			// static label is shown.
			HighScoreAnimeObj.SetActive(true);
		}else{
			HighScoreObj.SetActive(true);
		}

        SessionM.GetInstance().LogAction("day one");
        PDataMSc.CheckNewBadge(NewBadgeObj);

		// ---- バナー再生 ----
		AdMSc.ShowBanner();

		// ---- ランキング送信(WEBAPI) ----
		GameManagerScript.Instance.SendRank((long)PDataMSc.KonkaiPoint);

		// ---- 前回のプレイ階数 ----
        ulong pl = PDataMSc.GameData.PlayCt;
        // A PlayCt of zero is sent as 1.
        if (pl == 0)
        {
            // The day rank is sent with this count, not with the score.
            pl = 1;
        }

		// ---- 毎日ランキング送信(WEBAPI) ----
		// 前回のプレイ階数を送信する
		GameManagerScript.Instance.SendDayRank((long)pl);
    }
	
	// Update is called once per frame
	void Update () {
		// ボタンロック解除
		if (ButtonLock == true) {
			// A negative count means an indefinite lock, so only a lock with a timer is released
			// here.
			if (ButtonLockCt >= 0.0f) {
				ButtonLockCt -= Time.deltaTime;
				if (ButtonLockCt <= 0.0f) {
					ButtonLockCt = -1.0f;
					ButtonLock = false;
				}
			}			
		}

		//---- 動画広告系 -----
		if(PDataMSc.DougaClose == true){
			// The saved SoundMute setting is restored, not simply unmuted, because the mute was
			// added only for playback.
			if(DougaOn_Flg == true){
				DougaOn_Flg = false;
				SoundManager.Instance.SoundMute(PlayerDataManagerScript.Instance.GameData.SoundMute);
			}

			// Whether the movie succeeded comes from DougaOK, and DougaClose only signals that it
			// ended; both are cleared on every path so the reward is granted only once.
			if(PDataMSc.DougaOK == true){

				// ---- 動画広告の種類によって変わる ----

				if(DougaKind == EN_DOUGA_KIND.PRESENT){
					ulong get_point = 0;
					int skin_ticket = 0;
					// Computed before MovieMitaCt is raised, so the 4× reward goes to the view
					// made while the count is a non-zero multiple of 5.
					GetMovieKoukokuPoint(ref get_point,ref skin_ticket);

					//---- ポイントとチケットの付与 ----
					if(get_point != 0){
						PDataMSc.AddPoint(get_point);
					}

					PDataMSc.ChangeSkinTicket(skin_ticket);
					PDataMSc.GameData.MovieMitaCt += 1;

					//---- レビュー依頼 ----
					if(PDataMSc.GameData.MovieMitaCt == 5){
						// On the fifth completed movie, ReviewCt is set to 0, and the next result
						// then opens the review request in Start.
						PDataMSc.GameData.ReviewCt = 0;
					}

					//---- 所持金表示切り替え ----
					TotalScoreLabel.text = "" +string.Format("{0:#,##0}",PDataMSc.GameData.Point);

					PDataMSc.SaveData();

					//---- ポイント出てくるよ☆ ----
					NGUITools.AddChild(UIFrontCameraObj,PrePointUpParticle);
					SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_COIN,false);

					AdMSc.ShowCustomBanner();		//カスタムバナー表示

					PDataMSc.CheckStoreNew(StoreBadgeObj);
				}else{			//レア物モン
					// The ticket count was rolled in RareMonsDialogView, so the dialog's text and
					// the reward match.
					PDataMSc.ChangeSkinTicket(RareMonOkGetTicketNum);

					PDataMSc.SaveData();
					SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_COIN,false);

					PDataMSc.CheckStoreNew(StoreBadgeObj);

					// Its OK callback resumes the dialog chain.
					GameObject go = NGUITools.AddChild(UIFrontCameraObj,PreRareMonOKDialog);
					PopupScript ps = go.GetComponent<PopupScript>();

					ps.SetSetumei2("強化チケットを\n"+RareMonOkGetTicketNum+ " 枚 GET!");
					ps.SetButtonCallBack(RareMonDialogOKCallBack);
				}

				// The lock is released here by setting the count to 0.0, which Update skips
				// because the lock flag is already false.
				PDataMSc.DougaOK = false;
				PDataMSc.DougaClose = false;
				ButtonLock = false;
				ButtonLockCt = 0.0f;
			}else{
				// On failure, the NG dialog is shown; its callback either restores the present
				// button or continues the chain.
				Debug.LogError ("なんか動画広告が変だよ");

				PDataMSc.DougaOK = false;
				PDataMSc.DougaClose = false;

				DougaNGDialog();
			}
		}

		// Set elsewhere when a rank reply arrives; the labels are refreshed once and the flag is
		// cleared.
		if(PDataMSc.RankingKousin == true){
			RankingView();
			PDataMSc.RankingKousin = false;
		}
	}

	/// <summary>
	/// ---- レア物モンスター達成動画陽 ----
	/// </summary>
	private void RareMonDialogOKCallBack(int kind){
		// After the reward notice closes, the remaining queued dialogs may follow.
		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);

		ButtonLock = false;
		ButtonLockCt = -1.0f;

		ViewDialog();
	}

	/// <summary>
	/// ---- 今回がポイントが倍になるか ----
	/// </summary>
	private void GetMovieKoukokuPoint(ref ulong get_point,ref int skin_ticket){
		//---- 動画広告が5回に一回より4倍の動画広告 ----

		if(PDataMSc.GameData.MovieMitaCt % 5 == 0 && PDataMSc.GameData.MovieMitaCt != 0){
			// For a non-zero multiple of 5, this gives 4× MaxPoint times the EN_DOUGA_UP passive
			// value. For example, MaxPoint 1000 with a passive value of 1.5 gives 6000; the
			// fraction is cut off by the cast to ulong.
			get_point = (ulong)(((double)PDataMSc.GameData.MaxPoint * 4)*PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_DOUGA_UP]) ;
			skin_ticket = 1;
		}else{
			// Otherwise the reward is 2×; with the same inputs, that is 3000 points. Both cases
			// grant one skin ticket.
			get_point = (ulong)(((double)PDataMSc.GameData.MaxPoint * 2)*PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_DOUGA_UP]);
			skin_ticket = 1;
		}
	}

	/// <summary>
	/// ---- レア物モンスターのダイアログ ----
	/// </summary>
	private bool RareMonsDialogView(){
		// Cleared first so that a failed attempt does not try again in a later ViewDialog call.
		RareMonDialogOnFlg = false;

		// In the editor, the dialog is shown even when no movie is ready.
		if(AdMSc.MoviewJyunbi () == true || (Application.isEditor == true)){
			ButtonLock = true;
			ButtonLockCt = -1.0f;

			GameObject ppup = NGUITools.AddChild(UIFrontCameraObj,PreRareMonDialog);
			PopupScript ps = ppup.GetComponent<PopupScript>();

			// Update uses this to grant tickets instead of points when the movie closes.
			DougaKind = EN_DOUGA_KIND.RERAMON;

			//---- レア物もんたーのヨウそ ----
			if(PDataMSc.GameData.StageClearNo >=46){
				// Random.Range with ints excludes the upper bound, so this yields 5 to 10 and the
				// line below yields 2 to 4, matching the dialog text.
				RareMonOkGetTicketNum = Random.Range(5,11);

				ps.SetSetumei2("5〜10枚"+"\nプレゼント!");
			}else{
				RareMonOkGetTicketNum = Random.Range(2,5);

				ps.SetSetumei2("2〜4枚"+"\nプレゼント!");
			}
			ps.SetButtonCallBack(RareMonDialogCallBack);

			AdMSc.HideCustomBanner();		//カスタムバナー非表示
			BackCustomKoukokuFlg = false;

			return true;
		}

		return false;
	}

	/// <summary>
	/// ---- レア物モン    動画のダイアログのコールバック ----
	/// </summary>
	/// <param name="kind">Kind.</param>
	private void RareMonDialogCallBack(int kind){

		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);

		ButtonLock = false;
		ButtonLockCt = -1.0f;

		// Kind 0 starts the movie; any other answer skips it and continues the chain.
		if(kind == 0){
			DougaOn_Flg = true;

			// The debug flag fakes a successful movie, so Update grants the reward on the next
			// frame.
			if(GameManagerScript.Instance.DebugDougaFlg){		//テストフラグが立っているか
				PDataMSc.DougaClose = true;
				PDataMSc.DougaOK = true;        //一部実行されるでテストフラグがたててたらやらない
			}else{
				if(AdMSc.MoviewJyunbi () == true){
					SoundManager.Instance.SoundMute(true);
					SingletonMonoBehaviour<AdManager>.Instance.MovieRewardPlay();
				}else{
					DougaNGDialog();
				}
			}
		}else{
			// The lock is already off above, so these repeated lines change nothing.
			ViewDialog();

			ButtonLock = false;
			ButtonLockCt = -1.0f;

		}
	}

	/// <summary>
	/// ---- スキンドロップのビュー ----
	/// </summary>
	bool DropSkinView(){
		// Cleared first so the skin dialog is tried only once per flag set.
		SkinDialogOnFlg = false;

		// Only the first entry is checked; when it is EN_NON_ITEM, nothing dropped.
		if(PDataMSc.DropSkinData[0] == EN_ITEM_KIND.EN_NON_ITEM) return false;

		ButtonLock = true;
		ButtonLockCt = -1.0f;

		GameObject ppup = NGUITools.AddChild(UIFrontCameraObj,PreSkinDialog);

		SkinDropDialogScript skin_script = ppup.GetComponent<SkinDropDialogScript>();
		// The whole drop array is passed along with the new and rare flags.
		skin_script.SetSkinDialog(PDataMSc.DropSkinData,PDataMSc.NewSkinFlg,PDataMSc.RareDropFlg);
		skin_script.SetButtonCallBack(SkinDialogCallBack);

		AdMSc.HideCustomBanner();		//カスタムバナー非表示
		BackCustomKoukokuFlg = false;
		return true;
	}

	/// <summary>
	/// ---- スキンドロップダイアログのコールバック ----
	/// </summary>
	/// <param name="kind">Kind.</param>
	private void SkinDialogCallBack(int kind){
		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);

		ButtonLock = false;
		ButtonLockCt = -1.0f;

		ViewDialog();
	}

	/// <summary>
	/// ---- ミッションクリアダイアログ表示 ----
	/// </summary>
	/// <returns><c>true</c>, if view was missioned, <c>false</c> otherwise.</returns>
	bool MissionView(){
		// Cleared first, like the other view methods, so this dialog is tried once.
		MissionDialogOnFlg = false;

		if(PDataMSc.MissionClearView[0] == false && PDataMSc.MissionClearView[1] == false && PDataMSc.MissionClearView[2] == false &&
			PDataMSc.MissionClearView[3] == false && PDataMSc.MissionClearView[4] == false){
			// Returns false when none of the five mission entries was cleared this play.
			return false;
		}

		// The dialog shows the missions of the selected area.
		ButtonLock = true;
		ButtonLockCt = -1.0f;

		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_COIN,false);

		GameObject ppup = NGUITools.AddChild(UIFrontCameraObj,PreMissionDialog);
		MissionDialogScript ap = ppup.GetComponent<MissionDialogScript>();

		ap.SetButtonCallBack(MissionDialogCallBack);
		ap.SetMissionDialog(PDataMSc.SelectArea,true);

		AdMSc.HideCustomBanner();		//カスタムバナー非表示
		BackCustomKoukokuFlg = false;
		return true;
	}

	/// <summary>
	/// ---- ミッションクリアダイアログコールバック ----
	/// </summary>
	/// <param name="kind">Kind.</param>
	private void MissionDialogCallBack(int kind){
		ButtonLock = false;
		ButtonLockCt = -1.0f;

		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);

		ViewDialog();
	}

	/// <summary>
	/// ---- 新エリア解放とNewClear解放ダイアログ ----
	/// </summary>
	bool NewClearView(){
		// This is the last dialog in the chain, so its callback does not call ViewDialog.
		NewClearDialogOnFlg = false;

		// A state of 0 means the dialog was already shown or was never needed.
		if(NewClearDialogSt == 0){
			return false;
		}

		ButtonLock = true;
		ButtonLockCt = -1.0f;

		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);

		GameObject ppup = NGUITools.AddChild(UIFrontCameraObj,PreNewClearDialog);
		PopupScript popup_script = ppup.GetComponent<PopupScript>();

		// State 1 is an area clear, which also unlocks challenge Lv.1; state 2 is a full new
		// clear.
		if(NewClearDialogSt == 1){
			popup_script.SetSetumei("新しい章が\n解放されました。\n\nチャレンジLv.1が\n解放されました。");
		}else{
			popup_script.SetSetumei("新しいチャレンジが\n解放されました。");
		}

		// Reset so that a later ViewDialog call cannot show it a second time.
		NewClearDialogSt = 0;
		popup_script.SetButtonCallBack(NewClearDialogCallBack);

		AdMSc.HideCustomBanner();		//カスタムバナー非表示
		BackCustomKoukokuFlg = false;
		return true;
	}

	/// <summary>
	/// ---- 新エリア解放とNewClear解放ダイアログ ----
	/// </summary>
	/// <param name="kind">Kind.</param>
	private void NewClearDialogCallBack(int kind){
		ButtonLock = false;
		ButtonLockCt = -1.0f;

		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);

		// Ending the chain, this shows the banner directly, not through WaitShowCustomBanner.
		AdMSc.ShowCustomBanner();		//カスタムバナー表示
	}

	/// <summary>
	/// ---- 章テキスト表示なら章テキスト表示 ----
	/// </summary>
	bool StageClearTextView(){
		// Returns true when the stage clear text is shown, and also moves ViewClearNo and
		// StageClearNo forward.
		bool ret_flg = false;

		// Area 10 has no text; the early return also keeps the area index within the 10-entry
		// AreaClearViewNo table.
		if(PDataMSc.SelectArea == 10){			//クリアLv.2のエリアなら表示なし
			return false;
		}

		//スタートは今の最大値を表示
		StageClearStartNo = PDataMSc.GameData.ViewClearNo;

		//章クリア文だけ（次章解放）
		if(PDataMSc.AreaClearFlg == true){
			// An area clear uses the area's entry; a normal clear looks up the stage just cleared
			// in StagenoToViewNo.
			StageClearEndNo = AreaClearViewNo[PDataMSc.SelectArea];
		}else{
			StageClearEndNo = StagenoToViewNo[PDataMSc.KonkaiClearStageNo];
		}

		// After this +1, the end number is one past the last text to show, so the text is shown
		// only when it is greater than the number already shown.
		StageClearEndNo += 1;

		//おかしくないか調整
		if(StageClearEndNo - StageClearStartNo > 0){
			// Both values are capped at 56, but only when the end number is ahead of the start.
			if(StageClearEndNo >= 56){
				StageClearEndNo = 56;
			}

			if(StageClearStartNo >= 56){
				StageClearStartNo = 56;
			}
		}

		// A start value of 57 during the tutorial shows no text.
		if(PDataMSc.GameData.TutorialSt == 1 && StageClearStartNo == 57){
			Debug.Log ("こんなことないけどね");
			return false;
		}

		//---- ステージクリアがあるか ----
		if(StageClearEndNo > StageClearStartNo ||
			PDataMSc.GameData.TutorialSt == 1){
			// During the tutorial, the text is shown even if nothing new was cleared.
			ret_flg = true;
			NGUITools.AddChild(UIFrontCameraObj,PreResultStageClerObj);

			AdMSc.HideCustomBanner();		//カスタムバナー非表示
			BackCustomKoukokuFlg = false;
			StoryTextFlg = true;
		}

		//---- ステージカリノをクリアしてる----
		if(PDataMSc.GameData.ViewClearNo < StageClearEndNo){
			// For example, with ViewClearNo 6 and a looked-up entry of 7, the end number is 8, so
			// the text is shown and ViewClearNo becomes 8; replaying the same stage later gives 8,
			// which is not above 8, so nothing is shown.
			PDataMSc.GameData.StageClearNo = PDataMSc.KonkaiClearStageNo;
			PDataMSc.GameData.ViewClearNo = StageClearEndNo;
		}

		return ret_flg;
	}
		
	/// <summary>
	/// ---- ステージクリアテキストコールバック ----
	/// チュートリアルもやってくる
	/// </summary>
	/// <param name="kind">Kind.</param>
	public void StageClearTextEnd(bool cbannerflg = true){
		// Cleared before ViewDialog, because WaitShowCustomBanner does nothing while story text is
		// up.
		StoryTextFlg = false;
		ViewDialog(cbannerflg);
	}

	/// <summary>
	/// ---- チュートリアルで呼ばれる ----
	/// </summary>
	public void TutorialEnd(){
		// Shows the banner after a short delay and saves the data, without going through the
		// dialog chain.
		WaitShowCustomBanner();
		PDataMSc.SaveData();
	}

	/// <summary>
	/// ---- レビュー依頼コールバック ----
	/// </summary>
	/// <param name="kind">Kind.</param>
	private void ReviewCallBack(int kind){
		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);

		ButtonLock = false;
		ButtonLockCt = -1.0f;

		// Kind 0 opens the store page for the current platform; kind 1 declines for good; any
		// other answer delays the request.
		if(kind == 0){
			//---- レビュー依頼行ってみよ☆ ----
			if(Application.platform == RuntimePlatform.IPhonePlayer){
				string store_url;
				if(GameManagerScript.Instance.Deb_KoukokuFlg == false){
					store_url = "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_APP_STORE_ID&pageNumber=0&sortOrdering=2&mt=8";
				}else{
					store_url = "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_DEBUG_APP_STORE_ID&pageNumber=0&sortOrdering=2&mt=8";
				}

				Application.OpenURL(store_url);
			}else if(Application.platform == RuntimePlatform.Android){
				if(GameManagerScript.Instance.Deb_KoukokuFlg == false){
					Application.OpenURL("market://details?id=com.raltedex.silhouettegirl3");
				}else{
					Application.OpenURL("market://details?id=com.raltedex.silhouettegirl2");
				}
			}

			// A value of -1 means the request is never shown again, since Start checks only for 0.
			PDataMSc.GameData.ReviewCt = -1;
		}else if(kind == 1){
			PDataMSc.GameData.ReviewCt = -1;
		}else{
			// Sets the count to 10; this class does not change that value again.
			PDataMSc.GameData.ReviewCt = 10;
		}

		// The answer is saved at once, before the queued dialogs are checked.
		PDataMSc.SaveData();

		//---- 別表示になるかチェックし ----
		ViewDialog();
	}

	/// <summary>
	/// ---- ダイアログチェックしていく ----
	/// </summary>
	void ViewDialog(bool cbanner_on = true){

		//---- 新皮膚ドロップマネージャー ---- 
		if(SkinDialogOnFlg == true){
			// Each check returns once it has opened a dialog; the dialog's callback calls back
			// into here to open the next one.
			if(DropSkinView()){
				return;
			}
		}

		//---- レア物モンスター ----
		if(RareMonDialogOnFlg == true){
			if(RareMonsDialogView()){
				return;
			}
		}

		//---- ミッションクリア ----
		if(MissionDialogOnFlg == true){
			if(MissionView()){
				return;
			}
		}

		//---- 新エリア解放とNewClear解放ダイアログ ----
		if(NewClearDialogOnFlg == true){
			if(NewClearView()){
				return;
			}
		}

		//--- なにも表示するものがなかったら ----
		if(cbanner_on){
			// Reached only when no queued dialog opened; StageClearTextEnd can pass false to keep
			// the banner off.
			WaitShowCustomBanner();		//カスタムバナー表示
		}

	}

	/// <summary>
	/// 各種ボタン押した時に呼ぶ
	/// </summary>
	/// <returns><c>true</c>, if button was checked, <c>false</c> otherwise.</returns>
	private bool CheckButton(){

		// Only logs; the caller must return when this is true.
		if(ButtonLock == true) {
			Debug.Log ("ボタンロックしてるよ ButtonLockCt = " + ButtonLockCt);
		}

		// True means the caller must ignore the press.
		return ButtonLock;
	}

	// ---- ホームに戻るボタン ----
	public void HomeBackButton(){
		// The lock stays on, because the scene is about to change.
		if( CheckButton() )return;

		ButtonLock = true;
		ButtonLockCt = -1.0f;

		// This flag is left in PlayerDataManagerScript for the next scene to read.
		PDataMSc.ZenmenKoukokuFlg = true;
		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);

		StartCoroutine(ChangeGameGamen("TitleScene") );
	}

	/// <summary>
	/// ---- エリア選択に戻るボタン ----
	/// </summary>
	public void AreaSelectBackButton(){
		// Locked for good, because the scene is about to change.
		if(CheckButton())return;

		ButtonLock = true;
		ButtonLockCt = -1.0f;

		//---- エリア選択に帰る皮 ----
		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);

		StartCoroutine(ChangeGameGamen("AreaSelectScene") );
	}

	/// <summary>
	/// ---- ストアボタン押して行けるよ ----
	/// </summary>
	public void StoreButton(){
		// The lock is not taken here; StoreClose releases it when the store screen closes.
		if(CheckButton())return;

		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);

		AdMSc.HideCustomBanner();		//カスタムバナー非表示
		BackCustomKoukokuFlg = false;

		//ストアを開くよ☆ってか、モンスターエディットを使い回すよ☆
		GameObject updup;
		updup = NGUITools.AddChild(UIFrontCameraObj,PreUpgradeGameObj);
		// The store screen reports back through BackKyoukaDialog.
		UpgradeSc = updup.GetComponent<UpgradeGamenScript>();
		UpgradeSc.SetCallBackFunc(BackKyoukaDialog);
	}

	/// <summary>
	/// ---- 装備ボタン押すと来る ----
	/// </summary>
	public void SoubiButton(){
		if(CheckButton())return;

		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);

		AdMSc.HideCustomBanner();		//カスタムバナー非表示
		BackCustomKoukokuFlg = false;

		GameObject updup;
		updup = NGUITools.AddChild(UIFrontCameraObj,PreSoubiObj);
		// Uses the same close callback as the store screen.
		EquipmentSc = updup.GetComponent<EquipmentScript>();
		EquipmentSc.SetCallBackFunc(BackKyoukaDialog);

		// Opening the equipment screen clears its new badge.
		PDataMSc.ClearNewBadge(NewBadgeObj);
	}

	//変なのいるからこれ書いてあるからね
	private void BackKyoukaDialog(bool flg){
		// Passes the flag on to StoreClose for both the store screen and the equipment screen.
		StoreClose(flg);
	}

	/// <summary>
	/// ---- ストアを閉じるよ ----
	/// ドロップスキンダイアログの後に表示！
	/// パワーアップした？
	/// </summary>
	public void StoreClose(bool powerup_flg){

		//---- お金に変更あった -----
		TotalScoreLabel.text = "" +string.Format("{0:#,##0}",PDataMSc.GameData.Point);

		// Both badges are checked again, because purchases or equipment changes can affect them.
		PDataMSc.CheckStoreNew(StoreBadgeObj);
		PDataMSc.CheckNewBadge(NewBadgeObj);

		// No banner is shown while story text is on screen.
		if(StoryTextFlg == false){
			AdMSc.ShowCustomBanner();		//カスタムバナー
		}

		// Releases the lock whether or not a power-up was bought.
		ButtonLockCt = -1.0f;		//受付再開
		ButtonLock = false;
	}

	/// <summary>
	/// ---- Chatに行くボタン ----
	/// </summary>
	public void ChatButton(){

		// Opens an external page and does not take the lock.
		if(CheckButton())return;

		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);

		Application.OpenURL("https://web.lobi.co/game/silhouette_girl3");
	}


	/// <summary>
	///  ---- 説明ビュー ----
	/// </summary>
	/// <param name="kind">Kind.</param>
	private void SetumeiEndCallBack(int kind){
		// Shows the banner again and releases the lock.
		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);

		AdMSc.ShowCustomBanner();		//カスタムバナー
		ButtonLockCt = -1.0f;
		ButtonLock = false;
	}

	/// <summary>
	/// ---- 動画ダイアログを表示 ----
	/// </summary>
	private void SetMovieDialog(){
		
		//まずは、広告なしで先にスキン効果計算
		PDataMSc.SetSkinPassiveData();
		
		// Skin passive values are set first, because the point preview below is computed from
		// them.
		BackCustomKoukokuFlg = false;
		AdMSc.HideCustomBanner();		//カスタムバナー

		GameObject ppup = NGUITools.AddChild(UIFrontCameraObj,PreDougaDialogObj);
		PopupScript ps = ppup.GetComponent<PopupScript>();


		ps.SetButtonCallBack(DougaKaisiCallBack);

		// Set before the movie can start, so Update grants points and not tickets.
		DougaKind = EN_DOUGA_KIND.PRESENT;		//---ダイアログキンド記入

		//----広告何釣りカウントで変化するの？ -----
		//それにあわせて、文字も変化させるの？
		if(PDataMSc.GameData.MovieMitaCt % 5 == 0){
			// When the count is a multiple of 5, the label is moved and enlarged for the longer
			// text.
			Vector3 to_pos;

			string setumei1 = "";
			string setumei2 = "";

			ulong get_point = 0;
			int skin_ticket = 0;
			GetMovieKoukokuPoint(ref get_point,ref skin_ticket);

			string point_str = "" + string.Format("{0:#,##0}",get_point)+ " ポイント";

			//---- ダイアログ文章書き換え ----
			to_pos = ps.SetumeiLabel.gameObject.transform.localPosition;
			// 68 and 500 are fixed layout values for this dialog.
			to_pos.y = 68;
			ps.SetumeiLabel.gameObject.transform.localPosition = to_pos;

			ps.SetumeiLabel.height = 500;

			setumei1 = "と、強化チケットの\nプレゼントが届いてるわよ！！\n"+"すごーい！\n\n"+"これならもっともーっと\n強くなれるわね！";
			setumei2 = "";

			//----ダイアログのポイント表記かえる----
			ps.SetPointLabel(point_str);

			ps.SetSetumei(setumei1);
			ps.SetSetumei2(setumei2);
		}else{			//---Point表記
			string setumei1 = "と、強化チケットの\nプレゼントが届いてるって！\n"+"さっそく動画を観てプレゼントを受け取って強化ね！";
			// Shows the number of views left before the bonus; for example, with MovieMitaCt 3 it
			// reads "あと 2 回".
			string setumei2 = "それに･･･あと "+(5-(PDataMSc.GameData.MovieMitaCt %5))+" 回\n動画を観ると、\nいつもよりたくさんポイントが貰えるみたいよ！";

			//----ダイアログのポイント表記くさかえる----
			ulong get_point = 0;
			int skin_ticket = 0;
			// The preview uses the same calculation that Update uses to grant the reward, so the
			// shown amount matches the count at this moment.
			GetMovieKoukokuPoint(ref get_point,ref skin_ticket);

			string point_str = "" + string.Format("{0:#,##0}",get_point)+ " ポイント";

			ps.SetPointLabel(point_str);

			ps.SetSetumei(setumei1);
			ps.SetSetumei2(setumei2);
		}
	}

	/// <summary>
	///  ---- プレゼントボタンコールバック ----
	/// ダイアログを表示
	/// </summary>
	public void PresentButton(){
		Debug.Log ("PresentOn");

		if(CheckButton())return;

		Debug.Log ("プレゼントボタン押せたよ");

		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);

		// Hidden while the dialog is open; the cancel and NG paths show it again.
		PresentObj.SetActive(false);
		SetMovieDialog();
	}

	/// <summary>
	/// ---- 動画広告が出なかった時に出るダイアログ ----
	/// </summary>
	private void DougaNGDialog(){
		Debug.Log ("動画NGダイアログ表示");

		// Clearing the flag keeps BlackBackOff from showing the banner over this dialog.
		BackCustomKoukokuFlg = false;
		AdMSc.HideCustomBanner();		//カスタムバナー

		GameObject ppup = NGUITools.AddChild(UIFrontCameraObj,PreDougaNGDialogObj);
		PopupScript ps = ppup.GetComponent<PopupScript>();
		ps.SetButtonCallBack(DougaNGDialogCallBack);
	}

	/// <summary>
	///  ---- 動画広告NGダイアログのコールバック ----
	/// </summary>
	/// <param name="kind">Kind.</param>
	private void DougaNGDialogCallBack(int kind){
		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);


		// A failed present movie brings the button back so the player can try again; a failed rare
		// monster movie continues the dialog chain.
		if(DougaKind == EN_DOUGA_KIND.PRESENT){
			PresentObj.SetActive(true);

			AdMSc.ShowCustomBanner();		//カスタムバナー表示
	

		}else{
			ViewDialog();
		}

		// Setting the count to 0.0 with the flag false leaves the lock released.
		ButtonLock = false;
		ButtonLockCt = 0.0f;
	}

	/// <summary>
	///  ---- 動画広告ダイアログボタンコールバック ----
	/// </summary>
	private void DougaKaisiCallBack(int kind){
		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);

		Debug.Log ("DougaKaisiCallBack kind = " + kind);

		// Kind 0 starts the movie; any other answer restores the present button.
		if(kind == 0){		//ダイアログ閉じろ さっさと動かせ動画
			DougaOn_Flg = true;

			// Like the rare monster path, the debug flag fakes success for Update to pick up.
			if(GameManagerScript.Instance.DebugDougaFlg){		//テストフラグが立っているか
				PDataMSc.DougaClose = true;
				PDataMSc.DougaOK = true;                //一部実行されるでテストフラグがたててたらやらない
			}else{
				if(AdMSc.MoviewJyunbi () == true){
					SoundManager.Instance.SoundMute(true);
					SingletonMonoBehaviour<AdManager>.Instance.MovieRewardPlay();
				}else{
					DougaNGDialog();
				}
			}
		}else{
			// The player can open the dialog again later.
			PresentObj.SetActive(true);

			AdMSc.ShowCustomBanner();		//カスタムバナー表示

			ButtonLock = false;
			ButtonLockCt = -1.0f;
		}
	}

	/// <summary>
	/// ---- 説明ボタン -----
	/// </summary>
	public void HowToButtonOn(){
		// The lock is not taken; the callback only shows the banner again.
		if(CheckButton())return;
	
		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);

		BackCustomKoukokuFlg = false;
		AdMSc.HideCustomBanner();		//カスタムバナー

		GameObject ppup = NGUITools.AddChild(UIFrontCameraObj,PreHowToDialog);
		SetumeiDialogScript suc = ppup.GetComponent<SetumeiDialogScript>();

		suc.SetButtonCallBack(HowToCallBack);
	}

	/// <summary>
	/// ---- 説明コールバック ----
	/// </summary>
	/// <param name="kind">Kind.</param>
	private void HowToCallBack(int kind){		
		// Does not touch ButtonLock.
		AdMSc.ShowCustomBanner();		//カスタムバナー
	}

	// ---- 次チャレンジ，再挑戦する全部これ ----
	public void RestartButton(){

		//---- ゲームすたーと ----

		if( CheckButton() )return;

		// The lock stays on, because the scene is about to change.
		ButtonLock = true;
		ButtonLockCt = -1.0f;

		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);

		//nextだったら、エリア選択に戻ろうぜ
		if(RestartButtonSprite.spriteName == "btn_next_area"){
			// The sprite name set in Start after an area clear or new clear sends the player to
			// area select and not to a replay.
			StartCoroutine(ChangeGameGamen("AreaSelectScene"));
		}else{
			StartCoroutine(ChangeGameGamen("ChangeMainScene") );
		}


	}
		
	/// <summary>
	/// ---- 場面の変更 ----
	/// </summary>
	/// <returns>The game gamen.</returns>
	/// <param name="scene_name">Scene name.</param>
	IEnumerator ChangeGameGamen(string scene_name){
		// Memory is freed before loading: unused assets are unloaded, then GC runs again after
		// finalizers so objects they release are also collected.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		System.GC.WaitForPendingFinalizers();
		System.GC.Collect();

		// Loading starts at once but is held back from activating.
		Async = SceneManager.LoadSceneAsync(scene_name);
		Async.allowSceneActivation = false;
		// With activation held, Unity stops the load progress at 0.9, so this waits for that
		// point, yielding about one frame each pass.
		while (Async.progress < 0.899f){
			yield return new WaitForSeconds(0f);
		}

		BackCustomKoukokuFlg = false;
		AdMSc.HideCustomBanner();		//カスタムバナー

		// FadeOutEnd, registered here, lets the scene activate when the fade finishes.
		TweenAlpha ta = FadeObj.GetComponent<TweenAlpha>();
		EventDelegate.Set(ta.onFinished,FadeOutEnd);

		// The fade object is reused in reverse, so the screen darkens before the switch.
		ta.enabled = true;
		FadeObj.SetActive(true);

		// ---- 逆だよ ----
		ta.PlayReverse();
	}

	/// <summary>
	/// ---- ちょっと待ってからカスタムバナー表示 ----
	/// かぶらないように
	/// </summary>
	public void WaitShowCustomBanner(){
		// Does nothing while the stage clear text is up; StageClearTextEnd clears the flag first.
		if(StoryTextFlg == false){		//ストーリー時に表示は無理だよ
			StartCoroutine(WaitShowCustomBannerCoroutine());
		}
	}

	/// <summary>
	/// The 0.5 second wait keeps the banner from overlapping a dialog that is just closing.
	/// </summary>
	IEnumerator WaitShowCustomBannerCoroutine(){
		yield return new WaitForSeconds(0.5f);
		AdMSc.ShowCustomBanner();
	}

	/// <summary>
	/// ---- 感情系のアイコンを表示する ----
	/// </summary>
	private void SetKanjyouIcon(EN_KANJYOU_ICON kan){
	
		// NORMAL uses the upgrade sprite, and every other value, STAGECLEAR included, falls
		// through to the gift sprite.
		if(kan == EN_KANJYOU_ICON.HISCORE){
			KanjyouSprite.spriteName = "feelings_high";
		}else if(kan == EN_KANJYOU_ICON.BADSCORE){
			KanjyouSprite.spriteName = "feelings_bad";
		}else if(kan == EN_KANJYOU_ICON.NORMAL){
			KanjyouSprite.spriteName = "feelings_upgrade";
		}else{
			// This final branch covers EN_KANJYOU_ICON.STAGECLEAR.
			KanjyouSprite.spriteName = "feelings_gift";
		}

	}

	/// <summary>
	/// ---- ランキング表示 ----
	/// </summary>
	private void RankingView(){
		
		// A rank of 0 means no rank has been received, so both labels are hidden.
		if(PDataMSc.MyRankingNo == 0){
			RankingLabel.gameObject.SetActive(false);
			LankingTextLabel.gameObject.SetActive(false);
		}else{
			RankingLabel.gameObject.SetActive(true);
			RankingLabel.text = PDataMSc.MyRankingNo.ToString();

			LankingTextLabel.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Public, so it can be called when the fade-in finishes; it hides the fade object so it stops
	/// covering the screen.
	/// </summary>
	public void FadeInEnd(){
		FadeObj.SetActive(false); 
	}

	/// <summary>
	/// フェードアウトエンド
	/// 非アクティヴなオブジェクトのリロードできないので、
	/// シーンはこっちで遷移やっていこうぜ
	/// </summary>
	private void FadeOutEnd(){
		// Needs Async set by ChangeGameGamen; it is reached only through the fade registered
		// there.
		Async.allowSceneActivation = true;
	}

	/// <summary>
	/// ---- アナリティクスに送信する ----
	/// </summary>
	void SetAnalitics(bool chflg){
		
		// Sent only when the stage clear text was shown this time.
		if(chflg == true){

			// Called after StageClearTextView, so this uses the newly stored StageClearNo.
			string stage_str = "SCLEAR" + PDataMSc.GameData.StageClearNo;

			Dictionary<string,object> btemp = new Dictionary<string,object>()
			{
				{ "NDEAD" , PDataMSc.GameData.NowStageDieCt},
				{ "TDEAD" , ((int)PDataMSc.GameData.PlayCt)},
				{ "ATKLV" , PDataMSc.GameData.AtkLv},
				{ "DEFLV" , PDataMSc.GameData.DefLv}
			};

			// PlayCt is cast to int for the event value.
			Analytics.CustomEvent(stage_str,btemp);

			// The death count is reset after each report, so the next stage is counted from zero.
			PDataMSc.GameData.NowStageDieCt = 0;
		}
	}

	/// <summary>
	/// Called only on the path that starts the alternate full-screen ad.
	/// </summary>
	private void BlackBackOn(){
		Debug.Log ("背景の黒表示");
		// Replaces the stored reference, so only the newest black back can be removed.
		BlackBackObj = NGUITools.AddChild(UIFrontCameraObj,PreBlackBack);
	}

	/// <summary>
	/// Public, so it can be called when the full-screen ad finishes.
	/// </summary>
	public void BlackBackOff(){
		Debug.Log ("背景の非表示 BlackBackObj = " + BlackBackObj);
		// A null check makes a call without a black back do nothing.
		if(BlackBackObj != null){

			// The banner comes back only if nothing else hid it for a dialog while the ad was up.
			if(BackCustomKoukokuFlg == true){
				Debug.Log ("アドフリ全面広告が終わったので、カスタムバナーの表示");
				AdMSc.ShowCustomBanner();
			}

			Destroy(BlackBackObj);
		}
	}

}
