/*
 * Builds the run scene from nothing: three cameras, then RunGameManager with its ground, spawner,
 * sword, background and Haka helpers. After that comes an NGUI camera holding the HUD, the
 * full-screen touch collider and the fade overlays. Many of the created objects go straight into
 * RunGameManager fields. RunPrefabs.Set runs last and copies the cached prefab fields into the
 * manager built here.
 */
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

// ChangeMainScene: the run: cameras, HUD, the touch collider, RunGameManager and the stage helpers.
public static class ChangeMainScene
{
	public static void Build ()
	{
		Camera main = Cam ("Main Camera");
		main.gameObject.tag = "MainCamera";
		// Layer 5 is the UI layer. The main camera draws every layer except it, and the NGUI
		// camera below draws only it.
		main.cullingMask = ~(1 << 5);
		RunGameManager rgm = Make.Obj ("RunGameManager").AddComponent<RunGameManager> ();
		rgm.ViewCamera = new[] { main, Cam ("AnimeCamera"), Cam ("FrontCamera") };
		Make.Obj ("LevelManager").AddComponent<LevelManager> ();

		// 足場: 最初の地面 (左へ流れる) と、プールから並べる足場パターン
		GameObject sp = Make.Obj ("Spawner");
		// Both Y clamps are -3, so every spawned pattern sits at y -3. A pattern's floor has its
		// top at local y 0, which puts its surface at -3, level with BaseGround. Patterns are
		// recycled once they pass x -8.
		sp.transform.position = new Vector3 (10f, -3f, 0f);
		rgm.MultiPooler = sp.AddComponent<MultipleObjectPooler> ();
		DistanceSpawner ds = sp.AddComponent<DistanceSpawner> ();
		ds.MinimumYClamp = ds.MaximumYClamp = -3f;
		ds.RecycleX = -8f;
		rgm.BaseGroundObj = Make.Obj ("BaseGround");
		rgm.BaseGroundObj.transform.position = new Vector3 (0f, -3f, 0f);
		rgm.BaseGroundObj.layer = 8;
		// With the object at (0, -3), the offset and size make the first ground span x -10 to 14
		// and y -5 to -3, so its top is at -3.
		BoxCollider2D bc = rgm.BaseGroundObj.AddComponent<BoxCollider2D> ();
		bc.offset = new Vector2 (2f, -1f);
		bc.size = new Vector2 (24f, 2f);
		rgm.BaseGroundObj.AddComponent<MovingObject> ();
		rgm.BaseJimenObj = Make.Obj ("BaseJimen", rgm.BaseGroundObj);
		rgm.HeartObj = RunPrefabs.Trigger (Make.Obj ("Heart", rgm.BaseGroundObj), "HeartTag");
		// Local (4, 0.6) under BaseGround puts the heart at world (4, -2.4), just above the ground
		// top. Layer 12 is one of the layers the player's shots ignore.
		rgm.HeartObj.transform.localPosition = new Vector3 (4f, 0.6f, 0f);
		rgm.HeartObj.layer = 12;
		rgm.StartingPosition = Make.Obj ("StartingPosition");
		// The start point is 0.5 above the ground top at -3.
		rgm.StartingPosition.transform.position = new Vector3 (0f, -2.5f, 0f);
		rgm.AnimeParentObj = Make.Obj ("AnimeParent");
		// 刀: 斬る絵と当たり (プレイヤーの弾のレイヤー2はプレイヤーとアイテムに当たらない)
		foreach (int l in new[] { 12, 13, 14 }) Physics2D.IgnoreLayerCollision (2, l);
		rgm.KatanaPlayerSc = Make.Obj ("KatanaPlayer").AddComponent<KatanaPlayerControlScript> ();
		rgm.KatanaPlayerSc.gameObject.AddComponent<Rigidbody2D> ().isKinematic = true;
		rgm.KatanaPlayerSc.SAnimeObj = Make.Obj ("SAnime", rgm.KatanaPlayerSc.gameObject);
		// Shot gives Hani only a radius-1 trigger circle and no Rigidbody2D of its own, since Hani
		// is a child of KatanaPlayer, which has a kinematic one.
		rgm.KatanaAtkHaniSc = RunPrefabs.Shot (Make.Obj ("Hani", rgm.KatanaPlayerSc.gameObject), 1f).AddComponent<KatanaHaniScript> ();
		Make.Obj ("jump", Make.Obj ("SecondJumpObj", Make.Obj ("View"))).AddComponent<Script_SpriteStudio_Root> ().AnimationAdd ("jump", 30);
		BGImageManagerScript bg = Make.Obj ("BG").AddComponent<BGImageManagerScript> ();
		bg.Backgrounds = new[] { Make.Comp<Background> ("Back", bg.gameObject), Make.Comp<Background> ("Deco", bg.gameObject) };
		bg.BGMeshRenderer = new[] { bg.Backgrounds[0].gameObject.AddComponent<MeshRenderer> (), bg.Backgrounds[1].gameObject.AddComponent<MeshRenderer> () };
		// One speed per background, in the same order as Backgrounds: Back scrolls at 0.1 and Deco
		// at 0.3.
		bg.ParallaxSpeed = new[] { 0.1f, 0.3f };
		rgm.BGImageMSc = bg;
		HakaScript haka = Make.Obj ("Haka").AddComponent<HakaScript> ();
		haka.NumSpriteFont = Make.Comp<SpriteFont> ("Num", haka.gameObject);
		haka.NumSpriteFont.PreSpriteChar = Make.Prefab ("SpriteChar");
		haka.NumSpriteFont.PreSpriteChar.AddComponent<SpriteRenderer> ();
		haka.NumSpriteFont.PreSpriteChar.AddComponent<SpriteChar> ();
		rgm.HakaObj = haka.gameObject;

		// NGUI: "/UI Root/Camera" の下に HUD と画面全体のタッチ
		GameObject ui = Make.Obj ("Camera", Make.Obj ("UI Root"));
		ui.layer = 5;
		rgm.NGUICamera = ui.AddComponent<Camera> ();
		rgm.NGUICamera.cullingMask = 1 << 5;
		rgm.NGUICameraObj = ui;
		Make.Comp<TouchGamenScript> ("TouchCollider", ui);
		rgm.ScoreLabel = Make.Label ("ScoreLabel", ui, "0");
		rgm.HpSlider = Make.Comp<UISlider> ("HpSlider", ui);
		rgm.HpFrontSprite = Make.Sprite ("HpFront", rgm.HpSlider.gameObject, "hp_front");
		rgm.HpBackSprite = Make.Sprite ("HpBack", rgm.HpSlider.gameObject, "hp_back");
		rgm.HpWakuSprite = Make.Sprite ("HpWaku", rgm.HpSlider.gameObject, "hp_waku");
		rgm.PlayerIconAnimeSSRoot = Make.Comp<Script_SpriteStudio_Root> ("PlayerIcon", ui);
		foreach (string a in new[] { "Die", "dame", "buff", "HP_1", "HP_2", "HP_3" }) rgm.PlayerIconAnimeSSRoot.AnimationAdd (a, 30);
		rgm.PlayerIconAnimeSSRoot.TimesPlay = 1;	// "dame" と "Die" は一度だけ
		rgm.SetBukiWakuObj = Make.Obj ("BukiWaku", ui);
		rgm.BukiHGSprite = Make.Sprite ("BukiHG", ui);
		rgm.Buki1Sprite = Make.Sprite ("Buki1", ui);
		rgm.Buki2Sprite = Make.Sprite ("Buki2", ui);
		rgm.Buki1TamaLabel = Make.Label ("Tama1", rgm.Buki1Sprite.gameObject);
		rgm.Buki2TamaLabel = Make.Label ("Tama2", rgm.Buki2Sprite.gameObject);
		rgm.MaskBuki1Obj = Make.Obj ("Mask1", rgm.Buki1Sprite.gameObject);
		rgm.MaskBuki2Obj = Make.Obj ("Mask2", rgm.Buki2Sprite.gameObject);
		rgm.OY1Slider = Make.Comp<UISlider> ("OY1Slider", rgm.Buki1Sprite.gameObject);
		rgm.OY2Slider = Make.Comp<UISlider> ("OY2Slider", rgm.Buki2Sprite.gameObject);
		rgm.OYGuruguru1Obj = Make.Obj ("OYGuruguru1", rgm.Buki1Sprite.gameObject);
		rgm.OYGuruguru2Obj = Make.Obj ("OYGuruguru2", rgm.Buki2Sprite.gameObject);
		// The two OY sliders and the two OYGuruguru objects all start inactive.
		foreach (GameObject g in new[] { rgm.OY1Slider.gameObject, rgm.OY2Slider.gameObject, rgm.OYGuruguru1Obj, rgm.OYGuruguru2Obj }) g.SetActive (false);
		rgm.WarrningObj = Make.Obj ("Warrning", ui);
		rgm.WarrningSSRoot = Make.Comp<Script_SpriteStudio_Root> ("WarrningSS", rgm.WarrningObj);
		rgm.WarrningSSRoot.AnimationAdd ("warning", 120);
		rgm.KuraiImage = Make.Inactive (Make.Obj ("KuraiImage", ui));
		rgm.WhiteLoadingObj = Make.Inactive (Make.Obj ("WhiteLoading", ui));
		rgm.FadeOutBack = Make.Inactive (Make.Obj ("FadeOutBack", ui));
		Make.Sprite ("White", rgm.FadeOutBack, "white");
		// Only the white fade-out has its fade component disabled; the black fade below is left
		// enabled.
		Make.Fade (rgm.FadeOutBack, rgm, "GameStartFadeOutEnd").enabled = false;
		rgm.FadeObj = Make.Inactive (Make.Obj ("FadeObj", ui));
		Make.Sprite ("Black", rgm.FadeObj, "black");
		Make.Fade (rgm.FadeObj, rgm, "FadeInEnd");
		// This must come after rgm exists. It fills the area, player, pool and dialog prefab
		// fields from the shared cache.
		RunPrefabs.Set (rgm);
	}

	static Camera Cam (string name)
	{
		Camera c = Make.Obj (name).AddComponent<Camera> ();
		// Every camera, including all three in ViewCamera, starts at (2, -1, 0).
		c.transform.position = new Vector3 (2f, -1f, 0f);
		return c;
	}
}
