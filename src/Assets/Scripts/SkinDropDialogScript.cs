/*
 * Shows a dialog of dropped skins, one slot per entry of the given array, and arranges the visible
 * slots by how many there are. Closing calls the parent's callback with 0 and destroys the dialog.
 */
using UnityEngine;

public class SkinDropDialogScript : MonoBehaviour {
  public GameObject[] SkinViewObj;
  public UISprite[]   SkinSprite;

  public GameObject[] NewSpriteObj;
  public GameObject[] RareSpriteObj;
  
  private System.Action<int> ParentCallBack;

  /// <summary>
  /// vskins, new_flg, rare_flg and the slot arrays are all read at the same index i, so each must
  /// be at least as long as vskins. EN_NON_ITEM entries hide their slot; other entries take their
  /// icon name from ExItemData at the item's number.
  /// </summary>
  public void SetSkinDialog(EN_ITEM_KIND[] vskins,bool[] new_flg ,bool[] rare_flg){
    int SkinCt = 0;

    for(int i = 0 ; i < vskins.Length ;i++){
      if(vskins[i] != EN_ITEM_KIND.EN_NON_ITEM){
        SkinSprite[i].spriteName = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.ExItemData.param[(int)vskins[i]].IconName;
        NewSpriteObj[i].SetActive(new_flg[i]);
        RareSpriteObj[i].SetActive(rare_flg[i]);
        SkinViewObj[i].SetActive(true);
        SkinCt++;
      } else {
        SkinViewObj[i].SetActive(false);
      }
    }

    // Positions slots 0 to SkinCt-1. Two sit side by side at y 90, three are two above with one
    // centred at y -70, and four form a 2 by 2 grid. Five are three above and two below; any other
    // count centres slot 0.
    if(SkinCt == 2){
      SkinViewObj[0].transform.localPosition = new Vector3(-90,90,0);
      SkinViewObj[1].transform.localPosition = new Vector3(90,90,0);
    } else if(SkinCt == 3){
      SkinViewObj[0].transform.localPosition = new Vector3(-90,90,0);
      SkinViewObj[1].transform.localPosition = new Vector3(90,90,0);
      SkinViewObj[2].transform.localPosition = new Vector3(0,-70,0);
    } else if(SkinCt == 4){
      SkinViewObj[0].transform.localPosition = new Vector3(-90,90,0);
      SkinViewObj[1].transform.localPosition = new Vector3(90,90,0);
      SkinViewObj[2].transform.localPosition = new Vector3(-90,-70,0);
      SkinViewObj[3].transform.localPosition = new Vector3(90,-70,0);
    } else if(SkinCt == 5){
      SkinViewObj[0].transform.localPosition = new Vector3(-154,90,0);
      SkinViewObj[1].transform.localPosition = new Vector3(0 ,90,0);
      SkinViewObj[2].transform.localPosition = new Vector3(154,90,0);
      SkinViewObj[3].transform.localPosition = new Vector3(-90,-70,0);
      SkinViewObj[4].transform.localPosition = new Vector3(90,-70,0);
    } else {
      SkinViewObj[0].transform.localPosition = new Vector3(0,90,0);
    }
  }

  /// <summary>
  /// CloseButtonOn invokes the stored callback; if none is set, closing only destroys the dialog.
  /// </summary>
  public void SetButtonCallBack(System.Action<int> callBack) {
    ParentCallBack = callBack;
  }

  public void CloseButtonOn(){
    if( ParentCallBack != null ){
      ParentCallBack(0);
    }
    Destroy(this.gameObject);
  }
}
