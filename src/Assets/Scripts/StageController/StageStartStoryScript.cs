/*
 * Plays the stage-start story: text pages typed out by a TypewriterEffect, then any end images,
 * then intro pages for newly obtained weapons. After that it tells RunGameManager the story is
 * over and destroys itself. SetStoryData picks the text row (ViewClearNo) and must run before
 * Start, since Start shows the first page of that row. A tap while text is typing completes the
 * page and sets TouchOnFlg, and the next tap advances. TypeEffectEnd also enables the next tap
 * unless the pages have ended.
 */
using UnityEngine;
using System.Collections.Generic;
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine.Analytics;

public class StageStartStoryScript : MonoBehaviour {
	public UILabel TextLabel;
    public GameObject TouchLabelObj;
	public UISprite ImageSprite;
	private bool TouchOnFlg;
	private bool EndFlg;
	private bool ImageFlg;
	private int SetumeiNo;
	private int ViewClearNo;
	private GameObject RunGameManagerObj;
	private GTextDataScript GTextDataSc;
	private TypewriterEffect TypeEffect;
	private bool TypeEffectFlg;
	private int ImageNo;
	public UIAtlas Area1Atlas;
	public UIAtlas Area2Atlas;
	public GameObject SkipObj;

	void Awake()
	{
		GTextDataSc = SingletonMonoBehaviour<GTextDataScript>.Instance;
	}

	void Start()
	{
		SetumeiNo = 0;
		ImageNo = 0;
		this.EndFlg = false;
		this.ImageFlg = false;
		ImageSprite.gameObject.SetActive (false);
		this.TypeEffect = this.TextLabel.gameObject.GetComponent<TypewriterEffect> ();
		this.TypeEffect.Finish ();	
		this.TouchOnFlg = false;
		this.TypeEffectFlg = false;
		SetTutorialData ();
	}

	/// <summary>
	/// Returns true when there is something to show. The stage row is searched only if the stage is
	/// not yet cleared, the tutorial state is 0, or hatu_area is false. If that gives no match, a
	/// nonzero hatu_buki becomes the row directly; it is logged as an analytics event and recorded
	/// as seen before saving.
	/// </summary>
	public bool SetStoryData (int stage_no, GameObject oya_obj,int hatu_buki,bool hatu_area)
	{
		ViewClearNo = 0;
		RunGameManagerObj = null;
		if (stage_no > PlayerDataManagerScript.Instance.GameData.StageClearNo || PlayerDataManagerScript.Instance.GameData.TutorialSt == 0 || !hatu_area) {
			for (int i = 0; i < GTextDataSc.StageStartTextStageNo.Length; i++) {
				if (GTextDataSc.StageStartTextStageNo [i] == stage_no) {
					RunGameManagerObj = oya_obj;
					ViewClearNo = i;
					return true;
				}
			}
		}
		if (hatu_buki != 0) {
			if (hatu_buki == (int)EN_BUKI_NO.EN_AR_NO) {
				ImageSprite.atlas=Area2Atlas;
			}
			RunGameManagerObj = oya_obj;
			ViewClearNo = hatu_buki;
			string jpnKey;
            if (hatu_buki == (int)EN_BUKI_NO.EN_AR_NO)									{jpnKey="HATU_AR";}
            else if (hatu_buki == (int)EN_BUKI_NO.EN_OY_NO)								{jpnKey="HATU_OY";}
            else if (hatu_buki == (int)EN_BUKI_NO.EN_RL_NO)								{jpnKey="HATU_RL";}
            else if (hatu_buki == (int)EN_BUKI_NO.EN_RS_NO)								{jpnKey="HATU_RS";}
            else if (hatu_buki == (int)EN_BUKI_NO.EN_RD_NO)								{jpnKey="HATU_RD";}
            else if (hatu_buki == (int)EN_BUKI_NO.EN_SW_NO)								{jpnKey="HATU_SW";}
			else																	{jpnKey="HATU";}

			Analytics.CustomEvent(jpnKey, new Dictionary<string, object>()
			{
				{ "TDEAD", (int)PlayerDataManagerScript.Instance.GameData.PlayCt },
				{ "CLSTAGE", PlayerDataManagerScript.Instance.GameData.StageClearNo}
			});

			PlayerDataManagerScript.Instance.SetHatuBukiFlg (hatu_buki);
			PlayerDataManagerScript.Instance.SaveData ();
			return true;
		}
		return false;
	}

	private void SetTutorialData ()
	{
		this.TextLabel.text = this.GTextDataSc.StageStartText [ViewClearNo, SetumeiNo];
        this.TouchLabelObj.SetActive(false);
		this.TypeEffectFlg = true;
		this.TypeEffect.ResetToBeginning ();
	}

	public void OnTap ()
	{
		TachFunc ();
	}

	/// <summary>
	/// Page 28 is treated as the last one; before that, an empty next text ends the pages.
	/// </summary>
	void TachFunc ()
	{
		if (this.TouchOnFlg) {
			SoundManager.Instance.PlaySE (EN_SE_SYSTEM.SE_PIKO_OK, false);
			bool end_bo=false;
			if (SetumeiNo < 28) {
				if (string.IsNullOrEmpty (this.GTextDataSc.StageStartText [ViewClearNo, SetumeiNo + 1])) {
					end_bo = true;
				}
			} else {
				end_bo=true;
			}
			
			if (end_bo == true) {
				this.TouchOnFlg = false;
				this.TextLabel.enabled = false;
				this.EndFlg = true;
				// Each end image needs its own tap, and ImageNo then moves on to the next image
				// column.
				if(!string.IsNullOrEmpty(this.GTextDataSc.StageStartEndImageName[ViewClearNo, ImageNo])){
					ImageSprite.spriteName = this.GTextDataSc.StageStartEndImageName[ViewClearNo, ImageNo];
					ImageSprite.gameObject.SetActive(true);
					this.ImageFlg = true;
					this.TouchOnFlg = true;
                    TouchLabelObj.SetActive(true);
					ImageNo++;
				} else {
					// Another pending weapon intro switches the row and reruns Start, which resets
					// the page and image counters and shows that row's first page.
					int hatu_buki=PlayerDataManagerScript.Instance.CheckHatuBuki();
					if(hatu_buki!=0){
						if(hatu_buki==(int)EN_BUKI_NO.EN_AR_NO){
							ImageSprite.atlas=Area2Atlas;
						}
						else{
							ImageSprite.atlas=Area1Atlas;
						}
						ViewClearNo=hatu_buki;

						PlayerDataManagerScript.Instance.SetHatuBukiFlg (hatu_buki);
						PlayerDataManagerScript.Instance.SaveData ();
						TextLabel.enabled=true;
						Start();
						return;
					}

					SkipObj.SetActive(false);
					// A shown image is faded out by reversing its TweenAlpha before the object is
					// destroyed half a second later.
					if (ImageFlg) {
						RunGameManagerObj.GetComponent<RunGameManager> ().StartStoryEnd ();
						TouchOnFlg = false;
						TweenAlpha tw=ImageSprite.gameObject.GetComponent<TweenAlpha> ();
						tw.PlayReverse();
						Destroy (this.gameObject,0.5f);
					} else {
						RunGameManagerObj.GetComponent<RunGameManager> ().StartStoryEnd ();
						Destroy (this.gameObject,0.5f);
					}
				}
			} else {
				this.TouchOnFlg = false;
				SetumeiNo++;
				SetTutorialData ();
			}
		} else if (this.TypeEffectFlg) {
			SoundManager.Instance.PlaySE (EN_SE_SYSTEM.SE_PIKO_OK, false);
			this.TouchOnFlg = true;
			this.TypeEffect.Finish ();	
			this.TypeEffectFlg = false;
		}
	}

	public void TypeEffectEnd ()
	{
		if (this.EndFlg) {
			return;
		}
		this.TouchOnFlg = true;
        TouchLabelObj.SetActive(true);
        this.TypeEffectFlg = false;
	}

	/// <summary>
	/// Jumps to the end path: finishes typing and sets SetumeiNo to 28 and ImageNo to 9. The image
	/// lookup then reads column 9, and if that is empty the story ends or moves on to a weapon
	/// intro.
	/// </summary>
	public void SkipButtonOn ()
	{
		if (this.TypeEffectFlg) {
			this.TouchOnFlg = true;
			this.TypeEffect.Finish ();	
			this.TypeEffectFlg = false;
		}
		ImageNo = 9;
		SetumeiNo = 28;
		TachFunc ();
	}
}
