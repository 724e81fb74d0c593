/*
 * Builds prefab templates shared by the area select and result screens, plus three player models
 * registered as named resources. Fill is the usual first step: it creates a child for each public
 * UILabel or UISprite field. Later lines, here and in the scene builders, then set text or sprite
 * names on those children. Suffix lists seven weapon variants, and AnimeBase and Arm both add one
 * animation per entry.
 */
using System.Reflection;
using UnityEngine;
using CellMap = Library_SpriteStudio.Data.CellMap;

// Prefab assets the area select and result screens share: upgrade, equipment and mission dialogs, and the player
// models (SkinAnimeData.AnimeBase) that the preview and the run load by name.
public static class ScreenPrefabs
{
	/// <summary>
	/// The empty entry is the variant with no suffix. So JumpStart2 yields anime_JumpStart2_HG
	/// through anime_JumpStart2_RL, plus a plain anime_JumpStart2.
	/// </summary>
	static readonly string[] Suffix = { "_HG", "_AR", "", "_HG2", "_RD", "_SW", "_RL" };

	public static void Register ()
	{
		// All three names get a player model prefab with the same structure; only the name
		// differs.
		foreach (string n in new[] { "silhouette_girl", "fairy_girl", "skin_girl" }) EngineHost.RegisterResource (n, AnimeBase (n));
	}

	// public の UILabel / UISprite 欄ごとに、欄の名前の子を作って入れる
	public static T Fill<T> (T c, GameObject parent = null) where T : Component
	{
		// GetFields returns only public fields, and the type test is exact, so arrays such as
		// KindSprites and subclasses are skipped. Each child takes its field's name, as
		// LvMaxSprite does on the upgrade rows.
		foreach (FieldInfo f in c.GetType ().GetFields ())
			if (f.FieldType == typeof (UILabel) || f.FieldType == typeof (UISprite))
				f.SetValue (c, Make.Obj (f.Name, parent ?? c.gameObject).AddComponent (f.FieldType));
		return c;
	}

	public static UISprite[] Sprites (string name, int n, GameObject parent)
	{
		UISprite[] s = new UISprite[n];
		// Children are named name0 up to name(n-1); an n of 0 gives an empty array.
		for (int i = 0; i < n; i++) s[i] = Make.Sprite (name + i, parent);
		return s;
	}

	// 強化画面 (UpgradeGamenScript): 種類タブ、ポイントとチケット、行のプレハブ
	public static GameObject Upgrade ()
	{
		GameObject p = Make.Prefab ("Upgrade");
		UpgradeGamenScript u = Fill (p.AddComponent<UpgradeGamenScript> ());
		// The upgrade screen has nine kind tabs, against six in the equipment list.
		u.KindSprites = Sprites ("Kind", 9, p);
		u.ScrollView = Make.Comp<UIScrollView> ("ScrollView", p);
		GameObject row = Make.Prefab ("PlayerUpgrade");
		PlayerUpgradeScript pu = Fill (row.AddComponent<PlayerUpgradeScript> ());
		pu.OsusumeObj = Make.Obj ("Osusume", row);
		pu.LevelupSc = Levelup (row);
		// Set after Fill, which created LvMaxSprite on the row.
		pu.LvMaxSprite.spriteName = "lv_max";
		u.PrePlayerUpGradeObj = row;
		row = Make.Prefab ("ItemUpgrade");
		ItemUpgradeScript iu = Fill (row.AddComponent<ItemUpgradeScript> ());
		iu.LevelupSc = Levelup (row);
		iu.LvMaxSprite.spriteName = "lv_max";
		u.PreItemUpGradeObj = row;
		return p;
	}

	// 強化した時に跳ねる "UP" (UILabel の物、ふだんは隠れている)
	static LevelupScript Levelup (GameObject row)
	{
		GameObject g = Make.Label ("Levelup", row, "UP").gameObject;
		// The label is hidden before LevelupScript is added to it.
		g.SetActive (false);
		return g.AddComponent<LevelupScript> ();
	}

	// 装備画面 (EquipmentScript): 装備枠4つと、枠を押すと開く一覧 (ItemSoubiScript) とコスのプレビュー
	public static GameObject Equipment ()
	{
		GameObject p = Make.Prefab ("Equipment");
		EquipmentScript e = p.AddComponent<EquipmentScript> ();
		e.SetItemSc = new ItemChangeScript[4];
		// Four fixed slots, SetItem0 to SetItem3, each set up by ItemChange.
		for (int i = 0; i < 4; i++) e.SetItemSc[i] = ItemChange (Make.Obj ("SetItem" + i, p));
		ItemSoubiScript s = e.SoubiSc = Fill (Make.Comp<ItemSoubiScript> ("Soubi", p));
		GameObject g = s.gameObject;
		// The list opens hidden, and everything below goes inside it.
		g.SetActive (false);
		s.KindSprites = Sprites ("Kind", 6, g);
		s.ScrollView = Make.Comp<UIScrollView> ("ScrollView", g);
		s.ScrollPanel = s.ScrollView.gameObject.AddComponent<UIPanel> ();
		// The same ItemChange setup serves three places: the four slots, this row prefab and
		// ItemCh inside the list.
		s.PreItemChangeObj = ItemChange (Make.Prefab ("ItemChange")).gameObject;
		s.ItemChSc = ItemChange (Make.Obj ("ItemCh", g));
		s.EquipmentSc = e;
		s.SelectViewObj = Make.Obj ("SelectView", g);
		s.SubTitleObj = Make.Obj ("SubTitle", g);
		s.PreAnimeObj = Make.Obj ("PreAnime", g);
		s.AnimeView = Make.Obj ("AnimeView", s.PreAnimeObj);
		s.AnimeView.AddComponent<PreViewAnimeScript> ();
		return p;
	}

	static ItemChangeScript ItemChange (GameObject g)
	{
		ItemChangeScript c = Fill (g.AddComponent<ItemChangeScript> ());
		c.CheckObj = Make.Obj ("CheckObj", g);
		c.ChangeObj = Make.Obj ("ChangeObj", g);
		return c;
	}

	// ミッションダイアログ: 5行、達成した行は星 (回る TweenRotation) が出る
	public static GameObject MissionDialog ()
	{
		GameObject p = Make.Prefab ("MissionDialog");
		MissionDialogScript m = p.AddComponent<MissionDialogScript> ();
		m.MissionSc = new MissionViewScript[5];
		for (int i = 0; i < 5; i++) {
			MissionViewScript v = m.MissionSc[i] = Fill (Make.Comp<MissionViewScript> ("Mission" + i, p));
			v.StarObj = Make.Sprite ("Star", v.gameObject, "star").gameObject;
			// The star's rotation tween starts disabled and the star itself hidden, while the
			// background star stays visible.
			v.StarObj.AddComponent<TweenRotation> ().enabled = false;
			v.StarObj.SetActive (false);
			v.BackStarObj = Make.Sprite ("BackStar", v.gameObject, "star_bg").gameObject;
		}
		return p;
	}

	// プレイヤーモデル: 本体と両腕の SpriteStudio、攻撃位置
	static GameObject AnimeBase (string name)
	{
		GameObject p = Make.Prefab (name);
		SsAnimePointScript ap = p.AddComponent<SsAnimePointScript> ();
		Script_SpriteStudio_Root h = ap.SSRoot_Hontai = Make.Comp<Script_SpriteStudio_Root> ("Hontai", p);
		h.NameParts = "HAIR_ponite HAIR_short HAIR_twin HAIR_long HAT EAR_right EAR_left BACK TAIL ahoge RPG_bullet Gun SW_saya SW".Split (' ');
		// This one CellMap object fills the last two of the four cell map slots, after an empty
		// map and the decoration map.
		CellMap buki = new CellMap { NameCell = ("HG HG_kousen HG_flower AR AR_trumpet AR_cat RL RL_kanoke RL_tuna HG2 HG2_sh RD SW SW_saya HG_horagai HG_gold"
			+ " AR_dragon AR_gold HG2_revolver HG2_gold RD_star RD_gold SW_bankasa SW_saya_bankasa SW_gold SW_saya_gold RL_machine RL_gold RPG_bullet RPG_bullet_gold").Split (' ') };
		// セルマップ 1: 飾り、2 (空)・3: 武器
		h.DataCellMap.ListDataCellMap = new[] { new CellMap (), new CellMap { NameCell = ("HAT_ribbon HAT_dinosaur HAT_head_phone HAT_angel EAR_cat EAR_fox EAR_devil"
			+ " BACK_bear BACK_dinosaur BACK_bag BACK_devil BACK_angel TAIL_smart TAIL_fox TAIL_dinosaur TAIL_devil").Split (' ') }, buki, buki };
		// These five use the single value 30; the two loops below use the four-value form.
		foreach (string a in new[] { "Run", "Die", "Hit", "JumpStart", "Run_SW2" }) h.AnimationAdd ("anime_" + a, 30);
		// 1回きりの動作は終わりのユーザーデータ 1 で走りに戻る、二段ジャンプは 4 で腕を出す
		foreach (string a in new[] { "JumpEnd", "Roll", "Run_SW", "JumpEnd_SW" }) h.AnimationAdd ("anime_" + a, 20, 19, 1);
		foreach (string s in Suffix) h.AnimationAdd ("anime_JumpStart2" + s, 20, 19, 4);
		// Each arm gets the parts Gun and RPG_bullet and one animation per Suffix entry, such as
		// arm_right_HG or plain arm_left.
		ap.SSRoot_ArmRight = Arm ("arm_right", p);
		ap.SSRoot_ArmLeft = Arm ("arm_left", p);
		ap.AtkPoint_Obj = Make.Obj ("AtkPoint", p);
		ap.AtkPoint_RightObj = Make.Obj ("AtkPointRight", p);
		ap.AtkPoint_LeftObj = Make.Obj ("AtkPointLeft", p);
		return p;
	}

	static Script_SpriteStudio_Root Arm (string name, GameObject p)
	{
		Script_SpriteStudio_Root r = Make.Comp<Script_SpriteStudio_Root> (name, p);
		r.NameParts = new[] { "Gun", "RPG_bullet" };
		foreach (string s in Suffix) r.AnimationAdd (name + s, 20);
		return r;
	}
}
