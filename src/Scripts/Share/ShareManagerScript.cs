/*
 * Shares a message, a fixed link and a bundled image through SocialConnector, using one instance
 * that persists across scene loads. Start writes the "AE_image" resource as PNG bytes into the
 * persistent data folder. ShareTitle and ShareStageClear build their text, point at that saved
 * image and start the Share coroutine. The coroutine waits for the end of the frame before calling
 * the native share.
 */
using UnityEngine;
using System.Collections;
using SocialConnector;
using System.IO;

//! Twitter共有クラス
public class ShareManagerScript : SingletonMonoBehaviour<ShareManagerScript> {
	
	//! Awake処理
	void Awake() {
		// Any second copy that appears when a scene reloads destroys its whole GameObject and
		// stops here, so only the registered instance is kept.
		if (this != SingletonMonoBehaviour<ShareManagerScript>.Instance) {
			Destroy (this.gameObject);
			return;
		}
		
		DontDestroyOnLoad (this);
	}

	//! Start処理
	void Start()
	{
		Texture2D texture = Resources.Load ("AE_image") as Texture2D;
		byte[] pngData = texture.EncodeToPNG ();
		
		// The image must be written here before the share methods run, because both of them pass
		// this same path to the share call.
		File.WriteAllBytes( Application.persistentDataPath + "/AE_image.jpg", pngData);
	}
	
	//! タイトル用シェア処理
	public void ShareTitle()
	{
		// クリックＳＥ
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK, false);
		
		// テキスト
		string text = "「シルエット少女３」が登場！独特な世界観で送る銃×少女の物語はこちら\n\n" +
			"これおもしろい";

		string path   = Application.persistentDataPath + "/AE_image.jpg";

		StartCoroutine( Share(text, "https://goo.gl/MxmN5Y", path));
	}

	//! ステージクリア用シェア処理
	public void ShareStageClear( ulong score, ulong dead_num )
	{
		// テキスト
		string text;

		// どのエリアでプレイしたかを取得
		int play_area = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.GameData.ExZenkaiAreaNo;
		
		// Area number 10 is the special area, so it gets its own text; every other number n is
		// shown as chapter n + 1, for example area 2 reads as 第 3 章.
		if (play_area == 10)
		{	// 夢幻回廊をプレイしていた場合
			text = "【シルエット少女３】" +
				"  夢幻回廊" +
				"  "+ SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.KonkaiPoint + " ポイントゲット" +
				"  積み上げた死は "+ SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.GameData.PlayCt +" 回" +
				"  ＃シルエット少女";
		}
		else
		{	// 通常エリアプレイの時
			text = "【シルエット少女３】" +
				"第 "+ (play_area + 1) +" 章" +
				"  "+ SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.KonkaiPoint + " ポイントゲット" +
				"  積み上げた死は "+ SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.GameData.PlayCt +" 回" +
				"  ＃シルエット少女";
		}

		string path   = Application.persistentDataPath + "/AE_image.jpg";
		
		StartCoroutine(Share(text, "https://goo.gl/MxmN5Y", path));

	}
	
	//! Share処理
	//! 引数： text        シェアするテキスト
	//! 引数： url         シェアするURL
	//! 引数： path        画像のパス
	private IEnumerator Share(string text, string url, string path)
	{
		Debug.Log ("Share 処理");
		
		// When the path is null or empty, the share is made with text and link only.
		yield return new WaitForEndOfFrame();

		// メッセージ付きで画像を共有する
		if ( string.IsNullOrEmpty( path ) == true )
		{
			SocialConnector.SocialConnector.Share( text, url, null );
		}
		else
		{
			SocialConnector.SocialConnector.Share( text, url,  path );
		}
	}
}
