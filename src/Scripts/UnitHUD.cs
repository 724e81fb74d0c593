/*
 * Each LateUpdate maps the target's world position through the target layer's camera to the screen
 * and back into the UI camera's world space, so the HP bar follows the enemy; with no target, or
 * once it is destroyed, the HUD destroys itself.
 */
using UnityEngine;

//敵の上に出すHPバー　PlayerWaitGageScriptと同じく追尾先(target)の画面位置にUIを動かす
public class UnitHUD : MonoBehaviour
{
	//追尾先　敵のTransformをスクリプトでセットする
	[HideInInspector]
	public Transform target;

	//HPバー
	public UISprite HpBar;

	//HPバー背景
	public GameObject HpBarBack;

	private Camera mGameCam;
	private Camera mUICam;

	void Start ()
	{
		//ターゲットが設定されていないものは削除
		if (target == null)
		{
			Destroy(gameObject);
			return;
		}
		mGameCam = NGUITools.FindCameraForLayer(target.gameObject.layer);
		mUICam = NGUITools.FindCameraForLayer(gameObject.layer);
	}

	void LateUpdate()
	{
		if (target == null)
		{
			Destroy(gameObject);
			return;
		}
		Vector3 pos = mUICam.ScreenToWorldPoint(mGameCam.WorldToScreenPoint(target.position));
		pos.z = 0f;
		transform.position = pos;
	}

	/// <summary>
	/// HPバーのY位置を設定
	/// </summary>
	public void SetHpBarPosition(float y)
	{
		Vector3 local_pos = HpBar.gameObject.transform.localPosition;
		local_pos.y = y;
		HpBar.gameObject.transform.localPosition = local_pos;
		// The back takes the bar's whole local position, x and z included, not just the new y.
		HpBarBack.transform.localPosition = local_pos;
	}

	/// <summary>
	/// HPバーをセット (残りHPの割合 0～1)
	/// </summary>
	public void SetHpBar(float rate)
	{
		HpBar.fillAmount = rate;
	}

	/// <summary>
	/// HPバー表示非表示切り替え
	/// </summary>
	public void HpBarOnOff(bool tb)
	{
		gameObject.SetActive(tb);
	}
}
