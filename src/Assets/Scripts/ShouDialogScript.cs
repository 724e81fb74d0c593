/*
 * Builds the chapter list of the Kaisou screen. Start counts how many numbered chapters to show
 * from the tutorial state and the cleared stage number, and instantiates that many title buttons
 * into the grid. It then configures the two fixed buttons with ids -1 and -2 and repositions the
 * grid and scroll view. Button taps forward to KaisouSc.
 */
using UnityEngine;

public class ShouDialogScript : MonoBehaviour {
	public	KaisouScript	KaisouSc;
	//	タイトルプレハブ
	public	GameObject		PreTitleObj;         
	public	GameObject		GridObj;
	public	UIScrollView	ScrollView;
	//	
	public	KaisouTitleButtonScript	ArasujiSc;
	public	KaisouTitleButtonScript	PrologSc;

	private	string[]		TitleSt = {"第 1 章","第 2 章","第 3 章","第 4 章","第 5 章","第 6 章","第 7 章","第 8 章","第 9 章","第 10 章"};
	
	void Start(){
		// Starts at 1 once the tutorial is past, then adds one for each StageClearNoToAreaNo
		// threshold that breakno has reached, stopping before the last entry. For example, with
		// TutorialSt nonzero, thresholds {5,10,15} and breakno 12, i=0 and i=1 each add one and
		// i=2 breaks, giving 3.
		int 	dispno;
		if (PlayerDataManagerScript.Instance.GameData.TutorialSt==0){
			dispno = 0;
		}
        else
        {
            dispno = 1;
        }
		int breakno = PlayerDataManagerScript.Instance.GameData.StageClearNo;
		for (int i=0;i<KaisouSc.StageClearNoToAreaNo.Length;i++){
			if (breakno<KaisouSc.StageClearNoToAreaNo[i]){
				break;
			}
			else if (i==KaisouSc.StageClearNoToAreaNo.Length-1){
				break;
			}
			dispno++;
		}
		for (int i=0;i<dispno;i++){
			GameObject TitleObj = NGUITools.AddChild(GridObj,PreTitleObj);
			TitleObj.GetComponent<KaisouTitleButtonScript>().SetKaisouTitle(KaisouSc.gameObject,i,TitleSt[i]);
		}
		ArasujiSc.SetKaisouTitle(KaisouSc.gameObject,-1,"今までのあらすじ",true);
		PrologSc.SetKaisouTitle(KaisouSc.gameObject,-2,"プロローグ",true);

		GridObj.GetComponent<UIGrid>().Reposition();
		ScrollView.ResetPosition();	// NGUI 2.7.0からは、スクロール表示位置を再計算してあげなくてはだめ
	}
	//	あらすじボタンタップ
	public void ArasujiButtonOn(){
		SoundManager.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK );
		KaisouSc.SelectShou(EN_SHOU_KIND.ARASUJI);
	}
	//	プロローグボタンタップ
	public void PrologueButtonOn(){
		SoundManager.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK );
		KaisouSc.SelectShou(EN_SHOU_KIND.PROLOG);
	}
	//	閉じるボタン
	public void CloseButtonOn(){
		SoundManager.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK );
		KaisouSc.KaisouClose();
	}
}
