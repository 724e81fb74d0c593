using UnityEngine;

// TitleScene's prefab assets: the dialogs its buttons open.
public static class TitlePrefabs
{
	public static void Set (TitleManagerScript tms)
	{
		tms.PreOKDialogObj = Popup ("OKDialog");
		tms.PreTwitterPresentOKDialog = Popup ("TwitterPresentDialog");
		tms.PreNameInput = NameInput ();
	}

	// OK / はい・いいえ のダイアログ
	public static GameObject Popup (string name)
	{
		GameObject p = Make.Prefab (name);
		PopupScript ps = p.AddComponent<PopupScript> ();
		ps.SetumeiLabel = Make.Label ("SetumeiLabel", p);
		ps.Setumei2Label = Make.Label ("Setumei2Label", p);
		ps.PointLabel = Make.Label ("PointLabel", p);
		return p;
	}

	public static GameObject NameInput ()
	{
		return Make.Prefab ("NameInput");
	}
}
