/*
 * Builds the result screen under the shared UI root. Fill creates the manager's labels and sprites
 * under the panel, and Build then sets their starting text and adds badges that start hidden. It
 * also gives the manager the prefab for every dialog it can open. StageClear and SkinDrop build
 * the two dialogs with the most structure; the rest come from TitlePrefabs and ScreenPrefabs.
 */
using UnityEngine;

// ResultScene: the result screen and the dialogs it queues.
public static class ResultScene
{
	public static void Build ()
	{
		GameObject panel = TitleScene.UIRoot ();
		ResultManagerScript rms = ScreenPrefabs.Fill (Make.Obj ("ResultManager").AddComponent<ResultManagerScript> (), panel);
		// UIFrontCameraObj gets the same object the whole screen is built under.
		rms.UIFrontCameraObj = panel;
		rms.FadeObj = Make.Inactive (Make.Obj ("FadeObj", panel));
		Make.Sprite ("Black", rms.FadeObj, "black");
		Make.Fade (rms.FadeObj, rms, "FadeInEnd");
		// These two lines depend on Fill above, which creates LankingTextLabel and
		// RestartButtonSprite.
		rms.LankingTextLabel.text = "位";
		rms.RestartButtonSprite.spriteName = "btn_retry";
		rms.PresentObj = Mark ("Present", panel, "プレゼント");
		rms.StoreBadgeObj = Mark ("StoreBadge", panel, "!");
		rms.NewBadgeObj = Mark ("NewBadge", panel, "NEW");
		rms.HighScoreObj = Mark ("HighScore", panel, "HIGH SCORE");
		rms.HighScoreAnimeObj = Mark ("HighScoreAnime", panel, "NEW RECORD!");

		rms.PreResultStageClerObj = StageClear ();
		rms.PreSkinDialog = SkinDrop ();
		// 文字はプレハブが持つ (ゲームは書き換えない)
		GameObject review = rms.PreReviewDialogObj = TitlePrefabs.Popup ("ReviewDialog", "いつも遊んでくれてありがとう！\nよかったらレビューを書いてね。");
		Make.Label ("OKButton", review, "レビューする");
		Make.Label ("NoButton", review, "もう表示しない");
		Make.Label ("LaterButton", review, "あとで");
		rms.PreNewClearDialog = TitlePrefabs.Popup ("NewClearDialog");
		rms.PreRareMonDialog = TitlePrefabs.Popup ("RareMonDialog");
		rms.PreRareMonOKDialog = TitlePrefabs.Popup ("RareMonOKDialog");
		rms.PreDougaDialogObj = TitlePrefabs.Popup ("DougaDialog");
		rms.PreDougaNGDialogObj = TitlePrefabs.Popup ("DougaNGDialog", "ただいま動画を再生できません。\nしばらくしてからお試しください。");
		rms.PreMissionDialog = ScreenPrefabs.MissionDialog ();
		rms.PreUpgradeGameObj = ScreenPrefabs.Upgrade ();
		rms.PreSoubiObj = ScreenPrefabs.Equipment ();
		rms.PreHowToDialog = TitlePrefabs.HowTo ();
		rms.PrePointUpParticle = Make.Prefab ("PointUpParticle");
		rms.PreBlackBack = Make.Prefab ("BlackBack");
	}

	// 出たり消えたりする印
	static GameObject Mark (string name, GameObject parent, string text) => Make.Inactive (Make.Label (name, parent, text).gameObject);

	/// <summary>
	/// Like Mark but without a label: an empty child left inactive.
	/// </summary>
	static GameObject Off (string name, GameObject parent) => Make.Inactive (Make.Obj (name, parent));

	// ステージクリアの話とチュートリアル: 文字送りの終わり → TypeEffectEnd
	static GameObject StageClear ()
	{
		GameObject p = Make.Prefab ("ResultStageClear");
		ResultStageClearScript rs = ScreenPrefabs.Fill (p.AddComponent<ResultStageClearScript> ());
		// Fill has to come first because it creates StoryTextLabel. When the typewriter finishes,
		// TypeEffectEnd is called on this script.
		rs.StoryTextLabel.gameObject.AddComponent<TypewriterEffect> ().onFinished.Add (new EventDelegate (rs, "TypeEffectEnd"));
		rs.StoryTouchLabelObj = Mark ("TouchLabel", p, "TOUCH");
		rs.StoryBackImageObj = Off ("StoryBackImage", p);
		rs.TutoBackImageObj = Off ("TutoBackImage", p);
		rs.PowerIconObj = Off ("PowerIcon", p);
		rs.EqIconObj = Off ("EqIcon", p);
		rs.StoreModoruMaskObj = Off ("StoreModoruMask", p);
		rs.TutoAtkMaskObj = Off ("TutoAtkMask", p);
		rs.TutoCosSelectObj = Off ("TutoCosSelect", p);
		rs.TutoCosTouchMaskObj = Off ("TutoCosTouchMask", p);
		// Skip is the one marker here that starts active.
		rs.SkipObj = Make.Label ("Skip", p, "SKIP").gameObject;
		return p;
	}

	// 拾ったアイテム 5 枠 (NEW / RARE の印)
	static GameObject SkinDrop ()
	{
		GameObject p = Make.Prefab ("SkinDropDialog");
		SkinDropDialogScript sd = p.AddComponent<SkinDropDialogScript> ();
		// Index i of all four arrays belongs to the same child, Skin0 to Skin4, so the arrays must
		// stay the same length.
		sd.SkinViewObj = new GameObject[5]; sd.SkinSprite = new UISprite[5];
		sd.NewSpriteObj = new GameObject[5]; sd.RareSpriteObj = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			GameObject v = sd.SkinViewObj[i] = Make.Obj ("Skin" + i, p);
			sd.SkinSprite[i] = Make.Sprite ("Icon", v);
			sd.NewSpriteObj[i] = Mark ("New", v, "NEW");
			// The NEW and RARE marks start hidden in each slot.
			sd.RareSpriteObj[i] = Mark ("Rare", v, "RARE");
		}
		return p;
	}
}
