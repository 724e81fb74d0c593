using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;
using Xunit;

// ChangeMainScene: the run (JOBS.md R1-R13), started from the title or loaded as the area select loads it.
public class RunTests : GameTest
{
	static RunGameManager Rgm => RunGameManager.Instance;
	static Jumper Player => Rgm.CurrentPlayableCharacters;
	static GameDataClass Data => PData.GameData;

	// 物語の出ないランを始め (エリア選択の StartButtonOn と同じく SelectArea を決めて読む)、最初のウェーブが出るまで進める
	void Run (int area = 0, EN_ITEM_KIND sub1 = EN_ITEM_KIND.EN_NON_ITEM, int clear = 56, int luck = 0)
	{
		Start ();
		Data.LuckLv = luck;
		Data.TutorialSt = 1;
		Data.StageClearNo = clear;
		Data.HatuSoubiAR = true;
		Data.Sub1Buki = sub1;
		Data.SkinItems[(int)sub1] = 1;
		for (int i = 0; i < 10; i++) Data.HatuAreaStart[i] = true;
		PData.SelectArea = area;
		EngineHost.LoadScene ("ChangeMainScene");
		Game.Wait (3);
	}

	// 条件が成り立つまで (長くても seconds 秒) フレームを進める
	static bool Until (Func<bool> cond, float seconds = 20f)
	{
		for (int i = 0; i < seconds * 30 && !cond (); i++) EngineHost.Step ();
		return cond ();
	}

	static TekiScript[] Teki => UnityEngine.Object.FindObjectsOfType<TekiScript> ();

	static void Press () { Game.Tap ("/UI Root/Camera/TouchCollider", "OnPress", true); Game.Tap ("/UI Root/Camera/TouchCollider", "OnPress", false); }

	[Fact]
	public void R1R2_TheTitleStartsTheFirstAreaAndItsStoryPausesTheRunUntilTapped ()
	{
		Start ();
		Game.Wait (1);
		Game.Tap ("TitleManager", "ModeSelectDialog");
		Assert.True (Until (() => EngineHost.SceneName == "ChangeMainScene", 3f));
		List<EN_GAME_STATUS> seen = new List<EN_GAME_STATUS> { Rgm.Status };
		while (Rgm.Status != EN_GAME_STATUS.PAUSE) {
			EngineHost.Step ();
			if (seen.Last () != Rgm.Status) seen.Add (Rgm.Status);
		}
		Assert.Equal (new[] { EN_GAME_STATUS.INIT, EN_GAME_STATUS.BEFORE_RUN, EN_GAME_STATUS.GROUND_OK, EN_GAME_STATUS.PAUSE }, seen);
		Assert.Equal (4, Rgm.StageCtlSc.StageDatas.Length);
		Assert.Equal (0f, Time.timeScale);
		Game.Wait (2);
		Assert.Equal (EN_GAME_STATUS.PAUSE, Rgm.Status);
		Assert.Equal ("ここはどこ？ 旅行に来ていたはずなのに……", Find<UILabel> ("/UI Root/Camera/StoryStart(Clone)/TextLabel").text);

		// 文を送って終わりまでタップ
		for (int i = 0; i < 4 && Time.timeScale == 0f; i++) Game.Tap ("/UI Root/Camera/StoryStart(Clone)", "OnTap");
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (EN_GAME_STATUS.RUN_START, Rgm.Status);
		Assert.True (Data.HatuAreaStart[0]);
		Assert.True (Until (() => Rgm.Status == EN_GAME_STATUS.RUN, 3f));
		Game.Wait (1);
		Assert.Equal (-3.1f, Player.transform.position.y, 2);
		Assert.Equal (0f, Player.GetComponent<Rigidbody2D> ().velocity.y);
		Assert.Null (GameObject.Find ("/UI Root/Camera/StoryStart(Clone)"));
	}

	[Fact]
	public void R3_ATapJumpsAndTheJumpsRunOutUntilThePlayerLands ()
	{
		Run ();
		Rigidbody2D rb = Player.GetComponent<Rigidbody2D> ();
		float ground = Player.transform.position.y;
		Game.Tap ("/UI Root/Camera/TouchCollider", "OnPress", true);
		Game.Wait (0.2f);
		Assert.True (Player.transform.position.y > ground + 1f);
		Game.Tap ("/UI Root/Camera/TouchCollider", "OnPress", false);
		Game.Tap ("/UI Root/Camera/TouchCollider", "OnPress", true);
		Assert.Equal (0, Player._numberOfJumpsLeft);
		Game.Wait (0.3f);
		float vy = rb.velocity.y;
		Game.Tap ("/UI Root/Camera/TouchCollider", "OnPress", true);
		Assert.True (rb.velocity.y < vy);
		Assert.True (Until (() => rb.velocity.y == 0f && Player.transform.position.y < ground + 0.01f, 3f));
		Game.Wait (0.2f);
		Assert.Equal (Rgm.PlayerData.JumpCt, Player._numberOfJumpsLeft);
	}

	[Fact]
	public void R4_TheHandGunFiresByItselfAtTheNearestEnemy ()
	{
		Run ();
		Assert.True (Until (() => Teki.Any (t => t.Teki_Status >= EN_TEKI_STATUS.DIE)));
		Assert.Equal (new[] { "Zako0" }, Teki.Where (t => t.Teki_Status >= EN_TEKI_STATUS.DIE).Select (t => t.name));
		Assert.True (Rgm.PlayerData.BukiNextCt > 1f);
		Assert.True (Until (() => Teki.All (t => t.Teki_Status >= EN_TEKI_STATUS.DIE), 3f));
		Assert.Equal (EN_ACTIVE_BUKI.HD, Rgm.PlayerData.ActiveBukiNo);
	}

	[Fact]
	public void R5R6_AWeaponItemLoadsTheSubWeaponWhichFiresUntilEmptyThenTheHandGunTakesOver ()
	{
		Run (0, EN_ITEM_KIND.EN_AR);
		int[] tama = Rgm.PlayerData.BukiTamaCt;
		Assert.True (Until (() => tama[0] > 0));
		Assert.Equal (Rgm.PlayerData.MaxTamaNum[0], tama[0]);
		Assert.Equal (tama[0].ToString (), Rgm.Buki1TamaLabel.text);
		Assert.True (Until (() => Rgm.Status == EN_GAME_STATUS.RUN && Teki.Any (t => t.Teki_Status == EN_TEKI_STATUS.BATTLE)));
		Game.Tap ("RunGameManager", "Buki1ButtonOn");
		Assert.Equal (EN_ACTIVE_BUKI.BUKI1, Rgm.PlayerData.ActiveBukiNo);
		Assert.Equal (-80f, Rgm.SetBukiWakuObj.transform.localPosition.x);
		Assert.True (Until (() => tama[0] < Rgm.PlayerData.MaxTamaNum[0], 1f));
		Assert.Equal (tama[0].ToString (), Rgm.Buki1TamaLabel.text);
		Game.Tap ("RunGameManager", "HGButtonOn");
		Assert.Equal (EN_ACTIVE_BUKI.HD, Rgm.PlayerData.ActiveBukiNo);
		int left = tama[0];
		Game.Wait (0.5f);
		Assert.Equal (left, tama[0]);

		// 弾が尽きるとハンドガンへ戻る
		Assert.True (Until (() => Rgm.Status == EN_GAME_STATUS.RUN));
		Game.Tap ("RunGameManager", "Buki1ButtonOn");
		tama[0] = 1;
		Game.Wait (0.2f);
		Assert.Equal (0, tama[0]);
		Assert.Equal (EN_ACTIVE_BUKI.HD, Rgm.PlayerData.ActiveBukiNo);
		Assert.True (Rgm.MaskBuki1Obj.activeSelf);
	}

	[Fact]
	public void R6R7_CoinsAndRunningRaiseTheScoreAndTheHeartOfTheNextStageHeals ()
	{
		Run (luck: 8);
		ulong p = Rgm.NowPoints;
		Game.Wait (1);
		Assert.True (Rgm.NowPoints >= p + 10);
		Assert.Equal (Rgm.NowPoints.ToString ("#,##0"), Rgm.ScoreLabel.text);
		for (int gold = 0; gold == 0 || Rgm.GoldCoinNum == gold; ) {
			gold = Rgm.GoldCoinNum;
			p = Rgm.NowPoints;
			EngineHost.Step ();
			Assert.True (Rgm.GoldCoinNum == gold || Rgm.NowPoints >= p + 50);
		}

		// 落ちて減った HP を次のステージのハートで戻す
		Player.transform.position = new Vector3 (0f, -20f, 0f);
		EngineHost.Step ();
		Assert.Equal (Rgm.PlayerData.HpNum - 100, Rgm.CurrentHp);
		Assert.True (Until (() => Rgm.StageNo == 1, 30f));
		Assert.True (Rgm.HeartObj.activeSelf);
		Assert.True (Until (() => Rgm.CurrentHp == Rgm.PlayerData.HpNum, 2f));
		Assert.False (Rgm.HeartObj.activeSelf);
	}
}
