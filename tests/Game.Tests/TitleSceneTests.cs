/*
 * Drives the title scene and its dialogs by calling their tap handlers by name, then checks
 * objects under the front UI panel, save data, sound sources and printed output. Open starts the
 * game and waits for the start animation; Progress saves edited game data and restarts, so the
 * title is built from that saved progress. Settings and Gallery build on these to reach a dialog.
 * Several facts change the platform, language or network reachability of the engine host before a
 * scene load, then check how the title reacts.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// TitleScene: the jobs started at the title screen (JOBS.md T, S, H, K, N, D5, D6), tapped as the example does.
public class TitleSceneTests : GameTest
{
	/// <summary>
	/// Scene paths of the dialogs under the front panel, each a clone of its prefab, so a null
	/// lookup means the dialog is closed.
	/// </summary>
	const string P = "/UI Root/CameraFront/Panel/", SD = P + "SettingDialog2(Clone)", KD = P + "KaisouDialog(Clone)/", HT = P + "HowToDialog(Clone)", NI = P + "NameInput(Clone)";
	const string SV = KD + "StoryView";

	static TitleManagerScript Tms => Find<TitleManagerScript> ("TitleManager");
	static GameObject Obj (string path) => GameObject.Find (path);
	/// <summary>
	/// Fails the fact at once when the object or its handler cannot be found, so a mistyped path
	/// does not pass silently.
	/// </summary>
	static void Tap (string path, string method, object arg = null) => Assert.True (Game.Tap (path, method, arg));
	static AudioSource[] Sources => SoundManager.Instance.GetComponents<AudioSource> ();
	/// <summary>
	/// The first three sources are skipped; source 0 plays the music and source 2 the looping sound
	/// effect in these facts, so only the rest are searched for a one-shot clip.
	/// </summary>
	static bool SePlaying (EN_SE_SYSTEM se) => Sources.Skip (3).Any (s => s.isPlaying && s.clip == SoundManager.Instance.SE_System[(int)se]);
	static string Label (string path) => Find<UILabel> (path).text;

	// 起動して、スタートボタンのアニメが終わる (ボタンが効く) まで
	void Open () { Start (); Game.Wait (1.2f); }

	// 進み具合を保存して起動し直す
	void Progress (Action<GameDataClass> set) { Start (); set (PData.GameData); PData.SaveData (); Open (); }

	void Settings () { Open (); Tap ("TitleManager", "SettingButtonOn"); }


	[Fact]
	public void T1_TitleOpens_ButtonsUnlockWhenTheStartAnimationEnds ()
	{
		Start ();
		// Starting creates the save file in the data directory, and the title music begins.
		Assert.True (File.Exists (Path.Combine (Dir, "PDATA.bin")));
		Assert.Equal ("BGM0", Sources[0].clip.name);
		Assert.True (Tms.FadeObj.activeSelf);
		// A settings tap before the animation ends is ignored, and no dialog opens.
		Tap ("TitleManager", "SettingButtonOn");
		Assert.Null (Obj (SD));
		Game.Wait (1.2f);
		Assert.False (Tms.FadeObj.activeSelf);
		Assert.Equal (1, Tms.StartSSRoot.AnimationNo);
		Assert.Equal (0f, Tms.MenuObj.transform.localPosition.x);
		Assert.False (Tms.RankingObj.activeSelf);
		Assert.True (Tms.TwitterPresentObj.activeSelf);
		Tap ("TitleManager", "SettingButtonOn");
		Assert.NotNull (Obj (SD));
	}

	[Fact]
	public void T1_iPhone_English_Offline_HiddenSwitch_ChangeTheTitle ()
	{
		Start ();
		// The hidden switch, music already playing, iPhone, English and no network are all set
		// before the scene reloads, and the title then uses BGM1, the offset menu, the ranking
		// button and the English tap label.
		PData.UrawazaFlg = true;
		SoundManager.Instance.PlayBGM (EN_BGM_KIND.BGM_MAIN);
		EngineHost.Platform = RuntimePlatform.IPhonePlayer;
		EngineHost.Language = SystemLanguage.English;
		EngineHost.Reachability = NetworkReachability.NotReachable;
		EngineHost.LoadScene ("TitleScene");
		EngineHost.Step ();
		Assert.Equal ("BGM1", Sources[0].clip.name);
		Assert.Equal (87f, Tms.MenuObj.transform.localPosition.x);
		Assert.True (Tms.RankingObj.activeSelf);
		Assert.False (Tms.TwitterPresentObj.activeSelf);
		Assert.Equal ("TAP TO START", Label (P + "StartSS/TapLabel"));
	}

	[Fact]
	public void T2_ReturnToTheTitle_AsksForAnInterstitialAfterATenthOfASecond ()
	{
		Open ();
		Assert.Equal (0, AdManager.Instance.InterstitialCt);
		// The flag asking for a full-screen ad is cleared on the first frame, but the ad request
		// comes only after about 0.1 seconds, so one step is too early and 0.2 seconds is enough.
		PData.ZenmenKoukokuFlg = true;
		EngineHost.LoadScene ("TitleScene");
		EngineHost.Step ();
		Assert.False (PData.ZenmenKoukokuFlg);
		Assert.Equal (0, AdManager.Instance.InterstitialCt);
		Game.Wait (0.2f);
		Assert.Equal (1, AdManager.Instance.InterstitialCt);
	}

	[Fact]
	public void T3_FirstPlay_LoadsTheRunAtArea0_LaterStarts_LoadAreaSelect ()
	{
		Open ();
		// The run scene is replaced by a stub that only creates an object, so loading it is quick.
		EngineHost.RegisterScene ("ChangeMainScene", () => Make.Obj ("Run"));
		// Area 3 is chosen first to show that a first play always starts area 0.
		PData.SelectArea = 3;
		Tap ("TitleManager", "ModeSelectDialog");
		// Two steps later the title is still shown behind its fade, so the scene changes only
		// after the fade ends.
		EngineHost.Step (2);
		Assert.Equal ("TitleScene", EngineHost.SceneName);
		Assert.True (Tms.FadeObj.activeSelf);
		Game.Wait (1);
		Assert.Equal ("ChangeMainScene", EngineHost.SceneName);
		Assert.Equal (0, PData.SelectArea);

		// Once TutorialSt is 1, the same button opens area select instead.
		Progress (g => g.TutorialSt = 1);
		EngineHost.RegisterScene ("AreaSelectScene", () => Make.Obj ("AreaSelect"));
		Tap ("TitleManager", "ModeSelectDialog");
		Game.Wait (1);
		Assert.Equal ("AreaSelectScene", EngineHost.SceneName);
	}

	[Fact]
	public void T4_S1_S2_Settings_ShowTheSavedSoundAndNoBadge ()
	{
		Settings ();
		Assert.Equal ("サウンド ON", Label (SD + "/SoundLabel"));
		SettingDialogScript s = Find<SettingDialogScript> (SD);
		Assert.False (s.BadeObj.activeSelf || s.BadgeLabel.enabled);
		Assert.Equal ("", Find<UISprite> (SD + "/UrawazaSprite").spriteName);
		// With this error flag set, the settings button opens the other settings dialog prefab.
		GameManagerScript.Instance.RakutenErrFlg = true;
		Tap ("TitleManager", "SettingButtonOn");
		Assert.NotNull (Obj (P + "SettingDialog(Clone)"));
	}

	[Fact]
	public void S3_MuteIsSavedAndAppliedOnTheNextStart ()
	{
		Settings ();
		Tap (SD, "SoundButtonOn");
		Assert.Equal ("サウンド OFF", Label (SD + "/SoundLabel"));
		Assert.True (SoundManager.Instance.volume.Mute);
		// Restarting shows the mute was saved: every audio source starts muted, and the label
		// reads OFF again.
		Open ();
		Assert.True (PData.GameData.SoundMute);
		Assert.True (Sources.All (s => s.mute));
		Tap ("TitleManager", "SettingButtonOn");
		Assert.Equal ("サウンド OFF", Label (SD + "/SoundLabel"));
		Tap (SD, "SoundButtonOn");
		Assert.False (SoundManager.Instance.volume.Mute);
		Assert.Equal ("サウンド ON", Label (SD + "/SoundLabel"));
	}

	[Fact]
	public void S4_HiddenSwitch_FlipsAtThe10thTap_AndBackAtThe11th ()
	{
		Settings ();
		// Nine taps leave the switch off, and the tenth turns it on.
		for (int i = 0; i < 9; i++) Tap (SD, "UrawazaTap");
		Assert.False (PData.UrawazaFlg);
		Tap (SD, "UrawazaTap");
		Assert.True (PData.UrawazaFlg);
		Assert.Equal ("icon_HG", Find<UISprite> (SD + "/UrawazaSprite").spriteName);
		Tap (SD, "CloseDialog");
		Tap ("TitleManager", "SettingButtonOn");
		Assert.Equal ("icon_HG", Find<UISprite> (SD + "/UrawazaSprite").spriteName);
		// After the dialog is closed and opened again, one more tap turns the switch off.
		Tap (SD, "UrawazaTap");
		Assert.False (PData.UrawazaFlg);
		Assert.Equal ("", Find<UISprite> (SD + "/UrawazaSprite").spriteName);
	}

	[Fact]
	public void S5_CloseDialog_ClosesTheSettings ()
	{
		Settings ();
		Tap (SD, "CloseDialog");
		Assert.Null (Obj (SD));
	}

	[Fact]
	public void S6_S7_GalleryAndHowTo_OpenUnderThePanel_InPlaceOfTheSettings ()
	{
		Settings ();
		Tap (SD, "KaisouButtonOn");
		Assert.Null (Obj (SD));
		// The gallery replaces the settings dialog and switches the music to BGM3.
		Assert.NotNull (Obj (KD + "ShouDialog"));
		Assert.Equal ("BGM3", Sources[0].clip.name);
		Settings ();
		Tap (SD, "ManualButtonOn");
		Assert.Null (Obj (SD));
		Assert.NotNull (Obj (HT));
	}

	[Fact]
	public void S8_S9_S10_ShareLinksAndPortal_PrintWhatTheyOpen ()
	{
		Settings ();
		// Printed collects what the handlers write, so links and sharing can be checked without
		// opening anything.
		string o = Printed (() => {
			Tap (SD, "ShareButtonOn");
			Tap (SD, "TwitterButtonOn");
			Tap (SD, "SiteButtonOn");
			Tap (SD, "HttpJumpButtonOn");
			Tap (SD, "RakutenButtonOn");
		});
		Assert.Contains ("Analytics: SHARE TDEAD=0", o);
		Assert.Contains ("Share: 「シルエット少女３」が登場！", o);
		Assert.Contains ("OpenURL: https://twitter.com/example_dev", o);
		Assert.Contains ("OpenURL: http://game-site.example/Sgirl.html", o);
		Assert.Contains ("OpenURL: http://game-site.example/privacy_policy.html", o);
		Assert.Contains ("SessionM: ポータルを表示", o);
	}

	[Fact]
	public void T5_LeaderBoard_AsksForANameWhenSignedIn_ElseAsksToSignIn ()
	{
		Open ();
		Tap ("TitleManager", "ViewLeaderButton");
		Assert.NotNull (Obj (NI));
		Tap (NI, "CancelButton");
		// With the sign-in flag off, the leaderboard button shows a sign-in message instead of the
		// name panel.
		GameManagerScript.Instance.GameCenterOn = false;
		Tap ("TitleManager", "ViewLeaderButton");
		Assert.Null (Obj (NI));
		Assert.Equal ("GameCenterへ\nログインして下さい。", Label (P + "OKDialog(Clone)/SetumeiLabel"));
		Tap (P + "OKDialog(Clone)", "OKButtonOn");
		Assert.Null (Obj (P + "OKDialog(Clone)"));
	}

	[Fact]
	public void N1_TheNameIsSaved_AndTheBoardShown_ThenNoMoreAsked ()
	{
		Open ();
		Tap ("TitleManager", "ViewLeaderButton");
		Tap (NI, "WakuTap");
		Assert.True (Game.Type ("みどり"));
		Assert.Equal ("みどり", Label (NI + "/Waku/EditLabel"));
		// Printed shows the board with the new name marked as the player's own entry.
		string o = Printed (() => { Tap (NI, "InputButton"); Game.Wait (0.1f); });
		Assert.Contains ("みどり (自分)", o);
		Assert.Null (Obj (NI));
		// After a restart the name and the flag that it was entered are saved, so the board opens
		// without asking again.
		Open ();
		Assert.Equal ("みどり", PData.GameData.LobiName);
		Assert.True (PData.GameData.LobiNameInputOn);
		o = Printed (() => Tap ("TitleManager", "ViewLeaderButton"));
		Assert.Null (Obj (NI));
		Assert.Contains ("Ranking 1.", o);
	}

	[Fact]
	public void N1_EmptyCutTakenAndOfflineNames_StayOnThePanel ()
	{
		Open ();
		Tap ("TitleManager", "ViewLeaderButton");
		// Confirming an empty name shows the empty-name label and does not start a request.
		Tap (NI, "InputButton");
		Assert.NotNull (Obj (NI + "/NonNameLabel"));
		Assert.Null (Obj (NI + "/WaitLabel"));
		Tap (NI, "WakuTap");
		// Tab and newline are dropped and the name is cut to eight characters, so the ten typed
		// characters become "あいうえおかきく".
		Game.Type ("あい\tう\nえおかきくけこ");
		Assert.Equal ("あいうえおかきく", Label (NI + "/Waku/EditLabel"));
		Tap (NI, "WakuTap");
		// This name is already taken in the ranking service, so an error message is shown and
		// closing it closes the panel.
		Game.Type ("ハル");
		Tap (NI, "InputButton");
		Game.Wait (0.1f);
		Assert.StartsWith ("同じ名前のユーザーが", Label (NI + "/Message/MessageLabel"));
		Tap (NI, "ErrMessageOKButton");
		Assert.Null (Obj (NI));
		// With no network the request fails, and the flag stays false, so the name will be asked
		// for again.
		EngineHost.Reachability = NetworkReachability.NotReachable;
		Tap ("TitleManager", "ViewLeaderButton");
		Tap (NI, "WakuTap");
		Game.Type ("みどり");
		Tap (NI, "InputButton");
		Game.Wait (0.1f);
		Assert.StartsWith ("名前の設定に失敗しました。", Label (NI + "/Message/MessageLabel"));
		Assert.False (PData.GameData.LobiNameInputOn);
	}

	[Fact]
	public void N2_TheCodeButton_OpensThePanel_WhichAnswersItsThreeWays ()
	{
		Open ();
		const string CI = P + "CodeInput(Clone)";
		// Opens the panel when it is closed, types the code and confirms it, then waits a tenth of
		// a second for the reply.
		void Answer (string code)
		{
			if (Obj (CI) == null) Tap ("TitleManager", "CodeInputButtonOn");
			Tap (CI, "WakuTap");
			Game.Type (code);
			Tap (CI, "InputButton");
			Game.Wait (0.1f);
		}
		Answer ("");
		Assert.NotNull (Obj (CI + "/NonNameLabel"));
		// Entering the player's own code is refused, and the code button stays.
		Answer (RankingService.MyCode);
		Assert.Equal ("自分のコードは入力できません。", Label (CI + "/Message/MessageLabel"));
		Assert.True (Tms.CodeInputButtonObj.activeSelf);
		Tap (CI, "ErrMessageOKButton");
		EngineHost.Reachability = NetworkReachability.NotReachable;
		Answer ("FRIEND-2");
		Assert.Equal ("ネットワークに接続できません。通信状況を確認してください。", Label (CI + "/Message/MessageLabel"));
		Assert.True (Tms.CodeInputButtonObj.activeSelf);
		Tap (CI, "ErrMessageOKButton");
		EngineHost.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// A valid code with the network back closes the panel and hides the code button for good.
		Answer ("FRIEND-1");
		Assert.Null (Obj (CI));
		Assert.False (Tms.CodeInputButtonObj.activeSelf);
	}

	[Fact]
	public void T6_TheTweetPresent_GrantsTheCostumeOnce_AndHidesTheButton ()
	{
		Open ();
		int had = PData.GameData.SkinItems[(int)EN_ITEM_KIND.EN_COS_PENGUIN];
		Tap ("TitleManager", "TwitterPresentButton");
		Game.Wait (0.1f);
		Assert.Equal (had + 1, PData.GameData.SkinItems[(int)EN_ITEM_KIND.EN_COS_PENGUIN]);
		Assert.False (Tms.TwitterPresentObj.activeSelf);
		Assert.StartsWith ("ツイートありがとう！", Label (P + "TwitterPresentDialog(Clone)/SetumeiLabel"));
		Tap (P + "TwitterPresentDialog(Clone)", "OKButtonOn");
		// A second tap after closing the dialog must add nothing, which the restart then confirms
		// together with the saved flag.
		Tap ("TitleManager", "TwitterPresentButton");
		Game.Wait (0.1f);
		Open ();
		Assert.Equal (had + 1, PData.GameData.SkinItems[(int)EN_ITEM_KIND.EN_COS_PENGUIN]);
		Assert.True (PData.GameData.TwitterPresentFlg);
		Assert.False (Tms.TwitterPresentObj.activeSelf);

		// 最大レベルのペンギンを持っていれば最大のまま
		int max = PData.ExItemData.param[(int)EN_ITEM_KIND.EN_COS_PENGUIN].MaxLv;
		// With the penguin at its maximum level and the flag cleared, the present keeps the level
		// at its maximum.
		Progress (g => { g.SkinItems[(int)EN_ITEM_KIND.EN_COS_PENGUIN] = max; g.TwitterPresentFlg = false; });
		Tap ("TitleManager", "TwitterPresentButton");
		Game.Wait (0.1f);
		Assert.Equal (max, PData.GameData.SkinItems[(int)EN_ITEM_KIND.EN_COS_PENGUIN]);
	}

	[Fact]
	public void T6_Offline_OrNoTweet_GrantsNothing ()
	{
		Open ();
		int had = PData.GameData.SkinItems[(int)EN_ITEM_KIND.EN_COS_PENGUIN];
		// Offline, the button only shows a message.
		EngineHost.Reachability = NetworkReachability.NotReachable;
		Tap ("TitleManager", "TwitterPresentButton");
		Assert.Equal ("ネットワークに接続されていません。", Label (P + "OKDialog(Clone)/SetumeiLabel"));
		// The controller's NON and ERR results grant nothing and leave the button visible.
		Tap ("TwitterController", "OnTwitterResult", "NON");
		Tap ("TwitterController", "OnTwitterResult", "ERR");
		Assert.Equal (had, PData.GameData.SkinItems[(int)EN_ITEM_KIND.EN_COS_PENGUIN]);
		Assert.True (Tms.TwitterPresentObj.activeSelf);
	}

	[Fact]
	public void T7_T8_ShareAndStoreLinks_ByPlatform ()
	{
		Open ();
		string o = Printed (() => {
			Tap ("TitleManager", "SharButtonOn");
			Tap ("TitleManager", "S1Open_ButtonOn");
			// The platform is switched between the two store taps, so each tap prints the link for
			// the platform in effect at that moment.
			EngineHost.Platform = RuntimePlatform.IPhonePlayer;
			Tap ("TitleManager", "S2Open_ButtonOn");
		});
		// The share text is printed with the image path in the data directory, marked as existing.
		Assert.Contains ("https://goo.gl/MxmN5Y 画像 " + Dir + "/AE_image.jpg (あり)", o);
		Assert.Contains ("OpenURL: market://details?id=YOUR_ANDROID_PACKAGE_1", o);
		Assert.Contains ("OpenURL: itms-apps://itunes.apple.com/us/app/example-app-2/", o);
	}

	[Fact]
	public void H1_HowToPages_FollowTheProgressAndFirstWeapons ()
	{
		Settings ();
		Tap (SD, "ManualButtonOn");
		// At the start, the how-to has 4 pages; with progress at 6 cleared stages and the RS
		// weapon's first flag set, it has 18.
		Assert.Equal (4, Obj (HT).GetComponentsInChildren<UISprite> ().Length);
		Progress (g => { g.StageClearNo = 6; g.HatuSoubiRS = true; });
		Tap ("TitleManager", "SettingButtonOn");
		Tap (SD, "ManualButtonOn");
		UISprite[] pages = Obj (HT).GetComponentsInChildren<UISprite> ();
		Assert.Equal (18, pages.Length);
		Assert.Equal ("tutorial5_1_HG2", pages[16].spriteName);
		Assert.Equal ("tutorial4_1_fairy", pages[17].spriteName);
		// Page 4 has an atlas set and page 3 does not.
		Assert.NotNull (pages[4].atlas);
		Assert.Null (pages[3].atlas);
	}

	[Fact]
	public void H2_H3_HowToPages_TurnAndWrap_BackCloses ()
	{
		Settings ();
		Tap (SD, "ManualButtonOn");
		UICenterOnChild c = Find<UICenterOnChild> (HT + "/Scroll");
		Assert.Null (Obj (HT + "/LeftButton"));
		// Next from the first page centres Banner1 and shows the left arrow.
		Tap (HT + "/Scroll", "OnClickNext");
		Assert.Equal ("Banner1", c.centeredObject.name);
		Assert.NotNull (Obj (HT + "/LeftButton"));
		// Two steps back go past the start to Banner3, with no right arrow.
		Tap (HT + "/Scroll", "OnClickPrev");
		Tap (HT + "/Scroll", "OnClickPrev");
		Assert.Equal ("Banner3", c.centeredObject.name);
		Assert.Null (Obj (HT + "/RightButton"));
		// A drag on the scroll view brings the right arrow back.
		Game.Drag (HT + "/Scroll", 2);
		Assert.NotNull (Obj (HT + "/RightButton"));
		int back = -1;
		// The back button reports 0 to the callback and closes the how-to.
		Find<SetumeiDialogScript> (HT).SetButtonCallBack (k => back = k);
		Tap (HT, "BackButton");
		Assert.Equal (0, back);
		Assert.Null (Obj (HT));
	}

	void Gallery (Action<GameDataClass> set)
	{
		Progress (set);
		Tap ("TitleManager", "SettingButtonOn");
		Tap (SD, "KaisouButtonOn");
	}

	[Fact]
	public void K1_Chapters_FollowTheProgress ()
	{
		Settings ();
		Tap (SD, "KaisouButtonOn");
		// With no progress the chapter grid is empty; TutorialSt 1 with 8 cleared stages gives
		// three chapters.
		Assert.Equal (0, Obj (KD + "ShouDialog/Grid").transform.childCount);
		Assert.Equal ("今までのあらすじ", Label (KD + "ShouDialog/Arasuji/TextLabel"));
		Gallery (g => { g.TutorialSt = 1; g.StageClearNo = 8; });
		Transform grid = Obj (KD + "ShouDialog/Grid").transform;
		Assert.Equal (new[] { "第 1 章", "第 2 章", "第 3 章" }, grid.GetComponentsInChildren<UILabel> ().Select (l => l.text));
	}

	[Fact]
	public void K2_SynopsisAndPrologue_ReadInTurn ()
	{
		Gallery (g => g.TutorialSt = 1);
		Tap (KD + "ShouDialog/Arasuji", "ButtonClick");
		// Skipping the synopsis shows the Next button, which starts the prologue from its first
		// typed character.
		Tap (SV, "SkipButtonOn");
		Assert.NotNull (Obj (SV + "/NextButton"));
		Tap (SV, "NextButtonOn");
		Assert.Equal (GTextDataScript.Instance.Arasuji_Text[1, 0].Substring (0, 1), Label (SV + "/StoryText"));
		Tap (SV, "SkipButtonOn");
		// Skipping the prologue leaves no Next button, and Back returns to the chapter list.
		Assert.Null (Obj (SV + "/NextButton"));
		Tap (SV, "BackButtonOn");
		Assert.NotNull (Obj (KD + "ShouDialog"));
		Assert.Null (Obj (SV));
	}

	[Fact]
	public void K3_Chapter1_ListsItsEpisodesUnder第1章 ()
	{
		// Progress of 4 cleared stages and ViewClearNo 3 lists four episode titles under chapter
		// 1.
		Gallery (g => { g.TutorialSt = 1; g.StageClearNo = 4; g.ViewClearNo = 3; });
		Tap (KD + "ShouDialog/Grid/KaisouTitle(Clone)", "ButtonClick");
		Assert.Null (Obj (KD + "ShouDialog"));
		Assert.Equal ("第 1 章", Label (KD + "TitleDialog/ShouViewLabel"));
		string[] titles = Obj (KD + "TitleDialog/Grid").GetComponentsInChildren<UILabel> ().Select (l => l.text).ToArray ();
		Assert.Equal (new[] { "【これ旅行だよね？】", "【よし！強化するよ！】", "【ミカエルの激務】", "【これがお菓子の王国です】" }, titles);
		Tap (KD + "TitleDialog", "CloseButtonOn");
		Assert.NotNull (Obj (KD + "ShouDialog"));
	}

	[Fact]
	public void K4_AnEpisode_IsReadLineByLine_ToItsEnd_ThenNextAndBack ()
	{
		Gallery (g => { g.TutorialSt = 1; g.StageClearNo = 4; g.ViewClearNo = 1; });
		Tap (KD + "ShouDialog/Grid/KaisouTitle(Clone)", "ButtonClick");
		Tap (KD + "TitleDialog/Grid/KaisouTitle(Clone)", "ButtonClick");
		GTextDataScript t = GTextDataScript.Instance;
		// The loop reads lines until the first empty entry. Each line is typed out in steps: the
		// first is completed by waiting two seconds, the later ones by a tap, and one more tap
		// moves to the next line.
		for (int i = 0; !string.IsNullOrEmpty (t.StageStartText[0, i]); i++) {
			Assert.True (Label (SV + "/StoryText").Length < t.StageStartText[0, i].Length);
			Assert.Null (Obj (SV + "/TouchLabel"));
			if (i == 0) Game.Wait (2); else Tap (SV, "OnTap");
			Assert.Equal (t.StageStartText[0, i], Label (SV + "/StoryText"));
			Assert.NotNull (Obj (SV + "/TouchLabel"));
			Tap (SV, "OnTap");
		}
		// At the end of the start text, Next replaces Skip.
		Assert.NotNull (Obj (SV + "/NextButton"));
		Assert.Null (Obj (SV + "/SkipButton"));
		Tap (SV, "NextButtonOn");
		Tap (SV, "OnTap");
		Assert.Equal (t.StageClearText[0, 0], Label (SV + "/StoryText"));
		// Skip jumps to the last non-empty line among the first 30 of the clear text, and no Next
		// follows the clear text.
		Tap (SV, "SkipButtonOn");
		Assert.Equal (Enumerable.Range (0, 30).Select (j => t.StageClearText[0, j]).TakeWhile (x => !string.IsNullOrEmpty (x)).Last (), Label (SV + "/StoryText"));
		Assert.Null (Obj (SV + "/NextButton"));
		Tap (SV, "BackButtonOn");
		Assert.Equal ("第 1 章", Label (KD + "TitleDialog/ShouViewLabel"));
	}

	[Fact]
	public void K5_ClosingTheGallery_ReopensTheSettings ()
	{
		Settings ();
		Tap (SD, "KaisouButtonOn");
		// Closing the gallery reopens the settings and returns the music to BGM0.
		Tap (KD + "ShouDialog", "CloseButtonOn");
		Assert.Null (Obj (KD + "ShouDialog"));
		Assert.NotNull (Obj (SD));
		Assert.Equal ("BGM0", Sources[0].clip.name);
	}

	[Fact]
	public void D5_SoundManager_Persists_AndTheLogoShotSoundsAfterASecond ()
	{
		Start ();
		SoundManager sm = SoundManager.Instance;
		Assert.False (SePlaying (EN_SE_SYSTEM.SE_GUN));
		// The logo's gun sound starts only after about a second.
		Game.Wait (1);
		Assert.True (SePlaying (EN_SE_SYSTEM.SE_GUN));
		EngineHost.LoadScene ("TitleScene");
		EngineHost.Step ();
		// Reloading the title keeps the same SoundManager, and only one exists.
		Assert.Same (sm, SoundManager.Instance);
		Assert.Single (UnityEngine.Object.FindObjectsOfType<SoundManager> ());
		sm.PlaySE_Loop (EN_SE_SYSTEM.SE_COIN);
		Assert.True (Sources[2].isPlaying);
		sm.StopSE_Loop ();
		// Stopping the loop may take a few frames, so six steps are allowed before the loop source
		// must be silent.
		EngineHost.Step (6);
		Assert.False (Sources[2].isPlaying);
	}
}
