using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// ResultScene (JOBS.md P1-P9): reached as a run leaves it, then tapped as the example does.
public class ResultTests : GameTest
{
	const string P = "/UI Root/CameraFront/Panel/";

	static GameDataClass G => PData.GameData;

	// チュートリアル済みのプレイヤー: 2 ステージ目まで見た、1000 ポイント、ベスト 5000
	void Player ()
	{
		Start ();
		G.TutorialSt = -1; G.ViewClearNo = 2; G.StageClearNo = 1; G.ReviewCt = 10;
		PData.AddPoint (1000); G.MaxPoint = 5000;
	}

	// RunGameManager.GameOverFunc が残すように今回の結果を置いて ResultScene へ
	void RunEnds (ulong point, int stage, bool areaClear = false)
	{
		if (G.MaxPoint < point) G.MaxPoint = point;
		PData.KonkaiPoint = point; PData.AddPoint (point);
		PData.KonkaiClearStageNo = stage; PData.AreaClearFlg = areaClear;
		if (G.TutorialSt != -1) G.TutorialSt = 1;
		else {
			if (G.ZenmenKoukokuCt > 0) G.ZenmenKoukokuCt--;
			if (AdManager.Instance.MovieReady && G.MovieKoukokuCt > 0) G.MovieKoukokuCt--;
			if (!areaClear) G.PlayCt++;
			G.NowStageDieCt++;
			if (G.ReviewCt > 0) G.ReviewCt--;
		}
		PData.SaveData ();
		EngineHost.LoadScene ("ResultScene");
		EngineHost.Step ();
	}

	static string Label (string path) => Find<UILabel> (P + path).text;

	static bool Active (string path) => GameObject.Find (P + path) != null;

	static bool Tap (string path, string method) => Game.Tap (path.StartsWith ("/") || path == "ResultManager" ? path : P + path, method);

	const string Story = "ResultStageClear(Clone)";

	// 話を頁ごとに送る (出し終わって TOUCH が出たらタップ): 読んだ頁
	static List<string> ReadStory ()
	{
		List<string> pages = new List<string> ();
		for (int i = 0; i < 40 && Find<UILabel> (P + Story + "/StoryTextLabel").enabled; i++) {
			for (int f = 0; f < 150 && !Active (Story + "/TouchLabel"); f++) EngineHost.Step ();
			pages.Add (Label (Story + "/StoryTextLabel"));
			Tap (Story, "OnTap");
		}
		return pages;
	}

	static string[] Pages (int no, int n)
	{
		string[] s = new string[n];
		for (int i = 0; i < n; i++) s[i] = GTextDataScript.Instance.StageClearText[no, i];
		return s;
	}

	// 条件が成り立つまで進める (ランの途中の話はタップで送る)
	static bool Until (Func<bool> cond, float seconds)
	{
		for (int i = 0; i < seconds * 30 && !cond (); i++)
			if (!Game.Tap ("/UI Root/Camera/StoryStart(Clone)", "OnTap")) EngineHost.Step ();
		return cond ();
	}

	static int Count (EN_ITEM_KIND k) => Array.FindAll (PData.DropSkinData, d => d == k).Length;


	[Fact]
	public void P1_PointsTotalBestAndIconShown_ProgressSaved ()
	{
		Player ();
		RunEnds (1200, 2);
		Assert.Equal ("1,200", Label ("NowScoreLabel"));
		Assert.Equal ("2,200", Label ("TotalScoreLabel"));
		Assert.Equal ("5,000", Label ("HiScoreLabel"));
		Assert.True (Active ("HighScore"));
		Assert.False (Active ("HighScoreAnime"));
		Assert.Equal ("feelings_gift", Find<UISprite> (P + "KanjyouSprite").spriteName);
		SoundManager sm = SoundManager.Instance;
		Assert.Same (sm.BGM[(int)EN_BGM_KIND.BGM_RESULT], sm.GetComponent<AudioSource> ().clip);
		Start ();
		Assert.Equal ((2, 3, 0, 1UL, 2200m), (G.StageClearNo, G.ViewClearNo, G.NowStageDieCt, G.PlayCt, G.Point));
	}

	[Fact]
	public void P2_AreaClearStoryPagesToItsEnd_ThenNewChapterNotice ()
	{
		Player ();
		G.ViewClearNo = 3; G.StageClearNo = 2;
		PData.ResultNextAreaFlg = true;
		RunEnds (3000, 4, true);
		Assert.Equal ([.. Pages (3, 2), .. Pages (4, 2)], ReadStory ());
		Game.Wait (1);
		Assert.False (Active (Story));
		Assert.StartsWith ("新しい章が", Label ("NewClearDialog(Clone)/SetumeiLabel"));
		Assert.Equal ("btn_next_area", Find<UISprite> (P + "RestartButtonSprite").spriteName);
		Assert.Equal ((4, 5), (G.StageClearNo, G.ViewClearNo));
	}

	// 初めてのプレイが 2 ステージ目で終わった: 強化と装備の手ほどき、キツネの衣装は一度だけ
	[Fact]
	public void P2_FirstPlayTutorial_GuidesUpgradeAndEquipment_FoxOnce ()
	{
		Start ();
		RunEnds (150, 1);
		Game.Wait (0.1f);
		Page ("OnTap");
		Assert.Equal ((-1, 250m), (G.TutorialSt, G.Point));
		Page ("OnTap"); Page ("PowerUpButtonOn");
		Assert.True (Active ("Upgrade(Clone)"));
		Page ("GunPowerUpButtonOn");
		Assert.Equal (1, G.AtkLv);
		Page ("OnTap"); Page ("StoreModoruButtonOn");
		Assert.False (Active ("Upgrade(Clone)"));
		Assert.Equal (string.Format ("{0:#,##0}", G.Point), Label ("TotalScoreLabel"));
		Page ("OnTap");
		Assert.Equal (1, G.SkinItems[(int)EN_ITEM_KIND.EN_COS_FOX]);
		for (int i = 0; i < 7; i++) Page ("OnTap");
		Page ("SoubiGamenButton");
		Assert.True (Active ("Equipment(Clone)"));
		Page ("CosSelectButtonOn"); Page ("CosTouch");
		Assert.Equal (EN_ITEM_KIND.EN_COS_FOX, G.CosItem);
		Page ("OnTap"); Page ("StoreModoruButtonOn");
		Assert.True (Active ("Equipment(Clone)"));		// 一つ前に戻る: 一覧だけ閉じる
		Page ("StoreModoruButtonOn");
		Assert.False (Active ("Equipment(Clone)"));
		Page ("OnTap"); Page ("OnTap");
		Game.Wait (1);
		Assert.False (Active (Story));
		Start ();
		Assert.Equal ((1, 2, 1, EN_ITEM_KIND.EN_COS_FOX), (G.StageClearNo, G.ViewClearNo, G.SkinItems[(int)EN_ITEM_KIND.EN_COS_FOX], G.CosItem));
	}

	// 前半だけで次のランへ: キツネは後半が始まる時に一度だけ
	[Fact]
	public void FoxCostume_GivenOnceWhenTheSecondTutorialOpensTheStory ()
	{
		const int Fox = (int)EN_ITEM_KIND.EN_COS_FOX;
		Start ();
		RunEnds (150, 0);
		EngineHost.Step ();
		Assert.Equal ((1, 0), (G.ViewClearNo, G.SkinItems[Fox]));
		RunEnds (150, 1);
		EngineHost.Step ();
		Assert.Equal ((2, 1), (G.ViewClearNo, G.SkinItems[Fox]));
		RunEnds (150, 2);
		EngineHost.Step ();
		Assert.Equal ((3, 1), (G.ViewClearNo, G.SkinItems[Fox]));
	}

	// 頁が出し終わるのを待って押す
	static void Page (string method)
	{
		TypewriterEffect te = Find<TypewriterEffect> (P + Story + "/StoryTextLabel");
		for (int f = 0; f < 90 && te.isActive; f++) EngineHost.Step ();
		Assert.True (Tap (Story, method));
	}

	[Fact]
	public void P3_ScoreSentToRanking_RankShown ()
	{
		Player ();
		RunEnds (90000, 1);
		Assert.Equal (2, PData.MyRankingNo);
		Assert.Equal ("2", Label ("RankingLabel"));
		Assert.True (Active ("LankingTextLabel"));
	}

	[Fact]
	public void Offline_NoRankSent_RankHidden ()
	{
		Player ();
		EngineHost.Reachability = NetworkReachability.NotReachable;
		RunEnds (90000, 1);
		Assert.Equal (0, PData.MyRankingNo);
		Assert.False (Active ("RankingLabel"));
		Assert.False (Active ("LankingTextLabel"));
	}

	[Fact]
	public void P4_NoVideoReady_PresentHiddenNothingGranted ()
	{
		Player ();
		G.MovieKoukokuCt = 0;
		RunEnds (1200, 1);
		Game.Wait (1);
		Assert.False (Active ("Present"));
		Assert.Equal (0, G.MovieKoukokuCt);
		Assert.Equal ((2200m, 0UL), (G.Point, G.SkinTicket));
	}

	[Fact]
	public void P4_VideoReadyAndFinished_GrantsPointsAndTicket ()
	{
		Player ();
		G.MovieKoukokuCt = 0;
		AdManager.Instance.MovieReady = AdManager.Instance.MovieFinish = true;
		RunEnds (1200, 1);
		Game.Wait (1);
		Assert.True (Active ("Present"));
		Tap ("ResultManager", "PresentButton");
		Assert.False (Active ("Present"));
		Assert.Equal ("10,000 ポイント", Label ("DougaDialog(Clone)/PointLabel"));
		Tap ("DougaDialog(Clone)", "OKButtonOn");
		Assert.Equal ((12200m, 1UL, 2), (G.Point, G.SkinTicket, G.MovieMitaCt));
		Assert.Equal ("12,200", Label ("TotalScoreLabel"));
		Start ();
		Assert.Equal ((12200m, 1UL, 3), (G.Point, G.SkinTicket, G.MovieKoukokuCt));
	}

	[Fact]
	public void P5_ReviewPromptAfterItsCount_StoreOpened ()
	{
		Player ();
		G.ReviewCt = 1;
		RunEnds (1200, 1);
		Game.Wait (1);
		string url = Printed (() => Tap ("ReviewDialog(Clone)", "OKButtonOn"));
		Assert.Contains ("OpenURL: market://details?id=com.raltedex.silhouettegirl3", url);
		Assert.False (Active ("ReviewDialog(Clone)"));
		Start ();
		Assert.Equal (-1, G.ReviewCt);
	}

	// チャレンジ Lv.1 でエリア 0 をクリア: 拾った物 → レアモンスター → ミッション → 新チャレンジの順
	[Fact]
	public void P6_DialogsQueueInOrder ()
	{
		Player ();
		G.ViewClearNo = 5; G.StageClearNo = 4;
		G.AreaStatus[0] = EN_AREA_STATUS.C1_CLEAR; G.ChallengeNewFlg[0] = true;
		PData.SelectShuukai = 1; PData.ResultNewClearFlg = true;
		G.AreaMission[0].M4 = true; PData.MissionClearView[3] = true; PData.AddItem (EN_ITEM_KIND.EN_ITEM_TICKET, 10);
		PData.DropSkinData[0] = EN_ITEM_KIND.EN_COS_CAT; PData.NewSkinFlg[0] = true; PData.AddItem (EN_ITEM_KIND.EN_COS_CAT, 1);
		PData.DropSkinData[1] = EN_ITEM_KIND.EN_ITEM_TICKET; PData.RareDropFlg[1] = true; PData.AddItem (EN_ITEM_KIND.EN_ITEM_TICKET, 1);
		PData.RareTekiDialogOn = true;
		AdManager.Instance.MovieReady = AdManager.Instance.MovieFinish = true;
		RunEnds (3000, 4, true);
		Game.Wait (1);
		const string S = "SkinDropDialog(Clone)";
		Assert.Equal ("item_COS_CAT", Find<UISprite> (P + S + "/Skin0/Icon").spriteName);
		Assert.Equal ((true, false, false, true, false), (Active (S + "/Skin0/New"), Active (S + "/Skin0/Rare"), Active (S + "/Skin1/New"), Active (S + "/Skin1/Rare"), Active (S + "/Skin2")));
		Assert.False (Active ("RareMonDialog(Clone)"));
		Assert.True (Tap (S, "CloseButtonOn"));
		Assert.Equal ("2〜4枚\nプレゼント!", Label ("RareMonDialog(Clone)/Setumei2Label"));
		Tap ("RareMonDialog(Clone)", "OKButtonOn");
		ulong got = G.SkinTicket - 11;
		Assert.InRange (got, 2UL, 4UL);
		Assert.Equal ("強化チケットを\n" + got + " 枚 GET!", Label ("RareMonOKDialog(Clone)/Setumei2Label"));
		Assert.False (Active ("MissionDialog(Clone)"));
		Tap ("RareMonOKDialog(Clone)", "OKButtonOn");
		Assert.Equal ("Challenge Lv1をクリアする", Label ("MissionDialog(Clone)/Mission3/MissionLabel"));
		Assert.True (Active ("MissionDialog(Clone)/Mission3/Star"));
		Assert.False (Active ("MissionDialog(Clone)/Mission3/BackStar"));
		Assert.False (Active ("NewClearDialog(Clone)"));
		Tap ("MissionDialog(Clone)", "OKButtonOn");
		Assert.Equal ("新しいチャレンジが\n解放されました。", Label ("NewClearDialog(Clone)/SetumeiLabel"));
		Tap ("NewClearDialog(Clone)", "OKButtonOn");
		Assert.False (Active ("NewClearDialog(Clone)"));
		Assert.Equal ("btn_next_area", Find<UISprite> (P + "RestartButtonSprite").spriteName);
	}

	// もう一度 (次のエリアが開いたらエリア選択へ)、エリア選択、ホーム
	[Fact]
	public void P7_RetryAreaSelectAndHomeLoadTheirScenes ()
	{
		Player ();
		RunEnds (1200, 1);
		Game.Wait (1);
		Tap ("ResultManager", "RestartButton");
		Game.Wait (2);
		Assert.Equal ("ChangeMainScene", EngineHost.SceneName);
		Player ();
		RunEnds (1200, 1);
		Game.Wait (1);
		Tap ("ResultManager", "AreaSelectBackButton");
		Game.Wait (2);
		Assert.Equal ("AreaSelectScene", EngineHost.SceneName);
		RunEnds (1200, 1);
		Game.Wait (1);
		int ads = AdManager.Instance.InterstitialCt;
		Tap ("ResultManager", "HomeBackButton");
		Game.Wait (2);
		Assert.Equal ("TitleScene", EngineHost.SceneName);
		Assert.Equal (ads + 1, AdManager.Instance.InterstitialCt);
		PData.ResultNextAreaFlg = true;
		RunEnds (1200, 1);
		Game.Wait (1);
		Tap ("ResultManager", "RestartButton");
		Game.Wait (2);
		Assert.Equal ("AreaSelectScene", EngineHost.SceneName);
	}

	// 強化して閉じるとポイントと印を描き直す、装備を開くと NEW が消え、選んだ衣装が残る
	[Fact]
	public void P8_UpgradeAndEquipmentAsFromAreaSelect_RedrawPoints ()
	{
		Player ();
		G.StageClearNo = 2; G.ViewClearNo = 3;
		PData.AddItem (EN_ITEM_KIND.EN_COS_CAT, 1); PData.NewItemMFlg = true;
		RunEnds (1200, 1);
		Game.Wait (1);
		Assert.True (Active ("StoreBadge"));
		Assert.True (Active ("NewBadge"));
		Tap ("ResultManager", "StoreButton");
		Tap ("Upgrade(Clone)/ScrollView/PlayerUpgrade(Clone)", "UpgradeButtonOn");
		Assert.Equal (1, G.AtkLv);
		Assert.True (G.Point < 2200m);
		Game.Tap (P + "Upgrade(Clone)", "BackButton", true);
		Assert.False (Active ("Upgrade(Clone)"));
		Assert.Equal (string.Format ("{0:#,##0}", G.Point), Label ("TotalScoreLabel"));
		Tap ("ResultManager", "SoubiButton");
		Assert.False (Active ("NewBadge"));
		Tap ("Equipment(Clone)/SetItem0", "ItemButtonOn");
		ItemSoubiScript soubi = Find<ItemSoubiScript> (P + "Equipment(Clone)/Soubi");
		foreach (ItemChangeScript c in soubi.ScrollView.GetComponentsInChildren<ItemChangeScript> ())
			if (c.ItemKind == EN_ITEM_KIND.EN_COS_CAT) Game.Tap (Game.PathOf (c.transform), "ItemButtonOn");
		Tap ("Equipment(Clone)", "BackButton");
		Tap ("Equipment(Clone)", "BackButton");
		Assert.False (Active ("Equipment(Clone)"));
		Start ();
		Assert.Equal ((1, EN_ITEM_KIND.EN_COS_CAT), (G.AtkLv, G.CosItem));
	}

	[Fact]
	public void P9_HowToOpensAndCloses_ChatPrintsItsUrl ()
	{
		Player ();
		RunEnds (1200, 1);
		Game.Wait (1);
		Tap ("ResultManager", "HowToButtonOn");
		Assert.True (Active ("HowToDialog(Clone)"));
		Assert.False (AdManager.Instance.CustomBannerOn);
		Tap ("HowToDialog(Clone)", "BackButton");
		Assert.False (Active ("HowToDialog(Clone)"));
		Assert.True (AdManager.Instance.CustomBannerOn);
		Assert.Contains ("OpenURL: https://web.lobi.co/game/silhouette_girl3", Printed (() => Tap ("ResultManager", "ChatButton")));
	}

	// 頼むのは数え終わった時だけ: 話が先、あとで → 10 回後、もう出さない → -1
	[Fact]
	public void ReviewCounter_StoryFirst_LaterWaitsTen_NeverStops ()
	{
		Player ();
		G.ReviewCt = 1;
		RunEnds (1200, 2);
		Assert.False (Active ("ReviewDialog(Clone)"));
		Assert.Equal (0, G.ReviewCt);
		RunEnds (1200, 1);
		Game.Wait (1);
		Tap ("ReviewDialog(Clone)", "LaterButtonOn");
		Assert.Equal (10, G.ReviewCt);
		for (int i = 0; i < 9; i++) RunEnds (1200, 1);
		Assert.False (Active ("ReviewDialog(Clone)"));
		RunEnds (1200, 1);
		Game.Wait (1);
		Tap ("ReviewDialog(Clone)", "NoButtonOn");
		Assert.Equal (-1, G.ReviewCt);
		RunEnds (1200, 1);
		Assert.False (Active ("ReviewDialog(Clone)"));
		Start ();
		Assert.Equal (-1, G.ReviewCt);
	}

	// 今回がベストと同じなら新記録の印 (並んでも)、届いた所より前で倒れたら bad
	[Fact]
	public void HighScoreTie_MarksNewRecord_EarlierFallIsBad ()
	{
		Player ();
		RunEnds (5000, 1);
		Assert.True (Active ("HighScoreAnime"));
		Assert.False (Active ("HighScore"));
		Assert.Equal ("feelings_high", Find<UISprite> (P + "KanjyouSprite").spriteName);
		Assert.Equal ("5,000", Label ("HiScoreLabel"));
		RunEnds (400, 0);
		Assert.True (Active ("HighScore"));
		Assert.Equal ("feelings_bad", Find<UISprite> (P + "KanjyouSprite").spriteName);
	}

	// レビューが先、レアモンスターは動画がある時だけ (断ると次へ)、ミッションの結果は一度だけ
	[Fact]
	public void DialogOrder_ReviewFirst_RareOfferNeedsAVideo_MissionsShownOnce ()
	{
		Player ();
		G.ReviewCt = 1;
		PData.DropSkinData[0] = EN_ITEM_KIND.EN_COS_CAT; PData.NewSkinFlg[0] = true;
		PData.RareTekiDialogOn = true;
		G.AreaMission[0].M1 = G.AreaMission[0].M2 = true; PData.MissionClearView[1] = true;
		RunEnds (1200, 1);
		Game.Wait (1);
		Assert.False (Active ("SkinDropDialog(Clone)"));
		Tap ("ReviewDialog(Clone)", "LaterButtonOn");
		Tap ("SkinDropDialog(Clone)", "CloseButtonOn");
		Assert.False (Active ("RareMonDialog(Clone)"));
		Assert.True (Active ("MissionDialog(Clone)/Mission1/Star"));
		Assert.False (Active ("MissionDialog(Clone)/Mission1/BackStar"));
		Assert.True (Active ("MissionDialog(Clone)/Mission0/BackStar"));
		Tap ("MissionDialog(Clone)", "OKButtonOn");
		Assert.Equal (new bool[5], PData.MissionClearView);
		Game.Wait (1);
		Assert.True (AdManager.Instance.CustomBannerOn);

		PData.DropSkinData[0] = EN_ITEM_KIND.EN_NON;
		PData.RareTekiDialogOn = true;
		AdManager.Instance.MovieReady = true;
		RunEnds (1200, 1);
		Game.Wait (1);
		ulong tickets = G.SkinTicket;
		Tap ("RareMonDialog(Clone)", "NoButtonOn");
		Assert.False (Active ("MissionDialog(Clone)"));
		Assert.Equal (tickets, G.SkinTicket);
	}

	// 動画を最後まで見なかった: 動画 NG の知らせ、何も貰えず、プレゼントボタンが戻る
	[Fact]
	public void PresentVideoNotFinished_NothingGranted_ButtonBack ()
	{
		Player ();
		G.MovieKoukokuCt = 0;
		AdManager.Instance.MovieReady = true;
		RunEnds (1200, 1);
		Game.Wait (1);
		Tap ("ResultManager", "PresentButton");
		Tap ("DougaDialog(Clone)", "OKButtonOn");
		Assert.True (Active ("DougaNGDialog(Clone)"));
		Tap ("DougaNGDialog(Clone)", "OKButtonOn");
		Assert.True (Active ("Present"));
		Assert.Equal ((2200m, 0UL, 1), (G.Point, G.SkinTicket, G.MovieMitaCt));
	}

	// タイトル → エリア選択 → ラン (エリア 0 を初めてクリア) → リザルト → エリア選択 → タイトル、セーブを読み直す
	[Fact]
	public void WholeLoop_TitleAreaSelectRunResultAndBack ()
	{
		Start ();
		G.TutorialSt = -1; G.StageClearNo = 3; G.ViewClearNo = 4; G.ReviewCt = 10; G.HatuAreaStart[0] = true;
		PData.SaveData ();
		Start ();
		Game.Wait (2);
		Game.Tap ("TitleManager", "ModeSelectDialog");
		Assert.True (Until (() => EngineHost.SceneName == "AreaSelectScene", 3));
		Game.Wait (1);
		Game.Tap ("ScrollAreaObj0", "StartButtonOn");
		Assert.True (Until (() => EngineHost.SceneName == "ResultScene", 120));
		EngineHost.Step ();
		ulong point = PData.KonkaiPoint;
		Assert.Equal (string.Format ("{0:#,##0}", point), Label ("NowScoreLabel"));
		Assert.True (Active ("HighScoreAnime"));
		Assert.Equal (Pages (4, 2), ReadStory ());
		Game.Wait (1);
		Assert.True (Tap ("SkinDropDialog(Clone)", "CloseButtonOn"));
		Assert.True (Active ("MissionDialog(Clone)/Mission0/Star"));
		Tap ("MissionDialog(Clone)", "OKButtonOn");
		Tap ("NewClearDialog(Clone)", "OKButtonOn");
		Tap ("ResultManager", "RestartButton");
		Assert.True (Until (() => EngineHost.SceneName == "AreaSelectScene", 3));
		Game.Wait (1);
		Assert.True (Active ("Scroll/ScrollAreaObj1"));
		Game.Tap ("AreaSelectManager", "BackHomeButtonOn");
		Assert.True (Until (() => EngineHost.SceneName == "TitleScene", 3));
		int tickets = Count (EN_ITEM_KIND.EN_ITEM_TICKET), points = Count (EN_ITEM_KIND.EN_ITEM_POINT);

		Start ();
		Assert.Equal ((EN_AREA_STATUS.NORMAL_CLEAR, 4, 5, point), (G.AreaStatus[0], G.StageClearNo, G.ViewClearNo, G.MaxPoint));
		Assert.True (G.AreaMission[0].M1 && G.AreaMission[0].M2);
		Assert.Equal (point + 1000m + points, G.Point);
		Assert.Equal (3UL + (ulong)tickets, G.SkinTicket);
	}

	// ミッションの報酬は一度だけ: 二度目のクリアでは貰えず、結果も出ない
	[Fact]
	public void MissionRewards_GivenOnce_NotOnASecondClear ()
	{
		Start ();
		G.TutorialSt = -1; G.StageClearNo = 4; G.ViewClearNo = 5; G.ReviewCt = 10; G.HatuAreaStart[0] = true;
		G.AreaStatus[0] = EN_AREA_STATUS.NORMAL_CLEAR;
		G.AreaMission[0].ClearNum = 1; G.AreaMission[0].M1 = G.AreaMission[0].M2 = G.AreaMission[0].M3 = true;
		EngineHost.LoadScene ("ChangeMainScene");
		Assert.True (Until (() => EngineHost.SceneName == "ResultScene", 120));
		Game.Wait (1);
		Assert.True (PData.AreaClearFlg);
		Assert.Equal (2, G.AreaMission[0].ClearNum);
		Tap ("SkinDropDialog(Clone)", "CloseButtonOn");
		Assert.False (Active ("MissionDialog(Clone)"));
		Assert.Equal ((PData.KonkaiPoint + (decimal)Count (EN_ITEM_KIND.EN_ITEM_POINT), (ulong)Count (EN_ITEM_KIND.EN_ITEM_TICKET)), (G.Point, G.SkinTicket));
	}
}
