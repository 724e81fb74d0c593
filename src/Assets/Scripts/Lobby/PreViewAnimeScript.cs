/*
 * Sets up a SpriteStudio preview of the player in the lobby. SetPlayerAnime stores the animation
 * roots, a base flag, a skin kind and skin data, then starts SetAnimation. That coroutine resolves
 * part IDs and cell indexes by name and either takes the hair type from the skin data or swaps in
 * a skin texture. It then hides all three roots for one frame, plays the run animation and applies
 * skin and weapon visibility. Every later show, hide or cell change reads AnimePartsID and
 * AnimeCellID, so those calls depend on the coroutine having filled them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ロビーに配置されてるプレイヤーのアニメーション管理.
/// </summary>
public class PreViewAnimeScript : MonoBehaviour {
	/// <summary>
	/// Holds the body root and both arm roots; set by SetPlayerAnime.
	/// </summary>
	private SsAnimePointScript SsAnimePointSc;
	/// <summary>
	/// Part IDs in PartsNames order, read by indexing with the integer value of EN_ANIME_PARTS, so
	/// both orders must agree.
	/// </summary>
	private List<int> AnimePartsID;
	/// <summary>
	/// Cell indexes from cell map 1 in CellNames order; SetAnimeParts indexes it with
	/// EN_ANIME_CELL_KIND values.
	/// </summary>
	private List<int> AnimeCellID;
	/// <summary>
	/// Cell indexes from cell map 3 in BukiCellNames order.
	/// </summary>
	private List<int> BukiCellID;
	private string[] PartsNames = {
		"HAIR_ponite",
		"HAIR_short",
		"HAIR_twin",
		"HAIR_long",
		"HAT",
		"EAR_right",
		"EAR_left",
		"BACK",
		"TAIL",
		"ahoge",
		"RPG_bullet",
		"Gun",
		"SW_saya",
		"SW"
	};
	
	private string[] CellNames = {
		"HAT_ribbon",
		"HAT_dinosaur",
		"HAT_head_phone",
		"HAT_angel",
		"EAR_cat",
		"EAR_fox",
		"EAR_devil",
		"BACK_bear",
		"BACK_dinosaur",
		"BACK_bag",
		"BACK_devil",
		"BACK_angel",
		"TAIL_smart",
		"TAIL_fox",
		"TAIL_dinosaur",
		"TAIL_devil"
	};

	private string[] BukiCellNames = {
		"HG",
		"HG_kousen",
		"HG_flower",
		"AR",
		"AR_trumpet",
		"AR_cat",
		"RL",
		"RL_kanoke",
		"RL_tuna",
		"HG2",
		"HG2_sh",
		"RD",
		"SW",
		"SW_saya",
		"HG_horagai",
		"HG_gold",
		"AR_dragon",
		"AR_gold",
		"HG2_revolver",
		"HG2_gold",
		"RD_star",
		"RD_gold",
		"SW_bankasa",
		"SW_saya_bankasa",
		"SW_gold",
		"SW_saya_gold",
		"RL_machine",
		"RL_gold",
		"RPG_bullet",
		"RPG_bullet_gold"
	};
	private Material[] MaterialTableChange;
	private Material[] MaterialTableRootParts;
	/// <summary>
	/// Material table index returned by IndexGetMaterial(1); SkinChange writes the new materials
	/// starting there.
	/// </summary>
	private int IndexTableMaterial;
	private Material[] RightMaterialTableRootParts;
	private Material[] LeftMaterialTableRootParts;
	/// <summary>
	/// Only set when BaseFlg is true; SetAnimeHair reads it.
	/// </summary>
	private EN_HAIR_TYPE Active_HairType;
	private bool BaseFlg = false;
	private EN_SKIN_KIND SkinKind;
	private Entity_SkinAnimeData.Param ExSkinData;


	private void Awake() {
		AnimePartsID = new List<int>();
		AnimeCellID = new List<int>();
		BukiCellID = new List<int>();
	}


	/// <summary>
	/// アニメのセット.
	/// </summary>
	/// <param name="anime_obj">Anime object.</param>
	/// <param name="base_flg">If set to <c>true</c> base flg.</param>
	/// <param name="skind">Skind.</param>
	/// <param name="ex_skindata">Ex skindata.</param>
	public void SetPlayerAnime(GameObject anime_obj, bool base_flg, EN_SKIN_KIND skind, Entity_SkinAnimeData.Param ex_skindata) {
		SsAnimePointSc = anime_obj.GetComponent<SsAnimePointScript>();
		BaseFlg = base_flg;
		SkinKind = skind;
		ExSkinData = ex_skindata;
		// The setup runs as a coroutine because it waits one frame between hiding and showing the
		// roots.
		StartCoroutine(SetAnimation());
	}
	private IEnumerator SetAnimation() {
		// Clearing first lets a repeat call rebuild the lookups without duplicate entries.
		AnimePartsID.Clear();
		AnimeCellID.Clear();
		BukiCellID.Clear();

		for (int i = 0; i < PartsNames.Length; i++) {
			AnimePartsID.Add(SsAnimePointSc.SSRoot_Hontai.IDGetParts(PartsNames[i]));
		}

		// Cell map 1 is searched for CellNames and cell map 3 for BukiCellNames.
		Library_SpriteStudio.Data.CellMap InstanceDataCellMap = SsAnimePointSc.SSRoot_Hontai.DataCellMap.DataGetCellMap(1);
		Library_SpriteStudio.Data.CellMap InstanceDataBukiCellMap = SsAnimePointSc.SSRoot_Hontai.DataCellMap.DataGetCellMap(3);
		
		for (int i = 0; i < CellNames.Length; i++) {
			AnimeCellID.Add(InstanceDataCellMap.IndexGetCell(CellNames[i]));
		}

		for (int i = 0; i < BukiCellNames.Length; i++) {
			BukiCellID.Add(InstanceDataBukiCellMap.IndexGetCell(BukiCellNames[i]));
		}

		if (BaseFlg) {
			Active_HairType = ExSkinData.HairType;
		} else {
			string skin_tx = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.ExSkinAnimeData.param[(int)SkinKind].TextureName;
			// "NON" in the skin table means no texture swap for that kind.
			if (skin_tx != "NON") {
				SkinChange(skin_tx);
			}
		}

		// Every root is hidden with -1 as the part ID, left that way for one frame, then shown
		// again just before the animation starts.
		SsAnimePointSc.SSRoot_ArmRight.HideSetForce(-1, true,true);
		SsAnimePointSc.SSRoot_ArmLeft.HideSetForce(-1, true,true);
		SsAnimePointSc.SSRoot_Hontai.HideSetForce(-1, true,true);
		
		yield return null;
		
		SsAnimePointSc.SSRoot_ArmRight.HideSetForce(-1, false,true);
		SsAnimePointSc.SSRoot_ArmLeft.HideSetForce(-1, false,true);
		SsAnimePointSc.SSRoot_Hontai.HideSetForce(-1, false,true);
		// PlayAnimation runs before SetPlayerAnimeSkin, so the part visibility set there comes
		// after the animation is chosen.
		PlayAnimation();
		SetPlayerAnimeSkin();

		yield return null;
	}
	private void PlayAnimation() {
		// The body plays the run animation and both arms play their handgun animation, each looked
		// up by name.
		int playindex = SsAnimePointSc.SSRoot_Hontai.IndexGetAnimation("anime_Run");
		SsAnimePointSc.SSRoot_Hontai.AnimationPlay(playindex);
		
		playindex = SsAnimePointSc.SSRoot_ArmRight.IndexGetAnimation("arm_right_HG");
		SsAnimePointSc.SSRoot_ArmRight.AnimationPlay(playindex,1);
		playindex = SsAnimePointSc.SSRoot_ArmLeft.IndexGetAnimation("arm_left_HG");
		SsAnimePointSc.SSRoot_ArmLeft.AnimationPlay(playindex,1);
	}


	/// <summary>
	/// スキンの変更.
	/// </summary>
	/// <param name="tx_name">Tx name.</param>
	public void SkinChange(string tx_name) {
		// The texture is loaded from Resources by name and wrapped in a one-entry array for the
		// library's table builder.
		Texture2D Texture2DBase = Resources.Load(tx_name) as Texture2D;
		Texture2D[] Texture2DList = new [] { Texture2DBase };
		MaterialTableChange = Library_SpriteStudio.Utility.TableMaterial.Create(Texture2DList);
		IndexTableMaterial = Library_SpriteStudio.Utility.TableMaterial.IndexGetMaterial(1);
		MaterialTableRootParts = SsAnimePointSc.SSRoot_Hontai.TableMaterial;
		RightMaterialTableRootParts = SsAnimePointSc.SSRoot_ArmRight.TableMaterial;
		LeftMaterialTableRootParts = SsAnimePointSc.SSRoot_ArmLeft.TableMaterial;
		// Each of the CountTextureBlock new materials is written into the same slots, starting at
		// IndexTableMaterial, in the body's and both arms' material tables.
		for(int i=0; i<Library_SpriteStudio.Utility.TableMaterial.CountTextureBlock; ++i)
		{
			MaterialTableRootParts[IndexTableMaterial + i] = MaterialTableChange[i];
			RightMaterialTableRootParts[IndexTableMaterial + i] = MaterialTableChange[i];
			LeftMaterialTableRootParts[IndexTableMaterial + i] = MaterialTableChange[i];
		}
	}


	/// <summary>
	/// プレイヤーアニメのスキン設定.
	/// </summary>
	private void SetPlayerAnimeSkin() {
		// Hair and decorations are applied only for the base flag; the weapon parts below are
		// hidden in every case.
		if (BaseFlg) {
			// スキン設定.
			SetAnimeHair();
			SetAnimePartsAll();
		}
		// 武器.
		SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.GUN], true, false);
		SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.SW], true, false);
		SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.SW_SAYA], true, false);
	}


	/// <summary>
	/// 髪形チェンジ.
	/// </summary>
	private void SetAnimeHair() {
		// Exactly one of the four hair parts is left visible; any hair type other than short, twin
		// or long falls to HAIR_PONITE.
		if (Active_HairType == EN_HAIR_TYPE.HAIR_SHORT) {
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_SHORT], false, true);
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_TWIN], true, true);
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_LONG], true, true);
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_PONITE], true, true);
		} else if (Active_HairType == EN_HAIR_TYPE.HAIR_TWIN) {
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_TWIN], false, true);
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_SHORT], true, true);
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_LONG], true, true);
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_PONITE], true, true);
		} else if (Active_HairType == EN_HAIR_TYPE.HAIR_LONG) {
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_LONG], false, true);
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_SHORT], true, true);
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_TWIN], true, true);
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_PONITE], true, true);
		} else {
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_PONITE], false, true);
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_SHORT], true, true);
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_TWIN], true, true);
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_LONG], true, true);
		}
	}


	/// <summary>
	/// プレイヤーのアニメ装飾セット.
	/// </summary>
	private void SetAnimePartsAll() {
		// Slots 0 to 3 of ExSkinData.OnAnimeCell map to the ears, hat, back and tail.
		SetAnimeParts(0,EN_ANIME_PARTS.EAR_LEFT);
		SetAnimeParts(1,EN_ANIME_PARTS.HAT);
		SetAnimeParts(2,EN_ANIME_PARTS.BACK);
		SetAnimeParts(3,EN_ANIME_PARTS.TAIL);
	}


	/// <summary>
	/// アニメの装飾セット.
	/// </summary>
	/// <param name="bui_no">Bui no.</param>
	/// <param name="parts">Parts.</param>
	private void SetAnimeParts(int bui_no, EN_ANIME_PARTS parts) {
		// A NON slot hides the part, and for the ear slot the right ear is hidden along with the
		// left.
		if (ExSkinData.OnAnimeCell[bui_no] == EN_ANIME_CELL_KIND.NON) {
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)parts], true, false);
			if (parts == EN_ANIME_PARTS.EAR_LEFT) {
				SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.EAR_RIGHT], true, false);
			}
			if (parts == EN_ANIME_PARTS.HAT) {
				SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.AHOGE], false, false);	//帽子がない時だけアホ毛
			}
		} else {
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)parts], false, false);
			// The slot's EN_ANIME_CELL_KIND value indexes AnimeCellID, so that enum's order must
			// follow CellNames; the cell is taken from cell map 1.
			SsAnimePointSc.SSRoot_Hontai.CellChange(AnimePartsID[(int)parts], 1, AnimeCellID[(int)ExSkinData.OnAnimeCell[bui_no]], false);
			if (parts == EN_ANIME_PARTS.EAR_LEFT) {
				SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.EAR_RIGHT], false, false);
				// The right ear reuses the left ear slot's cell, so one slot drives both ears.
				SsAnimePointSc.SSRoot_Hontai.CellChange(AnimePartsID[(int)EN_ANIME_PARTS.EAR_RIGHT], 1, AnimeCellID[(int)ExSkinData.OnAnimeCell[bui_no]], false);
			}
			if (parts == EN_ANIME_PARTS.HAT) {
				// A worn hat hides AHOGE, the counterpart of the NON branch.
				SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.AHOGE], true, false);
			}
		}
	}
}
