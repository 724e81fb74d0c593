/*
 * Drives the katana attack animation, a SpriteStudio instance created under SAnimeObj.
 * SetKatanaAnime instantiates it and starts SetAnimation, which resolves part IDs and cell indices
 * by name, registers the play-end callback, applies the skin and then hides the roots.
 * StartKatanaAction must come after that setup; it shows the main root, plays "anime_Run_SW2" and
 * reapplies hair, parts and weapon cells. The ID lists fill in the same order as their name
 * arrays, and the enum casts used elsewhere as indices rely on that order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MoreMountains.InfiniteRunnerEngine;
using static Library_SpriteStudio.KeyFrame;
using static Library_SpriteStudio.Data;
using static Library_SpriteStudio.Utility ;


public class KatanaPlayerControlScript : MonoBehaviour
{
	private SsAnimePointScript SsAnimePointSc;
	public GameObject SAnimeObj; 
	
	private Jumper PlayerJumper;
	
	/// <summary>
	/// Each name's ID goes into AnimePartsID at the same position, so (int)EN_ANIME_PARTS values
	/// must follow this order.
	/// </summary>
	private string[] PartsNames = {"HAIR_ponite","HAIR_short",
		"HAIR_twin","HAIR_long","HAT","EAR_right","EAR_left",
		"BACK","TAIL","ahoge","RPG_bullet","Gun","SW_saya","SW"};	//パーツの数
	
	private List<int> AnimePartsID;	//パーツ番号
	
	
	/// <summary>
	/// These names are looked up in cell map 1, and SetAnimeParts writes them with that same map
	/// number.
	/// </summary>
	private string[] CellNames = {"HAT_ribbon","HAT_dinosaur",
		"HAT_head_phone","HAT_angel","EAR_cat","EAR_fox","EAR_devil",
		"BACK_bear","BACK_dinosaur","BACK_bag","BACK_devil","BACK_angel",
		"TAIL_smart","TAIL_fox","TAIL_dinosaur","TAIL_devil"};
	
	private List<int> AnimeCellID;      // アニメ番号
	
	
	/// <summary>
	/// The sheath cell is read at cell_kind+1, so each blade name must come directly before its
	/// sheath, as "SW" (12) does before "SW_saya" (13).
	/// </summary>
	private string[] BukiCellNames = {
		"HG","HG_kousen","HG_flower","AR","AR_trumpet",
		"AR_cat","RL","RL_kanoke","RL_tuna","HG2","HG2_sh","RD",
		"SW","SW_saya","HG_horagai","HG_gold","AR_dragon","AR_gold",
		"HG2_revolver","HG2_gold","RD_star","RD_gold",
		"SW_bankasa","SW_saya_bankasa","SW_gold","SW_saya_gold",
		"RL_machine","RL_gold","RPG_bullet","RPG_bullet_gold"};
	
	private List<int> BukiCellID;
	
	private Material[] MaterialTableChange;					// マテリアルテーブル
	
	private Material[] MaterialTableRootParts;				// マテリアルテーブル
	/// <summary>
	/// Start slot in the root material tables where SkinChange writes its new materials.
	/// </summary>
	private int IndexTableMaterial;			
	
	private Material[] RightMaterialTableRootParts;				// マテリアルテーブル
	
	private Material[] LeftMaterialTableRootParts;				// マテリアルテーブル
	
	/// <summary>
	/// Hair style read from the Jumper in SetAnimation. SetAnimeHair uses it only when BaseAnimeFlg
	/// is set.
	/// </summary>
	private EN_HAIR_TYPE Active_HairType;
	
	void Awake()
	{
		AnimePartsID = new List<int>();	//パーツ番号
		
		AnimeCellID = new List<int>();  // アニメ番号
		
		BukiCellID = new List<int>();
	}
	
	/// <summary>
	/// jumper_obj must carry a Jumper. The coroutine started here reads its BaseAnimeFlg and
	/// SkinAnimeD.
	/// </summary>
	public void SetKatanaAnime(GameObject pre_go,GameObject jumper_obj)
	{
		PlayerJumper = jumper_obj.GetComponent<Jumper>();
		
		GameObject go = (GameObject)Instantiate(pre_go,SAnimeObj.transform);
		
		// The animation sits 20 units to the right of SAnimeObj at unit scale.
		go.transform.localPosition = new Vector3(20.0f,0,0);
		go.transform.localScale = Vector3.one;
		
		SsAnimePointSc = go.GetComponent<SsAnimePointScript>();
		
		StartCoroutine(SetAnimation());
		
	}
	
	private IEnumerator SetAnimation()
	{
		
		int ichi = 0;
		
		// The lists are cleared first, so repeated setup does not append a second set of IDs.
		AnimePartsID.Clear();
		AnimeCellID.Clear();
		BukiCellID.Clear();
		
		for(ichi = 0; ichi < PartsNames.Length; ichi++)
		{
			AnimePartsID.Add(SsAnimePointSc.SSRoot_Hontai.IDGetParts(PartsNames[ichi]));
		}
		
		CellMap InstanceDataCellMap;
		
		//ID設定
		InstanceDataCellMap = SsAnimePointSc.SSRoot_Hontai.DataCellMap.DataGetCellMap(1);
		
		CellMap InstanceDataBukiCellMap;
		// The weapon cell map is 2 on SKY stages and 3 otherwise. SetPlayerAnimeSkin picks the
		// same number, because BukiCellID holds indices from this map.
		if(RunGameManager.Instance.NowStageKind == EN_STAGE_KIND.SKY)
		{
			InstanceDataBukiCellMap = SsAnimePointSc.SSRoot_Hontai.DataCellMap.DataGetCellMap(2);
		}
		else
		{
			InstanceDataBukiCellMap = SsAnimePointSc.SSRoot_Hontai.DataCellMap.DataGetCellMap(3);
		}
		
		for(ichi = 0; ichi < CellNames.Length; ichi++)
		{
			AnimeCellID.Add(InstanceDataCellMap.IndexGetCell(CellNames[ichi]));
		}
		
		for(ichi = 0; ichi < BukiCellNames.Length; ichi++)
		{
			BukiCellID.Add(InstanceDataBukiCellMap.IndexGetCell(BukiCellNames[ichi]));
		}
		
		// 終了時呼び出される関数登録
		SsAnimePointSc.SSRoot_Hontai.FunctionPlayEnd = new Library_SpriteStudio.FunctionCallBackPlayEnd(FunctionCallBackPlayEnd);
		
		// With BaseAnimeFlg the hair type is stored for SetAnimeHair. Otherwise the skin texture
		// is looked up from CosItem, then its skin kind, and applied unless the name is "NON".
		if(PlayerJumper.BaseAnimeFlg)
		{
			Active_HairType = PlayerJumper.SkinAnimeD.HairType;
		}
		else
		{
			EN_SKIN_KIND skin_kind = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.ExItemData.param[(int)RunGameManager.Instance.PlayerData.CosItem].SkinKind;
			
			string skin_str = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.ExSkinAnimeData.param[(int)skin_kind].TextureName;
			
			if(skin_str != "NON")
			{
				SkinChange(skin_str);
			}
		}
		
		// The code waits one frame before applying cells and visibility.
		yield return null;
		
		SetPlayerAnimeSkin();
		
		// All three roots end up hidden, and StartKatanaAction reactivates only SSRoot_Hontai.
		SsAnimePointSc.SSRoot_Hontai.gameObject.SetActive(false);
		SsAnimePointSc.SSRoot_ArmRight.gameObject.SetActive(false);
		SsAnimePointSc.SSRoot_ArmLeft.gameObject.SetActive(false);
	}
	
	
	
	/// <summary>
	/// キャラクターSkin変更
	/// </summary>
	/// <param name="tx_name"> テクスチャネーム</param>
	public void SkinChange(string tx_name)
	{
		// The texture is loaded through Resources by name and wrapped in a one-element table for
		// TableMaterial.Create.
		Texture2D changeTex = Resources.Load(tx_name) as Texture2D;
		
		Texture2D[] tableTexture = new Texture2D[] {
			changeTex
		};
		
		// 新規テーブルの作成
		MaterialTableChange = TableMaterial.Create(tableTexture);
		
		// マテリアル開始位置の取得
		IndexTableMaterial = TableMaterial.IndexGetMaterial(1);

		// 指定位置にセット．
		MaterialTableRootParts = SsAnimePointSc.SSRoot_Hontai.TableMaterial;
		
		RightMaterialTableRootParts = SsAnimePointSc.SSRoot_ArmRight.TableMaterial;
		
		LeftMaterialTableRootParts = SsAnimePointSc.SSRoot_ArmLeft.TableMaterial;
		
		// The same CountTextureBlock materials go into the body and both arm root tables, from
		// IndexTableMaterial onward.
		for (int ichi = 0; ichi < TableMaterial.CountTextureBlock; ichi++) {
			MaterialTableRootParts [IndexTableMaterial + ichi] = MaterialTableChange [ichi];
			RightMaterialTableRootParts[IndexTableMaterial + ichi] = MaterialTableChange [ichi];
			LeftMaterialTableRootParts[IndexTableMaterial + ichi] = MaterialTableChange [ichi];
		}
		
	}
	
	public void StartKatanaAction(Vector3 pos)
	{
		
		// The object moves to pos before the body root is shown and the run animation starts.
		gameObject.transform.position = pos;
		
		SsAnimePointSc.SSRoot_Hontai.gameObject.SetActive(true);
		
		int anime_ichi = SsAnimePointSc.SSRoot_Hontai.IndexGetAnimation("anime_Run_SW2");
		
		SsAnimePointSc.SSRoot_Hontai.AnimationPlay(anime_ichi);
		
		SetPlayerAnimeSkin();
	}
	
	
	/// <summary>
	/// プレイヤーのスキンセット
	/// </summary>
	private void SetPlayerAnimeSkin()
	{
		// Hair and accessory parts are set only when BaseAnimeFlg is set on a SKY stage.
		if(PlayerJumper.BaseAnimeFlg && RunGameManager.Instance.NowStageKind == EN_STAGE_KIND.SKY)
		{
			SetAnimeHair();
			
			SetAnimePartsAll();
		}
		
		//プレイヤーの武器情報設定
		EN_BUKI_KIND head_buki = RunGameManager.Instance.GetActiveBuki();
		
		// The GUN part is always hidden, so only the sword and sheath show the weapon.
		SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.GUN],true);
		
		EN_BUKI_CELL_KIND cell_kind = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.ExBukiData.param[(int)head_buki].AnimeCellName;
		
		int buki_cellmap_no = 3;
		
		if(RunGameManager.Instance.NowStageKind == EN_STAGE_KIND.SKY)
		{
			buki_cellmap_no = 2;
		}
		
		// The blade takes cell cell_kind of the weapon map, and the sheath takes cell_kind+1.
		SsAnimePointSc.SSRoot_Hontai.CellChange(AnimePartsID[(int)EN_ANIME_PARTS.SW],buki_cellmap_no,BukiCellID[(int)cell_kind],false);
		
		SsAnimePointSc.SSRoot_Hontai.CellChange(AnimePartsID[(int)EN_ANIME_PARTS.SW_SAYA],buki_cellmap_no,BukiCellID[(int)cell_kind+1],false);	
	}
	
	private void SetAnimePartsAll()
	{
		
		// Slots 0 to 3 of OnAnimeCell map to ear, hat, back and tail in this order.
		SetAnimeParts(0,EN_ANIME_PARTS.EAR_LEFT);
		SetAnimeParts(1,EN_ANIME_PARTS.HAT);
		
		SetAnimeParts(2,EN_ANIME_PARTS.BACK);
		SetAnimeParts(3,EN_ANIME_PARTS.TAIL);
		
	}
	
	private void SetAnimeParts(int bui_no, EN_ANIME_PARTS parts)
	{
		// A NON slot hides the part. Any other value shows it and sets its cell from map 1.
		if(PlayerJumper.SkinAnimeD.OnAnimeCell[bui_no]
				 == EN_ANIME_CELL_KIND.NON)
		{
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)parts],true);
								
			if(parts == EN_ANIME_PARTS.EAR_LEFT)
			{
				SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.EAR_RIGHT],true);
			}
			
			if(parts == EN_ANIME_PARTS.HAT)
			{
				SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.AHOGE],false);	//帽子がない時だけアホ毛
			}
		}
		else
		{
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)parts],false);
			
			SsAnimePointSc.SSRoot_Hontai.CellChange(AnimePartsID[(int)parts],1,
				AnimeCellID[(int)PlayerJumper.SkinAnimeD.OnAnimeCell[bui_no]],false);
			
			// The left-ear slot also controls the right ear, which gets the same visibility and
			// cell.
			if(parts == EN_ANIME_PARTS.EAR_LEFT)
			{
				SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.EAR_RIGHT],false);
				
				SsAnimePointSc.SSRoot_Hontai.CellChange(AnimePartsID[(int)EN_ANIME_PARTS.EAR_RIGHT],1,
					AnimeCellID[(int)PlayerJumper.SkinAnimeD.OnAnimeCell[bui_no]],false);
			}
			
			if(parts == EN_ANIME_PARTS.HAT)
			{
				// While a hat is shown, the AHOGE part is hidden.
				SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.AHOGE],true);
			}
		}
	}
	
	
	private void SetAnimeHair()
	{
		// Exactly one hair part is shown and the other three are hidden. Any hair type other than
		// short, twin or long falls through to ponite.
		if(Active_HairType == EN_HAIR_TYPE.HAIR_SHORT)
		{
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_SHORT],false,true);
			
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_TWIN],true,true);
			
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_LONG],true,true);
			
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_PONITE],true,true);
		}
		else if(Active_HairType == EN_HAIR_TYPE.HAIR_TWIN)
		{
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_TWIN],false,true);
			
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_SHORT],true,true);
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_LONG],true,true);
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_PONITE],true,true);
		}
		else if(Active_HairType == EN_HAIR_TYPE.HAIR_LONG)
		{
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_LONG],false,true);
			
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_SHORT],true,true);
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_TWIN],true,true);
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_PONITE],true,true);
		}
		else
		{
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_PONITE],false,true);
			
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_SHORT],true,true);
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_TWIN],true,true);
			SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_LONG],true,true);
		}
	}

	/// <summary>
	///  アニメ再生終了時呼ばれる
	/// </summary>
	/// <returns>true</returns>
	/// <param name="InstanceRoot">再生したインスタンス</param>
	/// <param name="ObjectControl">コントロールしているオブジェクト</param>
	public bool FunctionCallBackPlayEnd(Script_SpriteStudio_Root InstanceRoot, GameObject ObjectControl)
	{
		// Once the animation ends, the body root is hidden 0.2 s later through HideAnime. The
		// method returns true.
		Invoke("HideAnime", 0.2f);
		return(true);
	}
	
	
	private void HideAnime()
	{
		SsAnimePointSc.SSRoot_Hontai.gameObject.SetActive(false);
	}
}
