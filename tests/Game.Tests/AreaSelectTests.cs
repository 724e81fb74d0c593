/*
 * Tests for the area select scene, run against a host and game data kept in a fresh folder. Most
 * tests go through `Open`: the game starts (`Start` from `GameTest`), the live
 * `PlayerDataManagerScript` gets its progress changed in memory, and then the scene is loaded so
 * that it reads those values. Each step is a `Game.Tap` of a named method on an object found by
 * path, and the tests check labels, sprite names, alphas and `PData` fields. Calling `Start` again
 * rebuilds the game from the same data folder, so a value that is still there afterwards was saved
 * to disk. Dialogs that the scene spawns are found by their `(Clone)` names.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// AreaSelectScene (JOBS.md A1-A8, U1-U4, E1-E4): reached from the title, or loaded straight after the title's first frame.
public class AreaSelectTests : GameTest
{
	/// <summary>
	/// Short name for the status that a cleared area gets. Most tests set area 0 to it so that area
	/// 1 opens.
	/// </summary>
	const EN_AREA_STATUS Clear = EN_AREA_STATUS.NORMAL_CLEAR;

	// 進み具合を決めてエリア選択を読み込む (PDM はタイトルの最初のフレームで Start 済み)、ボタンの鍵が開くまで待つ
	void Open (Action<PlayerDataManagerScript> set = null)
	{
		// `Start` has to run first because `set` changes the live `PData` instance. The scene is
		// loaded after `set` so that it reads the changed values, and the one-second wait lets its
		// startup finish before anything is asserted.
		Start ();
		set?.Invoke (PData);
		EngineHost.LoadScene ("AreaSelectScene");
		Game.Wait (1);
	}

	// ここで見るのは読む場面の名前だけ: ChangeMainScene は空の場面にする (ランは RunTests と ResultTests の WholeLoop が通す)
	static void PlaceholderMain () => EngineHost.RegisterScene ("ChangeMainScene", () => { });

	/// <summary>
	/// Checks only whether a lookup by path succeeds. Under Unity's rule that `GameObject.Find`
	/// skips inactive objects, false also covers a hidden object.
	/// </summary>
	static bool Active (string path) => GameObject.Find (path) != null;

	static string Text (string path) => Find<UILabel> (path).text;

	/// <summary>
	/// Returns the name of the banner that the centering component on `Scroll` currently holds.
	/// </summary>
	static string Centered => Find<UICenterOnChild> ("Scroll").centeredObject.name;

	const string Rows = "Upgrade(Clone)/ScrollView/";

	static UpgradeGamenScript Upgrade => Find<UpgradeGamenScript> ("Upgrade(Clone)");

	/// <summary>
	/// Returns the i-th row of the upgrade list, in `ScrollObjList` order. In the stat tab, row 0
	/// is attack, row 1 defence and row 2 jump, as the tests below use them.
	/// </summary>
	static T Row<T> (int i) => Upgrade.ScrollObjList[i].GetComponent<T> ();

	static ItemSoubiScript Soubi => Find<ItemSoubiScript> ("Equipment(Clone)/Soubi");

	/// <summary>
	/// Lists the rows of the equipment list in child order. `PressItem` turns a kind's index in
	/// this array into the `#k` path suffix. For example, in E2 the rows are [HG2, HG], so pressing
	/// HG2 taps `ItemChange(Clone)#0`. A kind that is not listed gives index -1.
	/// </summary>
	static ItemChangeScript[] Items => Soubi.ScrollView.GetComponentsInChildren<ItemChangeScript> ();

	// 一覧の行は同じ名前で並ぶ: "名前#k" で k 番目を押す
	static void PressItem (EN_ITEM_KIND k) => Game.Tap ("Equipment(Clone)/Soubi/ScrollView/ItemChange(Clone)#" + Array.FindIndex (Items, c => c.ItemKind == k), "ItemButtonOn");

	[Fact]
	public void A1_FromTheTitleShowsClearedAreasPointsTicketsAndBadges ()
	{
		Start ();
		GameDataClass d = PData.GameData;
		d.TutorialSt = -1;
		d.StageClearNo = 8;
		d.ZenkaiAreaNo = 1;
		d.AreaStatus[0] = d.AreaStatus[1] = Clear;
		d.AreaMission[0].M2 = true;
		PData.AddPoint (1234);
		PData.ChangeSkinTicket (7);
		PData.SaveData ();
		// The data is saved and the game restarted so that the title reads the saved progress.
		// `NewItemMFlg` is set after the restart, on the live instance.
		Start ();
		PData.NewItemMFlg = true;
		Game.Wait (2);
		Game.Tap ("TitleManager", "ModeSelectDialog");
		Game.Wait (2);

		Assert.Equal ("AreaSelectScene", EngineHost.SceneName);
		// Areas 0 and 1 are cleared, so banners 0 to 2 show: each cleared area plus the next one.
		// Banner 3 stays hidden.
		Assert.True (Active ("Scroll/ScrollAreaObj2"));
		Assert.False (Active ("Scroll/ScrollAreaObj3"));
		// Banner index 2 is labelled as chapter 3, which is the index plus one.
		Assert.Equal ("第 3 章", Text ("ScrollAreaObj2/AreaNameLabel"));
		Assert.Equal ("area3_crystal", Find<UISprite> ("ScrollAreaObj2/BackSprite").spriteName);
		// Area 0 has only mission 2 done, so only its second star is lit. The stars follow the
		// missions in order.
		Assert.Equal (new[] { "star_bg", "star", "star_bg" }, Find<SelectAreaScript> ("ScrollAreaObj0").StartSp.Take (3).Select (s => s.spriteName));
		Assert.Equal ("1,234", Text ("PointLabel"));
		Assert.Equal ("7", Text ("KyoukaPointLabel"));
		Assert.True (Active ("UpObj"));
		Assert.True (Active ("NewObj"));
		// `ZenkaiAreaNo` = 1, so banner 1 is the one centered on arrival.
		Assert.Equal ("ScrollAreaObj1", Centered);
		Assert.True (AdManager.Instance.CustomBannerOn);
	}

	[Fact]
	public void ALockedAreaEndsTheBannersArea10FollowsArea9AndBadgesNeedPointsOrProgress ()
	{
		Open (p => {
			p.GameData.AreaStatus[0] = Clear;
			p.GameData.ZenkaiAreaNo = 5;
			p.NewItemMFlg = true;
		});
		// Only area 0 is cleared, so banner 1 is the last one shown. A stored `ZenkaiAreaNo` of 5
		// is pulled back to 1, and that value is written to the data as well.
		Assert.True (Active ("ScrollAreaObj1"));
		Assert.False (Active ("ScrollAreaObj2"));
		Assert.Equal ("ScrollAreaObj1", Centered);
		Assert.Equal (1, PData.GameData.ZenkaiAreaNo);
		// With no points and this little progress, both badges stay hidden, even though
		// `NewItemMFlg` is set.
		Assert.False (Active ("UpObj"));
		Assert.False (Active ("NewObj"));

		Open (p => {
			// With all ten areas cleared, banner 10 follows banner 9. Its first star is hidden,
			// and the mission and challenge buttons are faded out for it, with the mission
			// collider off.
			for (int i = 0; i < 10; i++) p.GameData.AreaStatus[i] = Clear;
			p.GameData.ZenkaiAreaNo = 10;
		});
		Assert.Equal ("夢幻回廊", Text ("ScrollAreaObj10/AreaNameLabel"));
		Assert.False (Find<SelectAreaScript> ("ScrollAreaObj10").StartSp[0].gameObject.activeSelf);
		Assert.Equal ("ScrollAreaObj10", Centered);
		Assert.Equal (0f, Find<UISprite> ("MissionObj").alpha);
		Assert.False (Find<BoxCollider> ("MissionObj").enabled);
		Assert.Equal (0f, Find<UISprite> ("ChallengeObj").alpha);
	}

	[Fact]
	public void A2_BrowsingMovesThePageAndTheMissionAndChallengeButtons ()
	{
		Open (p => {
			p.GameData.AreaStatus[0] = Clear;
			p.GameData.ChallengeNewFlg[0] = true;
		});
		Assert.Equal ("ScrollAreaObj0", Centered);
		Assert.Equal (1f, Find<UISprite> ("ChallengeObj").alpha);
		Assert.True (Active ("ChallengeNewObj"));

		// `NextAreaClick` scrolls, and the 1.5 s wait lets the scroll settle. The centered banner
		// ends at scale 1 and its neighbour at 0.8. Area 1 is not cleared, so its challenge button
		// is hidden and disabled, and the new mark, which belongs to area 0, goes away.
		Game.Tap ("AreaSelectManager", "NextAreaClick");
		Game.Wait (1.5f);
		Assert.Equal ("ScrollAreaObj1", Centered);
		Assert.Equal (1f, Find<Transform> ("ScrollAreaObj1/BackSprite").localScale.x, 3);
		Assert.Equal (0.8f, Find<Transform> ("ScrollAreaObj0/BackSprite").localScale.x, 3);
		Assert.Equal (1f, Find<UISprite> ("MissionObj").alpha);
		Assert.Equal (0f, Find<UISprite> ("ChallengeObj").alpha);
		Assert.False (Find<BoxCollider> ("ChallengeObj").enabled);
		Assert.False (Active ("ChallengeNewObj"));

		Game.Tap ("AreaSelectManager", "NextAreaClick");
		// Banner 1 is the last open banner, so `NextAreaClick` leaves the centering where it is.
		Assert.Equal ("ScrollAreaObj1", Centered);
		Game.Tap ("AreaSelectManager", "BackAreaClick");
		Assert.Equal ("ScrollAreaObj0", Centered);
		Assert.True (Active ("ChallengeNewObj"));
		// ドラッグで中央に来たバナー
		Game.Drag ("Scroll", 1);
		Assert.Equal ("ScrollAreaObj1", Centered);
		Assert.Equal (0f, Find<UISprite> ("ChallengeObj").alpha);

		// 数の打ち間違いは使い方か見つからないと出すだけで、ホストは続く
		foreach (string c in new[] { "drag Scroll one", "touch a 1", "wait soon" })
			Assert.StartsWith ("commands:", Printed (() => Program.Command (c)));
		// The commands above have arguments that are not numbers, and each one only prints usage
		// text. A path with a suffix that is not a number prints a not-found message. The
		// centering is unchanged afterwards, which shows that no tap got through.
		Assert.StartsWith ("no active object", Printed (() => Program.Command ("tap Scroll/ScrollAreaObj0#x StartButtonOn")));
		Assert.Equal ("ScrollAreaObj1", Centered);
	}

	[Fact]
	public void A3_ABannerStartsItsAreaInChangeMainScene ()
	{
		Open (p => p.GameData.AreaStatus[0] = Clear);
		// Registered before the tap, so the scene load that follows finds an empty scene.
		PlaceholderMain ();
		Game.Tap ("ScrollAreaObj1", "StartButtonOn");
		// The banner tap sets the area, sets the lap to 0 and stores the area as the one to center
		// next time. The scene change happens only after the 2 s wait.
		Assert.Equal (1, PData.SelectArea);
		Assert.Equal (0, PData.SelectShuukai);
		Assert.Equal (1, PData.GameData.ZenkaiAreaNo);
		Game.Wait (2);
		Assert.Equal ("ChangeMainScene", EngineHost.SceneName);
	}

	[Fact]
	public void A4_TheChallengeDialogOffersTheOpenLevelsAndClearsTheNewMark ()
	{
		Open (p => {
			p.GameData.AreaStatus[0] = EN_AREA_STATUS.C1_CLEAR;
			p.GameData.ChallengeNewFlg[0] = true;
		});
		PlaceholderMain ();
		Game.Tap ("AreaSelectManager", "ChallengeButtonOn");
		// With `C1_CLEAR`, levels 1 and 2 show as open (alpha 1) and level 3 is faded to 0.3.
		// Opening the dialog also hides the new mark.
		Assert.Equal (new[] { 1f, 1f, 0.3f }, Find<ChallengeDialogScript> ("ChallengeDialog(Clone)").ChallengeSprites.Select (s => s.alpha));
		Assert.False (Active ("ChallengeNewObj"));
		// The custom banner ad is off while the dialog is open and comes back on after Cancel.
		Assert.False (AdManager.Instance.CustomBannerOn);
		Game.Tap ("ChallengeDialog(Clone)", "CancelButtonOn");
		Assert.False (Active ("ChallengeDialog(Clone)"));
		Assert.True (AdManager.Instance.CustomBannerOn);

		Game.Tap ("AreaSelectManager", "ChallengeButtonOn");
		Game.Tap ("ChallengeDialog(Clone)", "Challenge3ButtonOn");
		// Level 3 is locked, so its tap leaves the dialog open and changes no selection.
		Assert.True (Active ("ChallengeDialog(Clone)"));
		Game.Tap ("ChallengeDialog(Clone)", "Challenge2ButtonOn");
		Assert.Equal (0, PData.SelectArea);
		Assert.Equal (2, PData.SelectShuukai);
		Game.Wait (2);
		Assert.Equal ("ChangeMainScene", EngineHost.SceneName);
		// The restart reloads from disk, so the cleared new flag must have been saved when the
		// level was picked.
		Start ();
		Assert.False (PData.GameData.ChallengeNewFlg[0]);
	}

	[Fact]
	public void A5_TheMissionDialogShowsTheAreasFiveMissions ()
	{
		Open (p => {
			p.GameData.AreaStatus[0] = Clear;
			p.GameData.AreaMission[1].M3 = true;
			p.GameData.ZenkaiAreaNo = 1;
		});
		Game.Tap ("AreaSelectManager", "MissionButtonOn");
		MissionViewScript[] rows = Find<MissionDialogScript> ("MissionDialog(Clone)").MissionSc;
		// Shows the five missions of area 1, the area that `ZenkaiAreaNo` = 1 centers. Only
		// mission 3 is done, so only row 2 shows a star and only row 2 has its text in yellow.
		Assert.Equal (new[] { "4", "2,000", "ハンドガン改", "12", "ゴールドライフル" }, rows.Select (r => r.ItemNameLabel.text));
		Assert.Equal ("item_HG2", rows[2].ItemIconSprite.spriteName);
		Assert.Equal ("ダメージを受けないでクリアする", rows[2].MissionLabel.text);
		Assert.Equal (new[] { false, false, true, false, false }, rows.Select (r => r.StarObj.activeSelf));
		Assert.Equal (Color.yellow, rows[2].MissionLabel.color);
		Game.Tap ("MissionDialog(Clone)", "OKButtonOn");
		Assert.False (Active ("MissionDialog(Clone)"));
		Assert.True (AdManager.Instance.CustomBannerOn);
	}

	[Fact]
	public void U1_UpgradeTabsLockByOwnership ()
	{
		Open (p => p.SetItem (EN_ITEM_KIND.EN_AR, 1));
		Game.Tap ("AreaSelectManager", "KyoukaButtonOn");
		// Owning the assault rifle opens the HG and AR tabs, next to the character and costume
		// tabs. The other five tabs show a lock, and tapping the locked RL tab leaves the title at
		// GIRL.
		Assert.Equal ("GIRL", Upgrade.KindTitleLabel.text);
		Assert.Equal (7, Upgrade.ScrollObjList.Count);
		Assert.Equal (new[] { "tab_chara_active", "tab_costume", "tab_HG", "tab_AR", "tab_lock", "tab_lock", "tab_lock", "tab_lock", "tab_lock" },
			Upgrade.KindSprites.Select (s => s.spriteName));
		Game.Tap ("Upgrade(Clone)", "RLUpgradeButtonOn");
		Assert.Equal ("GIRL", Upgrade.KindTitleLabel.text);
		Game.Tap ("Upgrade(Clone)", "ARUpgradeButtonOn");
		Assert.Equal ("ASSAULT RIFLE", Upgrade.KindTitleLabel.text);
		Assert.Equal ("アサルトライフル", Row<ItemUpgradeScript> (0).NameLabel.text);
		Assert.Single (Upgrade.ScrollObjList);
		Game.Tap ("Upgrade(Clone)", "CostumeUpgradeButtonOn");
		Assert.Equal ("セーラー服", Row<ItemUpgradeScript> (0).NameLabel.text);
	}

	[Fact]
	public void U2_RaisingAStatSpendsItsPointsAndSaves ()
	{
		Open (p => p.AddPoint (150));
		Game.Tap ("AreaSelectManager", "KyoukaButtonOn");
		Game.Tap (Rows + "PlayerUpgrade(Clone)", "UpgradeButtonOn");
		// The first attack level costs 100 here: 150 - 100 = 50 points left. The row then shows
		// level 2 (`AtkLv` 1 shown as 2) and the next cost, 200.
		Assert.Equal (50m, PData.GameData.Point);
		Assert.Equal (1, PData.GameData.AtkLv);
		Assert.Equal ("2", Row<PlayerUpgradeScript> (0).LvNumLabel.text);
		Assert.Equal ("200", Row<PlayerUpgradeScript> (0).PointNumLabel.text);
		Assert.Equal ("50", Upgrade.PointNumLabel.text);
		// Restarting from disk shows that the level and the points were saved.
		Start ();
		Assert.Equal (1, PData.GameData.AtkLv);
		Assert.Equal (50m, PData.GameData.Point);
	}

	[Fact]
	public void U3_RaisingAnItemSpendsTicketsUpToItsMaxLv ()
	{
		Open (p => {
			p.SetItem (EN_ITEM_KIND.EN_AR, 9);
			p.ChangeSkinTicket (20);
		});
		Game.Tap ("AreaSelectManager", "KyoukaButtonOn");
		Game.Tap ("Upgrade(Clone)", "ARUpgradeButtonOn");
		ItemUpgradeScript row = Row<ItemUpgradeScript> (0);
		Assert.Equal ("9", row.LvNumLabel.text);
		// The AR sits at level 9 with a cost of 5 tickets. One tap takes it to 10 and the tickets
		// from 20 to 15. The row then shows MAX without a cost, and a second tap spends nothing,
		// so 10 is the cap here.
		Assert.Equal ("5", row.PointNumLabel.text);
		Game.Tap (Rows + "ItemUpgrade(Clone)", "UpgradeButtonOn");
		Assert.Equal (10, PData.GameData.SkinItems[(int)EN_ITEM_KIND.EN_AR]);
		Assert.Equal (15ul, PData.GameData.SkinTicket);
		Assert.Equal ("15", Upgrade.STicketNumLabel.text);
		Assert.True (row.LvMaxSprite.gameObject.activeSelf);
		Assert.False (row.PointNumLabel.gameObject.activeSelf);
		Game.Tap (Rows + "ItemUpgrade(Clone)", "UpgradeButtonOn");
		Assert.Equal (15ul, PData.GameData.SkinTicket);
		Start ();
		Assert.Equal (10, PData.GameData.SkinItems[(int)EN_ITEM_KIND.EN_AR]);
		Assert.Equal (15ul, PData.GameData.SkinTicket);
	}

	[Fact]
	public void RowsWithoutEnoughPointsOrTicketsStayDisabledAndTheLastStatLevelShowsMax ()
	{
		Open (p => {
			p.AddPoint (120);
			p.GameData.JumpLv = 2;
			p.SetItem (EN_ITEM_KIND.EN_AR, 1);
		});
		Game.Tap ("AreaSelectManager", "KyoukaButtonOn");
		PlayerUpgradeScript def = Row<PlayerUpgradeScript> (1), jump = Row<PlayerUpgradeScript> (2);
		Game.Tap (Rows + "PlayerUpgrade(Clone)#1", "UpgradeButtonOn");
		// 120 points do not cover the defence cost, so the tap changes nothing, and the row's
		// level text is dimmed to alpha 0.3.
		Assert.Equal (0, PData.GameData.DefLv);
		Assert.Equal (120m, PData.GameData.Point);
		Assert.Equal (0.3f, def.LvNumLabel.color.a);
		// ジャンプは表の -1 で終わり
		Assert.True (jump.LvMaxSprite.gameObject.activeSelf);
		Assert.False (jump.LvLabel.gameObject.activeSelf);
		Assert.False (jump.PointNumLabel.gameObject.activeSelf);
		Game.Tap (Rows + "PlayerUpgrade(Clone)#2", "UpgradeButtonOn");
		// Jump level 2 is the last one, so its tap is ignored.
		Assert.Equal (2, PData.GameData.JumpLv);

		Game.Tap ("Upgrade(Clone)", "ARUpgradeButtonOn");
		Game.Tap (Rows + "ItemUpgrade(Clone)", "UpgradeButtonOn");
		// With no tickets the item row cannot be raised either. Its dimming alpha is 0.7, not the
		// 0.3 used for stat rows.
		Assert.Equal (1, PData.GameData.SkinItems[(int)EN_ITEM_KIND.EN_AR]);
		Assert.Equal (0.7f, Row<ItemUpgradeScript> (0).LvNumLabel.color.a);
	}

	[Fact]
	public void U4_ClosingTheUpgradeRedrawsPointsAndBadges ()
	{
		Open (p => p.AddPoint (100));
		Assert.True (Active ("UpObj"));
		Game.Tap ("AreaSelectManager", "KyoukaButtonOn");
		Game.Tap (Rows + "PlayerUpgrade(Clone)", "UpgradeButtonOn");
		// The area screen's point label stays at 100 while the upgrade screen is open. It is
		// redrawn to 0, and the up badge hidden, only when the screen closes.
		Assert.Equal ("100", Text ("PointLabel"));
		Game.Tap ("Upgrade(Clone)", "BackButton", true);
		Assert.False (Active ("Upgrade(Clone)"));
		Assert.Equal ("0", Text ("PointLabel"));
		Assert.False (Active ("UpObj"));
		Assert.True (AdManager.Instance.CustomBannerOn);
	}

	[Fact]
	public void E1_ChoosingACostumeShowsItOnThePreviewAndEquipsIt ()
	{
		Open (p => {
			p.SetItem (EN_ITEM_KIND.EN_COS_CAT, 1);
			p.SetItem (EN_ITEM_KIND.EN_COS_AKAZUKIN, 1);
			p.SetItem (EN_ITEM_KIND.EN_COS_RIBON, 1);
			p.GameData.StageClearNo = 2;
			p.NewItemMFlg = true;
		});
		Assert.True (Active ("NewObj"));
		Game.Tap ("AreaSelectManager", "SoubiButtonOn");
		Assert.False (Active ("NewObj"));
		// Slot 0 is the costume slot. Three costumes are owned, and the list shows four rows.
		Game.Tap ("Equipment(Clone)/SetItem0", "ItemButtonOn");
		Assert.Equal ("COSTUME", Soubi.TitleLabel.text);
		Assert.Equal (4, Items.Length);

		// シルエットのモデル: ネコは短い髪、ネコ耳と尻尾、帽子なし、武器は隠す
		PressItem (EN_ITEM_KIND.EN_COS_CAT);
		Assert.Equal (EN_ITEM_KIND.EN_COS_CAT, PData.GameData.CosItem);
		Script_SpriteStudio_Root h = Soubi.PlayerAnimeObj.GetComponent<SsAnimePointScript> ().SSRoot_Hontai;
		// Checks whether a part is force-hidden, by looking up the part's ID in the root's hide
		// table.
		Func<string, bool> hidden = part => h.TableHideForce[h.IDGetParts (part)];
		Assert.Equal (new[] { true, false, true, true }, new[] { "HAIR_ponite", "HAIR_short", "HAIR_twin", "HAIR_long" }.Select (hidden));
		Assert.False (h.TableHideForce[-1]);
		Assert.False (hidden ("EAR_left"));
		// Each pair is the cell-change entry for that part, read straight from the table.
		Assert.Equal ((1, 4), h.TableCellChange[h.IDGetParts ("EAR_left")]);
		Assert.Equal ((1, 12), h.TableCellChange[h.IDGetParts ("TAIL")]);
		Assert.True (hidden ("HAT"));
		Assert.False (hidden ("ahoge"));
		Assert.True (hidden ("Gun"));
		Assert.Equal ("anime_Run", h.DataAnimation.DataGetAnimation (h.AnimationNo).Name);

		// リボン: 帽子があればアホ毛は隠れたまま (背中と尻尾は空)
		PressItem (EN_ITEM_KIND.EN_COS_RIBON);
		// Each pick rebuilds the preview, so the root is fetched again before reading its tables.
		h = Soubi.PlayerAnimeObj.GetComponent<SsAnimePointScript> ().SSRoot_Hontai;
		Assert.False (hidden ("HAT"));
		Assert.True (hidden ("ahoge") && hidden ("BACK") && hidden ("TAIL"));

		// ほかのモデル: テクスチャを替えるだけ
		PressItem (EN_ITEM_KIND.EN_COS_AKAZUKIN);
		// This costume swaps the texture in material slot 4 and adds no force-hide entry for the
		// hair, unlike the cat.
		h = Soubi.PlayerAnimeObj.GetComponent<SsAnimePointScript> ().SSRoot_Hontai;
		Assert.Equal ("tex_akazukin", h.TableMaterial[4].mainTexture.name);
		Assert.False (h.TableHideForce.ContainsKey (h.IDGetParts ("HAIR_short")));
		Assert.Equal (EN_ITEM_KIND.EN_COS_AKAZUKIN, PData.GameData.CosItem);
		Assert.Equal ("item_COS_AKAZUKIN", Find<ItemChangeScript> ("Equipment(Clone)/SetItem0").IconSprite.spriteName);
		Assert.True (Items.Single (c => c.ItemKind == EN_ITEM_KIND.EN_COS_AKAZUKIN).CheckObj.activeSelf);
	}

	[Fact]
	public void E2_TheHandGunSlotEquipsAnOwnedHandGun ()
	{
		Open (p => p.SetItem (EN_ITEM_KIND.EN_HG2, 1));
		Game.Tap ("AreaSelectManager", "SoubiButtonOn");
		Game.Tap ("Equipment(Clone)/SetItem1", "ItemButtonOn");
		Assert.Equal ("HAND GUN", Soubi.TitleLabel.text);
		// The list puts HG2 first and HG second, and the check mark starts on HG, the equipped
		// gun.
		Assert.Equal (new[] { EN_ITEM_KIND.EN_HG2, EN_ITEM_KIND.EN_HG }, Items.Select (c => c.ItemKind));
		Assert.True (Items[1].CheckObj.activeSelf);
		PressItem (EN_ITEM_KIND.EN_HG2);
		Assert.Equal (EN_ITEM_KIND.EN_HG2, PData.GameData.MainBuki);
		Assert.Equal ("item_HG2", Find<ItemChangeScript> ("Equipment(Clone)/SetItem1").IconSprite.spriteName);
		Assert.Equal (new[] { true, false }, Items.Select (c => c.CheckObj.activeSelf));
	}

	[Fact]
	public void E3_SubWeaponsEquipBySlotWithTheOtherSlotsTypeGreyed ()
	{
		Open (p => {
			p.SetItem (EN_ITEM_KIND.EN_AR, 1);
			p.SetItem (EN_ITEM_KIND.EN_RL, 1);
			p.SetItem (EN_ITEM_KIND.EN_AR2, 1);
			p.SetItem (EN_ITEM_KIND.EN_RL2, 1);
		});
		// With no explicit choice, sub weapon 1 starts as the AR and sub weapon 2 as the RL.
		Assert.Equal (EN_ITEM_KIND.EN_AR, PData.GameData.Sub1Buki);
		Assert.Equal (EN_ITEM_KIND.EN_RL, PData.GameData.Sub2Buki);
		Game.Tap ("AreaSelectManager", "SoubiButtonOn");

		Game.Tap ("Equipment(Clone)/SetItem3", "ItemButtonOn");
		Assert.Equal ("WEAPON 2", Soubi.TitleLabel.text);
		Assert.Equal ("ROCKET LAUNCHER", Soubi.KindTitleLabel.text);
		// In the weapon-2 slot, the AR tab is faded because slot 1 holds an AR, and the badge
		// names the other slot. The weapon-1 slot below mirrors this with the RL.
		Assert.Equal (0.3f, Soubi.KindSprites[(int)EN_SOUBI_SELECT_KIND.AR].alpha);
		Assert.Equal ("badge_weapon1", Soubi.OtherSetBukiSp.spriteName);
		PressItem (EN_ITEM_KIND.EN_RL2);
		Assert.Equal (EN_ITEM_KIND.EN_RL2, PData.GameData.Sub2Buki);

		Game.Tap ("Equipment(Clone)/SetItem2", "ItemButtonOn");
		Assert.Equal ("WEAPON 1", Soubi.TitleLabel.text);
		Assert.Equal (0.3f, Soubi.KindSprites[(int)EN_SOUBI_SELECT_KIND.RL].alpha);
		Assert.Equal ("badge_weapon2", Soubi.OtherSetBukiSp.spriteName);
		PressItem (EN_ITEM_KIND.EN_AR2);
		Assert.Equal (EN_ITEM_KIND.EN_AR2, PData.GameData.Sub1Buki);
		Assert.Equal (EN_ITEM_KIND.EN_RL2, PData.GameData.Sub2Buki);
	}

	[Fact]
	public void TheSecondSubWeaponCannotTakeTheFirstOnesType ()
	{
		Open (p => {
			p.SetItem (EN_ITEM_KIND.EN_AR, 1);
			p.SetItem (EN_ITEM_KIND.EN_RL, 1);
			p.SetItem (EN_ITEM_KIND.EN_AR2, 1);
		});
		Game.Tap ("AreaSelectManager", "SoubiButtonOn");
		Game.Tap ("Equipment(Clone)/SetItem3", "ItemButtonOn");
		// In the weapon-2 slot the AR tab cannot be chosen, because slot 1 holds an AR, so the
		// list and the equipped RL stay as they are.
		Game.Tap ("Equipment(Clone)/Soubi", "ARSelectButtonOn");
		Assert.Equal ("ROCKET LAUNCHER", Soubi.KindTitleLabel.text);
		Assert.Equal (new[] { EN_ITEM_KIND.EN_RL }, Items.Select (c => c.ItemKind));
		Assert.Equal (EN_ITEM_KIND.EN_RL, PData.GameData.Sub2Buki);
	}

	[Fact]
	public void E4_ClosingTheEquipmentKeepsTheChoiceAndRedraws ()
	{
		Open (p => p.SetItem (EN_ITEM_KIND.EN_COS_CAT, 1));
		Game.Tap ("AreaSelectManager", "SoubiButtonOn");
		Assert.False (AdManager.Instance.CustomBannerOn);
		Game.Tap ("Equipment(Clone)/SetItem0", "ItemButtonOn");
		PressItem (EN_ITEM_KIND.EN_COS_CAT);
		// Points added while the equipment screen is open show up on the area screen only after it
		// closes.
		PData.AddPoint (30);
		Game.Tap ("Equipment(Clone)", "BackButton");
		Assert.True (Active ("Equipment(Clone)"));		// 一覧を閉じる
		Game.Tap ("Equipment(Clone)", "BackButton");
		Assert.False (Active ("Equipment(Clone)"));
		Assert.Equal ("30", Text ("PointLabel"));
		Assert.True (AdManager.Instance.CustomBannerOn);
		// The restart shows that the costume choice was saved.
		Start ();
		Assert.Equal (EN_ITEM_KIND.EN_COS_CAT, PData.GameData.CosItem);
	}

	[Fact]
	public void A8_BackToTheTitleWithTheInterstitialFlag ()
	{
		Open ();
		Game.Tap ("AreaSelectManager", "BackHomeButtonOn");
		// The home button sets the interstitial flag before the scene change.
		Assert.True (PData.ZenmenKoukokuFlg);
		Game.Wait (2);
		Assert.Equal ("TitleScene", EngineHost.SceneName);
		Assert.True (Active ("TitleManager"));
		// タイトルが全面広告を出して下ろす
		Assert.Equal (1, AdManager.Instance.InterstitialCt);
		Assert.False (PData.ZenmenKoukokuFlg);
	}
}
