/*
 * Drives an equipment-selection panel with three modes: costume, hand gun and six weapon tabs. The
 * public Select* entry points fill NonUseSelect and CheckItemKind. They then call SetActiveSelect,
 * which sets the titles and visibility, redraws the tab icons and rebuilds the scrolling list of
 * owned items of the chosen type. Each list row reports taps back through CallBack_ItemButtonOn,
 * which equips the item and moves the check mark, and in costume mode also rebuilds the preview
 * model. The six tab buttons switch tabs only after their guards pass.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemSoubiScript : MonoBehaviour
{
	//「COS」「AR」「FG」「MG」「RD」「SW」アイコンの Release / Active 表示用
	public UISprite[]			KindSprites;
	public UILabel				KindTitleLabel;

	/// <summary>
	/// Only its presence and its StoryTextFlg are used, to decide whether the costume preview is
	/// shown.
	/// </summary>
	GameObject					ResultObj;
	PlayerDataManagerScript		PDataMSc;
	/// <summary>
	/// Tab currently shown; each tab button ignores a press on this tab.
	/// </summary>
	EN_SOUBI_SELECT_KIND		ActiveSelect;
	/// <summary>
	/// One flag per weapon tab. SelectWp sets it true for every tab whose type differs from the
	/// pressed weapon. The tab buttons accept a press only where it is true, and SetActiveIcon dims
	/// unlocked tabs where it is false.
	/// </summary>
	bool[]						NonUseSelect;
	/// <summary>
	/// True means the tab shows the lock sprite and its button ignores presses; filled once in
	/// Awake.
	/// </summary>
	bool[]						LockSelect;				//武器のロック状態を取得する用(ゲーム内プレーヤーデータは使わずに武器ギャラリーの解放状況をみて判断する)

	public UIScrollView			ScrollView;
	public UIPanel				ScrollPanel;
	/// <summary>
	/// Rows currently in the list; ItemScrollView destroys and clears them before adding new ones.
	/// </summary>
	List<GameObject>			ScrollObjList;
	public GameObject			PreItemChangeObj;

	System.Action<bool>			BackButtonCallBack;			//カメラ切り替えアニメ後に呼ばれるコールバック

	public EquipmentScript		EquipmentSc;				//装備武器を反映させるためのスクリプト
	/// <summary>
	/// Item marked as equipped in the list and, in costume mode, the costume shown by the preview
	/// model; starts as EN_NON_ITEM.
	/// </summary>
	EN_ITEM_KIND				CheckItemKind;
	EN_SELECT_KIND				SelectKind;					//武器セレクト画面から戻る時装備を反映させるための用途で使う

	public GameObject			SelectViewObj;				//サブ武器以外のときは非表示にする


	public UILabel				TitleLabel;
	public UISprite				ScrollFrontSp;
	public UISprite				ScrollBackSp;

	public GameObject			SubTitleObj;

	public GameObject			PreAnimeObj;				//コスチューム以外のとき非表示にするのでオブジェクトを1個中間につける。
	public GameObject			AnimeView;					//アニメ表示する場所(シルエットプレイヤーは既にシーンに配置してあるのでここに移動させる)
	[HideInInspector] public GameObject		PlayerAnimeObj;	//プレビュー用プレイヤーモデル

	public ItemChangeScript		ItemChSc;					//コスの装備設定に使うので直接呼び出す
	/// <summary>
	/// Weapon slot number passed to SelectWp; shown in the title as "WEAPON n" and used to pick the
	/// badge sprite.
	/// </summary>
	int							WeponNo;

	public UISprite				OtherSetBukiSp;				//サブウエポンと通常武器で変えたい時に使う

	string[] SelectIconSpName =
	{
		"tab_AR",
		"tab_FD",
		"tab_HG2",
		"tab_RD",
		"tab_SW",
		"tab_RL",
	};

	string[] KindTitleString =
	{
		"ASSAULT RIFLE",
		"DESSERT",
		"MAGIC GUN",
		"ROD",
		"SWORD",
		"ROCKET LAUNCHER",
		"LIST",
		"LIST",
	};

	/// <summary>
	/// ItemScrollView indexes this with the int value of EN_SOUBI_SELECT_KIND, so the entry order
	/// must follow that enum. The first six entries also line up with KindSprites.
	/// </summary>
	EN_ITEM_TYPE[] SelectItemTypes =
	{
		EN_ITEM_TYPE.EN_AR_TYPE,
		EN_ITEM_TYPE.EN_OY_TYPE,
		EN_ITEM_TYPE.EN_RS_TYPE,
		EN_ITEM_TYPE.EN_RD_TYPE,
		EN_ITEM_TYPE.EN_SW_TYPE,
		EN_ITEM_TYPE.EN_RL_TYPE,
		EN_ITEM_TYPE.EN_SKIN_TYPE,//これは使わないよ
		EN_ITEM_TYPE.EN_HG_TYPE,
	};

	void Awake()
	{
		ScrollObjList = new List<GameObject>();
		ResultObj = GameObject.Find("ResultManager");	//判定したいだけだからシングルトンにはしない
		PDataMSc = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance;

		// Six entries, one per weapon tab, matching the loops that run i from 0 to 5.
		NonUseSelect = new bool[6];
		LockSelect = new bool[6];

		CheckItemKind = EN_ITEM_KIND.EN_NON_ITEM;

		// PDataMSc must already be assigned here, since SetLockSelect queries it.
		SetLockSelect();
	}

	//コスチュームボタン呼び出し
	public void SelectCostume(EN_ITEM_KIND set_item)
	{
		// With every flag false, no weapon tab button passes its NonUseSelect guard while the
		// costume list is shown.
		for (int i = 0; i < 6; i++)
		{
			NonUseSelect[i] = false;	//コスチュームタブは全て使えるので
		}

		CheckItemKind = set_item;
		SetActiveSelect(EN_SOUBI_SELECT_KIND.COS);
	}

	//ハンドガンボタン呼び出し
	public void SelectHG(EN_ITEM_KIND set_item)
	{
		for (int i = 0; i < 6; i++)
		{
			NonUseSelect[i] = false;	//鉄砲タブは全て使えるので
		}

		CheckItemKind = set_item;
		SetActiveSelect(EN_SOUBI_SELECT_KIND.HG);
	}

	//武器ボタン呼び出し
	public void SelectWp(EN_ITEM_TYPE itype, EN_ITEM_KIND set_item, EN_ITEM_TYPE ac_type, int no)
	{
		// Stays -1 when no tab's type equals ac_type.
		int		ActiveNo = -1;
		WeponNo = no;

		OtherSetBukiSp.gameObject.SetActive(false);

		//押した武器のアクティブのものを1としてあとは0にしてゆく
		//現在装備中のものをアクティブにする
		for (int i = 0; i < 6; i++)
		{
			NonUseSelect[i] = false;

			// Example: a rod-type itype with a sword-type ac_type sets the flags true for tabs 0,
			// 1, 2, 4 and 5 and false for tab 3. The badge goes over tab 3, and ActiveNo becomes
			// 4, so the sword tab opens.
			if (itype != SelectItemTypes[i])
			{
				NonUseSelect[i] = true;	//押した武器以外は無効
			}
			else
			{
				// Slot 2 shows the weapon1 badge; any other slot number shows the weapon2 badge.
				if (WeponNo == 2)
				{
					OtherSetBukiSp.spriteName = "badge_weapon1";
				}
				else
				{
					OtherSetBukiSp.spriteName = "badge_weapon2";
				}

				OtherSetBukiSp.gameObject.SetActive(true);
				// The badge takes the icon's world position, then its local y is raised by 5 so it
				// sits just above the icon.
				OtherSetBukiSp.gameObject.transform.position = KindSprites[i].gameObject.transform.position;
				Vector3	p = OtherSetBukiSp.gameObject.transform.localPosition;
				p.y += 5.0f;
				OtherSetBukiSp.gameObject.transform.localPosition = p;
			}

			if (ac_type == SelectItemTypes[i])
			{
				ActiveNo = i;
			}
		}

		CheckItemKind = set_item;

		//武器の設定
		if (ActiveNo == -1)
		{
			SetActiveSelect(EN_SOUBI_SELECT_KIND.AR);	//装備がない場合はARにする
		}
		else
		{
			// ActiveNo is a tab index from 0 to 5 cast to the enum, so the first six enum values
			// must follow the tab order.
			SetActiveSelect((EN_SOUBI_SELECT_KIND)ActiveNo);
		}
	}

	void SetActiveIcon(EN_SOUBI_SELECT_KIND skind)
	{
		// Each tab gets one of three looks. The active tab uses its "_active" sprite in white, and
		// this check comes before the lock check. An unlocked tab uses its plain sprite, white
		// where NonUseSelect is true and at 30 percent opacity where it is false. A locked tab
		// uses "tab_lock" at 30 percent opacity.
		for (int i = 0; i < 6; i++)
		{
			if ((int)skind == i)
			{
				KindSprites[i].spriteName = SelectIconSpName[i] + "_active";
				KindSprites[i].color = Color.white;
			}
			else if(!LockSelect[i])
			{
				KindSprites[i].spriteName = SelectIconSpName[i];
				if(!NonUseSelect[i])
				{
					KindSprites[i].color = new Color(1.0f, 1.0f, 1.0f, 0.3f);
				}
				else
				{
					KindSprites[i].color = Color.white;	//暫定で押した武器以外も全て白くしている。2017.2.23の仕様変更用。
				}
			}
			else
			{
				KindSprites[i].spriteName = "tab_lock";
				KindSprites[i].color = new Color(1.0f, 1.0f, 1.0f, 0.3f);
			}
		}
	}

	void SetLockSelect()
	{
		for(int i= 0; i< 6; i++)
		{
			// A tab is locked when CheckPlayerItem reports false for its item type.
			LockSelect[i] = !PDataMSc.CheckPlayerItem(SelectItemTypes[i]);
		}
	}

	void SetActiveSelect(EN_SOUBI_SELECT_KIND skind)
	{
		ActiveSelect = skind;

		if(skind == EN_SOUBI_SELECT_KIND.COS)
		{
			TitleLabel.text = "COSTUME";
			SelectViewObj.SetActive(false);

			// The preview is hidden only when a ResultManager object exists and its StoryTextFlg
			// is set; otherwise it is shown.
			bool	tb;
			if(ResultObj != null)
			{
				if(ResultObj.GetComponent<ResultManagerScript>().StoryTextFlg)
				{
					tb = false;
				}
				else
				{
					tb = true;
				}
			}
			else
			{
				tb = true;
			}

			PreAnimeObj.SetActive(true);
			AnimeView.SetActive(tb);
			// Runs even when the preview is hidden, because it applies the costume equip before
			// checking AnimeView.
			PreViewPlayerAnime();
		}
		else if(skind == EN_SOUBI_SELECT_KIND.HG)
		{
			TitleLabel.text = "HAND GUN";
			SelectViewObj.SetActive(false);
			PreAnimeObj.SetActive(false);

		}
		else
		{
			TitleLabel.text = "WEAPON " + WeponNo;
			SelectViewObj.SetActive(true);
			// Tab icons are redrawn only in this branch; the costume and hand gun modes hide
			// SelectViewObj instead.
			SetActiveIcon(skind);
			PreAnimeObj.SetActive(false);
		}

		// Both steps index arrays with the int value of skind, so that value must be below 8.
		ItemScrollView(skind);
		SetSelectTitle(skind);

	}

	//装備反映
	void SetCosEquip()
	{
		// Applies CheckItemKind to ItemChSc in its unchecked state.
		ItemChSc.SetSelectObj(CheckItemKind, EN_EQKIND.NON_CHECK);
	}

	//選択したコスチュームアニメを表示する
	void PreViewPlayerAnime()
	{
		if (PlayerAnimeObj != null)
		{
			// The old model is destroyed first, so each call leaves at most one preview model
			// under AnimeView.
			Destroy(PlayerAnimeObj);
		}

		SetCosEquip();

		if(!AnimeView.activeSelf)
		{
			return;
		}

		// The costume's SkinKind picks the animation record, and that record's AnimeBase is used
		// as the Resources path of the model prefab.
		EN_SKIN_KIND	kind = PDataMSc.ExItemData.param[(int)CheckItemKind].SkinKind;
		Entity_SkinAnimeData.Param	pSkinAnime = PDataMSc.ExSkinAnimeData.param[(int)kind];

		string	apn = pSkinAnime.AnimeBase;
		GameObject obj = Resources.Load(apn) as GameObject;
		// Added as a child of AnimeView and placed at its local origin.
		PlayerAnimeObj = NGUITools.AddChild(AnimeView, obj);
		PlayerAnimeObj.transform.localPosition = new Vector3(0, 0, 0);

		//シルエット系のモデルのみシルエットの挙動にする
		if (apn == "silhouette_girl" || apn == "fairy_girl")
		{
			AnimeView.GetComponent<PreViewAnimeScript>().SetPlayerAnime(PlayerAnimeObj, true, kind, pSkinAnime);
		}
		else
		{
			AnimeView.GetComponent<PreViewAnimeScript>().SetPlayerAnime(PlayerAnimeObj, false, kind, pSkinAnime);
		}
	}


	void SetSelectTitle(EN_SOUBI_SELECT_KIND skind)
	{
		// Entries 6 and 7 both read "LIST".
		KindTitleLabel.text = KindTitleString[(int)skind];
	}

	//協力武器のアイテムスクロール表示
	void ItemScrollView(EN_SOUBI_SELECT_KIND skind)
	{
		//一旦消し去る
		for (int i = ScrollObjList.Count - 1; i >= 0; i--)
		{
			// Walking from the end lets each Remove drop the last element without shifting the
			// entries still to be visited.
			Destroy(ScrollObjList[i]);
			ScrollObjList.Remove(ScrollObjList[i]);
		}

		ScrollView.ResetPosition();

		if (skind == EN_SOUBI_SELECT_KIND.HG)
		{
			//スクロールできるようにする
			ScrollPanel.baseClipRegion = new Vector4(0, -160, 600, 800);
			// Hand gun mode uses an 800-high clip region, with the backing sprites at y -165 and
			// the subtitle at 0. Other modes use 620 and 600 at y -246 and -250, with the subtitle
			// lowered to -180.
			ScrollFrontSp.height = 800;
			ScrollBackSp.height = 800;
			Vector3	v = ScrollFrontSp.gameObject.transform.localPosition;
			v.y = -165;
			ScrollFrontSp.gameObject.transform.localPosition = v;
			ScrollBackSp.gameObject.transform.localPosition = v;

			v = SubTitleObj.transform.localPosition;
			v.y = 0.0f;
			SubTitleObj.transform.localPosition = v;
		}
		else
		{
			//スクロールできるようにする
			ScrollPanel.baseClipRegion = new Vector4(0, -246, 600, 620);
			ScrollFrontSp.height = 600;
			ScrollBackSp.height = 600;
			Vector3	v = ScrollFrontSp.gameObject.transform.localPosition;
			v.y = -250;
			ScrollFrontSp.gameObject.transform.localPosition = v;
			ScrollBackSp.gameObject.transform.localPosition = v;

			v = SubTitleObj.transform.localPosition;
			v.y = -180.0f;
			SubTitleObj.transform.localPosition = v;
		}

		// The view is reset again after the clip region changes, and once more after rows are
		// added, so it starts at the top of the new content.
		ScrollView.ResetPosition();


		//顕示するかチェックしてから表示する
		int				setCount = 0;
		int				skinItemCount = PDataMSc.GameData.SkinItems.Count;

		// An item is listed when its SkinItems value is non-zero and its ItemType equals the tab's
		// type. Looping from the last index puts higher item numbers at the top.
		for (int i = skinItemCount - 1; i >= 0; i--)
		{
			if (PDataMSc.GameData.SkinItems[i] != 0 && PDataMSc.ExItemData.param[i].ItemType == SelectItemTypes[(int)skind])
			{
				GameObject	tempObj = NGUITools.AddChild(ScrollView.gameObject, PreItemChangeObj);
				//武器が現在装備中のものならキーナンバーを追加する
				if (i == (int)CheckItemKind)
				{
					tempObj.GetComponent<ItemChangeScript>().SetSelectObj((EN_ITEM_KIND)i, EN_EQKIND.CHECK, CallBack_ItemButtonOn);
				}
				else
				{
					tempObj.GetComponent<ItemChangeScript>().SetSelectObj((EN_ITEM_KIND)i, EN_EQKIND.NON_CHECK, CallBack_ItemButtonOn);
				}

				// Each row sits 140 units below the previous one. For example, if items 9 and 4
				// qualify, item 9 is at offset 0 and item 4 at -140.
				tempObj.transform.localPosition += Vector3.down * 140.0f * setCount;
				ScrollObjList.Add(tempObj);
				setCount++;
			}
		}

		ScrollView.ResetPosition();
	}

	public void CallBack_ItemButtonOn(int item_no)
	{
		// Equips through EquipmentSc first, then gives CHECK only to rows whose ItemKind matches
		// the new item and NON_CHECK to the rest.
		EquipmentSc.SelectItem((EN_ITEM_KIND)item_no);
		CheckItemKind = (EN_ITEM_KIND)item_no;

		for (int i = 0; i < ScrollObjList.Count; i++)
		{
			ItemChangeScript tempSc = ScrollObjList[i].GetComponent<ItemChangeScript>();

			if (CheckItemKind == tempSc.ItemKind)
			{
				tempSc.SetEquip(EN_EQKIND.CHECK);
			}
			else
			{
				tempSc.SetEquip(EN_EQKIND.NON_CHECK);
			}
		}

		if (ActiveSelect == EN_SOUBI_SELECT_KIND.COS)
		{
			//プレビュー用に表示しているプレイヤーモデルのを着替えるので消して作りなおす
			PreViewPlayerAnime();
		}
	}

	#region RS.調律者X
	/// <summary>
	/// Three guards run in order: a press on the tab already shown is ignored, as is a press on a
	/// tab whose NonUseSelect flag is false or one that is locked. Otherwise the tab opens and the
	/// confirm sound plays.
	/// </summary>
	public void RSSelectButtonOn()
	{
		//この辺の反応はアクティブのアイテムタイプのをはじくようにした
		if (ActiveSelect == EN_SOUBI_SELECT_KIND.RS)
		{
			return;
		}

		//使用不能ならはじく
		if (!NonUseSelect[(int)EN_SOUBI_SELECT_KIND.RS])
		{
			return;
		}

		//鍵がかかってたらはじく
		if (LockSelect[(int)EN_SOUBI_SELECT_KIND.RS])
		{
			return;
		}

		SetActiveSelect(EN_SOUBI_SELECT_KIND.RS);
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK, false);
	}
	#endregion

	#region AR.アサルトライフル
	/// <summary>
	/// Same guards and steps as RSSelectButtonOn, for the AR tab.
	/// </summary>
	public void ARSelectButtonOn()
	{
		//この辺の反応はアクティブのアイテムタイプのをはじくようにした
		if (ActiveSelect == EN_SOUBI_SELECT_KIND.AR)
		{
			return;
		}

		//使用不能ならはじく
		if (!NonUseSelect[(int)EN_SOUBI_SELECT_KIND.AR])
		{
			return;
		}

		//鍵がかかってたらはじく
		if (LockSelect[(int)EN_SOUBI_SELECT_KIND.AR])
		{
			return;
		}

		SetActiveSelect(EN_SOUBI_SELECT_KIND.AR);
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK, false);
	}
	#endregion
	#region RL.ロケットランチャー
	/// <summary>
	/// Same guards and steps as RSSelectButtonOn, for the RL tab.
	/// </summary>
	public void RLSelectButtonOn()
	{
		//この辺の反応はアクティブのアイテムタイプのをはじくようにした
		if (ActiveSelect == EN_SOUBI_SELECT_KIND.RL)
		{
			return;
		}

		//使用不能ならはじく
		if (!NonUseSelect[(int)EN_SOUBI_SELECT_KIND.RL])
		{
			return;
		}

		//鍵がかかってたらはじく
		if (LockSelect[(int)EN_SOUBI_SELECT_KIND.RL])
		{
			return;
		}

		SetActiveSelect(EN_SOUBI_SELECT_KIND.RL);
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK, false);
	}
	#endregion

	#region RD.ロッド
	/// <summary>
	/// Same guards and steps as RSSelectButtonOn, for the RD tab.
	/// </summary>
	public void RDSelectButtonOn()
	{
		//この辺の反応はアクティブのアイテムタイプのをはじくようにした
		if (ActiveSelect == EN_SOUBI_SELECT_KIND.RD)
		{
			return;
		}

		//使用不能ならはじく
		if (!NonUseSelect[(int)EN_SOUBI_SELECT_KIND.RD])
		{
			return;
		}

		//鍵がかかってたらはじく
		if (LockSelect[(int)EN_SOUBI_SELECT_KIND.RD])
		{
			return;
		}

		SetActiveSelect(EN_SOUBI_SELECT_KIND.RD);
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK, false);
	}
	#endregion

	#region SW.スカーフ
	/// <summary>
	/// Same guards and steps as RSSelectButtonOn, for the SW tab.
	/// </summary>
	public void SWSelectButtonOn()
	{
		//この辺の反応はアクティブのアイテムタイプのをはじくようにした
		if (ActiveSelect == EN_SOUBI_SELECT_KIND.SW)
		{
			return;
		}

		//使用不能ならはじく
		if (!NonUseSelect[(int)EN_SOUBI_SELECT_KIND.SW])
		{
			return;
		}

		//鍵がかかってたらはじく
		if (LockSelect[(int)EN_SOUBI_SELECT_KIND.SW])
		{
			return;
		}

		SetActiveSelect(EN_SOUBI_SELECT_KIND.SW);
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK, false);
	}
	#endregion

	#region OY.魔法銃
	/// <summary>
	/// Same guards and steps as RSSelectButtonOn, for the OY tab.
	/// </summary>
	public void OYSelectButtonOn()
	{
		//この辺の反応はアクティブのアイテムタイプのをはじくようにした
		if (ActiveSelect == EN_SOUBI_SELECT_KIND.OY)
		{
			return;
		}

		//使用不能ならはじく
		if (!NonUseSelect[(int)EN_SOUBI_SELECT_KIND.OY])
		{
			return;
		}

		//鍵がかかってたらはじく
		if (LockSelect[(int)EN_SOUBI_SELECT_KIND.OY])
		{
			return;
		}

		SetActiveSelect(EN_SOUBI_SELECT_KIND.OY);
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK, false);
	}
	#endregion
}
