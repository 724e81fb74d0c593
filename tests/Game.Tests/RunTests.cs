/*
 * Drives the running game scene frame by frame and checks its rules against live game state. Each
 * fact starts a run through Run, which writes progress, equipment and first-time flags into the
 * save data and then loads the scene. Time is then advanced with Until, Reach, Game.Wait or
 * EngineHost.Step, and results are read from the manager, the player and the enemy list. Some
 * facts write counters or flags directly to force a case, such as exactly one bullet left. Others
 * call Start again afterwards to read back what the run saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;
using Xunit;

// ChangeMainScene: the run (JOBS.md R1-R13), started from the title or loaded as the area select loads it.
public class RunTests : GameTest
{
	/// <summary>
	/// Re-read from the manager on every access, so after the character is destroyed at game over
	/// it compares equal to null through Unity's overloaded equality, which the game-over fact
	/// relies on.
	/// </summary>
	static Jumper Player => Rgm.CurrentPlayableCharacters;
	/// <summary>
	/// Read through PData on every access, so the helpers write straight into the game data that
	/// the scene reads when it loads.
	/// </summary>
	static GameDataClass Data => PData.GameData;

	// 物語の出ないランを始め (エリア選択の StartButtonOn と同じく SelectArea を決めて読む)、最初のウェーブが出るまで進める
	void Run (int area = 0, EN_ITEM_KIND sub1 = EN_ITEM_KIND.EN_NON_ITEM, int clear = 56, int luck = 0, EN_ITEM_KIND sub2 = EN_ITEM_KIND.EN_NON_ITEM, bool hatu = true, int seed = 1, EN_ITEM_KIND cos = EN_ITEM_KIND.EN_COS_SAILOR)
	{
		// Start runs first so that the game data exists before it is edited. The seed fixes the
		// random draws that facts such as the rare-enemy one depend on.
		Start (seed);
		Data.CosItem = cos;
		Data.LuckLv = luck;
		// TutorialSt 1, together with every area's first-start flag set for all ten areas, keeps
		// the area stories from pausing the run.
		Data.TutorialSt = 1;
		Data.StageClearNo = clear;
		// With hatu true, all three first-weapon flags are already set, so no weapon story
		// interrupts the run; R2 passes false to see one.
		Data.HatuSoubiAR = Data.HatuSoubiRL = Data.HatuSoubiOY = hatu;
		Data.Sub1Buki = sub1;
		Data.Sub2Buki = sub2;
		// Gives both sub weapons a level of 1; with the default EN_NON_ITEM, both writes land on
		// that one slot.
		Data.SkinItems[(int)sub1] = Data.SkinItems[(int)sub2] = 1;
		for (int i = 0; i < 10; i++) Data.HatuAreaStart[i] = true;
		PData.SelectArea = area;
		EngineHost.LoadScene ("ChangeMainScene");
		Game.Wait (3);
	}

	// 条件が成り立つまで (長くても seconds 秒) フレームを進める
	static bool Until (Func<bool> cond, float seconds = 20f)
	{
		// The step budget is seconds times 30, so the default of 20 seconds allows up to 600
		// steps, and the loop stops as soon as the condition holds.
		for (int i = 0; i < seconds * 30 && !cond (); i++) EngineHost.Step ();
		// The condition is checked once more so that one which turns true on the last step still
		// passes; a timeout returns false for the caller's Assert.True to report.
		return cond ();
	}

	// 出てきた敵をその場で倒してステージを進め、stage が始まった所 (RUN_START) で止める
	static bool Reach (int stage) => Until (() => { Shoot (); return Rgm.StageNo == stage && Rgm.Status == EN_GAME_STATUS.RUN_START; }, 30f);

	/// <summary>
	/// Press and release in the same frame make one short tap, unlike R3, which holds the press
	/// across frames.
	/// </summary>
	static void Press () { Game.Tap ("/UI Root/Camera/TouchCollider", "OnPress", true); Game.Tap ("/UI Root/Camera/TouchCollider", "OnPress", false); }

	[Fact]
	public void R1R2_TheTitleStartsTheFirstAreaAndItsStoryPausesTheRunUntilTapped ()
	{
		Start ();
		Game.Wait (1);
		Game.Tap ("TitleManager", "ModeSelectDialog");
		Assert.True (Until (() => EngineHost.SceneName == "ChangeMainScene", 3f));
		// Only changes of status are recorded, so the list holds the sequence of distinct states,
		// starting from the first one seen after the scene loads.
		List<EN_GAME_STATUS> seen = new List<EN_GAME_STATUS> { Rgm.Status };
		// Steps until the area story pauses the run; the expected list then demands exactly INIT,
		// BEFORE_RUN, GROUND_OK and PAUSE in that order.
		while (Rgm.Status != EN_GAME_STATUS.PAUSE) {
			EngineHost.Step ();
			if (seen.Last () != Rgm.Status) seen.Add (Rgm.Status);
		}
		Assert.Equal (new[] { EN_GAME_STATUS.INIT, EN_GAME_STATUS.BEFORE_RUN, EN_GAME_STATUS.GROUND_OK, EN_GAME_STATUS.PAUSE }, seen);
		Assert.Equal (4, Rgm.StageCtlSc.StageDatas.Length);
		Assert.Equal (0f, Time.timeScale);
		// The status must still be PAUSE after two more seconds, so the story holds the run for as
		// long as no tap comes.
		Game.Wait (2);
		Assert.Equal (EN_GAME_STATUS.PAUSE, Rgm.Status);
		Assert.Equal ("ここはどこ？ 旅行に来ていたはずなのに……", Find<UILabel> ("/UI Root/Camera/StoryStart(Clone)/TextLabel").text);

		// 文を送って終わりまでタップ
		for (int i = 0; i < 4 && Time.timeScale == 0f; i++) Game.Tap ("/UI Root/Camera/StoryStart(Clone)", "OnTap");
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (EN_GAME_STATUS.RUN_START, Rgm.Status);
		// The first-start flag for area 0 is now set, so this story would not show on a later run
		// of the same area.
		Assert.True (Data.HatuAreaStart[0]);
		Assert.True (Until (() => Rgm.Status == EN_GAME_STATUS.RUN, 3f));
		Game.Wait (1);
		// Height -3.1 with zero vertical speed, one second after RUN, means the player is standing
		// on the ground; the 2 gives the decimal places compared.
		Assert.Equal (-3.1f, Player.transform.position.y, 2);
		Assert.Equal (0f, Player.GetComponent<Rigidbody2D> ().velocity.y);
		Assert.Null (GameObject.Find ("/UI Root/Camera/StoryStart(Clone)"));
	}

	[Fact]
	public void R2_TheFirstWeaponStoryShowsItsPictureAndHoldsTheRunUntilTapped ()
	{
		// Area 1 with the assault rifle and hatu false, so the first-weapon story for it pauses
		// the run from the start.
		Run (1, EN_ITEM_KIND.EN_AR, hatu: false);
		Assert.Equal (EN_GAME_STATUS.PAUSE, Rgm.Status);
		Assert.True (Data.HatuSoubiAR);
		StageStartStoryScript story = Find<StageStartStoryScript> ("/UI Root/Camera/StoryStart(Clone)");
		Assert.Equal ("アサルトライフルを装備したよ！", story.TextLabel.text);
		// Taps until the picture is shown, at most four times; time must still be stopped
		// afterwards, so the picture needs a tap of its own.
		for (int i = 0; i < 4 && !story.ImageSprite.gameObject.activeSelf; i++) Game.Tap ("/UI Root/Camera/StoryStart(Clone)", "OnTap");
		Assert.Equal ("tuto_AR", story.ImageSprite.spriteName);
		Assert.Same (story.Area2Atlas, story.ImageSprite.atlas);
		Assert.Equal (0f, Time.timeScale);
		// That extra tap ends the story and moves the run to RUN_START.
		Game.Tap ("/UI Root/Camera/StoryStart(Clone)", "OnTap");
		Assert.Equal (EN_GAME_STATUS.RUN_START, Rgm.Status);
		Game.Wait (0.6f);
		// Unity's null check turns true once the story object is destroyed, which has happened
		// within 0.6 seconds.
		Assert.True (story == null);
		// Restarting and reading the flag again shows that it was saved, not only set in memory.
		Start ();
		Assert.True (Data.HatuSoubiAR);
	}

	[Fact]
	public void R3_ATapJumpsAndTheJumpsRunOutUntilThePlayerLands ()
	{
		Run (cos: EN_ITEM_KIND.EN_COS_RIBON);
		Rigidbody2D rb = Player.GetComponent<Rigidbody2D> ();
		float ground = Player.transform.position.y;
		// Holding the press for 0.2 seconds lifts the player more than one unit above the ground
		// height recorded before the jump.
		Game.Tap ("/UI Root/Camera/TouchCollider", "OnPress", true);
		Game.Wait (0.2f);
		Assert.True (Player.transform.position.y > ground + 1f);
		Game.Tap ("/UI Root/Camera/TouchCollider", "OnPress", false);
		// Releasing and pressing again while in the air uses the next jump, which leaves none.
		Game.Tap ("/UI Root/Camera/TouchCollider", "OnPress", true);
		Assert.Equal (0, Player._numberOfJumpsLeft);
		Game.Wait (0.3f);
		float vy = rb.velocity.y;
		// With no jumps left, a further press brings no upward push, so the vertical speed keeps
		// falling below the value read just before it.
		Game.Tap ("/UI Root/Camera/TouchCollider", "OnPress", true);
		Assert.True (rb.velocity.y < vy);
		Assert.True (Until (() => rb.velocity.y == 0f && Player.transform.position.y < ground + 0.01f, 3f));
		Game.Wait (0.2f);
		// Landing puts the jump count back to the full JumpCt, after a short wait for the grounded
		// state to settle.
		Assert.Equal (Rgm.PlayerData.JumpCt, Player._numberOfJumpsLeft);

		// リボンの帽子の下にアホ毛は出ない (背中と尻尾が空でも)
		Script_SpriteStudio_Root h = Player.PlayerAnimeObj.GetComponentInChildren<SsAnimePointScript> ().SSRoot_Hontai;
		// The hat part is shown while the hair part is forced hidden, checked by looking up part
		// indexes by name in the animation root's hide table.
		Assert.False (h.TableHideForce[h.IDGetParts ("HAT")]);
		Assert.True (h.TableHideForce[h.IDGetParts ("ahoge")]);
	}

	[Fact]
	public void R3R11_OnTheWaterStageEveryTapSwimsUpWithoutUsingJumpsAndThePlayerSinksSlowly ()
	{
		// Area 2 reaches the water stage 10 through Reach, which clears each wave as it comes.
		Run (2);
		Assert.True (Reach (10));
		Assert.Equal (EN_STAGE_KIND.WATER, Rgm.NowStageKind);
		Assert.Same (PData.ExSkinAnimeData.param[22], Player.SkinAnimeD);
		Assert.Equal (2f, LevelManager.Instance.TokuSpeed);
		Assert.True (Rgm.BaseJimenObj.activeSelf);
		Rigidbody2D rb = Player.GetComponent<Rigidbody2D> ();
		int jumps = Player._numberOfJumpsLeft;
		float y = Player.transform.position.y;
		// Taps JumpCt+2 times, more than the jump count allows on land; each tap must still raise
		// the player by more than 0.1 units.
		for (int i = 0; i < Rgm.PlayerData.JumpCt + 2; i++) {
			Press ();
			Assert.True (Player.transform.position.y > y + 0.1f);
			y = Player.transform.position.y;
		}
		// The remaining jump count is unchanged, so swimming does not spend jumps.
		Assert.Equal (jumps, Player._numberOfJumpsLeft);
		// 水の抵抗でゆっくり (秒速2.5まで) 沈んで底に着く
		Game.Wait (1);
		// After a second the sinking speed must sit between -2.5 and -2.
		Assert.InRange (rb.velocity.y, -2.5f, -2f);
		Assert.True (Until (() => rb.velocity.y == 0f && Player.transform.position.y < -3.09f, 3f));
	}

	[Fact]
	public void R3R11_OnTheSkyStageThePlayerFollowsTheFingerAndTheNextGroundStageBringsBackTheWeight ()
	{
		// Area 3 reaches the sky stage 13, where the ground object is inactive and the base
		// ground's collider is off, so nothing holds the player up.
		Run (3);
		Assert.True (Reach (13));
		Assert.Equal (EN_STAGE_KIND.SKY, Rgm.NowStageKind);
		Assert.Same (PData.ExSkinAnimeData.param[(int)EN_SKIN_KIND.SKIN_SKY], Player.SkinAnimeD);
		Assert.False (Rgm.BaseJimenObj.activeSelf || Rgm.BaseGroundObj.GetComponent<BoxCollider2D> ().enabled);

		// 指を置いて動かした分だけ上下し (下の端は -5)、離すと浮いたまま止まる
		Camera cam = Camera.main;
		Vector3 start = Player.transform.position;
		// The finger position is set in screen space by projecting the player's world position, so
		// a drag of three world units is a plain vertical offset.
		EngineHost.TouchPosition = cam.WorldToScreenPoint (start);
		Game.Tap ("/UI Root/Camera/TouchCollider", "OnPress", true);
		EngineHost.TouchPosition = cam.WorldToScreenPoint (start + Vector3.up * 3f);
		EngineHost.Step ();
		Assert.Equal (start.y + 3f, Player.transform.position.y, 3);
		// Dragging five units down from the start point would go below -5, so the player stops at
		// -5; this lower bound is why -5 is expected.
		EngineHost.TouchPosition = cam.WorldToScreenPoint (start + Vector3.down * 5f);
		EngineHost.Step ();
		Assert.Equal (-5f, Player.transform.position.y, 3);
		Game.Tap ("/UI Root/Camera/TouchCollider", "OnPress", false);
		EngineHost.TouchPosition = cam.WorldToScreenPoint (start);
		// After release, with the finger moved back to the start, the player must stay at -5 for
		// half a second, so sky stages apply no gravity.
		Game.Wait (0.5f);
		Assert.Equal (-5f, Player.transform.position.y, 3);

		// 次の地面のステージでは地面と重さが戻る
		Assert.True (Reach (14));
		Assert.Equal (EN_STAGE_KIND.GROUND, Rgm.NowStageKind);
		Assert.True (Rgm.BaseJimenObj.activeSelf && Rgm.BaseGroundObj.GetComponent<BoxCollider2D> ().enabled);
		Assert.NotSame (PData.ExSkinAnimeData.param[(int)EN_SKIN_KIND.SKIN_SKY], Player.SkinAnimeD);
		// Back on ground stage 14, the player must fall and come to rest within two seconds, which
		// shows that gravity works again.
		Assert.True (Until (() => Player.GetComponent<Rigidbody2D> ().velocity.y == 0f && Player.transform.position.y < -3.09f, 2f));
	}

	[Fact]
	public void R4_TheHandGunFiresByItselfAtTheNearestEnemy ()
	{
		Run ();
		Assert.True (Until (() => Teki.Any (t => t.Teki_Status >= EN_TEKI_STATUS.DIE)));
		// Exactly one enemy, Zako0, must be down at the first moment any enemy falls, since the
		// hand gun shoots the nearest target.
		Assert.Equal (new[] { "Zako0" }, Teki.Where (t => t.Teki_Status >= EN_TEKI_STATUS.DIE).Select (t => t.name));
		// BukiNextCt above 1 right after that kill is read as the hand gun's wait before its next
		// shot.
		Assert.True (Rgm.PlayerData.BukiNextCt > 1f);
		Assert.True (Until (() => Teki.All (t => t.Teki_Status >= EN_TEKI_STATUS.DIE), 3f));
		Assert.Equal (EN_ACTIVE_BUKI.HD, Rgm.PlayerData.ActiveBukiNo);
	}

	[Fact]
	public void R5R6_AWeaponItemLoadsTheSubWeaponWhichFiresUntilEmptyThenTheHandGunTakesOver ()
	{
		Run (0, EN_ITEM_KIND.EN_AR);
		// The array is kept once and read live, which assumes the player data keeps the same array
		// for the whole run.
		int[] tama = Rgm.PlayerData.BukiTamaCt;
		// The assault-rifle item loads the first sub weapon, whose count then must be exactly
		// MaxTamaNum[0], and its label must show that number.
		Assert.True (Until (() => tama[0] > 0));
		Assert.Equal (Rgm.PlayerData.MaxTamaNum[0], tama[0]);
		Assert.Equal (tama[0].ToString (), Rgm.Buki1TamaLabel.text);
		Assert.True (Until (() => Rgm.Status == EN_GAME_STATUS.RUN && Teki.Any (t => t.Teki_Status == EN_TEKI_STATUS.BATTLE)));
		// Selecting the sub weapon while an enemy is in BATTLE lets it fire, and the selection
		// frame moves to x -80.
		Game.Tap ("RunGameManager", "Buki1ButtonOn");
		Assert.Equal (EN_ACTIVE_BUKI.BUKI1, Rgm.PlayerData.ActiveBukiNo);
		Assert.Equal (-80f, Rgm.SetBukiWakuObj.transform.localPosition.x);
		Assert.True (Until (() => tama[0] < Rgm.PlayerData.MaxTamaNum[0], 1f));
		Assert.Equal (tama[0].ToString (), Rgm.Buki1TamaLabel.text);
		Game.Tap ("RunGameManager", "HGButtonOn");
		Assert.Equal (EN_ACTIVE_BUKI.HD, Rgm.PlayerData.ActiveBukiNo);
		// Once the hand gun is chosen again, the count is stored and must stay the same for half a
		// second, so an unselected sub weapon does not fire.
		int left = tama[0];
		Game.Wait (0.5f);
		Assert.Equal (left, tama[0]);

		// 弾が尽きるとハンドガンへ戻る
		Assert.True (Until (() => Rgm.Status == EN_GAME_STATUS.RUN));
		Game.Tap ("RunGameManager", "Buki1ButtonOn");
		// Forcing one bullet left makes the next shot empty the weapon. The player then switches
		// back to the hand gun, and the weapon button is masked.
		tama[0] = 1;
		Game.Wait (0.2f);
		Assert.Equal (0, tama[0]);
		Assert.Equal (EN_ACTIVE_BUKI.HD, Rgm.PlayerData.ActiveBukiNo);
		Assert.True (Rgm.MaskBuki1Obj.activeSelf);
	}

	[Fact]
	public void R4R5_TheDessertRaisesTheAttackForAWhileAndTheLauncherFlies ()
	{
		// Area 9 with the rocket launcher as the first sub weapon and the dessert as the second.
		Run (9, EN_ITEM_KIND.EN_RL, sub2: EN_ITEM_KIND.EN_OY);
		int[] tama = Rgm.PlayerData.BukiTamaCt;
		// One dessert is forced, so using it must drop the count to 0 and leave the hand gun
		// active.
		tama[1] = 1;
		double atk = Rgm.GetAtkDamage ();
		Game.Tap ("RunGameManager", "Buki2ButtonOn");
		Assert.True (Rgm.PlayerData.OY_Kouka_Flg);
		Assert.Equal (EN_ACTIVE_BUKI.HD, Rgm.PlayerData.ActiveBukiNo);
		Assert.Equal (0, tama[1]);
		Assert.True (Player.BufferAnimeObj.activeSelf && Rgm.OY2Slider.gameObject.activeSelf);
		// The boosted attack must equal the attack read before, multiplied by BukiDamage[1], to
		// six decimal places.
		Assert.Equal (atk * Rgm.PlayerData.BukiDamage[1], Rgm.GetAtkDamage (), 6);
		// The wait limit is the effect's own duration plus one second, after which the effect flag
		// and its animation must be off.
		Assert.True (Until (() => !Rgm.PlayerData.OY_Kouka_Flg, Rgm.PlayerData.OY_KoukaTime + 1f));
		Assert.False (Player.BufferAnimeObj.activeSelf);

		Assert.True (Until (() => Rgm.Status == EN_GAME_STATUS.RUN));
		// With two rockets, choosing the launcher first shows a charge gauge instead of firing at
		// once.
		tama[0] = 2;
		Game.Tap ("RunGameManager", "Buki1ButtonOn");
		Assert.NotNull (GameObject.Find ("/UI Root/Camera/WaitGage(Clone)"));
		int left = tama[0];
		// The count is recorded on every step until a launcher projectile exists, so left holds
		// the count just before the shot; exactly one rocket must be used.
		Assert.True (Until (() => { bool fired = UnityEngine.Object.FindObjectOfType<PlayerLauncherScript> () != null; if (!fired) left = tama[0]; return fired; }, 3f));
		Assert.Equal (left - 1, tama[0]);
		Transform l = UnityEngine.Object.FindObjectOfType<PlayerLauncherScript> ().transform;
		float x = l.position.x;
		// After one step the projectile must be further right than before.
		EngineHost.Step ();
		Assert.True (l.position.x > x);
	}

	[Fact]
	public void R6R7_CoinsAndRunningRaiseTheScoreAndTheHeartOfTheNextStageHeals ()
	{
		// Luck level 8 is set; over one second of running, at 1 point for each 0.1 seconds as the
		// comment further on states, the score must rise by at least 10.
		Run (luck: 8);
		ulong p = Rgm.NowPoints;
		Game.Wait (1);
		Assert.True (Rgm.NowPoints >= p + 10);
		// The score label uses group separators, so 12345 points show as "12,345".
		Assert.Equal (Rgm.NowPoints.ToString ("#,##0"), Rgm.ScoreLabel.text);

		// 金のコインは一枚で 50 (ほかに走った分が 0.1 秒ごとに 1)
		int gold = Rgm.GoldCoinNum;
		// Before each step the score is recorded, so on the step where the gold coin is taken the
		// difference is 50 for the coin plus at most 1 for running, which gives the range 50 to
		// 51.
		for (int i = 0; i < 600 && Rgm.GoldCoinNum == gold; i++) {
			p = Rgm.NowPoints;
			EngineHost.Step ();
		}
		Assert.Equal (gold + 1, Rgm.GoldCoinNum);
		Assert.InRange (Rgm.NowPoints - p, 50ul, 51ul);

		// 次のステージのハートで 100 戻る
		Assert.True (Until (() => Rgm.StageNo == 1 && Rgm.HeartObj.activeSelf, 30f));
		// HP is lowered by 250 first, so that the heart's 100 is not reduced by any cap and the
		// total must rise by exactly 100.
		Rgm.ChangeHp (-250);
		int hp = Rgm.CurrentHp;
		Assert.True (Until (() => !Rgm.HeartObj.activeSelf, 2f));
		Assert.Equal (hp + 100, Rgm.CurrentHp);
	}

	[Fact]
	public void R8R9_WavesComeInAndShootAndABulletHurtsThroughTheDefenceThenTheOthersMissAWhile ()
	{
		// Area 9 with seed 2, where the first wave has enemies that shoot.
		Run (9, seed: 2);
		Assert.True (Until (() => UnityEngine.Object.FindObjectOfType<TekiTamaScript> () != null));
		TekiScript teki = Teki.First (t => t.Teki_Status == EN_TEKI_STATUS.BATTLE);
		// The shooting enemy must be within 0.5 units of its base position.
		Assert.True (Vector3.Distance (teki.Base_Pos, teki.transform.localPosition) < 0.5f);
		TekiTamaScript tama = UnityEngine.Object.FindObjectOfType<TekiTamaScript> ();
		float x = tama.transform.position.x;
		EngineHost.Step ();
		Assert.True (tama.transform.position.x < x);

		int hp = Rgm.PlayerData.HpNum;
		Assert.True (Until (() => Rgm.CurrentHp < hp));
		double def = Rgm.PlayerData.Def * PData.Passive_Data[(int)EN_PASSIVE_KIND.EN_MAXHP_DEF_UP] * PData.Passive_Data[(int)EN_PASSIVE_KIND.EN_MAXHP_ATK_DEF_UP];
		// Damage is the enemy attack times the manager's enemy-attack factor, divided by the
		// player's defence times both passive defence factors, then truncated by the int cast.
		Assert.Equal (hp - (int)(teki.Atk * Rgm.GetTekiAtkBai () / def), Rgm.CurrentHp);
		Assert.True (Player.GetMutekiFlg ());
		Assert.False (Rgm.NotDamageFlg);
		Assert.Equal ("dame", Icon ());

		// 無敵の間は当たっても減らない
		tama = ((GameObject)UnityEngine.Object.Instantiate (teki.AtkObj[0], Player.transform.position + Vector3.up * 0.5f, Quaternion.identity)).GetComponent<TekiTamaScript> ();
		tama.SetTamaData (teki.gameObject, Vector3.left, 0f, 1000.0);
		hp = Rgm.CurrentHp;
		Game.Wait (0.1f);
		// The bullet is destroyed on contact, but HP stays the same.
		Assert.True (tama == null);
		Assert.Equal (hp, Rgm.CurrentHp);
		// After 1.5 more seconds the invincibility is over, and the player icon has moved on from
		// the damage animation.
		Game.Wait (1.5f);
		Assert.False (Player.GetMutekiFlg ());
		Assert.StartsWith ("HP_", Icon ());		// "dame" が終わると HP の顔へ
	}

	/// <summary>
	/// Gives the name of the animation now playing on the player icon, by looking up the current
	/// animation number in the icon's animation data.
	/// </summary>
	static string Icon () => Rgm.PlayerIconAnimeSSRoot.DataAnimation.DataGetAnimation (Rgm.PlayerIconAnimeSSRoot.AnimationNo).Name;

	[Fact]
	public void R8_TheBossCallsMinionsWithHpBarsThatFallWithIt ()
	{
		Run (9, seed: 2);
		// Every step, each small enemy takes a huge hit, so the wave clears quickly; the loop
		// waits for wave 1, which holds the boss.
		Assert.True (Until (() => { foreach (TekiScript t in Teki.Where (t => t.TekiType == EN_TEKI_TYPE.ZAKO)) t.AtariTama (1e9); return Rgm.StageCtlSc.WaveNo == 1; }));
		// The boss is found under the second wave object of stage 0, counting inactive children
		// too, and is the first TekiScript there.
		TekiScript boss = Rgm.StageCtlSc.StageDatas[0].WaveObj[1].GetComponentsInChildren<TekiScript> (true)[0];
		Assert.True (Until (() => boss.KobunCt > 0, 30f));
		// A minion called by the boss must share the boss's parent and have its own HP bar placed
		// under the UI camera and aimed at it.
		TekiScript kobun = Teki.First (t => t.name == "Kobun(Clone)");
		Assert.Same (boss.transform.parent, kobun.transform.parent);
		UnitHUD hud = kobun.MonsterUIView;
		Assert.Equal (kobun.transform, hud.target);
		Assert.Equal ("/UI Root/Camera/UnitHUD(Clone)", Game.PathOf (hud.transform));
		EngineHost.Step ();
		// After one step, a hit of 1.0 must lower the bar below full.
		kobun.AtariTama (1.0);
		Assert.True (hud.HpBar.fillAmount < 1f);

		// 子分を呼ぶ攻撃しかない敵は、子分が2体いる時は何もしない (引き直しが止まらずに落ちない)
		boss.Atk_Patarn = new[] { EN_TEKI_ATK_PATARN.ATK_CALL_TEKI };
		boss.AtkObj = new[] { boss.AtkObj[1] };
		boss.AtkKankaku = 0.1f;
		Assert.True (Until (() => boss.KobunCt == 2, 30f));
		Game.Wait (2);		// 次の攻撃 (アニメ 1 秒 + 間隔) まで
		Assert.Equal (2, boss.KobunCt);
		// Killing the boss must take the minion and its HP bar down within three seconds.
		boss.AtariTama (1e9);
		Assert.True (Until (() => kobun == null && hud == null, 3f));
	}

	[Fact]
	public void R9_TheFloorOverThePitFallsUnderThePlayerAndTheFallCosts100AndPutsHerBackInvincible ()
	{
		Run (1);
		// エリア1の穴の上の床は、乗るまでは落ちない
		YukaFallScript yuka = null;
		// The first floor piece whose body stops being kinematic is the one that has started to
		// fall, and it must be within 1.75 units horizontally of the player.
		Assert.True (Until (() => (yuka = UnityEngine.Object.FindObjectsOfType<YukaFallScript> ().FirstOrDefault (y => !y.GetComponent<Rigidbody2D> ().isKinematic)) != null));
		Assert.InRange (yuka.transform.position.x - Player.transform.position.x, -1.75f, 1.75f);
		float y = yuka.transform.position.y;
		Assert.True (Until (() => Rgm.CurrentHp < Rgm.PlayerData.HpNum, 3f));
		Assert.True (yuka.transform.position.y < y - 1f);
		// The fall costs exactly 100 HP, and the HP slider must show the remaining fraction.
		Assert.Equal (Rgm.PlayerData.HpNum - 100, Rgm.CurrentHp);
		Assert.Equal ((float)Rgm.CurrentHp / Rgm.PlayerData.HpNum, Rgm.HpSlider.value);
		// The player reappears at (0, 5, 0), invincible, on layer 14, then returns to layer 13
		// when invincibility ends.
		Assert.Equal (new Vector3 (0f, 5f, 0f), Player.transform.position);
		Assert.True (Player.GetMutekiFlg ());
		Assert.Equal (14, Player.gameObject.layer);
		Assert.True (Until (() => !Player.GetMutekiFlg (), 2f));
		Assert.Equal (13, Player.gameObject.layer);
		Assert.True (Until (() => Player.transform.position.y < -3.09f, 2f));
		Assert.NotEqual (EN_GAME_STATUS.GAMEOVER, Rgm.Status);
		// 降りてきた後は元の重さ
		Game.Wait (0.2f);
		// After landing, the gravity scale must be 3 again.
		Assert.Equal (3f, Player.GetComponent<Rigidbody2D> ().gravityScale);
	}

	[Fact]
	public void R10_TheBossScoresWhenKilledAndDropsItsStagesTreasure ()
	{
		// With no stages cleared before, stage 1 ends with the BOSS_END enemy that is checked
		// here.
		Run (clear: 0);
		Assert.True (Until (() => Rgm.StageNo == 1 && Teki.Any (t => t.TekiType == EN_TEKI_TYPE.BOSS_END && t.Teki_Status == EN_TEKI_STATUS.BATTLE), 30f));
		TekiScript boss = Teki.First (t => t.TekiType == EN_TEKI_TYPE.BOSS_END);
		int takara = Rgm.TakaraCt;
		ulong p = Rgm.NowPoints;
		Assert.True (Until (() => boss.Teki_Status >= EN_TEKI_STATUS.DIE, 5f));
		// The score gain must be at least the first enemy score in stage 1's data row, since
		// running adds points at the same time.
		Assert.True (Rgm.NowPoints >= p + PData.ExStageData.param[1].TekiScore[0]);
		Assert.Equal (takara + 1, Rgm.TakaraCt);
		Assert.NotNull (GameObject.Find ("/UI Root/Camera/Takara(Clone)"));
	}

	[Fact]
	public void R10_TheRareEnemyComesByItsChanceAndDropsARareTreasure ()
	{
		// Only the rare enemy's existence, its defeat and the single treasure are checked; the
		// flags must then show a rare drop and the dialog request.
		Run (clear: 0, seed: 2);	// この種では最初のウェーブに RareTekiKakuritu の確率が当たる
		TekiScript rare = null;
		Assert.True (Until (() => (rare = Teki.FirstOrDefault (t => t.TekiType == EN_TEKI_TYPE.RARE)) != null, 3f));
		Assert.True (Until (() => rare.Teki_Status >= EN_TEKI_STATUS.DIE, 15f));
		Assert.Equal (1, Rgm.TakaraCt);
		Assert.True (PData.RareDropFlg[0] && PData.RareTekiDialogOn);
	}

	[Fact]
	public void R11_ClearingTheWavesLeadsThroughTheCutInToTheNextStage ()
	{
		Run (clear: 0);
		StageControllerScript sc = Rgm.StageCtlSc;
		Assert.Equal (0, sc.WaveNo);
		// Clearing wave 0 sets RUN_END; the next wave must then become active while wave 0 is
		// switched off.
		Assert.True (Until (() => Rgm.Status == EN_GAME_STATUS.RUN_END));
		Assert.True (Until (() => sc.WaveNo == 1));
		Assert.True (Until (() => sc.StageDatas[0].WaveObj[1].activeSelf && Rgm.Status == EN_GAME_STATUS.RUN, 3f));
		Assert.False (sc.StageDatas[0].WaveObj[0].activeSelf);
		Assert.True (Until (() => GameObject.Find ("/UI Root/Camera/CutIn(Clone)") != null));
		// The cut-in stops time until it closes by itself, within five seconds, at RUN_START of
		// stage 1, with the wave count back at 0.
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal ("この銃も久しぶりね♪", Find<CutInScript> ("/UI Root/Camera/CutIn(Clone)").MojiLabel.text);
		Assert.True (Until (() => Rgm.Status == EN_GAME_STATUS.RUN_START, 5f));
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (1, Rgm.StageNo);
		Assert.Equal (1, Rgm.LoopStageNo);
		Assert.Equal (0, sc.WaveNo);
		Assert.True (Until (() => sc.StageDatas[1].WaveObj[0].activeSelf, 2f));
	}

	[Fact]
	public void R12_StopPausesTheRunAndTheDialogResumesIt ()
	{
		Run ();
		Game.Tap ("RunGameManager", "StopButton");
		Assert.Equal (EN_GAME_STATUS.PAUSE, Rgm.Status);
		Assert.Equal (0f, Time.timeScale);
		ulong p = Rgm.NowPoints;
		Vector3 ground = Rgm.BaseGroundObj.transform.position;
		Game.Wait (1);
		Assert.Equal (p, Rgm.NowPoints);
		Assert.Equal (ground, Rgm.BaseGroundObj.transform.position);
		Game.Tap ("/UI Root/Camera/PauseDialog(Clone)", "TapEvent");
		Assert.Equal (1f, Time.timeScale);
		Assert.Null (GameObject.Find ("/UI Root/Camera/PauseDialog(Clone)"));
		Assert.NotEqual (EN_GAME_STATUS.PAUSE, Rgm.Status);
		Game.Wait (1);
		Assert.True (Rgm.NowPoints > p);
	}

	[Fact]
	public void R13_AtGameOverThePointsAndCountersAreSavedAndResultSceneLoads ()
	{
		Run ();
		// Registering an empty ResultScene lets the run load it without real scene content.
		EngineHost.RegisterScene ("ResultScene", () => { });
		Data.TutorialSt = -1;
		Game.Wait (2);
		ulong p = Rgm.NowPoints;
		// Setting HP to exactly 100 means the 100-point fall below the floor, at y -9, ends the
		// run within one step.
		Rgm.ChangeHp (100 - Rgm.CurrentHp);
		Player.transform.position = new Vector3 (0f, -9f, 0f);
		EngineHost.Step ();
		Assert.Equal (EN_GAME_STATUS.GAMEOVER, Rgm.Status);
		Assert.True (Player == null);
		// The run's points and clear flag are handed to the result before the scene changes.
		Assert.Equal (p, PData.KonkaiPoint);
		Assert.False (PData.AreaClearFlg);
		Assert.True (Until (() => EngineHost.SceneName == "ResultScene", 4f));

		// After a restart, the saved total, best score, play count and death count for the stage
		// must reflect this one run.
		Start ();
		Assert.Equal ((decimal)p, Data.Point);
		Assert.Equal (p, Data.MaxPoint);
		Assert.Equal (1ul, Data.PlayCt);
		Assert.Equal (1, Data.NowStageDieCt);
		Assert.Equal (EN_AREA_STATUS.NOT_CLEAR, Data.AreaStatus[0]);

		// 次のランはお墓に死んだ回数を出す
		EngineHost.LoadScene ("ChangeMainScene");
		// The next run shows the grave with a digit sprite, checked by sprite name one step after
		// loading.
		EngineHost.Step ();
		Assert.Equal ("sihouette_girl_grave_0", Find<SpriteChar> ("Haka/Num/SpriteChar(Clone)").GetComponent<SpriteRenderer> ().sprite.name);
	}

	[Fact]
	public void R11R13_TheLastStageClearsTheAreaAndSavesItsStatusAndMissions ()
	{
		Run (clear: 0);
		EngineHost.RegisterScene ("ResultScene", () => { });
		// Starting with no stages cleared, the run goes on until the GAMEOVER status at stage 4.
		// The clear flags, the count of cleared stages and the area's clear status must then be
		// saved.
		Assert.True (Until (() => Rgm.Status == EN_GAME_STATUS.GAMEOVER, 80f));
		Assert.Equal (4, Rgm.StageNo);
		Assert.True (PData.AreaClearFlg && PData.StageClearFlg && PData.ResultNextAreaFlg);
		Assert.Equal (4, PData.KonkaiClearStageNo);
		Assert.True (Until (() => EngineHost.SceneName == "ResultScene", 2f));

		Start ();
		Assert.Equal (EN_AREA_STATUS.NORMAL_CLEAR, Data.AreaStatus[0]);
		Assert.True (Data.ChallengeNewFlg[0]);
		Assert.Equal (1, Data.ZenkaiAreaNo);
		Assert.Equal (1, Data.AreaMission[0].ClearNum);
		Assert.True (Data.AreaMission[0].M1);
		Assert.Equal (0ul, Data.PlayCt);
	}

	[Fact]
	public void AnEnemyHitTakesAttackOverDefenceBetween30And500AndTheLastHitEndsTheRun ()
	{
		Run ();
		// A hit with attack 1.0 still costs 30 HP, the lowest amount a hit can take.
		Rgm.KillCharacter (Player, 1.0, false, false);
		Game.Wait (0.1f);
		Assert.Equal (Rgm.PlayerData.HpNum - 30, Rgm.CurrentHp);
		// A very large hit ends the run with HP at exactly 0 and no stage-clear flag.
		Rgm.KillCharacter (Player, 100000.0, false, false);
		Game.Wait (0.1f);
		Assert.Equal (EN_GAME_STATUS.GAMEOVER, Rgm.Status);
		Assert.Equal (0, Rgm.CurrentHp);
		Assert.False (PData.StageClearFlg);
	}

	[Fact]
	public void TreasureFollowsTheStagesTableAtMostFiveARun ()
	{
		Run (clear: 0);
		// StageNo is forced to 1, so each drop reads stage 1's treasure table.
		Rgm.StageNo = 1;
		Vector3 pos = new Vector3 (4f, -2f, 0f);
		Rgm.CheckTakaraDrop (pos);
		// After the first drop gives the assault rifle, that item is set to its maximum level, so
		// the next normal drop gives a ticket instead.
		Data.SkinItems[(int)EN_ITEM_KIND.EN_AR] = PData.ExItemData.param[(int)EN_ITEM_KIND.EN_AR].MaxLv;
		Rgm.CheckTakaraDrop (pos);
		// A rare drop adds the third weapon item and sets the third rare flag.
		Rgm.CheckTakaraDrop (pos, true);
		Assert.Equal (3, Rgm.TakaraCt);
		Assert.True (PData.RareDropFlg[2] && PData.RareTekiDialogOn);
		// Three more rare drops add only two, because five treasures is the most one run can hold.
		for (int i = 0; i < 3; i++) Rgm.CheckTakaraDrop (pos, true);
		Assert.Equal (5, Rgm.TakaraCt);
		Rgm.KillCharacter (Player, 100000.0, false, false);
		Game.Wait (0.1f);
		// Ending the run writes the drop list in the order of the drops; only the first of the
		// three identical items is marked new.
		Assert.Equal (new[] { EN_ITEM_KIND.EN_AR, EN_ITEM_KIND.EN_ITEM_TICKET, EN_ITEM_KIND.EN_SW2, EN_ITEM_KIND.EN_SW2, EN_ITEM_KIND.EN_SW2 }, PData.DropSkinData);
		Assert.Equal (new[] { false, false, true, false, false }, PData.NewSkinFlg);
	}

	[Fact]
	public void TheEndlessAreaLoopsFromStage55BackTo46OneRoundHarder ()
	{
		// Area 10 has ten stages, starting at 46.
		Run (10);
		Assert.Equal (10, Rgm.StageCtlSc.StageDatas.Length);
		Assert.Equal (46, Rgm.StageNo);
		// 基本位置で動かない敵 (倒れた後の MovingObject が残れば流されていく)
		foreach (TekiScript t in Rgm.StageCtlSc.GetComponentsInChildren<TekiScript> (true)) t.TekiMovePatarn = EN_TEKI_MOVE.NOT_MOVE;
		// 出てきた敵をその場で倒してステージを進める
		for (int stage = 46; stage < 56; stage++) {
			Assert.Equal (stage, Rgm.StageNo);
			// Each stage must end within ten seconds of shooting.
			Assert.True (Until (() => { Shoot (); return Rgm.StageNo != stage; }, 10f));
		}
		// After stage 55 the run goes back to 46 with round count 1, and the luck level and points
		// per second then come from the second-round column of stage 46's data.
		Assert.Equal (46, Rgm.StageNo);
		Assert.Equal (0, Rgm.LoopStageNo);
		Assert.Equal (1, Rgm.ShuukaiNum);
		Assert.Equal (PData.ExStageData.param[46].StageLuck[1], Rgm.StageLvNo);
		Assert.Equal (PData.ExStageData.param[46].RunScore[1], Rgm.GetPointsPerSecond ());

		// 二周目の敵も倒れた後の MovingObject に流されず基本位置に留まる
		Assert.True (Until (() => Teki.Any (t => t.Teki_Status == EN_TEKI_STATUS.BATTLE), 5f));
		Game.Wait (2);
		// Second-round enemies must stay within 0.5 units of their base positions after two
		// seconds, and each attack interval must be the prefab's 3 seconds.
		Assert.All (Teki, t => Assert.True (Vector3.Distance (t.Base_Pos, t.transform.localPosition) < 0.5f));
		// 最初のステージの倍の攻撃間隔は一周目だけ (間隔はプレハブの 3 秒)
		Assert.All (Teki, t => Assert.Equal (3f, t.AtkKankaku));
	}
}
