/*
 * Starts a tweet through an Android Java class and handles its result for a one-time reward.
 * OnTwitter returns early and hides the reward button if the reward is already claimed; otherwise
 * it launches the native activity with a fixed message. The native side answers through
 * OnTwitterResult. On "ON" it grants one item, saves the claimed flag, hides the button and opens
 * the reward dialog via TManagerSc, while "NON" and any other string only play a sound.
 */
using UnityEngine;

public class TwitterController : MonoBehaviour {

	private	bool	TwitterAckWaitFlg;
	public TitleManagerScript	TManagerSc;

	/// <summary>
	/// ツイッターボタン
	/// </summary>
	public void OnTwitter()
	{
		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK);

		if (PlayerDataManagerScript.Instance.GameData.TwitterPresentFlg==true) {
			TManagerSc.TwitterPresentObj.SetActive(false);
			return;
		}

		AndroidJavaClass	javaClass = new AndroidJavaClass("raltedex.twitter.TwShare");
		javaClass.CallStatic("LaunchTwitterActivity","「シルエット少女３」遂に完結編！\nhttps://short-link.example/promo\n\n面白すぎて毎日寝不足");
		javaClass.Dispose();
	}
	
	/// <summary>
	/// ツイートのコールバック
	/// </summary>
	/// <param name="rel">Rel.</param>
	public void OnTwitterResult(string rel)
	{
		// ツイートを送ったorキャンセルした後呼ばれる
		Debug.Log("rel = " + rel);
		TwitterAckWaitFlg = false;
		if( rel == "ON" ){
			// ツイートに成功した場合↓
			Debug.Log("ツイート成功");
			SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_CHIRIN);
			PlayerDataManagerScript.Instance.AddItem(EN_ITEM_KIND.EN_COS_PENGUIN, 1);	//最大レベルは超えない
			PlayerDataManagerScript.Instance.GameData.TwitterPresentFlg=true;
			PlayerDataManagerScript.Instance.SaveData();
			//	プレゼントボタンを非表示にする
			TManagerSc.TwitterPresentObj.SetActive(false);

			TManagerSc.TwitterPresentDialog();
		}else if( rel == "NON" ){
			Debug.Log("ツイッターなし");
			SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK);
			return;
		}
        else {
			// ツイートをキャンセルしたっぽいorツイートの送信に失敗orツイートの送信をリクエストしたけど何かしらが失敗した場合↓
			Debug.Log("ツイート失敗");
			SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK);
			return;
		}
	}
}
