/*
 * Drives the story text shown after a stage clear, and for clear numbers 0 and 1 runs a guided
 * tutorial one step at a time. Start reads the start and end clear numbers from the ResultManager.
 * SetTutorialData then puts line SetumeiNo of StageClearText for ViewClearNo into the label and
 * restarts the typewriter. TypeEffectEnd unlocks taps. OnTap or the tutorial button handlers then
 * call TachFunc, which moves to the next line or the next clear number. When the end number is
 * reached, the script reports back through StageClearTextEnd and destroys itself half a second
 * later.
 */
using UnityEngine;

public class ResultStageClearScript : MonoBehaviour {
  public UILabel StoryTextLabel;
  public GameObject StoryTouchLabelObj;
  public GameObject StoryBackImageObj;
  public GameObject TutoBackImageObj;

  public GameObject PowerIconObj;
  public GameObject EqIconObj;
  public GameObject StoreModoruMaskObj;
  /// <summary>
  /// True once the current line has fully appeared; TachFunc and the tutorial buttons only advance
  /// while it is set.
  /// </summary>
  private bool TouchOnFlg;
  /// <summary>
  /// Set when the sequence ends or is skipped; OnTap and TypeEffectEnd then return at once.
  /// </summary>
  private bool EndFlg;
  private ResultManagerScript ResultManagerSc;
  /// <summary>
  /// Column index into the current clear number's text and into TouchKind; reset to 0 for each new
  /// clear number.
  /// </summary>
  private int SetumeiNo;
  /// <summary>
  /// Clear number whose text is shown; 0 and 1 are tutorial numbers, with the lower, shorter label
  /// and no skip button.
  /// </summary>
  private int ViewClearNo;
  /// <summary>
  /// Exclusive end: the sequence finishes when ViewClearNo reaches or passes it.
  /// </summary>
  private int EndClearNo;

  /// <summary>
  /// Expected tap for each tutorial line, with the row chosen by TutorialNo and the column by
  /// SetumeiNo, 25 columns per row. For example, row 0 column 3 is TAP_ATKDAMAGE_UP, so that line
  /// opens the attack mask and only GunPowerUpButtonOn moves on. TAP_NEXT entries advance on an
  /// ordinary tap.
  /// </summary>
  private EN_RESULT_TUTORIAL_KIND[,] TouchKind = new EN_RESULT_TUTORIAL_KIND[,]{
{ 
EN_RESULT_TUTORIAL_KIND.TAP_100P,
EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
EN_RESULT_TUTORIAL_KIND.TAP_KYOUKA,
EN_RESULT_TUTORIAL_KIND.TAP_ATKDAMAGE_UP,
EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
EN_RESULT_TUTORIAL_KIND.TAP_KYOUKA_MODORU,
EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON
},{ 
EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
EN_RESULT_TUTORIAL_KIND.TAP_SOUBI_BUTTON,
EN_RESULT_TUTORIAL_KIND.TAP_COS_TAP,
EN_RESULT_TUTORIAL_KIND.TAP_SOUBI_COS,
EN_RESULT_TUTORIAL_KIND.TAP_NEXT_WAKUMODOSU,
EN_RESULT_TUTORIAL_KIND.TAP_SOUBI_MODORU,
EN_RESULT_TUTORIAL_KIND.TAP_RESULT_MODORU,
EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON,
EN_RESULT_TUTORIAL_KIND.TAP_NON
}
};


  /// <summary>
  /// Caches the singletons in Awake so they are set before Start and SetTutorialData read them.
  /// </summary>
  void Awake () {
    GTextDataSc  = SingletonMonoBehaviour<GTextDataScript>.Instance;
    PDataMSc     = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance;
  }

  void Start () {
    TypeEffect         = StoryTextLabel.gameObject.GetComponent<TypewriterEffect>();
    ResultManagerSc    = GameObject.Find("ResultManager").GetComponent<ResultManagerScript>();
    SetumeiNo          = 0;
    EndFlg             = false;
    ViewClearNo        = ResultManagerSc.StageClearStartNo;
    EndClearNo         = ResultManagerSc.StageClearEndNo;

    // Starting at clear number 1 awards the fox costume here, the same as when TachFunc moves onto
    // 1, and switches to tutorial row 1.
    if(ViewClearNo == 1){
      SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.AddItem(EN_ITEM_KIND.EN_COS_FOX, 1);
      TutorialNo = 1;
    }
    // Tutorial clear numbers place the text lower, at y -188 with height 500, and hide skip; story
    // numbers use y -44 and height 800, and show skip.
    if(ViewClearNo == 1 || ViewClearNo == 0 ){
      StoryTextLabel.gameObject.transform.localPosition = new Vector3(0,-188, 0);
      StoryTextLabel.height = 500;
      SkipObj.SetActive(false);
    } else {
      StoryTextLabel.gameObject.transform.localPosition = new Vector3(0,-44, 0);
      StoryTextLabel.height = 800;
      SkipObj.SetActive(true);
    }

    // The typewriter is finished first and both flags are cleared afterwards, so the first line
    // starts with taps locked until TypeEffectEnd is called.
    TypeEffect.Finish();
    TouchOnFlg     = false;
    TypeEffectFlg  = false;
    SetTutorialData();
  }

  /// <summary>
  /// In tutorial numbers, a general tap only advances lines whose kind is TAP_NEXT,
  /// TAP_NEXT_WAKUMODOSU or TAP_100P. For any other kind it can only finish the typing, and the
  /// advance is left to the matching button handler. Story numbers always go to TachFunc.
  /// </summary>
  public void OnTap(){
    if(EndFlg){
      return;
    }
    if(ViewClearNo == 1 || ViewClearNo == 0 ){
      if(
      TouchKind[TutorialNo,SetumeiNo] == EN_RESULT_TUTORIAL_KIND.TAP_NEXT || 
      TouchKind[TutorialNo,SetumeiNo] == EN_RESULT_TUTORIAL_KIND.TAP_NEXT_WAKUMODOSU ||
        TouchKind[TutorialNo,SetumeiNo] == EN_RESULT_TUTORIAL_KIND.TAP_100P)
      {
        TachFunc();
      } else {
        if(TypeEffectFlg){
          SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK);
          TouchOnFlg = true;
          TypeEffect.Finish();
          TypeEffectFlg  = false;
        }
      }
    } else {
      TachFunc();
    }
  }

  /// <summary>
  /// Ends the whole sequence at once and passes true to StageClearTextEnd, whatever clear number is
  /// showing.
  /// </summary>
  public void SkipButtonOn(){
    if(TypeEffectFlg){
      TouchOnFlg = true;
      TypeEffect.Finish();
      TypeEffectFlg  = false;
    }
    TouchOnFlg = false;
    StoryTextLabel.enabled = false;
    EndFlg = true;
    ResultManagerSc.StageClearTextEnd(true);
    SkipObj.SetActive(false);
    Destroy(this.gameObject,0.5f);
  }

  /// <summary>
  /// Advances one step if the line has fully appeared; otherwise it finishes the typing so the next
  /// call advances. A line is the last of its clear number when the following column is empty, or
  /// when SetumeiNo is already 100 or more. In that case ViewClearNo moves on and SetumeiNo resets
  /// to 0.
  /// </summary>
  private void TachFunc(){
     if(TouchOnFlg){
       SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK);
       bool text_end_flg = false; 
       if(SetumeiNo < 100){
         if(string.IsNullOrEmpty(GTextDataSc.StageClearText[ViewClearNo,SetumeiNo + 1])){
           text_end_flg = true;
         }
       } else {
         text_end_flg = true;
       }

       if(text_end_flg){
         ViewClearNo++;
         // Example with start 0 and end 2: finishing number 0 moves to 1 and continues. Finishing
         // number 1 makes ViewClearNo 2, which ends the sequence and passes false to
         // StageClearTextEnd.
         if( ViewClearNo >= EndClearNo){
           TouchOnFlg = false;
           StoryTextLabel.enabled = false;
           EndFlg = true;
           if(ViewClearNo == 2){
             Debug.Log("チュートの最後だから戻った時に、カスタムバナー出さないよ");
             ResultManagerSc.StageClearTextEnd(false);
           } else {
             ResultManagerSc.StageClearTextEnd(true);
           }
           Destroy(this.gameObject,0.5f);
         } else {
           // Moving onto clear number 1 grants the fox costume and switches TouchKind to row 1.
           if(ViewClearNo == 1){
             Debug.Log("狐もらったよ");
             SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.AddItem(EN_ITEM_KIND.EN_COS_FOX, 1);
             TutorialNo = 1;
          }
           if(ViewClearNo == 1 || ViewClearNo == 0 ){
             StoryTextLabel.gameObject.transform.localPosition = new Vector3(0,-188, 0);
             StoryTextLabel.height = 500;
      SkipObj.SetActive(false);
           } else {
             StoryTextLabel.gameObject.transform.localPosition = new Vector3(0,-44, 0);
             StoryTextLabel.height = 800;
      SkipObj.SetActive(true);
           }
           TouchOnFlg = false;
           SetumeiNo = 0;
           SetTutorialData();
         }
       } else {
         // Same clear number, next line. TouchOnFlg drops, so the new line must finish typing
         // before the next advance.
         TouchOnFlg = false;
         SetumeiNo++;
         SetTutorialData();
       }
     } else {
        // A tap while the text is still typing only completes it and unlocks the advance.
        if(TypeEffectFlg){
          SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK);
          TouchOnFlg = true;
          TypeEffect.Finish();
          TypeEffectFlg  = false;
        }
     }
  }

  /// <summary>
  /// Shows the tutorial or story background, loads the line, hides the touch prompt and restarts
  /// the typewriter. In tutorial numbers it then prepares the step named by the current TouchKind
  /// entry. That is either showing a mask or icon that the matching button handler later hides, or,
  /// for TAP_100P, changing player data.
  /// </summary>
  private void SetTutorialData(){
    if(ViewClearNo == 1 || ViewClearNo == 0 ){
      TutoBackImageObj.SetActive(true);
      StoryBackImageObj.SetActive(false);
    } else {
      TutoBackImageObj.SetActive(false);
      StoryBackImageObj.SetActive(true);
    }

    // ViewClearNo is clamped to 56 before it indexes StageClearText.
    if(ViewClearNo >= 56){
      Debug.LogError("超えたよ。エラー");
      ViewClearNo = 56;
    }
    StoryTextLabel.text = GTextDataSc.StageClearText[ViewClearNo,SetumeiNo];
    StoryTouchLabelObj.SetActive(false);
    TypeEffectFlg = true;
    TypeEffect.ResetToBeginning();

    if(ViewClearNo == 1 || ViewClearNo == 0 ){
      if(TouchKind[TutorialNo,SetumeiNo] == EN_RESULT_TUTORIAL_KIND.TAP_KYOUKA){
       PowerIconObj.SetActive(true);
      } else if(TouchKind[TutorialNo,SetumeiNo] == EN_RESULT_TUTORIAL_KIND.TAP_100P){
        // TAP_100P lowers three counters without taking them below zero and sets the play and
        // death counts to 1. It also adds 100 points, sets TutorialSt to -1 and saves. This runs
        // each time this line is loaded.
        if(PDataMSc.GameData.ZenmenKoukokuCt > 0){
          PDataMSc.GameData.ZenmenKoukokuCt--;
        }
        if(PDataMSc.GameData.MovieKoukokuCt > 0){
          PDataMSc.GameData.MovieKoukokuCt--;
        }
        if(PDataMSc.GameData.ReviewCt > 0){
          PDataMSc.GameData.ReviewCt--;
        }

        PDataMSc.GameData.PlayCt = 1;
        PDataMSc.GameData.NowStageDieCt = 1;
        PDataMSc.AddPoint(100);
        PDataMSc.GameData.TutorialSt = -1;
        Debug.Log("チュートリアルSt = -1");
        PDataMSc.SaveData();
      } else if(TouchKind[TutorialNo,SetumeiNo] == EN_RESULT_TUTORIAL_KIND.TAP_ATKDAMAGE_UP){
        Debug.Log("TAP_ATKDAMAGE_UP");
        TutoAtkMaskObj.SetActive(true);
        TutoBackImageObj.SetActive(false);
      } else if(TouchKind[TutorialNo,SetumeiNo] == EN_RESULT_TUTORIAL_KIND.TAP_SOUBI_BUTTON){
        EqIconObj.SetActive(true);
      } else if(TouchKind[TutorialNo,SetumeiNo] == EN_RESULT_TUTORIAL_KIND.TAP_COS_TAP){
        TutoCosSelectObj.SetActive(true);
        TutoBackImageObj.SetActive(false);
      } else if(TouchKind[TutorialNo,SetumeiNo] == EN_RESULT_TUTORIAL_KIND.TAP_SOUBI_COS){
        TutoCosTouchMaskObj.SetActive(true);
        TutoBackImageObj.SetActive(false);
        // Moves the text down to y -360 for this step; the following TAP_NEXT_WAKUMODOSU line puts
        // it back at -188.
        StoryTextLabel.gameObject.transform.localPosition = new Vector3(0,-360, 0);
      } else if(TouchKind[TutorialNo,SetumeiNo] == EN_RESULT_TUTORIAL_KIND.TAP_KYOUKA_MODORU
      || TouchKind[TutorialNo,SetumeiNo] == EN_RESULT_TUTORIAL_KIND.TAP_SOUBI_MODORU
      || TouchKind[TutorialNo,SetumeiNo] == EN_RESULT_TUTORIAL_KIND.TAP_RESULT_MODORU)
      {
        StoreModoruMaskObj.SetActive(true);
        TutoBackImageObj.SetActive(false);
      } else if(TouchKind[TutorialNo,SetumeiNo] == EN_RESULT_TUTORIAL_KIND.TAP_NEXT_WAKUMODOSU){
        StoryTextLabel.gameObject.transform.localPosition = new Vector3(0,-188, 0);
      }
    }
  }

  /// <summary>
  /// Unlocks advancing once the line is fully shown. The touch prompt appears for story lines and
  /// for tutorial kinds that a general tap advances. For button-driven tutorial steps it stays
  /// hidden, so only the highlighted button continues.
  /// </summary>
  public void TypeEffectEnd(){
    if(EndFlg){
      return;
    }
    TouchOnFlg = true;
    if(ViewClearNo == 1 || ViewClearNo == 0 ){
      if(
      TouchKind[TutorialNo,SetumeiNo] != EN_RESULT_TUTORIAL_KIND.TAP_NEXT && 
      TouchKind[TutorialNo,SetumeiNo] != EN_RESULT_TUTORIAL_KIND.TAP_NEXT_WAKUMODOSU &&
      TouchKind[TutorialNo,SetumeiNo] != EN_RESULT_TUTORIAL_KIND.TAP_100P)
      {
        StoryTouchLabelObj.SetActive(false);
      } else {
        StoryTouchLabelObj.SetActive(true);
      }
    } else {
      StoryTouchLabelObj.SetActive(true);
    }
    TypeEffectFlg = false;
  }

  /// <summary>
  /// Each tutorial button handler does nothing until the line is fully shown. It then performs the
  /// real screen action through the ResultManager, advances with TachFunc and hides its own
  /// highlight.
  /// </summary>
  public void PowerUpButtonOn(){
    if(TouchOnFlg){
      ResultManagerSc.StoreButton();
      TachFunc();
      PowerIconObj.SetActive(false);
    }
  }

  public void SoubiGamenButton(){
    if(TouchOnFlg){
      ResultManagerSc.SoubiButton();
      TachFunc();
      EqIconObj.SetActive(false);
    }
  }

  public void CosSelectButtonOn(){
    if(TouchOnFlg){
      Debug.Log("CosSelectButtonOn");
      ResultManagerSc.EquipmentSc.CallBack_CostumeButton(0);
      TachFunc();
      TutoCosSelectObj.SetActive(false);
    }
  }

  public void CosTouch(){
    if(TouchOnFlg){
      ResultManagerSc.EquipmentSc.SoubiSc.CallBack_ItemButtonOn((int)EN_ITEM_KIND.EN_COS_FOX);
      TachFunc();
      TutoCosTouchMaskObj.SetActive(false);
    }
  }

  /// <summary>
  /// Clear number 1 returns from the equipment screen; every other number returns from the upgrade
  /// screen.
  /// </summary>
  public void StoreModoruButtonOn(){
    if(TouchOnFlg){
      StoreModoruMaskObj.SetActive(false);
      if(ViewClearNo == 1){
        ResultManagerSc.EquipmentSc.BackButton();
      } else {
        ResultManagerSc.UpgradeSc.BackButton(false);
      }
      TachFunc();
    }
  }
 
  /// <summary>
  /// Presses the upgrade button of the first scroll entry, then restores the tutorial background
  /// that TAP_ATKDAMAGE_UP hid.
  /// </summary>
  public void GunPowerUpButtonOn(){
    if(TouchOnFlg){
      ResultManagerSc.UpgradeSc.ScrollObjList[0].GetComponent<PlayerUpgradeScript>().UpgradeButtonOn();
        TachFunc();
      TutoAtkMaskObj.SetActive(false);
      TutoBackImageObj.SetActive(true);
    }
  }


  private TypewriterEffect TypeEffect;
  /// <summary>
  /// True while the typewriter is still revealing the current line.
  /// </summary>
  private bool TypeEffectFlg;
  private PlayerDataManagerScript PDataMSc;
  /// <summary>
  /// Row of TouchKind; 0 until clear number 1 is reached, then 1.
  /// </summary>
  private int    TutorialNo = 0;
  public GameObject TutoAtkMaskObj;
  public GameObject TutoCosSelectObj;
  public GameObject TutoCosTouchMaskObj;
  public GameObject SkipObj;

  private GTextDataScript GTextDataSc;
}
