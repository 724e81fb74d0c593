/*
 * Builds the title scene in code. First it creates the persistent manager singletons; the sound
 * manager is given generated clips. Then it makes the UI Root, CameraFront and Panel chain and a
 * TitleManagerScript whose fields are all wired to new child objects, SpriteStudio animations,
 * localized labels and a TwitterController. The fully wired manager is then passed to
 * TitlePrefabs.Set. The NameInput prefab is built during Singletons, before any title UI exists.
 */
using UnityEngine;

// TitleScene: the persistent singletons, the title screen and the prefabs its buttons open.
public static class TitleScene
{
	public static void Build ()
	{
		Singletons ();
		GameObject panel = UIRoot ();

		TitleManagerScript tms = Make.Obj ("TitleManager").AddComponent<TitleManagerScript> ();
		tms.FadeObj = Make.Inactive (Make.Obj ("FadeObj", panel));
		Make.Sprite ("Black", tms.FadeObj, "black");
		Make.Fade (tms.FadeObj, tms, "FadeInEnd");
		tms.TitleSSRoot = Make.Comp<Script_SpriteStudio_Root> ("TitleSS", panel);
		tms.TitleSSRoot.AnimationAdd ("title_in", 60);
		tms.StartSSRoot = Make.Comp<Script_SpriteStudio_Root> ("StartSS", panel);
		tms.StartSSRoot.AnimationAdd ("start_in", 60);
		tms.StartSSRoot.AnimationAdd ("start_loop", 60);
		// The start animation object also serves as the start button, so the tap label below is
		// made as its child.
		tms.StartSSRoot.AnimationNo = 0; tms.StartSSRoot.TimesPlay = 1;
		tms.StartButtonObj = tms.StartSSRoot.gameObject;
		UILabelLocalize tap = Make.Label ("TapLabel", tms.StartButtonObj).gameObject.AddComponent<UILabelLocalize> ();
		tap.JP_Text = "タップしてスタート"; tap.EN_Text = "TAP TO START";
		// ロゴの銃声
		SoundManagerPlay se = tms.TitleSSRoot.gameObject.AddComponent<SoundManagerPlay> ();
		se.StartTime = 1f; se.SeKind = EN_SE_SYSTEM.SE_GUN;
		tms.MenuObj = Make.Obj ("Menu", panel);
		tms.RankingObj = Make.Obj ("Ranking", tms.MenuObj);
		tms.CodeInputButtonObj = Make.Obj ("CodeInputButton", tms.MenuObj);
		Make.Label ("Label", tms.CodeInputButtonObj, "招待コード");
		tms.TwitterPresentObj = Make.Obj ("TwitterPresent", panel);
		// NGUIFrontObj is the same Panel that already parents the title, start, menu and Twitter
		// objects.
		tms.NGUIFrontObj = panel;
		tms.TwCtlSc = Make.Obj ("TwitterController").AddComponent<TwitterController> ();
		// Manager and controller refer to each other: the manager holds the controller, and the
		// controller gets the manager through TManagerSc.
		tms.TwCtlSc.TManagerSc = tms;
		// Set runs last, so it receives a manager whose fields above are all assigned.
		TitlePrefabs.Set (tms);
	}

	// 最初のシーンが置くもの: 二度目以降は自分で消える
	static void Singletons ()
	{
		Make.Obj ("PlayerDataManager").AddComponent<PlayerDataManagerScript> ();
		SoundManager sm = Make.Obj ("SoundManager").AddComponent<SoundManager> ();
		// BGM gets 4 clips of 60 seconds each and SE_System gets 42 clips of 1 second each, all
		// from Clips below.
		sm.BGM = Clips ("BGM", 4, 60);
		sm.SE_System = Clips ("SE", 42, 1);
		GameManagerScript gm = Make.Obj ("GameManager").AddComponent<GameManagerScript> ();
		Make.Obj ("AdManager").AddComponent<AdManager> ();
		Make.Obj ("ShareManager").AddComponent<ShareManagerScript> ();
		Make.Obj ("GTextData").AddComponent<GTextDataScript> ();
		// The game manager's name-input prefab comes from TitlePrefabs, after the game manager
		// object exists.
		gm.PreNameInput = TitlePrefabs.NameInput ();
	}

	/// <summary>
	/// Makes n mono, non-streamed 44100 Hz clips named name plus index, each 44100 × seconds
	/// samples long; no sample data is written. For example, Clips ("SE", 42, 1) gives SE0 to SE41,
	/// each 44100 samples long.
	/// </summary>
	static AudioClip[] Clips (string name, int n, int seconds)
	{
		AudioClip[] clips = new AudioClip[n];
		for (int i = 0; i < n; i++) clips[i] = AudioClip.Create (name + i, 44100 * seconds, 1, 44100, false);
		return clips;
	}

	// NGUI の親: "/UI Root/CameraFront/Panel"
	public static GameObject UIRoot ()
	{
		GameObject root = Make.Obj ("UI Root");
		GameObject cam = Make.Obj ("CameraFront", root);
		// Only CameraFront gets a Camera and the UI layer; the root and the panel get neither
		// here.
		cam.AddComponent<Camera> ();
		cam.layer = LayerMask.NameToLayer ("UI");
		return Make.Obj ("Panel", cam);
	}
}
