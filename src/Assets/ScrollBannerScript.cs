/*
 * Builds a strip of tutorial banners as children of this object and pages through them with
 * UICenterOnChild. How many banners appear depends on the player's StageClearNo and HatuSoubi
 * flags. Each banner is named "Banner" plus its list index, so a drag that centres a banner can be
 * turned back into a page number. The Next and Prev buttons and dragging all go through SetPage,
 * which wraps at both ends and refreshes the arrow buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollBannerScript : MonoBehaviour
{
	/// <summary>
	/// Index into bannerList of the centred banner; it starts at 0, the first banner.
	/// </summary>
	private int nowBanner;		// 現在表示中のバナー

	private List<Transform> bannerList;
	private UICenterOnChild center;
	/// <summary>
	/// After Awake this equals bannerList.Count; ButtonView and SetPage use it as the page count,
	/// so it must grow with every AddBanner.
	/// </summary>
	private int bannerCount = 5;

	public GameObject PreTutoSprite;
	public GameObject LeftButtonObj;
	public GameObject RightButtonObj;

	public UIAtlas SubAtlas;



	
	//--------------------------------------
	string[] bannerNameList = { "tutorial1_1_HG", "tutorial1_2_jump", "tutorial1_3_heart", "tutorial1_4_mons", "tutorial2_1_AR", "tutorial2_2_change_weapon", "tutorial2_3_change_weapon", "tutorial2_4_change_weapon", "tutorial2_5_item", "tutorial2_6_item", "tutorial2_7_costume", "tutorial2_8_rare_mons", "tutorial2_9_rare_mons", "tutorial3_1_FD", "tutorial3_2_change_equip", "tutorial3_3_change_equip"  };

	
	// Use this for initialization
	void Awake ()
	{							
			// バナーリストを生成
			bannerList = new List<Transform> ();
			center = GetComponent<UICenterOnChild> ();
			
			//--------------------------------------------------------
			//　ゲーム状態で表示するバナーを決める
			//　sno 0 1　：4
			//　sno 2 3　：13
			//　sno 4 5　：16
			//　sno 6以降：16 + fairy

			int sno = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.GameData.StageClearNo;
			Debug.Log ("sno = " + sno);

			bool fairy_flg = false;

			// The highest base count is 16, which matches the length of bannerNameList, so the
			// loop never indexes past it.
			if (sno >= 6) {
					fairy_flg = true;
					bannerCount = 16;
			} else if (sno >= 4) {
					bannerCount = 16;
			} else if (sno >= 2) {
					bannerCount = 13;
			} else {
					bannerCount = 4;
			}

			for (int i = 0; i < bannerCount; i++) {	
					AddBanner (i, bannerNameList [i]);
			}

			// Each optional banner takes the current count as its index and then bumps the count,
			// which keeps the names Banner0 to BannerN-1 matched to list positions. The fairy
			// banner, when present, comes last.
			if(SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.GameData.HatuSoubiRS == true)
			{
					AddBanner (bannerCount, "tutorial5_1_HG2");
					bannerCount ++;
			}
			if(SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.GameData.HatuSoubiRD == true)
			{
					AddBanner (bannerCount, "tutorial6_1_RD");
					bannerCount ++;
			}
			if(SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.GameData.HatuSoubiSW == true)
			{
					AddBanner (bannerCount, "tutorial7_1_SW");
					bannerCount ++;
			}
			if(SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.GameData.HatuSoubiRL == true)
			{
					AddBanner (bannerCount, "tutorial8_1_RL");
					bannerCount ++;
			}

			if (fairy_flg) {
					AddBanner (bannerCount, "tutorial4_1_fairy");
					bannerCount ++;
			}
			
			// Arrows are set for page 0 before the drag callback is hooked up.
			ButtonView ();
			center.onCenter = DragBanner;
	}

	//--------------------------------------------------------
	private void AddBanner (int no, string sp_name)
	{
			GameObject bn_obj = GameObject.Instantiate (PreTutoSprite);
			
			// Parenting under this object makes the banner a child that UICenterOnChild can
			// centre; the scale is reset to one after parenting.
			bn_obj.transform.parent = transform;
			bn_obj.transform.localScale = Vector3.one;

			// Sprites with "tutorial2_" in their name come from SubAtlas; all others keep the
			// prefab's atlas.
			if (sp_name.Contains ("tutorial2_")) {
					bn_obj.GetComponent<UISprite> ().atlas = SubAtlas;
      }
			bn_obj.GetComponent<UISprite> ().spriteName = sp_name;
			bn_obj.name = "Banner" + no;
		
			// パネルをリストに追加
			bannerList.Add (bn_obj.transform);
	}

	//--------------------------------------------------------
	private void ButtonView ()
	{
			// The arrow toward an end is hidden there, even though SetPage would wrap.
			if (nowBanner == 0) {
					LeftButtonObj.SetActive (false);
			} else {
					LeftButtonObj.SetActive (true);
			}
			
			if (nowBanner == bannerCount - 1) {
					RightButtonObj.SetActive (false);
			} else {
					RightButtonObj.SetActive (true);
			}
	}

	//--------------------------------------------------------
	public void OnClickNext()
	{
		// The field is changed before SetPage reads it; past the end it wraps, for example from 3
		// to 4 and then to 0 when there are 4 banners.
		SetPage (nowBanner += 1);}
	
	//--------------------------------------------------------
	public void OnClickPrev()
	{
		SetPage (nowBanner -= 1);
	}

	//--------------------------------------------------------
	public void DragBanner (GameObject obj)
	{
			// This relies on the "Banner" plus index naming set in AddBanner; any other name makes
			// int.Parse throw.
			int num = int.Parse (obj.name.Replace ("Banner", ""));
			
			// 現在表示中のバナーだったら処理終了
			if (num == nowBanner) {
					return;
			}
			SetPage (num);
	}

	//--------------------------------------------------------
	public void SetPage(int no)
	{
			// Out-of-range pages wrap: a value of the count or more goes to 0, and a negative
			// value goes to the last banner.
			if (no >= this.bannerCount) {
					nowBanner = 0;
			} else if (no < 0) {
					nowBanner = this.bannerCount - 1;
			} else {
					nowBanner = no;
			}
			
			center.CenterOn (bannerList [nowBanner].transform);
			ButtonView ();
	}
}
