/*
 * Shows the section titles of one chapter. SetTitleDialog stores the chapter kind, and ReDrawTitle
 * derives from ViewClearNo how many titles to show and the first title index, then rebuilds the
 * grid from KaisouSc.TitleText. Closing hands control back to KaisouSc.DrawShouDialog.
 */
using UnityEngine;

public class TitleDialogScript : MonoBehaviour {
	public	KaisouScript	KaisouSc;
	private EN_SHOU_KIND	ShouKind;
	private	int				ViewTitleCt;
	//	ラベル色々
	public	UILabel			ShouViewLabel;
	//	タイトルプレハブ
	public	GameObject		PreTitleObj;         
	public	GameObject		GridObj;
	public	UIScrollView	ScrollView;


	/// <summary>
	/// Titles redraw.
	/// </summary>
	private void ReDrawTitle(){
		// For each chapter the count is clearno minus the chapter's base plus one, capped once
		// clearno reaches the chapter's end. For example, AREA3 with clearno 13 gives 13-11+1 = 3
		// titles starting at index 11.
		ViewTitleCt = 1;
		int	clearno = PlayerDataManagerScript.Instance.GameData.ViewClearNo;
		int	titleno=0;
		// Chapter 1 is handled apart: with nothing cleared it shows 1 title before the tutorial
		// and 2 after, and it caps at 6 titles from clearno 5.
		if (ShouKind==EN_SHOU_KIND.AREA1){
			if (clearno>=5){
				ViewTitleCt=6;
			}
			else if (clearno==0) {
				if (PlayerDataManagerScript.Instance.GameData.TutorialSt==0){
					ViewTitleCt=1;
				}
				else {
					ViewTitleCt=2;
				}
			}
			else {
				ViewTitleCt=clearno+1;
			}
			Debug.Log("ViewTitleCt = " + ViewTitleCt);
			ShouViewLabel.text="第 1 章";
			titleno=0;
		}
		else if (ShouKind==EN_SHOU_KIND.AREA2){
			if (clearno>=10){
				ViewTitleCt=5;
			}
			else {
                ViewTitleCt = clearno - 6 + 1;
			}
			ShouViewLabel.text="第 2 章";
			titleno=6;
		}
        else if (ShouKind == EN_SHOU_KIND.AREA3) {
			if (clearno>=15){
				ViewTitleCt=5;
			}
			else {
                ViewTitleCt = clearno - 11 + 1;
			}
			ShouViewLabel.text="第 3 章";
			titleno=11;
		}
		else if (ShouKind==EN_SHOU_KIND.AREA4){
			if (clearno>=20){
				ViewTitleCt=5;
			}
			else {
                ViewTitleCt = clearno - 16 + 1;
			}
			ShouViewLabel.text="第 4 章";
			titleno=16;
		}
        else if (ShouKind == EN_SHOU_KIND.AREA5)
        {
			if (clearno>=26){
				ViewTitleCt=6;
			}
			else {
                ViewTitleCt = clearno - 21 + 1;
			}
			ShouViewLabel.text="第 5 章";
			titleno=21;
		}
        else if (ShouKind == EN_SHOU_KIND.AREA6)
        {
			if (clearno>=33){
				ViewTitleCt=7;
			}
			else {
                ViewTitleCt = clearno - 26 + 1;
			}
			ShouViewLabel.text="第 6 章";
			// In chapter 6 a lone first title is hidden too, giving 0 buttons, unless
			// HatuAreaStart[5] is set.
			if (ViewTitleCt==1 && PlayerDataManagerScript.Instance.GameData.HatuAreaStart[5]==false) {
				ViewTitleCt=0;
			}
			titleno=27;
		}
		else if (ShouKind==EN_SHOU_KIND.AREA7){
			if (clearno>=39){
				ViewTitleCt=6;
			}
			else {
                ViewTitleCt = clearno - 33 + 1;
			}
			ShouViewLabel.text="第 7 章";
			titleno=34;
		}
		else if (ShouKind==EN_SHOU_KIND.AREA8){
			if (clearno>=45){
				ViewTitleCt=6;
			}
			else {
                ViewTitleCt = clearno - 39 + 1;
			}
			ShouViewLabel.text="第 8 章";
			titleno=40;
		}
        else if (ShouKind == EN_SHOU_KIND.AREA9)
        {
			if (clearno>=51){
				ViewTitleCt=6;
			}
			else {
                ViewTitleCt = clearno - 45 + 1;
			}
			ShouViewLabel.text="第 9 章";
			titleno=46;
		}
        else if (ShouKind == EN_SHOU_KIND.AREA10)
        {
			if (clearno>=57){
				ViewTitleCt=6;
			}
			else {
                ViewTitleCt = clearno - 51 + 1;
			}
			ShouViewLabel.text="第 10 章";
			titleno=52;
		}
		// Old buttons are destroyed immediately, back to front, so the UIGrid.Reposition call
		// below no longer counts them among the grid's children.
		for (int i=GridObj.transform.childCount-1;i>=0;i--){
			DestroyImmediate(GridObj.transform.GetChild(i).gameObject);
		}
		// Each button gets the absolute title index i+titleno, which also selects its text.
		for (int i=0;i<ViewTitleCt;i++){
			GameObject TitleObj = NGUITools.AddChild(GridObj,PreTitleObj);
			TitleObj.GetComponent<KaisouTitleButtonScript>().SetKaisouTitle(KaisouSc.gameObject,i+titleno,KaisouSc.TitleText[i+titleno],true);
		}
		GridObj.GetComponent<UIGrid>().Reposition();
		ScrollView.ResetPosition();	// NGUI 2.7.0からは、スクロール表示位置を再計算してあげなくてはだめ
		
	}
	/// <summary>
	/// Sets the title dialog.
	/// </summary>
	public void SetTitleDialog( EN_SHOU_KIND skind ){
		ShouKind = skind;
		ReDrawTitle();
	}
	//	閉じるボタン
	public void CloseButtonOn(){
		SoundManager.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK );
		KaisouSc.DrawShouDialog();
	}
}
