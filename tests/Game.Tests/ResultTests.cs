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

	// Console に出たもの (OpenURL など)
	static string Printed (Action a)
	{
		TextWriter o = Console.Out;
		StringWriter w = new StringWriter ();
		Console.SetOut (w);
		try { a (); } finally { Console.SetOut (o); }
		return w.ToString ();
	}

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
		RunEnds (3000, 3, true);
		Assert.Equal ([.. Pages (3, 2), .. Pages (4, 2)], ReadStory ());
		Game.Wait (1);
		Assert.False (Active (Story));
		Assert.StartsWith ("新しい章が", Label ("NewClearDialog(Clone)/SetumeiLabel"));
		Assert.Equal ("btn_next_area", Find<UISprite> (P + "RestartButton").spriteName);
		Assert.Equal ((3, 5), (G.StageClearNo, G.ViewClearNo));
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
	public void P4_NoVideoReady_PresentHiddenNothingGranted ()
	{
		Player ();
		G.MovieKoukokuCt = 0;
		RunEnds (1200, 1);
		Game.Wait (1);
		Assert.False (Active ("Present"));
		Assert.Equal (0, G.MovieKoukokuCt);
		Assert.False (Tap ("DougaDialog(Clone)", "OKButtonOn"));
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

	[Fact]
	public void P9_ChatPrintsItsUrl ()
	{
		Player ();
		RunEnds (1200, 1);
		Game.Wait (1);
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
}
