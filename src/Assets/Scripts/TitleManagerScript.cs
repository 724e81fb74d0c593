/*
 * Runs the title screen. Start locks the buttons, shows the fade cover, applies the saved mute
 * flag, and starts the opening BGM and title animation; it may also queue an interstitial ad and
 * lays out the menu per platform. ButtonLock gates most handlers: it is released when the
 * start-button intro animation ends, and it is set again when a game start begins or the share
 * reward dialog opens. Starting a game preloads the next scene without activating it, then plays
 * the fade in reverse, and only FadeOutEnd activates the scene.
 */
using UnityEngine;
using System.Collections;

public class TitleManagerScript : MonoBehaviour {

	//	共通
	private AdManager				AdManagerSc;
	/// <summary>
	/// True while buttons must be ignored; CheckButton returns it, and the gated handlers return
	/// early when it is set.
	/// </summary>
	private	bool					ButtonLock;

	//	タイトルバック
	public Script_SpriteStudio_Root	TitleSSRoot;
	//	スタートボタン
	public	GameObject				StartButtonObj;
	public	Script_SpriteStudio_Root	StartSSRoot;
	private	bool					StartButtonLoopFlg;
	//	名前入力パネル
	public	GameObject				PreNameInput;
	//	招待コード入力パネル
	public	GameObject				PreCodeInput;
	public	GameObject				CodeInputButtonObj;
	//	設定ダイアログのタッチ時
	public	GameObject				NGUIFrontObj;
	private	GameObject				CallBackSendObj;
	public	GameObject				PreSettingDialogObj;
	public	GameObject				PreSettingDialog2Obj;
	//	OKダイアログ
	public	GameObject				PreOKDialogObj;
	//	FADEOUT
	public	GameObject				FadeObj;
	//	シーン移動
	private	AsyncOperation			Async;
	//	ランキング
	public	GameObject				RankingObj;
	public	GameObject				MenuObj;
	//	ツイッター
	public	TwitterController		TwCtlSc;
	//	ツイッタープレゼント
	public	GameObject				TwitterPresentObj;
	public	GameObject				PreTwitterPresentOKDialog;

	//	ーーーーーーーーーーーーーーーーーーーーーーーーー
	/// <summary>
	/// 初期化
	/// </summary>
	void Start () {
		FadeObj.SetActive(true);
		ButtonLock = true;
		Application.targetFrameRate = 30; // iPadエアが30fpsらしい
		AdManagerSc = GameObject.Find("AdManager").GetComponent<AdManager>();
		//	サウンドON/OFF
		SetSoundData(PlayerDataManagerScript.Instance.GameData.SoundMute);
		//	BGM再生
		if ( PlayerDataManagerScript.Instance.UrawazaFlg==false ) {
			// The opening BGM is skipped while the Urawaza flag is set.
			SoundManager.Instance.PlayBGM(EN_BGM_KIND.BGM_OPENING);
		}
		//	スタートボタンアニメ
		StartButtonLoopFlg = false;
		TitleSSRoot.AnimationPlay(0, 1, -1, 0f,
			Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, "", int.MinValue, "", int.MaxValue);
		// FunctionCallBackPlayEnd fires when StartSSRoot finishes a play, and it is the step that
		// first clears ButtonLock.
		StartSSRoot.FunctionPlayEnd = FunctionCallBackPlayEnd;
		//
		CheckZenmenKoukoku();
        //	端末で対応を変えて置く
		if (Application.platform==RuntimePlatform.Android) {
			// On Android the menu is centred at x 0 and the ranking object is hidden; elsewhere
			// the menu sits at x 87.
			Vector3 pos1 = MenuObj.transform.localPosition;
			pos1.x=0;
			MenuObj.transform.localPosition=pos1;
			RankingObj.SetActive(false);
		}
        else
        {
			Vector3 pos2 = MenuObj.transform.localPosition;
			pos2.x=87;
			MenuObj.transform.localPosition=pos2;
		}

		// The reward button shows only if the reward has not been claimed, the system language is
		// Japanese and the network is reachable.
		if (PlayerDataManagerScript.Instance.GameData.TwitterPresentFlg == false  // プレゼントチャレンジ
			&& Application.systemLanguage == SystemLanguage.Japanese
			&& Application.internetReachability != NetworkReachability.NotReachable ){
			TwitterPresentObj.SetActive(true);
		}
		else {
			TwitterPresentObj.SetActive(false);
		}

	}
	private void CheckZenmenKoukoku(){
		// The flag is consumed here so the interstitial is requested once per time it is set. The
		// coroutine waits 0.1 s before asking AdManager to show it.
		if (PlayerDataManagerScript.Instance.ZenmenKoukokuFlg==true) {
			StartCoroutine(this.ShowInt());
            PlayerDataManagerScript.Instance.ZenmenKoukokuFlg = false;
		}
		else {
		}
	}
	private IEnumerator ShowInt(){
		yield return new WaitForSeconds(0.1f);
		ShowInterstitial();
	}
	private void ShowInterstitial(){
		Debug.Log("全面広告表示");
		if (AdManagerSc.ShowInterstitial()==false) {
			Debug.Log("全面広告 失敗で、 showBanner");
		}
	}

	//	スタートボタン点灯
	public bool FunctionCallBackPlayEnd(Script_SpriteStudio_Root InstanceRoot, GameObject ObjectControl)
	{
		// Only the first end of the start animation switches StartSSRoot to animation 1 and
		// unlocks the buttons; later ends just return true.
		if (StartButtonLoopFlg==false){
			StartSSRoot.AnimationPlay(1, 0, -1, 0f,
				Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, "", int.MinValue, "", int.MaxValue);
			StartButtonLoopFlg = true;
			ButtonLock = false;
		}
		return true;
	}
	//	ボタンロック判定
	private	bool CheckButton() {
		return ButtonLock;
	}
	//	リーダーボードボタン
	public void ViewLeaderButton() {
		if (CheckButton()==true) {
			return;
		}
		Debug.Log("ViewLeaderButton");

		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK);

		//	ログインしているかどうかの判定
		if ( GameManagerScript.Instance.GameCenterOn==true){
			GameManagerScript.Instance.ViewRank();
		}
		else {
			GameObject pobj = NGUITools.AddChild(NGUIFrontObj,PreOKDialogObj);
			PopupScript popupsc = pobj.GetComponent<PopupScript>();
			popupsc.SetButtonCallBack(OKDialogCallBack);
			popupsc.SetSetumei("GameCenterへ\nログインして下さい。");
		}
	}
	//	設定ボタンタップ
	public void SettingButtonOn(){
		if (CheckButton()==true){
			return;
		}
		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK);
		// The error flag on GameManagerScript chooses between the two settings prefabs: when set
		// it adds PreSettingDialogObj, and when clear it adds PreSettingDialog2Obj.
		if (GameManagerScript.Instance.RakutenErrFlg==true) {
			NGUITools.AddChild(NGUIFrontObj,PreSettingDialogObj);
		}
		else {
			NGUITools.AddChild(NGUIFrontObj,PreSettingDialog2Obj);
		}

	}
	private void SetSoundData(bool mflg,bool saveflg=false){
		//	サウンド
		SoundManager.Instance.SoundMute(mflg);
		if (saveflg==true){
			PlayerDataManagerScript.Instance.GameData.SoundMute=mflg;
			PlayerDataManagerScript.Instance.SaveData();
		}
	}
	//	シルガ作品リンクボタン
	public void S1Open_ButtonOn(){
		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK);
		// Only iOS and Android open a store page; other platforms just play the sound.
		if (Application.platform==RuntimePlatform.IPhonePlayer) {
			Application.OpenURL ("itms-apps://itunes.apple.com/jp/app/example-app-1/idYOUR_IOS_APP_ID_1?mt=8");
		}
        else if (Application.platform == RuntimePlatform.Android)
        {
			Application.OpenURL ("market://details?id=YOUR_ANDROID_PACKAGE_1");
		}
	}
	public void S2Open_ButtonOn(){
		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK);
		if (Application.platform==RuntimePlatform.IPhonePlayer) {
			Application.OpenURL ("itms-apps://itunes.apple.com/us/app/example-app-2/idYOUR_IOS_APP_ID_2?l=ja&ls=1&mt=8");
		}
        else if (Application.platform == RuntimePlatform.Android)
        {
			Application.OpenURL ("market://details?id=YOUR_ANDROID_PACKAGE_2");
		}
	}

	//	ストアボタンタップ
	public void StoreOpen_ButtonOn(){
		if (CheckButton()==true){
			return;
		}
		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK);
	}
	//	シルガ作品リンクダイアログのコールバック
	private void SeriesDialogCallBack(int kind) {
		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK);
		// Kind 1 and 2 open the same store pages as S1Open_ButtonOn and S2Open_ButtonOn; any other
		// kind only plays the sound.
		if (kind==1) {
			if (Application.platform==RuntimePlatform.IPhonePlayer) {
				Application.OpenURL ("itms-apps://itunes.apple.com/jp/app/example-app-1/idYOUR_IOS_APP_ID_1?mt=8");
			}
            else if (Application.platform == RuntimePlatform.Android)
            {
				Application.OpenURL ("market://details?id=YOUR_ANDROID_PACKAGE_1");
			}
		}
		else if (kind==2){
			if (Application.platform==RuntimePlatform.IPhonePlayer) {
				Application.OpenURL ("itms-apps://itunes.apple.com/us/app/example-app-2/idYOUR_IOS_APP_ID_2?l=ja&ls=1&mt=8");
			}
            else if (Application.platform == RuntimePlatform.Android)
            {
				Application.OpenURL ("market://details?id=YOUR_ANDROID_PACKAGE_2");
			}
		}
	}
	//	ゲームスタート-----------------------------------------
	public void ModeSelectDialog(){
		// The lock is set before the scene change starts, so a second tap returns here instead of
		// starting a second load.
		if (CheckButton()==true){
			return;
		}
//		二重に押さない様にします
		ButtonLock=true;
		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK);
		AreaSelectSceneView();
	}
	//	設定ページ
	public void BackButtonOn(){
		ButtonLock = false;
	}
	//	チャレンジボタン
	public void ChallengeButtonOn(){
	}
	//	ーーーーーーーーーーーーーーーーーーーーーーーーーーーー
	//	チャレンジダイアログのコールバック
	private void ChallengeDialogCallBack(int kind) {
	}
	//	OKダイアログのコールバック
	private void OKDialogCallBack(int kind) {
		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK);
	}
	//	招待コードボタン
	public void CodeInputButtonOn(){
		if (CheckButton()==true){
			return;
		}
		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK);
		GameObject pobj = NGUITools.AddChild(NGUIFrontObj,PreCodeInput);
		pobj.GetComponent<CodeInputScript>().SetCodeInput(gameObject,string.Empty);
	}
	//	招待コード入力済み
	private void ReDrawCodeInputButton(){
		CodeInputButtonObj.SetActive(false);
	}
	//	ツイッタープレゼントボタン
	public void TwitterPresentButton(){
		// When offline an OK popup is shown instead. When online, TwCtlSc handles the share and
		// calls TwitterPresentDialog on success.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			GameObject pobj = NGUITools.AddChild(NGUIFrontObj,PreOKDialogObj);
			PopupScript popupsc = pobj.GetComponent<PopupScript>();
			popupsc.SetButtonCallBack(OKDialogCallBack);
			popupsc.SetSetumei("ネットワークに接続されていません。");	// 繋がってません
		} else {
			TwCtlSc.OnTwitter();
		}
	}
	public void TwitterPresentDialog() {
		// Buttons stay locked until the player closes the reward popup, when PresentCallBack
		// unlocks them.
		ButtonLock = true;
		GameObject pobj = NGUITools.AddChild(NGUIFrontObj,PreTwitterPresentOKDialog);
		PopupScript popupsc = pobj.GetComponent<PopupScript>();
		popupsc.SetButtonCallBack(PresentCallBack);
	}
	private void PresentCallBack(int kind) {
		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK);
		ButtonLock = false;
	}
	//	シェアボタン
	public void SharButtonOn(){
        ShareManagerScript.Instance.ShareTitle();
	}
	
	/// <summary>
	/// Areas the select scene view.
	/// </summary>
	public void AreaSelectSceneView(){
		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK);
		// With TutorialSt 0, the area and Shuukai selections and both previous-area numbers are
		// reset to 0 and the game goes straight to ChangeMainScene; otherwise it goes to
		// AreaSelectScene.
		if (PlayerDataManagerScript.Instance.GameData.TutorialSt==0){
			PlayerDataManagerScript.Instance.SelectArea = 0;
			PlayerDataManagerScript.Instance.SelectShuukai = 0;
			PlayerDataManagerScript.Instance.GameData.ZenkaiAreaNo = 0;
			PlayerDataManagerScript.Instance.GameData.ExZenkaiAreaNo = 0;
			StartCoroutine(ChangeGameGamen("ChangeMainScene"));
			return;
		}
		StartCoroutine(ChangeGameGamen("AreaSelectScene"));
	}
	
	/// <summary>
	/// Change the game gamen.
	/// </summary>
	IEnumerator ChangeGameGamen(string scene_name) {
		// Unused assets and garbage are cleared before loading; the second Collect picks up
		// objects released by the finalizers.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		System.GC.WaitForPendingFinalizers();			
		System.GC.Collect();
		
		Async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scene_name);
		// Activation is held back, and while it is blocked Unity reports progress only up to 0.9,
		// so the loop below waits until loading is done.
		Async.allowSceneActivation = false;

        while (Async.progress < 0.899f) {
            yield return new WaitForSeconds(0);
        }
		//	FadeOut
		TweenAlpha		ta = FadeObj.GetComponent<TweenAlpha>();
		EventDelegate.Set(ta.onFinished,FadeOutEnd);
		ta.enabled=true;
		FadeObj.SetActive(true);
		ta.PlayReverse();
	}
	//	FadeInが終了したら
	public void FadeInEnd(){
		FadeObj.SetActive(false);
	}
	//	FadeOutが終了したら
	public void FadeOutEnd(){
		// Async must already be set by ChangeGameGamen; this lets the waiting load switch scenes.
		Async.allowSceneActivation = true;
	}
}
