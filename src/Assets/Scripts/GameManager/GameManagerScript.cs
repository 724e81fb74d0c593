/*
 * Scene-surviving singleton for game-wide services. Awake keeps only the instance that
 * SingletonMonoBehaviour reports, signs in to RankingService and records whether SessionM gave an
 * instance. Ranking calls go straight to RankingService when the device is online, while name and
 * code registration return a result code to the calling object through SendMessage one frame later
 * via CallBack. The Deb_ fields are inspector-hidden values held here, and InputRegulationString
 * trims user text.
 */
using System.Collections;
using System.Text;
using UnityEngine;

// ゲーム全体の管理クラス（デバッグ設定、ランキング、名前・コード入力）

public class GameManagerScript : SingletonMonoBehaviour<GameManagerScript>
{
	// 名前入力パネル
	public GameObject PreNameInput;

	// ランキングにログインできたか
	[HideInInspector] public bool GameCenterOn;
	// 楽天(SessionM)の初期化に失敗したか
	[HideInInspector] public bool RakutenErrFlg;

	//--------------------
	// デバッグ設定（出荷時はすべてOFF）
	//--------------------
	[HideInInspector] public bool DebugFlg;
	[HideInInspector] public bool DebugDougaFlg;
	[HideInInspector] public bool Deb_KoukokuFlg;

	// セーブデータ
	[HideInInspector] public bool Deb_AllSkinFlg;
	[HideInInspector] public long Deb_AllSkinNum;
	[HideInInspector] public bool Deb_ItemFlg;
	[HideInInspector] public EN_ITEM_KIND Deb_ItemKind;
	[HideInInspector] public long Deb_ItemNum;
	[HideInInspector] public bool Deb_ClearStageFlg;
	[HideInInspector] public int Deb_ClearStage;
	[HideInInspector] public int Deb_ClearViewNo;
	[HideInInspector] public bool Deb_SkinTicketFlg;
	[HideInInspector] public ulong Deb_SkinTicketNum;
	[HideInInspector] public bool Deb_PointFlg;
	[HideInInspector] public decimal Deb_Point;
	[HideInInspector] public bool Deb_LvSetFlg;
	[HideInInspector] public int Deb_HpLv;
	[HideInInspector] public int Deb_JumpLv;
	[HideInInspector] public int Deb_LuckLv2;
	[HideInInspector] public int Deb_AtkLv;
	[HideInInspector] public int Deb_DefLv;
	[HideInInspector] public int Deb_HGLv;
	[HideInInspector] public int Deb_ARLv;
	[HideInInspector] public int Deb_RLLv;
	[HideInInspector] public int Deb_RSLv;
	[HideInInspector] public int Deb_RDLv;
	[HideInInspector] public int Deb_SWLv;
	[HideInInspector] public int Deb_OYLv;

	// プレイヤーのステータス（DebugFlg）
	[HideInInspector] public int Deb_Hp;
	[HideInInspector] public int Deb_JumpNum;
	[HideInInspector] public int Deb_LuckLv;
	[HideInInspector] public double Deb_Atk;
	[HideInInspector] public double Deb_HGDamageKeisuu;
	[HideInInspector] public long Deb_AtkKeisuu;
	[HideInInspector] public double Deb_Def;
	[HideInInspector] public EN_BUKI_KIND Deb_HG;
	[HideInInspector] public EN_ITEM_KIND Deb_Skin;
	[HideInInspector] public EN_ITEM_KIND Deb_Buki1;
	[HideInInspector] public double Deb_DamageKeisuu1;
	[HideInInspector] public double Deb_Sub1Num1;
	[HideInInspector] public double Deb_Sub2Num1;
	[HideInInspector] public int Deb_ISubNum1;
	[HideInInspector] public int Deb_StockTama1;
	[HideInInspector] public EN_ITEM_KIND Deb_Buki2;
	[HideInInspector] public double Deb_DamageKeisuu2;
	[HideInInspector] public double Deb_Sub1Num2;
	[HideInInspector] public double Deb_Sub2Num2;
	[HideInInspector] public int Deb_ISubNum2;
	[HideInInspector] public int Deb_StockTama2;

	void Awake () {
		// A second copy destroys its whole GameObject and returns, so sign-in runs only on the
		// surviving instance.
		if(this != SingletonMonoBehaviour<GameManagerScript>.Instance) {
			Destroy(this.gameObject);
			return;
		}else{
			DontDestroyOnLoad (this);
		}

		GameCenterOn = RankingService.SignIn();
		RakutenErrFlg = (SessionM.GetInstance() == null);
	}

	//--------------------------------------------------------
	//　ランキング表示。名前が未登録なら先に名前入力
	public void ViewRank () {
		// With no name registered yet, the name panel is added under the fixed path /UI
		// Root/CameraFront/Panel, with this manager as its caller and a null LobiName turned into
		// an empty string; the ranking is not shown in this call.
		if (PlayerDataManagerScript.Instance.GameData.LobiNameInputOn == false) {
			GameObject pobj = NGUITools.AddChild(GameObject.Find("/UI Root/CameraFront/Panel"), PreNameInput);
			pobj.GetComponent<NameInputScript>().SetNameInput(gameObject, PlayerDataManagerScript.Instance.GameData.LobiName ?? string.Empty);
			return;
		}
		RankingService.ShowRanking();
	}

	// スコア送信。順位が返ってきたらリザルトに表示させる
	public void SendRank (long score) {
		// Offline, MyRankingNo and RankingKousin are left untouched, so their previous values
		// stay.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			return;
		}
		PlayerDataManagerScript.Instance.MyRankingNo = RankingService.SendScore(score);
		PlayerDataManagerScript.Instance.RankingKousin = true;
	}

	// 毎日ランキング（プレイ回数）送信
	public void SendDayRank (long score) {
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			RankingService.SendDayScore(score);
		}
	}

	// 名前登録。1:OK -1:名前の重複 0:通信エラー
	public void ChangeName (string name, GameObject caller) {
		// kind starts at 0, so an offline device reports the communication-error code without
		// calling the service.
		int kind = 0;
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			kind = RankingService.ChangeName(name);
		}
		StartCoroutine(CallBack(caller, "CallBackChangeName", kind));
	}

	// 招待コード入力。1:OK -1:自分のコード 0:通信エラー
	public void CodeInputOKButton (string code, GameObject caller) {
		int kind = 0;
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			kind = RankingService.InputCode(code);
		}
		StartCoroutine(CallBack(caller, "CallBackCodeInput", kind));
	}

	// 通信の返事は次のフレーム以降
	private IEnumerator CallBack (GameObject caller, string method, int kind) {
		// Waiting one frame delivers the reply after the caller's own call has returned; a caller
		// destroyed meanwhile compares equal to null and gets nothing.
		yield return null;
		if (caller != null) {
			// SendMessage by default requires a receiver, so the caller needs a method of that
			// name taking an int, or Unity logs an error.
			caller.SendMessage(method, kind);
		}
	}

	// 入力文字列を制御文字（改行など）抜きで maxLength 文字までにする
	public string InputRegulationString (string text, int maxLength) {
		StringBuilder sb = new StringBuilder();
		foreach (char c in text ?? string.Empty) {
			// The limit counts kept characters, not input ones: a, newline, b, c with maxLength 2
			// gives "ab", because the newline is skipped without counting.
			if (sb.Length >= maxLength) {
				break;
			}
			if (!char.IsControl(c)) {
				sb.Append(c);
			}
		}
		// サロゲートペアの途中で切れたら落とす
		if (sb.Length > 0 && char.IsHighSurrogate(sb[sb.Length - 1])) {
			// The result can be shorter than maxLength: an emoji followed by x with maxLength 1
			// keeps only the high surrogate, which is then removed, giving an empty string.
			sb.Length--;
		}
		return sb.ToString();
	}
}
