/*
 * Fills five mission rows for one area from the area's reward data and the player's mission flags
 * for that area.
 */
using UnityEngine;

public class MissionDialogScript : PopupScript
{
	public MissionViewScript[]		MissionSc;
	PlayerDataManagerScript			PDataMSc;

	/// <summary>
	/// One text per mission, matching the five rows and the five flags.
	/// </summary>
	string[]						MissionText =
	{
		"1回クリアする",
		"金貨を10枚取得する",
		"ダメージを受けないでクリアする",
		"Challenge Lv1をクリアする",
		"Challenge Lv3をクリアする",
	};

	void Awake()
	{
		PDataMSc = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance;
	}

	public void SetMissionDialog(int area_no, bool ac_flg)
	{
		Entity_AreaData.Param				pArea = PDataMSc.ExAreaData.param[area_no];
		bool[]								missions = new[]{PDataMSc.GameData.AreaMission[area_no].M1,
															PDataMSc.GameData.AreaMission[area_no].M2,
															PDataMSc.GameData.AreaMission[area_no].M3,
															PDataMSc.GameData.AreaMission[area_no].M4,
															PDataMSc.GameData.AreaMission[area_no].M5,
														};

		for (int i = 0; i < 5; i++)
		{
			// When ac_flg is set, a pending MissionClearView flag shows the row in its
			// just-cleared state and is then reset, so that state appears once. Otherwise cleared
			// missions show ON and the rest show OFF.
			if (ac_flg && PDataMSc.MissionClearView[i])
			{
				MissionSc[i].SetMission(pArea.MissionItem[i], pArea.MissionItemNum[i], EN_MISSIONVIEW_KIND.AC_ON, MissionText[i]);
				PDataMSc.MissionClearView[i] = false;
			}
			else if (missions[i])
			{
				MissionSc[i].SetMission(pArea.MissionItem[i], pArea.MissionItemNum[i], EN_MISSIONVIEW_KIND.ON, MissionText[i]);
			}
			else
			{
				MissionSc[i].SetMission(pArea.MissionItem[i], pArea.MissionItemNum[i], EN_MISSIONVIEW_KIND.OFF, MissionText[i]);
			}
		}
	}
}
