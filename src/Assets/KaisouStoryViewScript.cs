/*
 * Plays one story as a series of paragraphs, each typed out by a TypewriterEffect. ViewNo picks
 * the story: -1 and -2 read rows of Arasuji_Text, and values 0 and up go through
 * KaisouSc.TitleNo_To_ViewNo to stage start or clear text. SetumeiNo picks the paragraph. A tap
 * during typing shows the whole paragraph; a tap after that moves to the next paragraph, or ends
 * the story when the next one is empty. At the end, the Next and Back buttons are set from the
 * player's ViewClearNo, and they lead to another story or back to an area list on KaisouScript.
 */
using UnityEngine;

public class KaisouStoryViewScript : MonoBehaviour
{
		public UILabel StoryTextLabel;
		public GameObject StoryTouchLabelObj;
		/// <summary>
		/// True once the current paragraph is fully shown, so the next tap advances instead of
		/// finishing the typing.
		/// </summary>
		private bool TouchOnFlg;
		/// <summary>
		/// Set when the story ends; it blocks OnTap, SkipButtonOn and TypeEffectEnd until
		/// InitStoryViewData clears it.
		/// </summary>
		private bool EndFlg;
		/// <summary>
		/// Paragraph index; SkipButtonOn sets it to 100, which TachFunc treats as already past the
		/// last paragraph.
		/// </summary>
		private int SetumeiNo;
		private int ViewNo;

		//--------------------------------------
		private GTextDataScript GTextDataSc;
		//--------------------------------------
		// タイプ文字のメッセージ装置
		//--------------------------------------
		private TypewriterEffect TypeEffect;
		/// <summary>
		/// True while the typing effect is running on the current paragraph.
		/// </summary>
		private bool TypeEffectFlg;

		//--------------------------------------
		public KaisouScript KaisouSc;

		public GameObject NextButtonObj;
		public GameObject BackButtonObj;
		public GameObject SkipObj;

		void Awake ()
		{
				GTextDataSc = SingletonMonoBehaviour<GTextDataScript>.Instance;
				// InitStoryViewData calls Finish and SetTutorialData calls ResetToBeginning on
				// this component, so the label must carry it.
				TypeEffect = StoryTextLabel.gameObject.GetComponent<TypewriterEffect>();
		}

		//--------------------------------------
		public void SetStoryViewData(int view_no)
		{
				// ViewNo has to be set before InitStoryViewData, because SetTutorialData reads it
				// to fetch the first paragraph.
				SkipObj.SetActive (true);
				ViewNo = view_no;

				InitStoryViewData ();
		}

		//--------------------------------------
		void InitStoryViewData ()
		{
				NextButtonObj.SetActive (false);
				BackButtonObj.SetActive (false);
				
				StoryTextLabel.text = string.Empty;
				StoryTouchLabelObj.SetActive (false);
				
				// Any typing left over from an earlier story is finished before the flags are
				// reset and paragraph 0 is loaded.
				TypeEffect.Finish ();
				TypeEffectFlg = false;
				
				SetumeiNo = 0;
				TouchOnFlg = false;
				EndFlg = false;
		
				SetTutorialData ();
		}

		//--------------------------------------
		public void OnTap()
		{
			if (EndFlg)
			{
				return;
			}
			TachFunc();
		}

		//--------------------------------------
		//　タップ
		//--------------------------------------
		void TachFunc ()
		{
				if (TouchOnFlg == true) {
						//--------------------------------
						//　説明を全画面分してたら終了ボタン出現
						//--------------------------------
						SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (EN_SE_SYSTEM.SE_PIKO_OK);
						bool end_bo = false;
						// Looks ahead one paragraph: a null or empty next entry makes this the
						// last one. At 100 or more, which only a skip produces, the story ends at
						// once.
						if (SetumeiNo < 100) {
								if (string.IsNullOrEmpty (GetStoryText (ViewNo, SetumeiNo + 1))) {
										end_bo = true;
								}
						} else {
								end_bo = true;
						}

						if (end_bo) {
								StoryTouchLabelObj.SetActive (false);
								EndFlg = true;

								// The player's ViewClearNo; it decides whether the Next button is
								// offered.
								int lno = ReqLimitNo ();
								SkipObj.SetActive (false);

								// For stage stories, vno is the next entry of TitleNo_To_ViewNo
								// (99 past the last index, and 26 in place of -2). For example,
								// with vno 5 and lno 5, only Back is shown, centred at x 0. With
								// lno 6, or with vno -1, Next appears and Back moves to x -120.
								if (ViewNo >= 0) {
										int vno;
										if (ViewNo + 1 == KaisouSc.TitleNo_To_ViewNo.Length) {
												vno = 99;
										} else {
												vno = KaisouSc.TitleNo_To_ViewNo [ViewNo + 1];
										}
										if (vno == -2) {
												vno = 26;
										}

										if ((lno <= vno) && (vno != -1)) {
												NextButtonObj.SetActive (false);
												BackButtonObj.SetActive (true);
												BackButtonObj.transform.localPosition = new Vector3 (0, -479f, 0f);
										} else {
												NextButtonObj.SetActive (true);
												BackButtonObj.SetActive (true);
												BackButtonObj.transform.localPosition = new Vector3 (-120f, -479f, 0f);
										}
								} else if (ViewNo == -1) {
										NextButtonObj.SetActive (true);
										BackButtonObj.SetActive (true);
										BackButtonObj.transform.localPosition = new Vector3 (-120f, -479f, 0f);
								} else if (ViewNo == -2) {
										// The second synopsis offers Next, which leads to stage
										// story 0, only once ViewClearNo is at least 1.
										if (lno >= 1) {
												NextButtonObj.SetActive (true);
												BackButtonObj.SetActive (true);
												BackButtonObj.transform.localPosition = new Vector3 (-120f, -479f, 0f);
										} else {
												NextButtonObj.SetActive (false);
												BackButtonObj.SetActive (true);
												BackButtonObj.transform.localPosition = new Vector3 (0, -479f, 0f);
										}
								}
            } else {
								// Advancing clears TouchOnFlg so that the new paragraph's first
								// tap finishes its typing.
								TouchOnFlg = false;
								SetumeiNo++;
								SetTutorialData();
						}
				} else if (TypeEffectFlg == true) {

						//--------------------------------
						//　全文表示
						//--------------------------------
						SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (EN_SE_SYSTEM.SE_PIKO_OK);
						// TouchOnFlg is set here directly, because the prompt from TypeEffectEnd
						// may not come; the next tap then advances.
						TouchOnFlg = true;
						TypeEffect.Finish ();
						TypeEffectFlg = false;
				}
		}

		/// <summary>
		/// Both branches come to the same result, so this always returns ViewClearNo as it is,
		/// including 0.
		/// </summary>
		int ReqLimitNo ()
		{
				int cno = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.GameData.ViewClearNo;
				int lno = 0;
				if (cno == 0) {
        		} else {
						lno = cno;
        		}
				return lno;
		}
		
		//----------------------------------------------------
		//------------------------------------------
		string GetStoryText (int vno, int setuno)
		{
				// Synopsis stories stop at index 14, so they have paragraphs 0–13. Stage stories
				// have no such cap; their end is found only by a null or empty entry. An entry of
				// -1 or -2 in the table means start text rows 0 or 1, and any other value is a row
				// of StageClearText.
				string rltx;

				if (vno == -1) {
						if (setuno >= 14) {
								rltx = string.Empty;
						} else {
								rltx = GTextDataSc.Arasuji_Text [0, setuno];
						}
				} else if (vno == -2) {
						if (setuno >= 14) {
								rltx = string.Empty;
						} else {
								rltx = GTextDataSc.Arasuji_Text [1, setuno];
						}
				} else {
						int out_no = KaisouSc.TitleNo_To_ViewNo [vno];
						
						if (out_no == -1) {
								rltx = GTextDataSc.StageStartText [0, setuno];
						} else if (out_no == -2) {
								rltx = GTextDataSc.StageStartText [1, setuno];
						} else {
								rltx = GTextDataSc.StageClearText [out_no, setuno];
						}
  		  }
				return rltx;
		}
		
		//------------------------------------------
		void SetTutorialData ()
		{
				//　解説セット
				StoryTextLabel.text = GetStoryText (ViewNo, SetumeiNo);
				StoryTouchLabelObj.SetActive (false);
				
				//　文字アニメフラグ
				TypeEffectFlg = true;
				// Restarting the effect makes the newly assigned text type out from its first
				// character.
				TypeEffect.ResetToBeginning ();
		}
		
		//--------------------------------------------------------
		//　タイピングエフェクト終了
		//--------------------------------------------------------
		public void TypeEffectEnd ()
		{
				// After the end, a late finish of the typing must not show the tap prompt or set
				// TouchOnFlg again.
				if(EndFlg)
				{
					return;
				}

				TouchOnFlg = true;
				
				StoryTouchLabelObj.SetActive (true);
				TypeEffectFlg = false;
		}
		
		//--------------------------------------------------------
		//　戻るボタンタップ
		//--------------------------------------------------------
		public void BackButtonOn()
		{
				SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (EN_SE_SYSTEM.SE_PIKO_OK);

				// Synopsis views and views above 57 return to the dialog. Stage views map by
				// range: 0–5 go to AREA1, then each block of 5 or 6 maps to the next area, up to
				// 51–57 for AREA10. For example, ViewNo 23 opens AREA5.
				if (ViewNo == -1 || ViewNo == -2) {
						//　ダイアログ表示
						KaisouSc.DrawShouDialog ();
				} else {
						if (ViewNo <= 5) {
								KaisouSc.SelectShou (EN_SHOU_KIND.AREA1);
						} else if (ViewNo <= 10) {
								KaisouSc.SelectShou (EN_SHOU_KIND.AREA2);
						} else if (ViewNo <= 15) {
								KaisouSc.SelectShou (EN_SHOU_KIND.AREA3);
						} else if (ViewNo <= 20) {
								KaisouSc.SelectShou (EN_SHOU_KIND.AREA4);
						} else if (ViewNo <= 26) {
								KaisouSc.SelectShou (EN_SHOU_KIND.AREA5);
						} else if (ViewNo <= 32) {
								KaisouSc.SelectShou (EN_SHOU_KIND.AREA6);
						} else if (ViewNo <= 38) {
								KaisouSc.SelectShou (EN_SHOU_KIND.AREA7);
						} else if (ViewNo <= 44) {
								KaisouSc.SelectShou (EN_SHOU_KIND.AREA8);
						} else if (ViewNo <= 50) {
								KaisouSc.SelectShou (EN_SHOU_KIND.AREA9);
						} else if (ViewNo <= 57) {
								KaisouSc.SelectShou (EN_SHOU_KIND.AREA10);
						} else {
								//　ダイアログ表示
								KaisouSc.DrawShouDialog ();
						}
				}
		}
		
		//--------------------------------------------------------
		//　進むボタンタップ
		//--------------------------------------------------------
		public void NextButtonOn ()
		{
				SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (EN_SE_SYSTEM.SE_PIKO_OK);

				// Stories run in the order -1, -2, 0, 1, 2 and so on; the button is only offered
				// when TachFunc allowed it.
				if (ViewNo == -1) {
						ViewNo = -2;
				} else if (ViewNo == -2) {
						ViewNo = 0;
				} else {
						ViewNo ++;
				}
				InitStoryViewData ();
				// SkipObj is shown again after the reset, because the end branch of TachFunc hid
				// it.
				SkipObj.SetActive (true);	
		}
		
		//--------------------------------------------------------
		//　スキップボタンタップ
		//--------------------------------------------------------
		public void SkipButtonOn ()
		{
			if (EndFlg)
			{
				return;
			}
			// Any typing is finished, then the text is scanned forward from the current paragraph
			// to the last non-empty one. For example, with paragraphs 0–4 present and SetumeiNo 1,
			// the loop reads 1 to 4, stops at the empty 5, and shows paragraph 4.
			TouchOnFlg = true;
			if (TypeEffectFlg == true) {
				TypeEffect.Finish ();
				TypeEffectFlg = false;
			}
			
			// 現在入っている文を次の文に入る前と仮定
			string sTex= GetStoryText (ViewNo, SetumeiNo);
			
			// キャッシュ用
			string cTex = sTex;
			
			for (int i = SetumeiNo; i < 100; i++) {
					sTex = GetStoryText (ViewNo, i);
					
					if (string.IsNullOrEmpty (sTex)) {
							break;
					}
					// キャッシュに入っている文を残しておく
					cTex = sTex;
			}
			// With TouchOnFlg true and SetumeiNo at 100, the TachFunc call below goes straight to
			// the end branch and sets up the buttons.
			SetumeiNo = 100;
	
			StoryTextLabel.text = cTex;
			
			TachFunc ();
		}
}
