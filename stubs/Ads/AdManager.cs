// Stand-in for the game's ad service (AdMob, Adfurikun, banners): no ad is shown and no video is ready unless a test sets MovieReady.
using System.Collections;
using UnityEngine;

public class AdManager : SingletonMonoBehaviour<AdManager>
{
	// テストだけが立てる：動画の準備ができている／最後まで見た
	public bool MovieReady;
	public bool MovieFinish;

	[HideInInspector] public bool InitAdmobZenmenFlg;
	[HideInInspector] public bool CustomBannerOn;
	[HideInInspector] public int InterstitialCt;

	void Awake () {
		if(this != SingletonMonoBehaviour<AdManager>.Instance) {
			Destroy(this.gameObject);
			return;
		}else{
			DontDestroyOnLoad (this);
		}
	}

	public void RequestInterstitial () { }

	// 全面広告は出さない (頼まれた回数だけ数える)
	public bool ShowInterstitial () { InterstitialCt++; return false; }

	public void ShowBanner () { }
	public void HideBanner () { }
	public void ShowCustomBanner () { CustomBannerOn = true; }
	public void HideCustomBanner () { CustomBannerOn = false; }

	public bool MoviewJyunbi () { return MovieReady; }

	// 動画は閉じられて終わる（MovieFinish なら最後まで見た）
	public void MovieRewardPlay () {
		PlayerDataManagerScript.Instance.DougaOK = MovieFinish;
		PlayerDataManagerScript.Instance.DougaClose = true;
	}

	// アドフリ全面広告：出さずに次のフレームで閉じたことにする
	public void AdfuriZenmen (GameObject caller) {
		StartCoroutine(AdClose(caller));
	}

	private IEnumerator AdClose (GameObject caller) {
		yield return null;
		if (caller != null) {
			caller.SendMessage("BlackBackOff");
		}
	}
}
