/*
 * Draws one mission row: the reward, the mission text, and a star whose look follows
 * EN_MISSIONVIEW_KIND.
 */
using UnityEngine;

public class MissionViewScript : MonoBehaviour
{
	public GameObject		StarObj;
	public GameObject		BackStarObj;

	public UISprite			UnderSprite;
	public UISprite			ItemIconSprite;
	public UILabel			HoushuuTextLabel;
	public UILabel			ItemNameLabel;
	public UILabel			MissionLabel;

	PlayerDataManagerScript	PDataMSc;

	void Awake()
	{
		PDataMSc = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance;
	}

	public void SetMission(EN_ITEM_KIND item_kind, long num, EN_MISSIONVIEW_KIND mkind, string mission_text)
	{
		MissionLabel.text = mission_text;

		// Points and tickets show an amount with thousands separators, right-aligned at size 44;
		// for example, 12500 shows as "12,500". Other items show their name centered at size 32.
		if (item_kind == EN_ITEM_KIND.EN_ITEM_POINT || item_kind == EN_ITEM_KIND.EN_ITEM_TICKET)
		{
			ItemNameLabel.fontSize = 44;
			ItemNameLabel.maxLineCount = 1;	//初期化してある方がいいかな
			ItemNameLabel.text = string.Format("{0:#,##0}", num);
			ItemNameLabel.alignment = NGUIText.Alignment.Right;
			ItemIconSprite.gameObject.SetActive(true);

			ItemIconSprite.spriteName = PDataMSc.ExItemData.param[(int)item_kind].IconName;
		}
		else
		{
			ItemNameLabel.fontSize = 32;
			ItemNameLabel.text = PDataMSc.ExItemData.param[(int)item_kind].Name;
			ItemNameLabel.alignment = NGUIText.Alignment.Center;
			ItemIconSprite.spriteName = PDataMSc.ExItemData.param[(int)item_kind].IconName;
			ItemIconSprite.gameObject.SetActive(true);
		}

		//見る前２見た後３見終わった後
		if (mkind >= EN_MISSIONVIEW_KIND.ON)
		{
			//黄色にしようかな
			UnderSprite.color = Color.yellow;
			// ON and any later kind turn the row yellow and show the star; OFF leaves the colors
			// and star as they are.
			HoushuuTextLabel.color = Color.yellow;
			ItemNameLabel.color = Color.yellow;
			MissionLabel.color = Color.yellow;

			StarObj.SetActive(true);
			if (mkind == EN_MISSIONVIEW_KIND.AC_ON)
			{
				// AC_ON also starts the star's rotation tween, enlarges it to 1.2 and hides the
				// back star.
				StarObj.GetComponent<TweenRotation>().enabled = true;
				StarObj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
				BackStarObj.SetActive(false);
			}

		}
	}
}
