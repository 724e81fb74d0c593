/*
 * Builds the run scene's prefab assets once and hands them to each new RunGameManager. On the
 * first call, Set builds them into a prefab-only RunGameManager kept in P, then copies its ten
 * prefab fields across; later calls only copy. Build makes the bullet, HUD and minion prefabs
 * first, because Teki reads Tama, Hud and Kobun. Then come one area per AreaStageCt entry, the
 * player, the pool and the dialogs.
 */
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

// ChangeMainScene's prefab assets: the areas (stages, waves, enemies, ground patterns), the player, the pools and the dialogs.
public static class RunPrefabs
{
	/// <summary>
	/// These are set at the start of Build and read by Teki when it fills AtkObj and PreUIStatus.
	/// </summary>
	static GameObject Tama, Hud, Kobun;
	static RunGameManager P;	// プレハブを持つだけの入れ物 (アセットなのでシーンを読み直しても残る)

	public static void Set (RunGameManager rgm)
	{
		// P is null only on the first call. The area count is read from
		// PlayerDataManagerScript.Instance at that point and is not rebuilt by later calls.
		if (P == null) Build (P = Make.Prefab ("RunPrefabs").AddComponent<RunGameManager> ());
		rgm.AreaObjcts = P.AreaObjcts;
		rgm.PlayableCharacters = P.PlayableCharacters;
		rgm.PrePoolObj = P.PrePoolObj;
		rgm.PreTekiEndParticleObj = P.PreTekiEndParticleObj;
		rgm.PreBossEndParticleObj = P.PreBossEndParticleObj;
		rgm.PreKireruParticle = P.PreKireruParticle;
		rgm.PrePauseObj = P.PrePauseObj;
		rgm.PreTakaraObj = P.PreTakaraObj;
		rgm.PreCutInObj = P.PreCutInObj;
		rgm.PreStoryStartObj = P.PreStoryStartObj;
	}

	static void Build (RunGameManager rgm)
	{
		Tama = Make.Prefab ("TekiTama");
		Tama.AddComponent<TekiTamaScript> ();
		// The bullet's trigger shrinks from Trigger's 0.5 square to 0.3, and its destroyTime is 4.
		Trigger (Tama, "Untagged").GetComponent<BoxCollider2D> ().size = new Vector2 (0.3f, 0.3f);
		Tama.AddComponent<destroyThisTimed> ().destroyTime = 4f;
		UnitHUD hud = Make.Prefab ("UnitHUD").AddComponent<UnitHUD> ();
		hud.HpBar = Make.Sprite ("HpBar", hud.gameObject, "hp_bar");
		hud.HpBarBack = Make.Obj ("HpBarBack", hud.gameObject);
		Hud = hud.gameObject;
		Kobun = Make.Prefab ("Kobun");
		// Kobun is already assigned, but its own attack is ATK_LINE, so it fires Tama. Only
		// ATK_CALL_TEKI attacks use Kobun.
		Teki (Kobun, EN_TEKI_TYPE.ZAKO, 0, 3f, EN_TEKI_ATK_PATARN.ATK_LINE).HpBarFlg = true;
		int[] ct = PlayerDataManagerScript.Instance.AreaStageCt;
		rgm.AreaObjcts = new GameObject[ct.Length];
		// One area prefab per entry, each with that entry's stage count.
		for (int i = 0; i < ct.Length; i++) rgm.AreaObjcts[i] = Area (i, ct[i]);
		rgm.PlayableCharacters = Player ();

		// Pool slots 0 to 4 are effects, 5 to 7 coins and 8 to 13 weapon items, 14 in all. Item
		// writes into the slot number it is given.
		rgm.PrePoolObj = new GameObject[14];
		for (int i = 0; i < 5; i++) {
			rgm.PrePoolObj[i] = Make.Prefab ("Effect" + i);
			rgm.PrePoolObj[i].AddComponent<NonAcTime> ().NAcTime = 0.3f;
		}
		rgm.PrePoolObj[3].AddComponent<MovingObject> ();
		// CoinKind runs 0, 1, 2 in slot order. BukiItemType below starts at 1, so the six weapon
		// items get types 1 to 6.
		for (int i = 0; i < 3; i++) Item ("Coin" + i, "CoinItemTag", rgm.PrePoolObj, 5 + i).AddComponent<CoinItemScript> ().CoinKind = (EN_COIN_KIND)i;
		for (int i = 0; i < 6; i++) Item ("BukiItem" + i, "BukiItemTag", rgm.PrePoolObj, 8 + i).AddComponent<BukiItemScript> ().BukiItemType = (EN_BUKI_TYPE)(i + 1);
		rgm.PreTekiEndParticleObj = Fx ("TekiEnd");
		rgm.PreBossEndParticleObj = Fx ("BossEnd");
		rgm.PreKireruParticle = Fx ("Kireru");

		rgm.PrePauseObj = Make.Prefab ("PauseDialog");
		rgm.PrePauseObj.AddComponent<PauseDialogScript> ();
		Make.Label ("Label", rgm.PrePauseObj, "PAUSE");
		TakaraScript tk = Make.Prefab ("Takara").AddComponent<TakaraScript> ();
		tk.PreTakaraParticle = Fx ("TakaraParticle");
		rgm.PreTakaraObj = tk.gameObject;

		// カットイン: 文字と絵が出て引っ込む (iTween の oncomplete で CutInEnd まで)
		CutInScript ci = Make.Prefab ("CutIn").AddComponent<CutInScript> ();
		ci.CharObj = Tw (Make.Sprite ("Char", ci.gameObject, "cutin_char").gameObject);
		// MojiBack is created inactive, with its label inside it; the character sprite stays
		// active.
		ci.MojiBackObj = Make.Inactive (Tw (Make.Sprite ("MojiBack", ci.gameObject, "cutin_back").gameObject));
		ci.MojiLabel = Make.Label ("MojiLabel", ci.MojiBackObj);
		Tw (ci.MojiLabel.gameObject);
		rgm.PreCutInObj = ci.gameObject;

		// ステージ開始の物語: 文字送りが終わると TypeEffectEnd
		StageStartStoryScript ss = Make.Prefab ("StoryStart").AddComponent<StageStartStoryScript> ();
		ss.TextLabel = Make.Label ("TextLabel", ss.gameObject);
		ss.TextLabel.gameObject.AddComponent<TypewriterEffect> ().onFinished.Add (new EventDelegate (ss, "TypeEffectEnd"));
		ss.TouchLabelObj = Make.Label ("TouchLabel", ss.gameObject, "TOUCH").gameObject;
		ss.ImageSprite = Make.Sprite ("Image", ss.gameObject);
		Tw (ss.ImageSprite.gameObject);
		ss.Area1Atlas = Make.Comp<UIAtlas> ("Area1Atlas", ss.gameObject);
		ss.Area2Atlas = Make.Comp<UIAtlas> ("Area2Atlas", ss.gameObject);
		ss.SkipObj = Make.Obj ("Skip", ss.gameObject);
		rgm.PreStoryStartObj = ss.gameObject;
	}

	// エリア: ステージごとに絵のデータ・足場パターン2種・ウェーブ (最初のステージは雑魚とボスの2ウェーブ、ほかはボスだけ)
	static GameObject Area (int no, int stages)
	{
		GameObject a = Make.Prefab ("Area" + no);
		StageControllerScript sc = a.AddComponent<StageControllerScript> ();
		sc.StageDatas = new StageDataClass[stages];
		for (int s = 0; s < stages; s++) {
			string key = "A" + no + "S" + s;
			StageImageDataScript img = a.AddComponent<StageImageDataScript> ();
			// 海の底へ (ステージ10: アクアパレス) は水、月 (ステージ13: 体がふわふわ軽い) は空
			img.StageKind = key == "A2S2" ? EN_STAGE_KIND.WATER : key == "A3S1" ? EN_STAGE_KIND.SKY : EN_STAGE_KIND.GROUND;
			// key joins the area and stage numbers: area 2, stage 0 gives "A2S0". The materials
			// and the eight ground sprites are named from it.
			img.BackMaterial = new Material { name = key + "Back" };
			img.DecoMaterial = new Material { name = key + "Deco" };
			img.Ground_Sprite = new Sprite[8];
			for (int k = 0; k < 8; k++) img.Ground_Sprite[k] = new Sprite { name = key + "Ground" + k };
			// The boss wave is built for every stage and used in both wave lists below.
			GameObject boss = Wave (a, key + "Wave", Teki (Make.Obj ("Boss"), EN_TEKI_TYPE.BOSS_END, 20, 4f, EN_TEKI_ATK_PATARN.ATK_PLAYER, EN_TEKI_ATK_PATARN.ATK_CALL_TEKI));
			// Stage 0 gets a zako wave of two enemies resting at x 4 and 5.5, then the boss; later
			// stages get only the boss. Only A1S0's second pattern has a hole.
			sc.StageDatas[s] = new StageDataClass {
				Ground1ShuuCt = 3, Ground2ShuuCt = 2, StageImageSc = img,
				// エリア1の最初のステージの2つ目の足場パターンには穴と落ちる床
				GroundBase = new[] { Ground (key + "Ground0"), Ground (key + "Ground1", key == "A1S0") },
				WaveObj = s > 0 ? new[] { boss } : new[] { Wave (a, key + "Zako", Teki (Make.Obj ("Zako0"), EN_TEKI_TYPE.ZAKO, 10, 4f, EN_TEKI_ATK_PATARN.ATK_LINE),
					Teki (Make.Obj ("Zako1"), EN_TEKI_TYPE.ZAKO, 10, 5.5f, EN_TEKI_ATK_PATARN.ATK_LINE)), boss }
			};
		}
		return a;
	}

	static GameObject Wave (GameObject area, string name, params TekiScript[] teki)
	{
		// SetParent with false keeps each enemy's local transform, so its positions stay relative
		// to the wave.
		WaveObjScript w = Make.Comp<WaveObjScript> (name, area);
		w.TekiObj = new System.Collections.Generic.List<GameObject> ();
		foreach (TekiScript t in teki) {
			t.transform.SetParent (w.transform, false);
			w.TekiObj.Add (t.gameObject);
		}
		// レア敵: 出るまでは非表示、出るかは WaveTekiInit が RareTekiKakuritu で決める
		w.RareTekiObj = Make.Inactive (Teki (Make.Obj ("Rare", w.gameObject), EN_TEKI_TYPE.RARE, 5, 3f, EN_TEKI_ATK_PATARN.ATK_LINE).gameObject);
		return w.gameObject;
	}

	// 敵: 右から出て Base_Pos で止まり、anime_Atk のユーザーデータ 1 で弾を撃つか子分を呼ぶ
	static TekiScript Teki (GameObject g, EN_TEKI_TYPE type, double hp, float x, params EN_TEKI_ATK_PATARN[] atk)
	{
		// Every enemy shares tag TekiTag, layer 11 and attack 40. Each gets Init_Pos x 12,
		// Start_Pos x 7 and Base_Pos at the given x, all at y -2.
		g.tag = "TekiTag";
		g.layer = 11;
		TekiScript t = g.AddComponent<TekiScript> ();
		t.TekiType = type;
		t.dSetHp = hp;
		t.Atk = 40;
		t.Init_Pos = new Vector3 (12f, -2f, 0f);
		t.Start_Pos = new Vector3 (7f, -2f, 0f);
		t.Base_Pos = new Vector3 (x, -2f, 0f);
		// Base_Pos のまわりを動き続ける
		t.TekiMovePatarn = EN_TEKI_MOVE.MOVE_BASEPOS_RANDOM;
		// Pos1 and Pos2 are offsets of -0.3 and +0.3 on both axes.
		t.Pos1 = new Vector3 (-0.3f, -0.3f, 0f);
		t.Pos2 = new Vector3 (0.3f, 0.3f, 0f);
		t.MoveSpeed = 1f;
		t.Atk_Patarn = atk;
		// AtkSpeed and AtkObj get one entry per attack pattern, index for index with Atk_Patarn.
		// The boss's two patterns give two entries, each with speed 4.
		t.AtkSpeed = new float[atk.Length];
		t.AtkObj = new GameObject[atk.Length];
		for (int i = 0; i < atk.Length; i++) {
			t.AtkSpeed[i] = 4f;
			t.AtkObj[i] = atk[i] == EN_TEKI_ATK_PATARN.ATK_CALL_TEKI ? Kobun : Tama;
		}
		t.PreUIStatus = Hud;
		t.AnimeParentObj = Make.Obj ("Anime", g);
		t.SSRoot = Make.Comp<Script_SpriteStudio_Root> ("SS", t.AnimeParentObj);
		t.SSRoot.AnimationAdd ("anime_Idle", 60);
		t.SSRoot.AnimationAdd ("anime_Atk", 30, 15, 1);
		t.SSRoot.AnimationAdd ("anime_Die", 30);
		t.AtkPointObj = Make.Obj ("AtkPoint", g);
		t.AtkPointObj.transform.localPosition = new Vector3 (0f, -0.6f, 0f);
		// The 1 by 4 trigger replaces Trigger's 0.5 square.
		Trigger (g, "TekiTag").GetComponent<BoxCollider2D> ().size = new Vector2 (1f, 4f);
		g.AddComponent<MovingObject> ().enabled = false;
		return t;
	}

	// 足場パターン: 幅12の床 (上面が根の高さ)、コイン4つと武器アイテム2つの置き場
	// ana: x 5-8 が穴で、その上に乗ると落ちる床 (YukaFallScript) がある
	static GameObject Ground (string name, bool ana = false)
	{
		GameObject p = Make.Prefab (name);
		GroundPatternScript gp = p.AddComponent<GroundPatternScript> ();
		p.AddComponent<MovingObject> ();
		// Without a hole there is one 12-wide floor centred at x 6. With ana there are two: x 0 to
		// 5, centred at 2.5, and x 8 to 12, centred at 10. Each is 2 high at local y -1, so its
		// top is at y 0.
		foreach (Vector2 w in ana ? new[] { new Vector2 (0f, 5f), new Vector2 (8f, 12f) } : new[] { new Vector2 (0f, 12f) }) {
			GameObject yuka = Make.Obj ("Yuka", p);
			yuka.layer = 8;
			yuka.transform.localPosition = new Vector3 ((w.x + w.y) / 2f, -1f, 0f);
			yuka.AddComponent<BoxCollider2D> ().size = new Vector2 (w.y - w.x, 2f);
			GameObject sp = Make.Obj ("Sprite", yuka);
			sp.tag = "GroundSpriteTag";
			sp.AddComponent<SpriteRenderer> ();
			sp.AddComponent<GroundObjScript> ().GroundKind = EN_GROUND_KIND.CENTER;
		}
		gp.ItemObj = new GameObject[4];
		// Item spots sit at x 2, 4, 6 and 8, with kinds 1, 2, 3, 1 from 1 + i % 3. The two weapon
		// spots sit at x 10 and 11.
		for (int i = 0; i < 4; i++) gp.ItemObj[i] = Oki (p, 2 + 2 * i, (EN_DROP_ITEM_KIND)(1 + i % 3));
		gp.BukiObj = new[] { Oki (p, 10, EN_DROP_ITEM_KIND.BUKI1), Oki (p, 11, EN_DROP_ITEM_KIND.BUKI2) };
		// The array is empty rather than null when the pattern has no falling floor.
		gp.FallYukaObj = new GameObject[0];
		if (ana) {
			// 上面は床と同じ高さ、根は上面より下 (乗った足元が根より上で落ちる)
			GameObject f = Make.Obj ("YukaFall", p);
			f.layer = 8;
			// Centred at x 6.5 and 3 wide, it fills the hole from 5 to 8. At 0.5 high and y -0.25,
			// its top is at 0, level with the floors.
			f.transform.localPosition = new Vector3 (6.5f, -0.25f, 0f);
			f.AddComponent<BoxCollider2D> ().size = new Vector2 (3f, 0.5f);
			f.AddComponent<Rigidbody2D> ().isKinematic = true;
			f.AddComponent<YukaFallScript> ();
			gp.FallYukaObj = new[] { f };
		}
		return p;
	}

	static GameObject Oki (GameObject p, float x, EN_DROP_ITEM_KIND kind)
	{
		SetItemObjScript s = Make.Comp<SetItemObjScript> ("Item", p);
		s.ItemKind = kind;
		// Every spot is 0.4 above the floor top.
		s.transform.localPosition = new Vector3 (x, 0.4f, 0f);
		return s.gameObject;
	}

	// プールのアイテム: プレイヤーの高さのトリガー (レイヤー12)、左へ出たら自分で消える
	static GameObject Item (string name, string tag, GameObject[] pre, int no)
	{
		// Writes into pre at index no and returns that same object.
		pre[no] = Trigger (Make.Prefab (name), tag);
		pre[no].layer = 12;
		pre[no].AddComponent<LeftMoveNonActiveScript> ();
		return pre[no];
	}

	public static GameObject Trigger (GameObject g, string tag)
	{
		g.tag = tag;
		BoxCollider2D c = g.AddComponent<BoxCollider2D> ();
		// Every trigger starts as a 0.5 square, and callers resize it afterwards where they need
		// to.
		c.isTrigger = true;
		c.size = new Vector2 (0.5f, 0.5f);
		return g;
	}

	// プレイヤーの弾: レイヤー2 (プレイヤーとは当たらない)、丸いトリガー、根に動かない剛体
	public static GameObject Shot (GameObject g, float r)
	{
		g.layer = 2;
		CircleCollider2D c = g.AddComponent<CircleCollider2D> ();
		c.isTrigger = true;
		c.radius = r;
		// Only a root object gets a kinematic Rigidbody2D. A child, such as the Launcher's Hani,
		// gets none of its own.
		if (g.transform.parent == null) g.AddComponent<Rigidbody2D> ().isKinematic = true;
		return g;
	}

	static GameObject Fx (string name)
	{
		GameObject p = Make.Prefab (name);
		// Every effect prefab gets destroyTime 1, against 4 for TekiTama.
		p.AddComponent<destroyThisTimed> ().destroyTime = 1f;
		return p;
	}

	static GameObject Tw (GameObject g)
	{
		TweenAlpha ta = g.AddComponent<TweenAlpha> ();
		// Fades alpha in from 0 over a duration of 0.2.
		ta.from = 0f;
		ta.duration = 0.2f;
		return g;
	}

	// プレイヤー: レイヤー13、足元が根の0.1上の当たり判定、撃つレイは敵のレイヤー(11)だけ
	static Jumper Player ()
	{
		GameObject p = Make.Prefab ("Player");
		p.tag = "Player";
		p.layer = 13;
		// The box spans y 0.1 to 0.96 above the root. The circle, centred at 0.3 with radius 0.2,
		// also bottoms out at 0.1.
		BoxCollider2D b = p.AddComponent<BoxCollider2D> ();
		b.offset = new Vector2 (0.05f, 0.53f);
		b.size = new Vector2 (0.2f, 0.86f);
		CircleCollider2D c = p.AddComponent<CircleCollider2D> ();
		c.offset = new Vector2 (0.05f, 0.3f);
		c.radius = 0.2f;
		p.AddComponent<Rigidbody2D> ().gravityScale = 3f;
		p.AddComponent<RigidbodyInterface> ();
		p.AddComponent<SSAnimeControllerScript> ();
		Jumper j = p.AddComponent<Jumper> ();
		j.JumpsAllowedWhenGroundedOnly = false;
		j.GroundMask = 1 << 11;
		j.PlayerAnimeObj = Make.Obj ("Anime", p);
		j.BufferAnimeObj = Make.Obj ("Buffer", p);
		j.AtkFireObj = Make.Inactive (Make.Obj ("AtkFire", p));
		j.SpRen = Make.Comp<SpriteRenderer> ("Fire", p);
		j.SpRen.enabled = false;
		j.Shild_SSRoot = Make.Comp<Script_SpriteStudio_Root> ("Shild", p);
		foreach (string a in new[] { "icon_HG2", "icon_HG2_gold", "icon_HG2_revolver" }) j.Shild_SSRoot.AnimationAdd (a, 30);
		j.PreGetGunItemParticle = Fx ("GetGunItem");
		j.PreGetHeartItemParticle = Fx ("GetHeart");
		j.PreUseOYParticle = Fx ("UseOY");
		j.SpSwRen = Make.Comp<SpriteRenderer> ("SwFire", p);
		j.SpSwRen.enabled = false;
		PlayerLauncherScript l = Shot (Make.Prefab ("Launcher"), 0.3f).AddComponent<PlayerLauncherScript> ();
		l.LauncherImageObj = Make.Obj ("Image", l.gameObject);
		l.TamaSprite = l.LauncherImageObj.AddComponent<SpriteRenderer> ();
		l.GoldSprite = new Sprite { name = "rl_gold" };
		// The Launcher's Hani starts inactive, with a radius-1.5 trigger.
		l.LHaniSc = Shot (Make.Inactive (Make.Obj ("Hani", l.gameObject)), 1.5f).AddComponent<LuncherHaniScript> ();
		j.PreLauncherObj = l.gameObject;
		PlayerTamaScript rd = Make.Prefab ("RD").AddComponent<PlayerTamaScript> ();
		rd.gameObject.AddComponent<Rigidbody2D> ().isKinematic = true;
		// Connect is a child trigger that holds a reference back to its RD script.
		Shot (Make.Obj ("Connect", rd.gameObject), 0.2f).AddComponent<RD_ConnectScript> ().PTSc = rd;
		j.PreRDObj = rd.gameObject;
		PlayerWaitGageScript wg = Make.Prefab ("WaitGage").AddComponent<PlayerWaitGageScript> ();
		wg.WaitGage = Make.Sprite ("Gage", wg.gameObject, "gage");
		wg.WaitGageBack = Make.Obj ("GageBack", wg.gameObject);
		j.PreWaitGage = wg.gameObject;
		return j;
	}
}
