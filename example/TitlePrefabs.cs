/*
 * Builds the title scene's dialog prefabs with Make and stores them in a TitleManagerScript's
 * fields through Set. Set makes two settings dialogs, the second with a badge, and gives both the
 * same Kaisou gallery prefab and the same HowTo prefab. Kaisou assembles the gallery from
 * ShouDialog, TitleDialog and StoryView children and wires each of them back to the KaisouScript,
 * with Grid and TitleButton as shared pieces. NameInput and CodeInput share InputPanel, which
 * fills each script's fields through out parameters.
 */
using UnityEngine;

// TitleScene's prefab assets: the dialogs its buttons open.
public static class TitlePrefabs
{
	public static void Set (TitleManagerScript tms)
	{
		tms.PreOKDialogObj = Popup ("OKDialog");
		tms.PreCodeInput = CodeInput ();
		tms.PreTwitterPresentOKDialog = Popup ("TwitterPresentDialog", "ツイートありがとう！\nプレゼントの衣装を贈りました。");
		// Setting with false leaves BadgeLabel and BadeObj unset on the first dialog.
		SettingDialogScript s1 = Setting ("SettingDialog", false), s2 = Setting ("SettingDialog2", true);
		tms.PreSettingDialogObj = s1.gameObject;
		tms.PreSettingDialog2Obj = s2.gameObject;
		// Kaisou needs both settings dialogs already built, since the gallery keeps references
		// back to them as PreSettingObj and PreSetting2Obj.
		s1.PreKaisouDialogObj = s2.PreKaisouDialogObj = Kaisou (s1.gameObject, s2.gameObject);
		s1.PreTutorialDialog = s2.PreTutorialDialog = HowTo ();
	}

	// OK / はい・いいえ のダイアログ
	public static GameObject Popup (string name, string text = "")
	{
		GameObject p = Make.Prefab (name);
		PopupScript ps = p.AddComponent<PopupScript> ();
		// Only SetumeiLabel gets the text; Setumei2Label and PointLabel start empty.
		ps.SetumeiLabel = Make.Label ("SetumeiLabel", p, text);
		ps.Setumei2Label = Make.Label ("Setumei2Label", p);
		ps.PointLabel = Make.Label ("PointLabel", p);
		return p;
	}

	// 設定ダイアログ: 楽天(SessionM)が使える方はバッジ付き
	static SettingDialogScript Setting (string name, bool badge)
	{
		SettingDialogScript s = Make.Prefab (name).AddComponent<SettingDialogScript> ();
		s.SoundLabel = Make.Label ("SoundLabel", s.gameObject);
		s.UrawazaSprite = Make.Sprite ("UrawazaSprite", s.gameObject);
		// The assignment inside the argument creates Badge, stores it in BadeObj and then hangs
		// BadgeLabel under it, so the label is a grandchild of the dialog.
		if (badge) s.BadgeLabel = Make.Label ("BadgeLabel", s.BadeObj = Make.Obj ("Badge", s.gameObject));
		return s;
	}

	// 遊び方ダイアログ (リザルトの PreHowToDialog も): バナーは "Scroll" の子に "Banner<n>" として並び、矢印はその外
	public static GameObject HowTo ()
	{
		GameObject p = Make.Prefab ("HowToDialog");
		p.AddComponent<SetumeiDialogScript> ();
		GameObject scroll = Make.Obj ("Scroll", p);
		scroll.AddComponent<UICenterOnChild> ();
		ScrollBannerScript sb = scroll.AddComponent<ScrollBannerScript> ();
		// TutoSprite and SubAtlas are separate prefabs, not children of the dialog.
		sb.PreTutoSprite = Make.Prefab ("TutoSprite");
		sb.PreTutoSprite.AddComponent<UISprite> ();
		sb.LeftButtonObj = Make.Obj ("LeftButton", p);
		sb.RightButtonObj = Make.Obj ("RightButton", p);
		sb.SubAtlas = Make.Prefab ("SubAtlas").AddComponent<UIAtlas> ();
		return p;
	}

	// 回想ギャラリー: 章の一覧、話の一覧、本文
	static GameObject Kaisou (GameObject setting, GameObject setting2)
	{
		GameObject p = Make.Prefab ("KaisouDialog");
		KaisouScript k = p.AddComponent<KaisouScript> ();
		k.PreSettingObj = setting;
		k.PreSetting2Obj = setting2;
		// One KaisouTitle prefab, given its own TextLabel, is shared as PreTitleObj by both
		// ShouDialog and TitleDialog.
		GameObject title = Make.Prefab ("KaisouTitle");
		TitleButton (title);

		ShouDialogScript sh = Make.Comp<ShouDialogScript> ("ShouDialog", p);
		k.ShouDialogObj = sh.gameObject;
		sh.KaisouSc = k;
		sh.PreTitleObj = title;
		// Grid puts the UIScrollView on the dialog object itself and returns the Grid child for
		// GridObj.
		sh.GridObj = Grid (sh.gameObject, out sh.ScrollView);
		sh.ArasujiSc = TitleButton (Make.Obj ("Arasuji", sh.gameObject));
		sh.PrologSc = TitleButton (Make.Obj ("Prolog", sh.gameObject));

		TitleDialogScript td = Make.Comp<TitleDialogScript> ("TitleDialog", p);
		// Make.Inactive returns its argument, so TitleDialog and StoryView are assigned already
		// inactive while ShouDialog stays active.
		k.TitleDialogObj = Make.Inactive (td.gameObject);
		td.KaisouSc = k;
		td.ShouViewLabel = Make.Label ("ShouViewLabel", td.gameObject);
		td.PreTitleObj = title;
		td.GridObj = Grid (td.gameObject, out td.ScrollView);

		KaisouStoryViewScript v = Make.Comp<KaisouStoryViewScript> ("StoryView", p);
		k.StoryViewObj = Make.Inactive (v.gameObject);
		v.KaisouSc = k;
		v.StoryTextLabel = Make.Label ("StoryText", v.gameObject);
		// The typewriter's onFinished calls TypeEffectEnd on the view by method name.
		v.StoryTextLabel.gameObject.AddComponent<TypewriterEffect> ().onFinished.Add (new EventDelegate (v, "TypeEffectEnd"));
		v.StoryTouchLabelObj = Make.Label ("TouchLabel", v.gameObject, "TOUCH").gameObject;
		v.NextButtonObj = Make.Obj ("NextButton", v.gameObject);
		v.BackButtonObj = Make.Obj ("BackButton", v.gameObject);
		v.SkipObj = Make.Obj ("SkipButton", v.gameObject);
		return p;
	}

	static KaisouTitleButtonScript TitleButton (GameObject g)
	{
		KaisouTitleButtonScript b = g.AddComponent<KaisouTitleButtonScript> ();
		b.TextLabel = Make.Label ("TextLabel", g);
		return b;
	}

	// スクロールビューの中の縦一列
	static GameObject Grid (GameObject view, out UIScrollView sv)
	{
		sv = view.AddComponent<UIScrollView> ();
		UIGrid g = Make.Comp<UIGrid> ("Grid", view);
		// Vertical makes UIGrid.Reposition stack the active children downward.
		g.arrangement = UIGrid.Arrangement.Vertical;
		return g.gameObject;
	}

	// 名前入力パネル (GameManagerScript.PreNameInput)
	public static GameObject NameInput ()
	{
		GameObject p = Make.Prefab ("NameInput");
		NameInputScript n = p.AddComponent<NameInputScript> ();
		n.UserInputSc = InputPanel (p, n, "名前を入力してください", out n.NonNameLblObj, out n.LabelEditName, out n.ButtonNameInput, out n.WakuObj, out n.WaitObj, out n.MessageObj, out n.MessageLabel);
		return p;
	}

	// 招待コード入力パネル
	static GameObject CodeInput ()
	{
		GameObject p = Make.Prefab ("CodeInput");
		CodeInputScript c = p.AddComponent<CodeInputScript> ();
		c.UserInputSc = InputPanel (p, c, "コードを入力してください", out c.NonNameLblObj, out c.LabelEditName, out c.ButtonNameInput, out c.WakuObj, out c.WaitObj, out c.MessageObj, out c.MessageLabel);
		return p;
	}

	// 入力パネルの共通の形: キーボードの完了は OnSubmit へ
	static UserInputScript InputPanel (GameObject p, MonoBehaviour s, string non, out GameObject nonObj, out UILabel edit, out UIButton button, out GameObject waku, out GameObject wait, out GameObject msg, out UILabel msgLabel)
	{
		UserInputScript u = p.AddComponent<UserInputScript> ();
		// The delegate names OnSubmit, so both NameInputScript and CodeInputScript need a method
		// of that name.
		u.onSubmit.Add (new EventDelegate (s, "OnSubmit"));
		button = p.AddComponent<UIButton> ();
		nonObj = Make.Label ("NonNameLabel", p, non).gameObject;
		waku = Make.Obj ("Waku", p);
		edit = Make.Label ("EditLabel", waku);
		// WaitLabel and Message start inactive; EditLabel sits under Waku and MessageLabel under
		// Message.
		wait = Make.Inactive (Make.Label ("WaitLabel", p, "通信中…").gameObject);
		msg = Make.Inactive (Make.Obj ("Message", p));
		msgLabel = Make.Label ("MessageLabel", msg);
		return u;
	}
}
