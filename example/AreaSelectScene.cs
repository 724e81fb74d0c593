/*
 * Builds the area select screen under the shared UI root. The manager gets its label and sprite
 * fields, a black fade that reports FadeInEnd, and the scroll view, badges and buttons. It also
 * gets the prefabs its dialogs are cloned from. Banner and the challenge dialog are prefabs, so
 * they serve only as templates for the manager.
 */
using UnityEngine;

// AreaSelectScene: the area banners, points and badges, and the dialogs its buttons open.
public static class AreaSelectScene
{
	public static void Build ()
	{
		GameObject panel = TitleScene.UIRoot ();
		// Passing panel makes Fill put each generated UILabel and UISprite under the panel instead
		// of under the manager's own object.
		AreaSelectManagerScript asm = ScreenPrefabs.Fill (Make.Obj ("AreaSelectManager").AddComponent<AreaSelectManagerScript> (), panel);
		asm.FadeObj = Make.Inactive (Make.Obj ("FadeObj", panel));
		Make.Sprite ("Black", asm.FadeObj, "black");
		Make.Fade (asm.FadeObj, asm, "FadeInEnd");
		asm.ScrollCenter = Make.Comp<UICenterOnChild> ("Scroll", panel);
		asm.ScrollObj = asm.ScrollCenter.gameObject;
		asm.PreScrollAreaObj = Banner ();
		asm.UpObj = Make.Sprite ("UpObj", panel, "badge_up").gameObject;
		asm.NewObj = Make.Sprite ("NewObj", panel, "badge_new").gameObject;
		asm.MissionObj = Button ("MissionObj", panel, "btn_mission");
		asm.ChallengeObj = Button ("ChallengeObj", panel, "btn_challenge");
		asm.ChallengeNewObj = Make.Sprite ("ChallengeNewObj", panel, "badge_new").gameObject;
		asm.FrontPanelObj = Make.Obj ("FrontPanel", panel);
		asm.PreUpGradeObj = ScreenPrefabs.Upgrade ();
		asm.PreSoubiObj = ScreenPrefabs.Equipment ();
		asm.PreMissionDialogObj = ScreenPrefabs.MissionDialog ();
		GameObject ch = Make.Prefab ("ChallengeDialog");
		// The dialog gets three sprites, Challenge0 to Challenge2, and the loop gives them the
		// sprite names btn_challenge_lv1 to btn_challenge_lv3.
		UISprite[] lv = ch.AddComponent<ChallengeDialogScript> ().ChallengeSprites = ScreenPrefabs.Sprites ("Challenge", 3, ch);
		for (int i = 0; i < 3; i++) lv[i].spriteName = "btn_challenge_lv" + (i + 1);
		asm.PreChallengeDialogObj = ch;
	}

	// BoxCollider と UISprite で出し入れするボタン
	static GameObject Button (string name, GameObject parent, string spriteName)
	{
		GameObject g = Make.Sprite (name, parent, spriteName).gameObject;
		g.AddComponent<BoxCollider> ();
		return g;
	}

	// エリアのバナー (SelectAreaScript): 押すと StartButtonOn、中央に来ると背景が 0.8 から 1 へ
	static GameObject Banner ()
	{
		GameObject p = Make.Prefab ("ScrollArea");
		// Fill has to run before the tween line, because BackSprite is one of the fields it
		// creates.
		SelectAreaScript s = ScreenPrefabs.Fill (p.AddComponent<SelectAreaScript> ());
		s.Tw_Scale = s.BackSprite.gameObject.AddComponent<TweenScale> ();
		s.Tw_Scale.from = Vector3.one * 0.8f;
		s.Tw_Scale.enabled = false;
		s.StartSp = ScreenPrefabs.Sprites ("StartSp", 5, p);
		s.DropItemSp = ScreenPrefabs.Sprites ("DropItemSp", 3, p);
		s.AreaAtlas1 = Make.Prefab ("AreaAtlas1").AddComponent<UIAtlas> ();
		s.AreaAtlas2 = Make.Prefab ("AreaAtlas2").AddComponent<UIAtlas> ();
		return p;
	}
}
