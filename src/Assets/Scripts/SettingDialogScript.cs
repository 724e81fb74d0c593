/*
 * Drives a settings dialog. Start reads the saved mute flag, the Urawaza flag and the
 * unclaimed-achievement count into the label, sprite and badge, and Update redraws the badge every
 * frame. Some button handlers toggle state, either the sound or the ten-tap Urawaza counter.
 * Others open a fixed URL or send an analytics event. Two of them add another dialog prefab under
 * the front panel and then destroy this one. Sound changes go through SetSoundData, which mutes
 * the SoundManager and, when asked, writes the flag to player data and saves it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SettingDialogScript : MonoBehaviour {

	public	UILabel				SoundLabel;
	//	共通
	private ShareManagerScript	ShareManagerSc;
	//	チュートリアルダイアログ
	public	GameObject			PreTutorialDialog;
	//	回想ダイアログ
	public	GameObject			PreKaisouDialogObj;
	//	拡張オプション
	public	UISprite			UrawazaSprite;
	/// <summary>
	/// Tap counter for UrawazaTap, where 10 means the flag is on. Start seeds it to 10 or 0 to
	/// match the saved flag, so the next tap continues the cycle from the right place.
	/// </summary>
	private	int					UrawazaTapCt;
	//	バッチ
	public	UILabel				BadgeLabel;
	public	GameObject			BadeObj;

	void Start () {
		ShareManagerSc = GameObject.Find("ShareManager").GetComponent<ShareManagerScript>();
		//	サウンドON/OFF
		SetSoundData(PlayerDataManagerScript.Instance.GameData.SoundMute);
		//	裏わざ
		if ( PlayerDataManagerScript.Instance.UrawazaFlg==true ) {
			UrawazaTapCt = 10;
			UrawazaSprite.spriteName = "icon_HG";
		} else {
			UrawazaTapCt = 0;
			UrawazaSprite.spriteName = "";
		}
		//	バッチ
		BadgeDraw();
	}
	void Update(){
		// バッチ
		BadgeDraw();
	}
	//	バッチ
	private void BadgeDraw(){
		if (BadeObj!=null) {
			int BadgeNum = SessionM.GetInstance().GetUnclaimedAchievementCount();
			if (BadgeNum>0){
				// Counts above 9 are shown as 9 so the badge keeps one digit; for example, 12
				// unclaimed shows "9". A count of zero hides both the label and the badge object.
				if (BadgeNum>9) {
					BadgeNum = 9;
				}
				BadgeLabel.text = BadgeNum.ToString();
				BadgeLabel.enabled = true;
				BadeObj.SetActive(true);
			} else {
				BadgeLabel.enabled = false;
				BadeObj.SetActive(false);
			}
		}
	}
	//	裏わざ
	public void UrawazaTap(){
		// The tenth tap turns the flag on and the eleventh turns it off and resets to 0. From 0,
		// taps 1 to 9 chime, tap 10 sets the icon, and tap 11 clears it again.
		UrawazaTapCt++;
		if (UrawazaTapCt==10) {
			SoundManager.Instance.PlaySE( EN_SE_SYSTEM.SE_GUN );
			UrawazaSprite.spriteName = "icon_HG";
			PlayerDataManagerScript.Instance.UrawazaFlg=true;
		} else if (UrawazaTapCt>=11) {
			SoundManager.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK );
			UrawazaSprite.spriteName = "";
			UrawazaTapCt=0;
			PlayerDataManagerScript.Instance.UrawazaFlg=false;
		}
		else {
			SoundManager.Instance.PlaySE( EN_SE_SYSTEM.SE_CHIRIN );
		}
	}
	/// <summary>
	/// 閉じる
	/// </summary>
	public void CloseDialog(){
		SoundManager.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK );
		Destroy(gameObject);
	}
	/// <summary>
	/// 回想ダイアログ
	/// </summary>
	public void KaisouButtonOn(){
		SoundManager.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK );
		// The next dialog is parented under the front panel found by its path. If that panel is
		// missing nothing is opened, but this dialog is still destroyed.
		GameObject PanelObj = GameObject.Find("/UI Root/CameraFront/Panel");
		if (PanelObj!=null){
			NGUITools.AddChild(PanelObj,PreKaisouDialogObj);
		}
		Destroy(gameObject);
	}
	/// <summary>
	/// サウンドボタン
	/// </summary>
	public void SoundButtonOn(){
		// Toggles against the SoundManager's current mute state rather than the saved flag, and
		// passes saveflg so the new state is persisted.
		if (SoundManager.Instance.volume.Mute) {
			SetSoundData(false,true);
		} else {
			SetSoundData(true,true);
		}
		SoundManager.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK );
	}
	/// <summary>
	/// Start calls this without saving, only to mirror the stored value on the label; button taps
	/// pass saveflg true so the change is saved.
	/// </summary>
	private void SetSoundData(bool mflg,bool saveflg=false){
		SoundManager.Instance.SoundMute(mflg);
		if (mflg==true) {
			SoundLabel.text = "サウンド OFF";
		} else {
			SoundLabel.text = "サウンド ON";
		}
		if (saveflg==true){
			PlayerDataManagerScript.Instance.GameData.SoundMute=mflg;
			PlayerDataManagerScript.Instance.SaveData();
		}
	}
	/// <summary>
	/// シェアボタン
	/// </summary>
	public void ShareButtonOn(){

		// The share event carries the play count as an int under TDEAD, and then hands off to
		// ShareManagerSc, which Start looked up by object name.
		Dictionary<string, object> eventValues = new Dictionary<string, object>() {
			{ "TDEAD", (int)PlayerDataManagerScript.Instance.GameData.PlayCt },
		};
		UnityEngine.Analytics.Analytics.CustomEvent("SHARE", eventValues);
		ShareManagerSc.ShareTitle();
	}
	/// <summary>
	/// ツイッター
	/// </summary>
	public void TwitterButtonOn(){
		SoundManager.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK );

		Application.OpenURL("https://twitter.com/example_dev");
	}
	/// <summary>
	/// ＨＰ
	/// </summary>
	public void SiteButtonOn(){
		SoundManager.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK );
		Application.OpenURL("http://game-site.example/Sgirl.html");
	}
	/// <summary>
	/// 遊び方
	/// </summary>
	public void ManualButtonOn(){
		SoundManager.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK );
		GameObject PanelObj = GameObject.Find("/UI Root/CameraFront/Panel");
		if (PanelObj!=null){
			NGUITools.AddChild(PanelObj,PreTutorialDialog);
		}
		Destroy(gameObject);
	}
	/// <summary>
	/// プライバシーポリシーボタン
	/// </summary>
	public void HttpJumpButtonOn(){
		SoundManager.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK );
		Application.OpenURL("http://game-site.example/privacy_policy.html");
	}
	/// <summary>
	/// Rakutenボタン
	/// </summary>
	public void RakutenButtonOn(){
		SoundManager.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK );
		// Reads the same unclaimed count the badge shows and logs it to analytics, then sets the
		// service region before opening the portal.
		int BadgeNum = SessionM.GetInstance().GetUnclaimedAchievementCount();
		Dictionary<string, object> eventValues = new Dictionary<string, object>() {
			{ "BADGE", BadgeNum },
		};
		UnityEngine.Analytics.Analytics.CustomEvent("RAKUTEN", eventValues);
		SessionM.SetServiceRegion(ServiceRegion.Japan);
		SessionM.GetInstance().ShowPortal();
	}
}
