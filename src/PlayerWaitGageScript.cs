/*
 * Keeps an NGUI gauge under a target Transform. Each LateUpdate projects the target's world
 * position through the game camera to screen space, then into world space through the UI camera.
 * The widgets are shown or hidden by viewport visibility. Callers set target before Start, because
 * without it the object destroys itself.
 */
using UnityEngine;


//プレイヤーの下にいるゲージを動かすスクリプト
//　プレイヤーTransformのポジションから一定のポジション分下になるようにスクリプトで動かす．
[AddComponentMenu("NGUI/Examples/Unit HUD")]
public class PlayerWaitGageScript : MonoBehaviour
{
	//追尾先のゲームオブジェクトのTransform　新しくインスタンス化したプレイヤーのTransformを動的にスクリプトでセットし直す．
	[HideInInspector]
	public Transform target;
	
	/// <summary>
	/// Cached transform of this gauge.
	/// </summary>
	private Transform mTrans;
	
	/// <summary>
	/// The game camera is found by the target's layer and the UI camera by this object's layer.
	/// </summary>
	private Camera mGameCam;
	private Camera mUICam;
	
	private bool mVisible = true;
	/// <summary>
	/// Holds the target's viewport point, then its UI world position, within each LateUpdate.
	/// </summary>
	private Vector3 mPos;
	
	//待ち時間ゲージ
	public UISprite WaitGage;
	
	//待ち時間ゲージ背景
	public GameObject WaitGageBack;
	
	//反映されないベクトル
	private Vector3 OutVec;

	// Use this for initialization
	void Start ()
	{
		//ターゲットが設定されていないパターンオブジェクトを削除
		if (target == null)
		{
			Destroy(gameObject);
			return;
		}

		mTrans = transform;
		mGameCam = NGUITools.FindCameraForLayer(target.gameObject.layer);
		mUICam = NGUITools.FindCameraForLayer(gameObject.layer);
		
		// While the target is off screen, the gauge is parked at x = 400.
		OutVec = new Vector3(400.0f,0,0);
	}
	
	void LateUpdate()
	{
		if (target == null)
		{
			Destroy(gameObject);
			return;
		}
		
		//ターゲットが見えなくなったとき（見えた時もだけど。。）オブジェクトの有効化無効化
		mPos = mGameCam.WorldToViewportPoint(target.position);
		// Visible means in front of the camera, x strictly between -0.1 and 1.1, and y strictly
		// between 0 and 1 in viewport space.
		bool vis = (mPos.z >= 0f && mPos.x > -0.1f && mPos.x < 1.1f && mPos.y > 0f && mPos.y < 1f);
		
		// Widgets are toggled only when visibility changes, not every frame.
		if (mVisible != vis)
		{
			mVisible = vis;

			UIWidget[] widgets = gameObject.GetComponentsInChildren<UIWidget>();
			
			for (int i = 0; i < widgets.Length; ++i)
			{
				widgets[i].enabled = mVisible;
			}
		}
		
		if (mVisible)
		{
			//キャラクターに毎フレーム追尾する．
			mPos = mGameCam.WorldToScreenPoint(target.position);
			mPos = mUICam.ScreenToWorldPoint(mPos);
			// z is zeroed so the gauge stays flat in the UI plane.
			mPos.z = 0f;
			
			mTrans.position = mPos;
		}
		else
		{
			mTrans.position = OutVec;
		}
	}
	
	/// <summary>
	/// パネルのLocalポジションを設定
	/// </summary>
	public void SetWaitGagePosition(float y)
	{
		// The new position adds y to the gauge's current local position and moves it 40 left; from
		// (0,0) with y = 30 it becomes (-40,30). The background gets the same position, and
		// repeated calls add up.
		Vector3 local_pos = WaitGage.gameObject.transform.localPosition;
		
		//待ち時間ゲージの座標を変更
		local_pos.y += y;
		local_pos.x -= 40;
		
		WaitGage.gameObject.transform.localPosition = local_pos;
		WaitGageBack.transform.localPosition = local_pos;
	}
	
	/// <summary>
	/// 待ちゲージ表示非表示切り替え
	/// </summary>
	/// <param name="tb">If set to <c>true</c> tb.</param>
	public void WaitGageOnOff(bool tb)
	{
		gameObject.SetActive(tb);
	}
	
	/// <summary>
	/// 待ち時間ゲージをセット
	/// </summary>
	/// <param name="value">Value.</param>
	public void SetWaitGage(float value)
	{
		// Fill is inverted, so value 0.25 gives 0.75 and 1 gives an empty gauge.
		WaitGage.fillAmount = (1 - value);
	}

}
