/*
 * Exercises the shared player-data services through the singletons that Start brings up: PData for
 * the save, points, tickets, items, run stats and badges; SoundManager for audio; and
 * GTextDataScript plus the PData tables for story text and game data. Every test calls Start
 * first, and calling it again yields a fresh GameData read back from the file under Dir, which is
 * how save round-trips are checked. Tests change GameData fields directly or through PData
 * methods, then compare against numbers taken from the data tables.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The shared services (JOBS.md D1-D6) and the tables they read, through the singletons the TitleScene holds.
public class PlayerDataTests : GameTest
{
	/// <summary>
	/// The save lives in the test directory, so tests can read its bytes and overwrite them to
	/// stand in for damaged saves.
	/// </summary>
	string SaveFile => Path.Combine (Dir, "PDATA.bin");

	[Fact]
	public void D1_FirstStartSavesDefaults_NextStartReadsEveryFieldBack ()
	{
		// With no save present, the first Start must write one holding the defaults.
		Start ();
		Assert.True (File.Exists (SaveFile));
		GameDataClass g = PData.GameData;
		// Each Ch field is kept at its value plus 100, so the default pairs are (0, 100) for
		// points and for tickets.
		Assert.Equal ((0m, 100m, 0ul, 100ul), (g.Point, g.ChPoint, g.SkinTicket, g.ChSkinTicket));
		Assert.Equal (65, g.SkinItems.Count);
		// Of the 65 item slots, only indices 1 and 22 are nonzero on a new save.
		Assert.Equal (new[] { 1, 22 }, Enumerable.Range (0, 65).Where (i => g.SkinItems[i] != 0));
		Assert.Equal ((EN_ITEM_KIND.EN_HG, EN_ITEM_KIND.EN_NON_ITEM, EN_ITEM_KIND.EN_NON_ITEM, EN_ITEM_KIND.EN_COS_SAILOR), (g.MainBuki, g.Sub1Buki, g.Sub2Buki, g.CosItem));
		Assert.Equal (new EN_AREA_STATUS[10], g.AreaStatus);

		// Point is set near the 28-digit decimal limit, with ChPoint exactly 100 above it, so the
		// check pair stays consistent through the save.
		g.Point = 123456789012345678901234567m; g.ChPoint = 123456789012345678901234667m;
		g.SkinTicket = 42; g.ChSkinTicket = 142;
		// MaxValue and other large ulongs check that the format keeps all 64 bits.
		g.MaxPoint = ulong.MaxValue; g.PlayCt = 12345678901234567890ul;
		g.SkinItems[(int)EN_ITEM_KIND.EN_RS4] = 7; g.Sub1Buki = EN_ITEM_KIND.EN_RS4; g.CosItem = EN_ITEM_KIND.EN_COS_FOX;
		g.AreaStatus[3] = EN_AREA_STATUS.C2_CLEAR;
		g.AreaMission[3] = new ST_AREA_MISSION { M1 = true, M4 = true, ClearNum = 2 };
		g.HatuAreaStart[9] = true; g.ChallengeNewFlg[0] = true; g.HatuSoubiSW = true; g.SoundMute = true;
		g.AtkLv = 15; g.StageClearNo = 46; g.ViewClearNo = 26; g.Ranking = -1;
		// A null string must load back as null rather than as an empty string, and the non-ASCII
		// name must survive the encoding.
		g.LobiName = null; g.RankingName = "しょうじょ"; g.RankingID = null;
		PData.SaveData ();

		Start ();
		GameDataClass r = PData.GameData;
		// A different instance proves the values came from the file and not from the object still
		// held in memory.
		Assert.NotSame (g, r);
		// Every public field of the two instances is compared, so any field that the save format
		// drops or alters fails here.
		foreach (var f in typeof (GameDataClass).GetFields ()) Assert.Equal (f.GetValue (g), f.GetValue (r));
		Assert.Equal (123456789012345678901234567m, r.Point);
		Assert.Equal (r.Point, r.ChPoint - 100);
		Assert.Null (r.LobiName);
	}

	[Fact]
	public void D1_ChangedTruncatedEmptyOrUnreadableSave_StartsOverWithDefaults ()
	{
		Start ();
		byte[] defaults = File.ReadAllBytes (SaveFile);
		// Points and stage progress are saved first, so falling back to defaults is visible in the
		// values checked below.
		PData.AddPoint (500); PData.GameData.StageClearNo = 5; PData.SaveData ();
		byte[] saved = File.ReadAllBytes (SaveFile);
		// Flipping one bit of stored byte 20 yields a file that no longer matches what was
		// written.
		byte[] changed = (byte[])saved.Clone (); changed[20] ^= 1;
		AesCryptography aes = new AesCryptography ();
		byte[] sealedButCut = aes.Encrypt (aes.Decrypt (saved)[..40]);	// 鍵は合うが中身が途中で切れている
		// Four inputs in turn: a flipped bit, the first half of the file, an empty file, and a
		// validly encrypted file whose plaintext holds only 40 bytes.
		foreach (byte[] bad in new[] { changed, saved[..(saved.Length / 2)], new byte[0], sealedButCut }) {
			File.WriteAllBytes (SaveFile, bad);
			Start ();
			// Every bad input must be reported through the engine error log with this prefix.
			Assert.Contains (EngineHost.Errors, e => e.StartsWith ("PlayerData FormatError"));
			Assert.Equal ((0m, 100m, 0), (PData.GameData.Point, PData.GameData.ChPoint, PData.GameData.StageClearNo));
			// After the fallback, the defaults are written again, and they match the first-start
			// file byte for byte.
			Assert.Equal (defaults, File.ReadAllBytes (SaveFile));
		}
	}

	[Fact]
	public void D1_SaveFromBeforeTheLaterItems_GetsAllItemSlots ()
	{
		Start ();
		// Cutting the list from 65 to 60 entries stands in for a save made when the table had
		// fewer items.
		PData.GameData.SkinItems.RemoveRange (60, 5);
		PData.SaveData ();
		Start ();
		// On load the list is padded back to 65 slots: the new slots are zero and the old ones
		// keep their values.
		Assert.Equal (65, PData.GameData.SkinItems.Count);
		Assert.Equal (new int[5], PData.GameData.SkinItems.Skip (60));
		Assert.Equal (1, PData.GameData.SkinItems[(int)EN_ITEM_KIND.EN_HG]);
	}

	[Fact]
	public void D2_PointsAndTicketsClampAndRepair ()
	{
		Start ();
		GameDataClass g = PData.GameData;
		// Adding 20 to 999999999999999999999999990 would exceed the 27-nine cap, so Point stops at
		// the cap and ChPoint at the cap plus 100.
		PData.AddPoint (999999999999999999999999990m);
		PData.AddPoint (20);
		Assert.Equal ((999999999999999999999999999m, 1000000000000000000000000099m), (g.Point, g.ChPoint));
		// Taking away more than is held clamps Point at 0 rather than letting it go negative.
		PData.AddPoint (-1000000000000000000000000000m);
		Assert.Equal ((0m, 100m), (g.Point, g.ChPoint));
		g.Point = 5000;		// ChPoint と合わない値は ChPoint-100 に戻してから足す
		// ChPoint is still 100, so Point goes back to 0 before the 10 is added, giving 10 and 110.
		PData.AddPoint (10);
		Assert.Equal ((10m, 110m), (g.Point, g.ChPoint));

		PData.ChangeSkinTicket (5);
		Assert.Equal ((5ul, 105ul), (g.SkinTicket, g.ChSkinTicket));
		// Taking 10 from 5 tickets clamps at 0; ticket values are ulong, so they can never go
		// below that.
		PData.ChangeSkinTicket (-10);
		Assert.Equal ((0ul, 100ul), (g.SkinTicket, g.ChSkinTicket));
		// Ticket counts are capped at 100000000, both when changed and when set.
		PData.ChangeSkinTicket (200000000);
		Assert.Equal (100000000ul, g.SkinTicket);
		PData.SetSkinTicket (-3);
		Assert.Equal ((0ul, 100ul), (g.SkinTicket, g.ChSkinTicket));
		PData.SetSkinTicket (100000001);
		Assert.Equal (100000000ul, g.SkinTicket);
		PData.SetSkinTicket (7);
		// Only SkinTicket is changed, so ChSkinTicket still reads 107; ChangeSkinTicket restores 7
		// from it and then adds 1, giving 8 and 108.
		g.SkinTicket = 999;
		PData.ChangeSkinTicket (1);
		Assert.Equal ((8ul, 108ul), (g.SkinTicket, g.ChSkinTicket));
	}

	[Fact]
	public void D2_AddItemClampsRoutesAndEquipsFirstSubWeapons ()
	{
		Start ();
		GameDataClass g = PData.GameData;
		// AddItem returns true when the new level fits. The first sub weapon goes into the empty
		// Sub1 slot.
		Assert.True (PData.AddItem (EN_ITEM_KIND.EN_RS, 3));
		Assert.Equal ((3, EN_ITEM_KIND.EN_RS), (g.SkinItems[(int)EN_ITEM_KIND.EN_RS], g.Sub1Buki));
		// Adding 20 to level 3 goes past the maximum, so the call returns false and the level is
		// clamped rather than rejected.
		Assert.False (PData.AddItem (EN_ITEM_KIND.EN_RS, 20));
		Assert.Equal (10, g.SkinItems[(int)EN_ITEM_KIND.EN_RS]);	// ItemData MaxLv 10
		PData.AddItem (EN_ITEM_KIND.EN_RS2, 1);		// 同じタイプは副装備2に付かない
		PData.AddItem (EN_ITEM_KIND.EN_COS_CAT, 1);
		Assert.Equal (EN_ITEM_KIND.EN_NON_ITEM, g.Sub2Buki);
		// SW is a new weapon type, so it takes the empty Sub2 slot. AR comes after both slots are
		// full and is equipped nowhere; MainBuki stays HG.
		PData.AddItem (EN_ITEM_KIND.EN_SW, 1);
		PData.AddItem (EN_ITEM_KIND.EN_AR, 1);
		Assert.Equal ((EN_ITEM_KIND.EN_HG, EN_ITEM_KIND.EN_RS, EN_ITEM_KIND.EN_SW), (g.MainBuki, g.Sub1Buki, g.Sub2Buki));

		// SetItem writes an absolute level, clamped to the table's MaxLv (9 becomes 5 here), and
		// still returns true.
		Assert.True (PData.SetItem (EN_ITEM_KIND.EN_COS_FOX, 9));
		// SetItem can also lower a level, from 10 down to 2.
		PData.SetItem (EN_ITEM_KIND.EN_RS, 2);
		Assert.Equal ((5, 2), (g.SkinItems[(int)EN_ITEM_KIND.EN_COS_FOX], g.SkinItems[(int)EN_ITEM_KIND.EN_RS]));

		// Ticket and point kinds are sent to the ticket and point counters, so the totals become
		// 4/104 and 300/400, and NON_ITEM adds nothing.
		PData.AddItem (EN_ITEM_KIND.EN_ITEM_TICKET, 4);
		PData.AddItem (EN_ITEM_KIND.EN_ITEM_POINT, 300);
		PData.AddItem (EN_ITEM_KIND.EN_NON_ITEM, 1);
		Assert.Equal ((4ul, 104ul, 300m, 400m), (g.SkinTicket, g.ChSkinTicket, g.Point, g.ChPoint));
		// Slots 0, 63 and 64 stay zero, so none of these calls wrote into those item slots.
		Assert.Equal (new int[2], new[] { g.SkinItems[63], g.SkinItems[64] });
		Assert.Equal (0, g.SkinItems[0]);
	}

	[Fact]
	public void D3_RunStatsFromTablesLevelsAndPassives ()
	{
		Start ();
		GameDataClass g = PData.GameData;
		g.HpLv = 2; g.JumpLv = 1; g.DefLv = 3; g.AtkLv = 4; g.RSLv = 2; g.OYLv = 1; g.LuckLv = 3;
		g.CosItem = EN_ITEM_KIND.EN_COS_GUNDAM;
		// The passive bonuses come from costumes that are owned as well as the one worn: dinosaur,
		// rabbit and devil are owned but not equipped.
		foreach (var (k, n) in new[] { (EN_ITEM_KIND.EN_COS_DINOSAUR, 1), (EN_ITEM_KIND.EN_COS_RABBIT, 1), (EN_ITEM_KIND.EN_COS_GUNDAM, 3),
				(EN_ITEM_KIND.EN_COS_DEVIL, 1), (EN_ITEM_KIND.EN_HG, 6), (EN_ITEM_KIND.EN_KOUSEN_HG, 1), (EN_ITEM_KIND.EN_RS4, 1), (EN_ITEM_KIND.EN_OY4, 1) })
			g.SkinItems[(int)k] = n;
		g.Sub1Buki = EN_ITEM_KIND.EN_RS4; g.Sub2Buki = EN_ITEM_KIND.EN_OY4;	// KOUSEN_HG は持っているだけ: HG_UP は効かない

		// RunGameManager.SetPlayerData と同じ順で
		PData.SetSkinPassiveData ();
		// SetPlayerData writes into index 0 and 1 of these arrays, one for each sub slot, so the
		// arrays must be allocated with length 2 before the call.
		ST_PlayerData p = new ST_PlayerData { BukiType = new EN_BUKI_TYPE[2], BukiKind = new EN_BUKI_KIND[2], BukiDamage = new double[2],
			DSubNum1 = new double[2], DSubNum2 = new double[2], ISubNum = new int[2], MaxTamaNum = new int[2], BukiTamaCt = new int[2] };
		PData.SetPlayerData (ref p);

		Assert.Equal (630, p.HpNum);		// 600 x 1.05 (恐竜 Lv1)
		Assert.Equal (4, p.JumpCt);		// 3 + 1 (ラビット)
		Assert.Equal (14d, p.Def);		// 13 x 1.09 (ロボ Lv3) を切り捨て
		Assert.Equal ((3, EN_ITEM_KIND.EN_COS_GUNDAM, EN_BUKI_KIND.EN_HG_1), (p.LuckLv, p.CosItem, p.HGKind));
		Assert.Equal (57.9375, p.HGDamage, 6);	// 45 x 1.03 (デビル) x 1 x 1.25 (HG Lv6 of 10: 1.0..1.5)
		Assert.Equal ((EN_BUKI_KIND.EN_RS_REVOLVER, EN_BUKI_KIND.EN_OY_KINOKO), (p.BukiKind[0], p.BukiKind[1]));
		Assert.Equal ((EN_BUKI_TYPE.RS, EN_BUKI_TYPE.OY), (p.BukiType[0], p.BukiType[1]));
		Assert.Equal (114.2064, p.BukiDamage[0], 3);	// 46.35 x 1.4 x 1.6 x 1.1 (RS_UP)
		// RS4 maps to the revolver kind, and its second value and magazine size come from that
		// weapon's table row.
		Assert.Equal ((2.2, 12), (p.DSubNum1[0], p.MaxTamaNum[0]));
		Assert.Equal ((1.55, 0.81, 1), (p.BukiDamage[1], p.DSubNum1[1], p.MaxTamaNum[1]));
		Assert.Equal (12.6, p.DSubNum2[1], 6);	// 10.5 x 1.2 (OY_TIME_UP)
	}

	[Fact]
	public void D4_StoreBadgeLightsExactlyWhenAnUpgradeIsAffordable ()
	{
		Start ();
		GameDataClass g = PData.GameData;
		GameObject badge = new GameObject ("badge");
		PData.AddPoint (99);
		// With 99 points the cheapest upgrade is still out of reach, so the badge must be switched
		// off, not just left as it was.
		PData.CheckStoreNew (badge);
		Assert.False (badge.activeSelf);
		PData.AddPoint (1);		// ATK Lv1 は 100
		PData.CheckStoreNew (badge);
		Assert.True (badge.activeSelf);

		// 全部 Max (-1) なら買えない。持っていない武器の種類は数えない
		g.AtkLv = 15; g.DefLv = 15; g.JumpLv = 2; g.HpLv = 5; g.LuckLv = 5; g.HGLv = 15;
		// With every owned upgrade at its maximum, even a million points lights nothing.
		PData.AddPoint (1000000);
		PData.CheckStoreNew (badge);
		Assert.False (badge.activeSelf);
		// Owning AR adds the AR upgrade track, whose first level is affordable, so the badge
		// lights.
		PData.AddItem (EN_ITEM_KIND.EN_AR, 1);
		PData.CheckStoreNew (badge);
		Assert.True (badge.activeSelf);
	}

	[Fact]
	public void D4_NewBadgeShowsNewItemsFromStageTwo ()
	{
		Start ();
		GameObject badge = new GameObject ("new");
		// A new save has no new-item flags set.
		Assert.False (PData.CheckNewFlg ());
		PData.NewSkinFlg[2] = true;
		PData.CheckNewBadge (badge);
		Assert.False (badge.activeSelf);	// StageClearNo < 2
		PData.GameData.StageClearNo = 2;
		PData.CheckNewBadge (badge);
		Assert.True (badge.activeSelf);
		// ClearNewBadge both hides the badge and clears the flags that CheckNewFlg reads.
		PData.ClearNewBadge (badge);
		Assert.False (badge.activeSelf || PData.CheckNewFlg ());
		// NewItemMFlg is a separate flag that CheckNewFlg also counts.
		PData.NewItemMFlg = true;
		Assert.True (PData.CheckNewFlg ());
	}

	[Fact]
	public void D4_FirstEquipStoryOnceForEachWeaponType ()
	{
		Start ();
		// CheckHatuBuki returns 0 when no equipped weapon type still needs its first-equip story.
		Assert.Equal (0, PData.CheckHatuBuki ());
		PData.GameData.Sub1Buki = EN_ITEM_KIND.EN_SW; PData.GameData.Sub2Buki = EN_ITEM_KIND.EN_RL2;
		// Only one type is reported at a time, RL before SW here; setting its flag lets the next
		// one through.
		Assert.Equal ((int)EN_BUKI_NO.EN_RL_NO, PData.CheckHatuBuki ());
		PData.SetHatuBukiFlg ((int)EN_BUKI_NO.EN_RL_NO);
		Assert.Equal ((int)EN_BUKI_NO.EN_SW_NO, PData.CheckHatuBuki ());
		PData.SetHatuBukiFlg ((int)EN_BUKI_NO.EN_SW_NO);
		Assert.Equal (0, PData.CheckHatuBuki ());
		Assert.True (PData.GameData.HatuSoubiRL && PData.GameData.HatuSoubiSW && !PData.GameData.HatuSoubiAR);

		Assert.Equal ("item_RS4", PData.GetBukiIconName (EN_BUKI_KIND.EN_RS_REVOLVER));
		// RSAnimaName gives an empty name for a kind that is not an RS weapon.
		Assert.Equal (new[] { "icon_HG2", "icon_HG2_gold", "icon_HG2_revolver", "" },
			new[] { EN_BUKI_KIND.EN_RS_2, EN_BUKI_KIND.EN_RS_GOLD, EN_BUKI_KIND.EN_RS_REVOLVER, EN_BUKI_KIND.EN_HG_1 }.Select (PData.RSAnimaName));
	}

	[Fact]
	public void D5_MuteSilencesEverySourceAndAFinishedTrackPlaysAgain ()
	{
		Start ();
		SoundManager sm = SoundManager.Instance;
		AudioSource[] src = sm.GetComponents<AudioSource> ();
		sm.SoundMute (true);
		// Muting has to reach every AudioSource on the manager, not only the BGM source.
		Assert.All (src, s => Assert.True (s.mute));
		sm.SoundMute (false);
		Assert.All (src, s => Assert.False (s.mute));

		// 鳴り終わった曲をもう一度
		sm.PlayBGM_NON_LOOP (EN_BGM_KIND.BGM_MAIN);
		// After 61 seconds the non-looping track has finished, so source 1 is idle when the same
		// track is asked for again.
		Game.Wait (61);
		Assert.False (src[1].isPlaying);
		sm.PlayBGM_NON_LOOP (EN_BGM_KIND.BGM_MAIN);
		Assert.True (src[1].isPlaying);
	}

	// 物語テキスト: 各行は1行目があり、読み手の範囲内で null か空の行で終わる
	[Fact]
	public void D6_StoryTextsHaveTheShapesTheirReadersNeed ()
	{
		Start ();
		GTextDataScript t = GTextDataScript.Instance;
		// Rows checks that the table has at least rows rows, that column 0 of each row is filled
		// when first is set, and that the first empty column after 0 lies between 1 and limit.
		// FirstOrDefault gives 0 when no column is empty, so a row with no terminator fails the
		// range check.
		void Rows (string[,] a, int rows, int limit, bool first = true) {
			Assert.True (a.GetLength (0) >= rows);
			for (int r = 0; r < rows; r++) {
				if (first) Assert.False (string.IsNullOrEmpty (a[r, 0]));
				// Example: a row of "a", "b", "" gives end = 2.
				int end = Enumerable.Range (1, a.GetLength (1) - 1).FirstOrDefault (j => string.IsNullOrEmpty (a[r, j]));
				Assert.InRange (end, 1, limit);
			}
		}
		Rows (t.Arasuji_Text, 2, 14);		// KaisouStoryViewScript: 14行目以降は空
		Rows (t.StageStartText, 9, 28);		// StageStartStoryScript: SetumeiNo < 28 まで一つ先を見る
		// Image names may have an empty first column, so only the terminator is checked.
		Rows (t.StageStartEndImageName, 9, 29, false);
		Rows (t.StageClearText, 57, 100);	// ResultStageClearScript は行56まで読む
		Assert.Equal (9, t.StageStartTextStageNo.Length);
		Assert.All (t.StageStartTextStageNo[3..], n => Assert.True (n < 0));	// 行3-8は初装備のテキスト: ステージ番号に当たらない
	}

	// 表の各行が守るべき形。ゲームと同じく PlayerDataManagerScript が読んだもの
	[Fact]
	public void Tables_RowsFollowTheRulesTheJobsRestOn ()
	{
		Start ();
		// The item table is read as the game loads it, so these rules hold for the data the
		// services use.
		var item = PData.ExItemData.param;
		Assert.Equal (65, item.Count);
		for (int i = 0; i < 65; i++) {
			// Row i carries ID i, so code can index this table by item kind.
			Assert.Equal ((EN_ITEM_KIND)i, item[i].ID);
			Assert.True (item[i].MaxLv >= 1);
			// A weapon kind is present exactly for items of the HG through RL types, and is zero
			// for every other type.
			Assert.Equal (item[i].ItemType is >= EN_ITEM_TYPE.EN_HG_TYPE and <= EN_ITEM_TYPE.EN_RL_TYPE, item[i].BukiKind != 0);
			// The level-cost pattern an item uses must have a cost entry for every level up to its
			// MaxLv.
			Assert.True (PData.ExItemLvPData.param[(int)item[i].UseItemNumPattern].ItemLvupUse.Length >= item[i].MaxLv);
		}
		Assert.Equal ((EN_ITEM_TYPE.EN_NON_TYPE, EN_BUKI_KIND.EN_BUKI_NON), (item[0].ItemType, item[0].BukiKind));
		Assert.All (item.Skip (63), p => Assert.False (string.IsNullOrEmpty (p.Name) || string.IsNullOrEmpty (p.IconName)));
		Assert.Equal (8, PData.ExItemLvPData.param.Count);

		var buki = PData.ExBukiData.param;
		Assert.Equal (42, buki.Count);
		for (int i = 0; i < 42; i++) {
			// Weapon rows are likewise indexed by their own kind.
			Assert.Equal ((EN_BUKI_KIND)i, buki[i].BukiKind);
			Assert.True (buki[i].AnimeCellName >= 0);
		}
		Assert.Equal (24, PData.ExSkinAnimeData.param.Count);

		var status = PData.ExPlayerStatusData.param;
		// Reflection collects the 12 cost fields whose names end in Point.
		var points = typeof (Entity_PlayerStatusData.Param).GetFields ().Where (f => f.Name.EndsWith ("Point")).ToArray ();
		Assert.Equal (12, points.Length);
		// Each cost column needs at least one row set to -1, the maximum marker, so every upgrade
		// track reaches an end.
		Assert.All (points, f => Assert.Contains (status, r => (long)f.GetValue (r) == -1));

		Assert.Equal (56, PData.ExStageData.param.Count);
		// Each per-stage array needs at least 4 entries.
		Assert.All (PData.ExStageData.param, s => Assert.All (new Array[] { s.TekiHpBai, s.TekiAtkBai, s.StageLuck, s.RunScore, s.TekiScore, s.CoinScore },
			a => Assert.True (a.Length >= 4)));
		Assert.Equal (56, PData.ExStageTakaraData.param.Count);
		foreach (var s in PData.ExStageTakaraData.param)
			foreach (var (items, kaku) in new[] { (s.L1_Items, s.L1_DropKaku), (s.L1_RareItems, s.L1_RareDropKaku), (s.L2_Items, s.L2_DropKaku),
					(s.L2_RareItems, s.L2_RareDropKaku), (s.L3_Items, s.L3_DropKaku), (s.L3_RareItems, s.L3_RareDropKaku),
					(s.L4_Items, s.L4_DropKaku), (s.L4_RareItems, s.L4_RareDropKaku) }) {
				// Each drop list must contain NON_ITEM as an end marker. The chances before it
				// must all be present and must add up to no more than 100.
				int n = Array.IndexOf (items, EN_ITEM_KIND.EN_NON_ITEM);
				Assert.True (n >= 0 && kaku.Length >= n);
				Assert.True (kaku.Take (n).Sum () <= 100f);
			}
		Assert.Equal (10, PData.ExAreaData.param.Count);
		// Each area has five mission items and five matching counts.
		Assert.All (PData.ExAreaData.param, a => Assert.Equal ((5, 5), (a.MissionItem.Length, a.MissionItemNum.Length)));
	}
}
