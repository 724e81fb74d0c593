/*
 * Drives the result scene end to end. Helpers set up a player, load a run, shoot through its
 * stages while stepping frames, and kill the character to reach ResultScene. Tests then tap UI
 * objects by path and read labels and sprites. Dialogs appear one after another as (Clone)
 * objects, so each test taps them in order and checks that the next one appears only after the
 * previous one closes. Calling Start again reloads the save to check what the result scene kept.
 * Ads, network reachability and opened URLs are faked through AdManager, EngineHost and Printed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;
using Xunit;

// ResultScene (JOBS.md P1-P9): reached as a run of the example ends it, then tapped as the example does.
public class ResultTests : GameTest
{
	/// <summary>
	/// This prefix is the root under which the result UI objects are found.
	/// </summary>
	const string P = "/UI Root/CameraFront/Panel/";

	/// <summary>
	/// G reads PData.GameData on each access, so it follows the new instance after every Start.
	/// </summary>
	static GameDataClass G => PData.GameData;

	// チュートリアル済みのプレイヤー: 2 ステージ目まで見た、1000 ポイント、ベスト 5000
	void Player (int seed = 1)
	{
		Start (seed);
		G.TutorialSt = -1; G.ViewClearNo = 2; G.StageClearNo = 1; G.ReviewCt = 10;
		// AddPoint keeps ChPoint in step with Point, while MaxPoint has no check value and is set
		// directly.
		PData.AddPoint (1000); G.MaxPoint = 5000;
	}

	// エリア選択の StartButtonOn と同じく SelectArea を決めてランを読み、area の stage 番目まで走る
	static void Run (int area = 0, int stage = 0)
	{
		// SelectArea must be set before ChangeMainScene loads, because the run reads it at load
		// time.
		PData.SelectArea = area;
		EngineHost.LoadScene ("ChangeMainScene");
		// The target is an absolute stage number: the area's first stage plus the stage offset.
		Runs (PData.AreaToStage[area] + stage);
	}

	// 出てくる敵をその場で倒して進み、stage が始まって少し走った所まで
	static void Runs (int stage)
	{
		// Shoots on every frame for up to 40 seconds until the wanted stage reaches RUN_START; the
		// half second after that puts the player inside the stage.
		Assert.True (Until (() => { Shoot (); return Rgm.StageNo == stage && Rgm.Status == EN_GAME_STATUS.RUN_START; }, 40));
		Game.Wait (0.5f);
	}

	// 敵の弾 (TekiTamaScript と同じ当たり) で倒れ、ゲームオーバーから ResultScene が出るまで
	static void Dies ()
	{
		// Huge damage makes sure the character dies at once.
		Rgm.KillCharacter (Rgm.CurrentPlayableCharacters, 1e9, false, false);
		Assert.True (Until (() => EngineHost.SceneName == "ResultScene", 3));
		// One extra frame lets the new scene set up its UI before it is checked.
		EngineHost.Step ();
	}

	static void RunEnds (int area = 0, int stage = 0) { Run (area, stage); Dies (); }

	// ウェーブに出てきたレアモンスター (出るかは種しだい) を倒す: 宝を落とす
	static void RareFalls ()
	{
		TekiScript rare = null;
		// The rare monster must appear within 8 seconds, and it is only looked for among active
		// enemies.
		Assert.True (Until (() => (rare = Array.Find (Teki, t => t.TekiType == EN_TEKI_TYPE.RARE && t.gameObject.activeInHierarchy)) != null, 8));
		// Any status from DIE onward counts as defeated.
		Assert.True (Until (() => { Shoot (); return rare.Teki_Status >= EN_TEKI_STATUS.DIE; }, 5));
	}

	static string Label (string path) => Find<UILabel> (P + path).text;

	/// <summary>
	/// GameObject.Find only returns active objects, so this also reports whether the object is
	/// shown.
	/// </summary>
	static bool Active (string path) => GameObject.Find (P + path) != null;

	/// <summary>
	/// Absolute paths and the manager name are used as given; anything else is taken as relative to
	/// the panel root.
	/// </summary>
	static bool Tap (string path, string method) => Game.Tap (path.StartsWith ("/") || path == "ResultManager" ? path : P + path, method);

	const string Story = "ResultStageClear(Clone)";

	// 話を頁ごとに送る (出し終わって TOUCH が出たらタップ): 読んだ頁
	static List<string> ReadStory ()
	{
		List<string> pages = new List<string> ();
		// At most 40 pages are read, and reading stops once the story label is disabled.
		for (int i = 0; i < 40 && Find<UILabel> (P + Story + "/StoryTextLabel").enabled; i++) {
			// Waits up to 150 frames for the touch prompt that shows a page has finished printing,
			// then records the text and taps.
			for (int f = 0; f < 150 && !Active (Story + "/TouchLabel"); f++) EngineHost.Step ();
			pages.Add (Label (Story + "/StoryTextLabel"));
			Tap (Story, "OnTap");
		}
		return pages;
	}

	/// <summary>
	/// Returns the first n pages of story row no, as the result screen should show them.
	/// </summary>
	static string[] Pages (int no, int n)
	{
		string[] s = new string[n];
		for (int i = 0; i < n; i++) s[i] = GTextDataScript.Instance.StageClearText[no, i];
		return s;
	}

	const string Start0 = "/UI Root/Camera/StoryStart(Clone)";

	// 条件が成り立つまで進める (ランの途中の話はタップで送る)
	static bool Until (Func<bool> cond, float seconds)
	{
		// Runs about 30 frames per second of the limit, so 3 seconds gives 90 tries. An in-run
		// story dialog is tapped instead of stepping a frame, and the condition is checked one
		// final time.
		for (int i = 0; i < seconds * 30 && !cond (); i++)
			if (GameObject.Find (Start0) == null || !Game.Tap (Start0, "OnTap")) EngineHost.Step ();
		return cond ();
	}

	/// <summary>
	/// Counts how many recorded drops are of the given kind.
	/// </summary>
	static int Count (EN_ITEM_KIND k) => Array.FindAll (PData.DropSkinData, d => d == k).Length;


	[Fact]
	public void P1_PointsTotalBestAndIconShown_ProgressSaved ()
	{
		Player ();
		// Ends the first stage of area 1.
		RunEnds (1);
		ulong p = PData.KonkaiPoint;
		Assert.True (p > 0);
		// The #,##0 format adds thousands separators, so the labels match only when the numbers
		// are equal.
		Assert.Equal (string.Format ("{0:#,##0}", p), Label ("NowScoreLabel"));
		Assert.Equal (string.Format ("{0:#,##0}", 1000 + p), Label ("TotalScoreLabel"));
		// This run did not beat the stored best of 5000, so the static mark shows and the animated
		// one does not.
		Assert.Equal ("5,000", Label ("HiScoreLabel"));
		Assert.True (Active ("HighScore"));
		Assert.False (Active ("HighScoreAnime"));
		Assert.Equal ("feelings_gift", Find<UISprite> (P + "KanjyouSprite").spriteName);
		SoundManager sm = SoundManager.Instance;
		Assert.Same (sm.BGM[(int)EN_BGM_KIND.BGM_RESULT], sm.GetComponent<AudioSource> ().clip);
		Start ();
		// After a reload, stage progress, the death count, the play count and the point total
		// match what the result scene saved.
		Assert.Equal ((4, 6, 0, 1UL, 1000m + p), (G.StageClearNo, G.ViewClearNo, G.NowStageDieCt, G.PlayCt, G.Point));
		// Each result screen counts ReviewCt down by one, from 10 to 9 here.
		Assert.Equal ((2, 9), (G.ZenmenKoukokuCt, G.ReviewCt));
	}

	// 初めてのプレイが 2 ステージ目で終わった: 強化と装備の手ほどき、キツネの衣装は一度だけ
	[Fact]
	public void P2_FirstPlayTutorial_GuidesUpgradeAndEquipment_FoxOnce ()
	{
		Start ();
		// A fresh save with the tutorial not done, ending on the second stage of area 0.
		RunEnds (0, 1);
		Game.Wait (0.1f);
		Page ("OnTap");
		// Finishing the tutorial sets TutorialSt to -1, and Point ends at the run's points plus
		// 100.
		Assert.Equal ((-1, PData.KonkaiPoint + 100m), (G.TutorialSt, G.Point));
		Page ("OnTap"); Page ("PowerUpButtonOn");
		Assert.True (Active ("Upgrade(Clone)"));
		Page ("GunPowerUpButtonOn");
		Assert.Equal (1, G.AtkLv);
		Page ("OnTap"); Page ("StoreModoruButtonOn");
		Assert.False (Active ("Upgrade(Clone)"));
		Assert.Equal (string.Format ("{0:#,##0}", G.Point), Label ("TotalScoreLabel"));
		Page ("OnTap");
		Assert.Equal (1, G.SkinItems[(int)EN_ITEM_KIND.EN_COS_FOX]);
		// Seven story pages lie between the fox costume and the equipment step.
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
		// The fox costume is owned at level 1 and equipped, and stage progress stays at the
		// tutorial values.
		Assert.Equal ((1, 2, 1, EN_ITEM_KIND.EN_COS_FOX), (G.StageClearNo, G.ViewClearNo, G.SkinItems[(int)EN_ITEM_KIND.EN_COS_FOX], G.CosItem));
	}

	// 前半だけで次のランへ: キツネは後半が始まる時に一度だけ
	[Fact]
	public void FoxCostume_GivenOnceWhenTheSecondTutorialOpensTheStory ()
	{
		const int Fox = (int)EN_ITEM_KIND.EN_COS_FOX;
		Start ();
		RunEnds (0, 0);
		EngineHost.Step ();
		// After the first stage, ViewClearNo is 1 and no fox costume has been given yet.
		Assert.Equal ((1, 0), (G.ViewClearNo, G.SkinItems[Fox]));
		RunEnds (0, 1);
		EngineHost.Step ();
		// The fox costume is given once the second part of the tutorial starts.
		Assert.Equal ((2, 1), (G.ViewClearNo, G.SkinItems[Fox]));
	}

	// 頁が出し終わるのを待って押す
	static void Page (string method)
	{
		TypewriterEffect te = Find<TypewriterEffect> (P + Story + "/StoryTextLabel");
		// Waits up to 90 frames for the typewriter to finish, because a tap that comes earlier
		// would not be the one being tested.
		for (int f = 0; f < 90 && te.isActive; f++) EngineHost.Step ();
		Assert.True (Tap (Story, method));
	}

	[Fact]
	public void P3_ScoreSentToRanking_RankShown ()
	{
		Player ();
		RunEnds ();
		Assert.Equal (6, PData.MyRankingNo);		// 他の 5 人より下
		Assert.Equal ("6", Label ("RankingLabel"));
		Assert.True (Active ("LankingTextLabel"));
	}

	[Fact]
	public void Offline_NoRankSent_RankHidden ()
	{
		Player ();
		// With no network, no rank is sent, MyRankingNo stays 0, and the rank label is hidden.
		EngineHost.Reachability = NetworkReachability.NotReachable;
		RunEnds ();
		Assert.Equal (0, PData.MyRankingNo);
		Assert.False (Active ("RankingLabel"));
		Assert.False (Active ("LankingTextLabel"));
	}

	[Fact]
	public void P4_NoVideoReady_PresentHiddenNothingGranted ()
	{
		Player ();
		// The ad counter starts at 0, so whether the present is offered depends only on whether a
		// video is ready.
		G.MovieKoukokuCt = 0;
		RunEnds ();
		Game.Wait (1);
		Assert.False (Active ("Present"));
		Assert.Equal (0, G.MovieKoukokuCt);
		Assert.Equal ((1000m + PData.KonkaiPoint, 0UL), (G.Point, G.SkinTicket));
	}

	[Fact]
	public void P4_VideoReadyAndFinished_GrantsPointsAndTicket ()
	{
		Player ();
		G.MovieKoukokuCt = 0;
		AdManager.Instance.MovieReady = AdManager.Instance.MovieFinish = true;
		RunEnds ();
		decimal point = G.Point;
		Game.Wait (1);
		Assert.True (Active ("Present"));
		Tap ("ResultManager", "PresentButton");
		Assert.False (Active ("Present"));
		Assert.Equal ("10,000 ポイント", Label ("DougaDialog(Clone)/PointLabel"));
		Tap ("DougaDialog(Clone)", "OKButtonOn");
		// Watching the video to the end grants 10000 points and one ticket, and raises MovieMitaCt
		// to 2.
		Assert.Equal ((point + 10000m, 1UL, 2), (G.Point, G.SkinTicket, G.MovieMitaCt));
		Assert.Equal (string.Format ("{0:#,##0}", G.Point), Label ("TotalScoreLabel"));
		Start ();
		// After a reload, the points and ticket are kept and MovieKoukokuCt has reached 3.
		Assert.Equal ((point + 10000m, 1UL, 3), (G.Point, G.SkinTicket, G.MovieKoukokuCt));
	}

	[Fact]
	public void P5_ReviewPromptAfterItsCount_StoreOpened ()
	{
		Player ();
		// With the counter at 1, this result screen brings it to zero and shows the review prompt.
		G.ReviewCt = 1;
		RunEnds ();
		Game.Wait (1);
		// Printed captures what the tap prints, here the store address it would open.
		string url = Printed (() => Tap ("ReviewDialog(Clone)", "OKButtonOn"));
		Assert.Contains ("OpenURL: market://details?id=com.raltedex.silhouettegirl3", url);
		Assert.False (Active ("ReviewDialog(Clone)"));
		Start ();
		// Agreeing to review sets the counter to -1, so the prompt is never shown again.
		Assert.Equal (-1, G.ReviewCt);
	}

	// チャレンジ Lv.1 でエリア 0 をクリア: 拾った物 → レアモンスター → ミッション → 新チャレンジの順
	[Fact]
	public void P6_DialogsQueueInOrder ()
	{
		Player (2);	// この種では最初のウェーブにレアモンスターが出る
		G.ViewClearNo = 5; G.StageClearNo = 4;
		// With area 0 already cleared at normal level and missions 1 to 3 done, only the challenge
		// mission remains.
		G.AreaStatus[0] = EN_AREA_STATUS.NORMAL_CLEAR;
		G.AreaMission[0].ClearNum = 1; G.AreaMission[0].M1 = G.AreaMission[0].M2 = G.AreaMission[0].M3 = true;
		// Picks the first challenge level.
		PData.SelectShuukai = 1;
		AdManager.Instance.MovieReady = AdManager.Instance.MovieFinish = true;
		Run ();
		RareFalls ();
		Assert.True (Until (() => { Shoot (); return EngineHost.SceneName == "ResultScene"; }, 60));
		Game.Wait (1);
		// Clearing the run moves area 0 up to its first challenge clear.
		Assert.Equal (EN_AREA_STATUS.C1_CLEAR, G.AreaStatus[0]);
		const string S = "SkinDropDialog(Clone)";
		Assert.Equal ("item_AR3", Find<UISprite> (P + S + "/Skin0/Icon").spriteName);		// レアモンスターの宝 (L2_RareItems)
		Assert.Equal ((true, true), (Active (S + "/Skin0/New"), Active (S + "/Skin0/Rare")));
		Assert.False (Active ("RareMonDialog(Clone)"));
		Assert.True (Tap (S, "CloseButtonOn"));
		Assert.Equal ("2〜4枚\nプレゼント!", Label ("RareMonDialog(Clone)/Setumei2Label"));
		ulong tickets = G.SkinTicket;
		Tap ("RareMonDialog(Clone)", "OKButtonOn");
		// The ticket gain is read as a difference, because the amount is random between 2 and 4.
		ulong got = G.SkinTicket - tickets;
		Assert.InRange (got, 2UL, 4UL);
		Assert.Equal ("強化チケットを\n" + got + " 枚 GET!", Label ("RareMonOKDialog(Clone)/Setumei2Label"));
		Assert.False (Active ("MissionDialog(Clone)"));
		Tap ("RareMonOKDialog(Clone)", "OKButtonOn");
		Assert.Equal ("Challenge Lv1をクリアする", Label ("MissionDialog(Clone)/Mission3/MissionLabel"));
		Assert.True (Active ("MissionDialog(Clone)/Mission3/Star"));
		Assert.False (Active ("MissionDialog(Clone)/Mission3/BackStar"));
		Assert.False (Active ("NewClearDialog(Clone)"));
		Tap ("MissionDialog(Clone)", "OKButtonOn");
		Assert.Equal (new bool[5], PData.MissionClearView);		// 結果は一度だけ
		Assert.Equal ("新しいチャレンジが\n解放されました。", Label ("NewClearDialog(Clone)/SetumeiLabel"));
		Tap ("NewClearDialog(Clone)", "OKButtonOn");
		Assert.False (Active ("NewClearDialog(Clone)"));
		// When a new challenge opens, the restart button turns into a next-area button.
		Assert.Equal ("btn_next_area", Find<UISprite> (P + "RestartButtonSprite").spriteName);
	}

	// もう一度 (ランを読み直す)、エリア選択、ホーム (次のエリアが開いた時のもう一度は WholeLoop)
	[Fact]
	public void P7_RetryAreaSelectAndHomeLoadTheirScenes ()
	{
		Player ();
		RunEnds ();
		Game.Wait (1);
		Tap ("ResultManager", "RestartButton");
		// Retry loads the run again without going through area select.
		Assert.True (Until (() => EngineHost.SceneName == "ChangeMainScene", 3));
		Runs (0);
		Dies ();
		Game.Wait (1);
		Tap ("ResultManager", "AreaSelectBackButton");
		Assert.True (Until (() => EngineHost.SceneName == "AreaSelectScene", 3));
		Game.Wait (1);
		Game.Tap ("ScrollAreaObj0", "StartButtonOn");
		Assert.True (Until (() => EngineHost.SceneName == "ChangeMainScene", 3));
		Runs (0);
		Dies ();
		Game.Wait (1);
		int ads = AdManager.Instance.InterstitialCt;
		Tap ("ResultManager", "HomeBackButton");
		Game.Wait (2);
		Assert.Equal ("TitleScene", EngineHost.SceneName);
		// Going home counts one interstitial ad.
		Assert.Equal (ads + 1, AdManager.Instance.InterstitialCt);
	}

	// 強化して閉じるとポイントと印を描き直す、装備を開くと NEW が消え、選んだ衣装が残る
	[Fact]
	public void P8_UpgradeAndEquipmentAsFromAreaSelect_RedrawPoints ()
	{
		Player ();
		G.StageClearNo = 2; G.ViewClearNo = 3;
		// Owning a new costume and setting NewItemMFlg lights the NEW badge on the result screen.
		PData.AddItem (EN_ITEM_KIND.EN_COS_CAT, 1); PData.NewItemMFlg = true;
		RunEnds ();
		decimal point = G.Point;
		Game.Wait (1);
		Assert.True (Active ("StoreBadge"));
		Assert.True (Active ("NewBadge"));
		Tap ("ResultManager", "StoreButton");
		Tap ("Upgrade(Clone)/ScrollView/PlayerUpgrade(Clone)", "UpgradeButtonOn");
		Assert.Equal (1, G.AtkLv);
		Assert.True (G.Point < point);
		// Closing the upgrade screen must redraw the total, which has dropped by the price of the
		// upgrade.
		Game.Tap (P + "Upgrade(Clone)", "BackButton", true);
		Assert.False (Active ("Upgrade(Clone)"));
		Assert.Equal (string.Format ("{0:#,##0}", G.Point), Label ("TotalScoreLabel"));
		Tap ("ResultManager", "SoubiButton");
		// Opening equipment clears the NEW badge.
		Assert.False (Active ("NewBadge"));
		Tap ("Equipment(Clone)/SetItem0", "ItemButtonOn");
		ItemSoubiScript soubi = Find<ItemSoubiScript> (P + "Equipment(Clone)/Soubi");
		foreach (ItemChangeScript c in soubi.ScrollView.GetComponentsInChildren<ItemChangeScript> ())
			if (c.ItemKind == EN_ITEM_KIND.EN_COS_CAT) Game.Tap (Game.PathOf (c.transform), "ItemButtonOn");
		Tap ("Equipment(Clone)", "BackButton");
		// The first Back closes only the list, so a second Back is needed to close the equipment
		// screen.
		Tap ("Equipment(Clone)", "BackButton");
		Assert.False (Active ("Equipment(Clone)"));
		Start ();
		// After a reload, the upgraded attack level and the chosen costume are kept.
		Assert.Equal ((1, EN_ITEM_KIND.EN_COS_CAT), (G.AtkLv, G.CosItem));
	}

	[Fact]
	public void P9_HowToOpensAndCloses_ChatPrintsItsUrl ()
	{
		Player ();
		RunEnds ();
		Game.Wait (1);
		Tap ("ResultManager", "HowToButtonOn");
		Assert.True (Active ("HowToDialog(Clone)"));
		// The custom banner is hidden while the how-to dialog is open and comes back when it
		// closes.
		Assert.False (AdManager.Instance.CustomBannerOn);
		Tap ("HowToDialog(Clone)", "BackButton");
		Assert.False (Active ("HowToDialog(Clone)"));
		Assert.True (AdManager.Instance.CustomBannerOn);
		Assert.Contains ("OpenURL: https://web.lobi.co/game/silhouette_girl3", Printed (() => Tap ("ResultManager", "ChatButton")));
	}

	// 頼むのは数え終わった時だけ: 話が先、あとで → 10 から数え直す
	[Fact]
	public void ReviewCounter_StoryFirst_LaterCountsTenAgain ()
	{
		Player ();
		G.ReviewCt = 1;
		// The counter reaches 0 on a screen that shows the story, so the prompt waits for the next
		// result.
		RunEnds (1);
		Assert.True (Active (Story));
		Assert.False (Active ("ReviewDialog(Clone)"));
		Assert.Equal (0, G.ReviewCt);
		RunEnds ();
		Game.Wait (1);
		Tap ("ReviewDialog(Clone)", "LaterButtonOn");
		// Choosing later sets the counter back to 10.
		Assert.Equal (10, G.ReviewCt);
		RunEnds ();
		Game.Wait (1);
		Assert.False (Active ("ReviewDialog(Clone)"));
		Start ();
		// The result after that counts down to 9 and shows no prompt.
		Assert.Equal (9, G.ReviewCt);
	}

	// ベストを超えた今回はベストになって新記録の印、届いた所より前で倒れたら bad
	[Fact]
	public void HighScore_MarksNewRecord_EarlierFallIsBad ()
	{
		Player ();
		// With a best of 0, any run sets a new record.
		G.MaxPoint = 0;
		RunEnds (1);
		Assert.True (Active ("HighScoreAnime"));
		Assert.False (Active ("HighScore"));
		Assert.Equal ("feelings_high", Find<UISprite> (P + "KanjyouSprite").spriteName);
		Assert.Equal (string.Format ("{0:#,##0}", PData.KonkaiPoint), Label ("HiScoreLabel"));
		// A second run at stage 0 falls earlier than the first, so it is marked bad.
		RunEnds ();
		Assert.True (Active ("HighScore"));
		Assert.Equal ("feelings_bad", Find<UISprite> (P + "KanjyouSprite").spriteName);
	}

	// レビューが先 (もう出さない → -1)、レアモンスターは動画がある時だけ (断ると次へ)
	[Fact]
	public void DialogOrder_ReviewFirstThenNever_RareOfferNeedsAVideo ()
	{
		Player (2);	// この種では最初のウェーブにレアモンスターが出る
		G.ReviewCt = 1;
		Run ();
		RareFalls ();
		Dies ();
		Game.Wait (1);
		// The review prompt comes before the drop dialog.
		Assert.False (Active ("SkinDropDialog(Clone)"));
		Tap ("ReviewDialog(Clone)", "NoButtonOn");
		Assert.Equal (-1, G.ReviewCt);
		Tap ("SkinDropDialog(Clone)", "CloseButtonOn");
		// Without a video ready, the rare monster offer is skipped after the drops close.
		Assert.False (Active ("RareMonDialog(Clone)"));
		Game.Wait (1);
		Assert.True (AdManager.Instance.CustomBannerOn);

		Start (2);
		AdManager.Instance.MovieReady = true;
		Run ();
		RareFalls ();
		Dies ();
		Game.Wait (1);
		Assert.False (Active ("ReviewDialog(Clone)"));
		Tap ("SkinDropDialog(Clone)", "CloseButtonOn");
		ulong tickets = G.SkinTicket;
		// Declining the offer grants no tickets and opens no confirmation dialog.
		Tap ("RareMonDialog(Clone)", "NoButtonOn");
		Assert.False (Active ("RareMonOKDialog(Clone)"));
		Assert.Equal (tickets, G.SkinTicket);
		Start ();
		// Choosing never in the first run stays saved across runs.
		Assert.Equal (-1, G.ReviewCt);
	}

	// 動画を最後まで見なかった: 動画 NG の知らせ、何も貰えず、プレゼントボタンが戻る
	[Fact]
	public void PresentVideoNotFinished_NothingGranted_ButtonBack ()
	{
		Player ();
		G.MovieKoukokuCt = 0;
		AdManager.Instance.MovieReady = true;
		RunEnds ();
		Game.Wait (1);
		Tap ("ResultManager", "PresentButton");
		// MovieFinish is left false, so the video counts as not watched to the end.
		Tap ("DougaDialog(Clone)", "OKButtonOn");
		Assert.True (Active ("DougaNGDialog(Clone)"));
		Tap ("DougaNGDialog(Clone)", "OKButtonOn");
		Assert.True (Active ("Present"));
		// Nothing is granted and MovieMitaCt only reaches 1.
		Assert.Equal ((1000m + PData.KonkaiPoint, 0UL, 1), (G.Point, G.SkinTicket, G.MovieMitaCt));
	}

	// タイトル → エリア選択 → ラン (エリア 0 を初めてクリア) → リザルト (話を二章、新しい章の知らせ) → エリア選択 → タイトル、セーブを読み直す
	[Fact]
	public void WholeLoop_TitleAreaSelectRunResultAndBack ()
	{
		Start ();
		// Progress is saved before the second Start, so the loop runs from a title scene loaded
		// from disk.
		G.TutorialSt = -1; G.StageClearNo = 2; G.ViewClearNo = 3; G.ReviewCt = 10; G.HatuAreaStart[0] = true;
		PData.SaveData ();
		Start ();
		Game.Wait (2);
		Game.Tap ("TitleManager", "ModeSelectDialog");
		Assert.True (Until (() => EngineHost.SceneName == "AreaSelectScene", 3));
		Game.Wait (1);
		Game.Tap ("ScrollAreaObj0", "StartButtonOn");
		Assert.True (Until (() => { Shoot (); return EngineHost.SceneName == "ResultScene"; }, 60));
		EngineHost.Step ();
		ulong point = PData.KonkaiPoint;
		Assert.Equal (string.Format ("{0:#,##0}", point), Label ("NowScoreLabel"));
		Assert.True (Active ("HighScoreAnime"));
		// The story shows two pages each from rows 3 and 4 of the clear text, in that order.
		Assert.Equal ([.. Pages (3, 2), .. Pages (4, 2)], ReadStory ());
		Game.Wait (1);
		Assert.False (Active (Story));
		Assert.True (Tap ("SkinDropDialog(Clone)", "CloseButtonOn"));
		Assert.True (Active ("MissionDialog(Clone)/Mission0/Star"));
		Tap ("MissionDialog(Clone)", "OKButtonOn");
		Assert.StartsWith ("新しい章が", Label ("NewClearDialog(Clone)/SetumeiLabel"));
		Tap ("NewClearDialog(Clone)", "OKButtonOn");
		Assert.Equal ("btn_next_area", Find<UISprite> (P + "RestartButtonSprite").spriteName);
		Tap ("ResultManager", "RestartButton");
		Assert.True (Until (() => EngineHost.SceneName == "AreaSelectScene", 3));
		Game.Wait (1);
		Assert.True (Active ("Scroll/ScrollAreaObj1"));
		Game.Tap ("AreaSelectManager", "BackHomeButtonOn");
		Assert.True (Until (() => EngineHost.SceneName == "TitleScene", 3));
		// Drop counts are taken before the reload; they are used to build the expected totals.
		int tickets = Count (EN_ITEM_KIND.EN_ITEM_TICKET), points = Count (EN_ITEM_KIND.EN_ITEM_POINT);

		Start ();
		// After a reload, area 0 is cleared, progress has moved on, and the run's score is the new
		// best.
		Assert.Equal ((EN_AREA_STATUS.NORMAL_CLEAR, 4, 5, point), (G.AreaStatus[0], G.StageClearNo, G.ViewClearNo, G.MaxPoint));
		// 初クリアの報酬 (チケット 3) は貰え、金貨 10 枚 (ポイント 1000) には届かない
		Assert.True (G.AreaMission[0].M1 && !G.AreaMission[0].M2);
		// The expected point total adds the count of point drops to the run's points, and the
		// ticket total adds the count of ticket drops to the first-clear reward of 3.
		Assert.Equal ((decimal)point + points, G.Point);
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
		Assert.True (Until (() => { Shoot (); return EngineHost.SceneName == "ResultScene"; }, 60));
		Game.Wait (1);
		// The area counts as cleared a second time, so ClearNum goes from 1 to 2.
		Assert.True (PData.AreaClearFlg);
		Assert.Equal (2, G.AreaMission[0].ClearNum);
		Tap ("SkinDropDialog(Clone)", "CloseButtonOn");
		// No mission dialog appears, because all missions for this clear were already done.
		Assert.False (Active ("MissionDialog(Clone)"));
		// Only the run's points and the drops are added, with no mission reward.
		Assert.Equal ((PData.KonkaiPoint + (decimal)Count (EN_ITEM_KIND.EN_ITEM_POINT), (ulong)Count (EN_ITEM_KIND.EN_ITEM_TICKET)), (G.Point, G.SkinTicket));
	}
}
