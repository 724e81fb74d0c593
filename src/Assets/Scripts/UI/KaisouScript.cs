using UnityEngine;

//全クリア後の回想ギャラリー画面
public class KaisouScript : MonoBehaviour
{
	public GameObject		ShouDialogObj;
	public GameObject		TitleDialogObj;
	public GameObject		StoryViewObj;

	public GameObject		PreSettingObj;
	public GameObject		PreSetting2Obj;

	[HideInInspector]	public string[]			TitleText;
	/// <summary>
	/// Holds 58 entries, the same count as TitleText. The -1 and -2 entries are the same values
	/// SelectShou passes to SetStoryViewData for ARASUJI and PROLOG.
	/// </summary>
	[HideInInspector]	public int[]			TitleNo_To_ViewNo;
	[HideInInspector]	public int[]			StageClearNoToAreaNo = new int[]{
			//0	ズゴック
			//3	ファーストダイバー
			//6 御客人
			//9	最終話
			//これをIndexにしてあるステージクリアナンバーを指定すると９億氏m管理ナンバーが分かるようにする
			4,		//つか旅行だろ
			8,		//バレンタイン回
			12,		//十二颯
			16,		//ファーストダイバー
			21,	//おかしの王国
			26,		//ちょこれいと
			31,	//ゲストルームへようこそ
			36,	//日常回
			41,	//ゆいこら
			99,	//最終回
		};


	void Start()
	{
		// The result BGM plays while the gallery is open. KaisouClose switches back to the opening
		// BGM.
		SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM(EN_BGM_KIND.BGM_RESULT);
		// Built here, so anything serialized into these arrays is overwritten. Nothing should read
		// them before Start has run.
		TitleText = new string[]
		{
			//今もし隙間が欲しいときやナンバリング系が欲しい場合は、 この「↓」空白に数字入れてやってな。
			"【これ旅行だよね？】",		//になっているところにゼロを入れると空に出来る。１つ隙間空いて文字が入っているが飛ばしてれば正常だ。
			"【よし！強化するよ！】",
			"【ミカエルの激務】",
			"【これがお菓子の王国です】",
			"【Bullet is Chocolate】",
			"【プリンはお嫌いでしたかな？】",
			"【むやみに触らないでください】",
			"【改まして私、ウリエルと申します】",
			"【絶世の美女なのです】",
			"【The Firstest Fairy】",

			"【仲がよろしくて羨ましいですわ】",
			"【氷点下１００度を下回る世界なのです】",
			"【アイドルデビューするときが来たようだね】",
			"【アクアパレス】",
			"【主に食べ物に関して】",
			"【宴】",
			"【月の重力】",
			"【ミカエルからの電話】",
			"【大預言者】",
			"【腕が鳴るわい】",

			"【お世話になりました】",
			"【少女ちゃんはいったい何者なのですか？】",
			"【廃棄されたもの】",
			"【ヒューマノイドギア】",
			"【悪魔化】",
			"【破壊神マハーカーラ】",
			"【恐怖】",
			"【未来を変えるために】",
			"【改めて約束】",
			"【再会】",

			"【作戦開始】",
			"【気配】",
			"【闇の気配】",
			"【休むことも大切です】",
			"【Xはボクにまかせて！】",
			"【本当の目的】",
			"【今は楽しもう】",
			"【キャーーー！！！】",
			"【早すぎる襲撃】",
			"【X参戦】",

			"【調律者Xの誕生】",
			"【２人だけの秘密】",
			"【予想できない未来】",
			"【王女は常に堂々と】",
			"【悪魔の祭り】",
			"【恨まれた少女】",
			"【頑固者】",
			"【少女ちゃんは何者？】",
			"【魔王サタンと魔界の封印】",
			"【少女とX】",

			"【魔神プロメテウス】",
			"【魂を賭けて】",
			"【Xの願い】",
			"【ガブリエルとの約束】",
			"【かくれんぼ】",
			"【全世界魔界化計画】",
			"【悪魔の囁き】",
			"【私の全力】",
		};

		//全クリした人用のこれはちとわかりにくいだろうから、本編クリアしただけなら話数を表示
		TitleNo_To_ViewNo = new int[]
		{
			-1,	   0,		//旅行再び
					//出会いの日
			1,		//それでは強化を
			2,		//仲良く決算
			3,		//前代未聞の御客人
			4,		//少女ちゃんの真実
			5,		//突き破れ
			6,	//逸れまくる旅
			7,	//これが、私の・・・
			8,	//勇者のキス
			9,	//あなたに かくも—

			10,	//悪魔<--君が好きだから
			11,	//こいびと
			12,	//アイドル誕生！？ ・・・かも？
			13,	//アクアパレス
			14,	//これが本当の海の方法です
			15,	//トリコローレ
			16,	//ZERO GRAVITY-無重力の時間-
			17,			//空気読んで
			18,			//大 げ ざ
			19,			//商 交 渉

			20,		//お 世 話
			21,		//虚 無
			22,		//脱 今
			23,		//SUPURAY
			24,		//OysterOcean
			25,		//The Reason of Being
				-2,		//Epilog
			26,	//ちゃんこれ
			27,	//未来への手紙
			28,	//最後の忠誠心
			29,	//愛情と本心についてお話しましょ♪

			30,	//愛情と本心についてお話しましょ♪　２
			31,	//×狂気
			32,	//神意
			33,	//賭け狂
			34,	//孤
			35,			//気配
			36,							//は。もう力が残ってないですわ
			37,	//今は好きにさせて
			38,	//早く力を取り戻さないと
			39,		//Libertyに口は無い

			40,		//Where Other Hells Are Made
			41,		//秘密の証
			42,							//だから、ゲームは遊びって・・・
			43,							//わたしは もっと わたしのまま
			44,							//今は
			45,		//小さな悪魔の悪戯
			46,							//少女ちゃん 今 君に教えてあげるね？
			47,							//孤独の果て
			48,							//疑惑の血
			49,		//Heresy

			50,		//SHELLSHOCK!
			51,		//契約
			52,		//As the Heretic
			53,		//被
			54,	//流
			55,
		};
		// Start ends with only the shou dialog active, whatever the scene had enabled.
		DrawShouDialog();
	}

	//衝動ボタン画面表示
	public void DrawShouDialog()
	{
		ShouDialogObj.SetActive(true);
		TitleDialogObj.SetActive(false);
		StoryViewObj.SetActive(false);
	}

	//戻るボタン
	public void KaisouClose()
	{
		//最初に音を
		SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM(EN_BGM_KIND.BGM_OPENING);
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK, false);

		// This is an absolute scene path. If it is not found, no next screen is added, but this
		// object is still destroyed.
		GameObject	parentObj = GameObject.Find("/UI Root/CameraFront/Panel");
		if (parentObj != null)
		{
			// RakutenErrFlg chooses which setting prefab follows the gallery.
			if (SingletonMonoBehaviour<GameManagerScript>.Instance.RakutenErrFlg)
			{
				NGUITools.AddChild(parentObj, PreSettingObj);
			}
			else
			{
				NGUITools.AddChild(parentObj, PreSetting2Obj);
			}
		}
		// This runs after AddChild, so the next screen exists before this one goes away.
		Destroy(gameObject);
	}

	//衝動ボタンを押したとき呼ばれる
	public void SelectShou(EN_SHOU_KIND shou_kind)
	{
		if (shou_kind == EN_SHOU_KIND.ARASUJI)
		{
			//あらすじならここでやっちゃい
			StoryViewObj.SetActive(true);
			ShouDialogObj.SetActive(false);
			TitleDialogObj.SetActive(false);
			// -1 and -2 are special story numbers. Title numbers from TitleButtonOn go through the
			// same call.
			StoryViewObj.GetComponent<KaisouStoryViewScript>().SetStoryViewData(-1);
		}
		else if (shou_kind == EN_SHOU_KIND.PROLOG)
		{
			StoryViewObj.SetActive(true);
			ShouDialogObj.SetActive(false);
			TitleDialogObj.SetActive(false);
			StoryViewObj.GetComponent<KaisouStoryViewScript>().SetStoryViewData(-2);
		}
		else
		{
			ShouDialogObj.SetActive(false);
			TitleDialogObj.SetActive(true);
			StoryViewObj.SetActive(false);
			TitleDialogObj.GetComponent<TitleDialogScript>().SetTitleDialog(shou_kind);
		}
	}

	//つづきボタンを押す　それがタイトルNoだ
	public void TitleButtonOn(int tno)
	{
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK, false);
		StoryViewObj.SetActive(true);
		ShouDialogObj.SetActive(false);
		TitleDialogObj.SetActive(false);
		StoryViewObj.GetComponent<KaisouStoryViewScript>().SetStoryViewData(tno);
	}
}
