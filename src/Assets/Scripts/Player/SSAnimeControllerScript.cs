/*
 * Drives a SpriteStudio player character made of three roots: the body (SSRoot_Hontai) and a left
 * and a right arm. Setup looks up part, cell and animation indices by name once, then the code
 * chooses which body and arm animations play and which parts and weapon cells are shown.
 * SetSSAnimeControl must run first, because it fills the ID tables, registers the user-data and
 * play-end callbacks, and starts Run one frame later. UpdateAnimeData receives the player's state
 * on each call and compares it with the old_ fields to catch edges such as a jump press, a
 * landing, the start of a fall, muteki turning on or off, a weapon change and death. Each
 * animation start method records Now_AnimeAction and usually Back_AnimeAction, then calls
 * SetPlayerAnimeSkin so hair, skin parts and weapon cells are applied again after the new
 * animation begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

public class SSAnimeControllerScript : MonoBehaviour
{
    //各部品ID
    int[] AnimePartsID;
    /// <summary>
    /// Filled in the same order as CellNames, from cell map 1. SetAnimeParts indexes it with
    /// EN_ANIME_CELL_KIND values and applies it with cell map 1.
    /// </summary>
    int[] AnimeCellID;

    //左腕右腕専用部品ID
    int[] ArmLeftAnimePartsID; 
    /// <summary>
    /// Both arm tables follow the order of ArmPartsNames and are indexed by EN_ARM_PARTS. Each one
    /// holds IDs looked up on its own root, so the same index can hold a different ID in the left
    /// table and the right table.
    /// </summary>
    int[] ArmRightAnimePartsID;
    /// <summary>
    /// Follows the order of BukiCellNames and is indexed by EN_BUKI_CELL_KIND. The sword branch of
    /// SetBukiAnimeParts uses the entry after the sword cell as its saya cell, and in the name
    /// table each SW name is directly followed by its SW_saya name.
    /// </summary>
    int[] BukiCellID;

    //経路記憶用
    bool old_jump;
    /// <summary>
    /// The old_ fields hold the inputs of the previous UpdateAnimeData call. All of them are
    /// overwritten at the end of that call, so an edge such as !old_ground &amp;&amp; ground fires
    /// on one call only.
    /// </summary>
    bool old_ground;
    float old_vspeed;
    bool old_muteki;
    bool old_gun;
    bool old_die;

    //部品名
    string[] PartsNames = new string[] { "HAIR_ponite", "HAIR_short", "HAIR_twin", "HAIR_long", "HAT", "EAR_right", "EAR_left", "BACK", "TAIL","ahoge",
    "RPG_bullet","Gun","SW_saya","SW"};
    //セル名
    string[] CellNames = new string[] { "HAT_ribbon", "HAT_dinosaur", "HAT_head_phone", "HAT_angel",
    "EAR_cat", "EAR_fox", "EAR_devil","BACK_bear", "BACK_dinosaur", "BACK_bag", "BACK_devil", "BACK_angel", "TAIL_smart", "TAIL_fox", "TAIL_dinosaur", "TAIL_devil" };

    //腕部品名
    string[] ArmPartsNames = new string[] { "Gun", "RPG_bullet" };


    //武器セル名
    string[] BukiCellNames = new string[] {  "HG","HG_kousen","HG_flower","AR","AR_trumpet","AR_cat","RL","RL_kanoke","RL_tuna","HG2",
        "HG2_sh","RD","SW","SW_saya","HG_horagai","HG_gold","AR_dragon","AR_gold","HG2_revolver","HG2_gold","RD_star","RD_gold",
        "SW_bankasa","SW_saya_bankasa","SW_gold","SW_saya_gold","RL_machine","RL_gold","RPG_bullet","RPG_bullet_gold"};

    //アニメ動作名テーブル(動作ごと)
    string[] ActionAnimeName = new string[] { "Run", "Die", "Hit", "JumpStart", "JumpStart2", "JumpStart", "JumpEnd", "Roll", "Run_SW", "JumpEnd_SW" };

    //武器ごとアニメ名
    string[] GunAnimeName = new string[] { "_HG", "_AR", "", "_HG2", "_RD", "_SW", "_RL" };


    /// <summary>
    /// Public so other scripts can read the current action, but hidden in the Inspector.
    /// ChangeArmAnimation, ArmViewOnOff, AtkAnimeStart and SetPlayerAnimeGun all branch on it.
    /// </summary>
    [HideInInspector]
    //アニメーション管理
    public EN_ANIME_ACTION Now_AnimeAction;
    /// <summary>
    /// The action to resume when muteki ends or the weapon changes; UpdateAnimeData dispatches on
    /// it. NON, which HitAnimeStart sets, resumes Run just as RUN does. DieAnimeStart leaves this
    /// field unchanged.
    /// </summary>
    EN_ANIME_ACTION Back_AnimeAction;
    /// <summary>
    /// Fetched with GetComponent in SetSSAnimeControl, so the Jumper must sit on the same
    /// GameObject. It supplies the jump state, the skin data and the shield root.
    /// </summary>
    Jumper PlayerJumper;

    SsAnimePointScript SsAnimePointSc;

    /// <summary>
    /// Set only when PlayerJumper.BaseAnimeFlg is true, which is also the only case in which
    /// SetAnimeHair reads it.
    /// </summary>
    EN_HAIR_TYPE Active_HairType;

    /// <summary>
    /// Built from the loaded texture on the first SkinChange call only. Later calls reuse this
    /// table even if they pass a different texture name.
    /// </summary>
    Material[] MaterialTableChange;
    Material[] MaterialTableRootParts;
    Material[] RightMaterialTableRootParts;
    Material[] LeftMaterialTableRootParts;
    int IndexTableMaterial;

    /// <summary>
    /// With NON here, ArmAnimation does not apply a remembered weapon cell until SetBukiAnimeParts
    /// records one.
    /// </summary>
    void Start()
    {
        LastArmKind = EN_LAST_ARM_KIND.NON;
        LastBCellID = 0;
    }

    /// <summary>
    /// Set by StartAnimeCoroutine when either weapon slot holds EN_RL_GOLD. While it is true and
    /// that weapon is active, ArmAnimation and SetBukiAnimeParts put the gold bullet cell on the
    /// bullet part.
    /// </summary>
    bool GoldRPGBulletFlg;

    /// <summary>
    /// Must run before the other methods, since they all depend on SsAnimePointSc, the ID tables or
    /// PlayerJumper, which are set here. The gold flag is cleared here and set again one frame
    /// later by StartAnimeCoroutine.
    /// </summary>
    public void SetSSAnimeControl(SsAnimePointScript ssap)
    {
        GoldRPGBulletFlg = false;
        SsAnimePointSc = ssap;

        // Each ID array is sized from its name array, so position i of the IDs matches position i
        // of the names.
        AnimePartsID = new int[PartsNames.Length];
        AnimeCellID = new int[CellNames.Length];

        ArmLeftAnimePartsID = new int[ArmPartsNames.Length];
        ArmRightAnimePartsID = new int[ArmPartsNames.Length];

        BukiCellID = new int[BukiCellNames.Length];

         //パーツIDの読み込み
        for (int i = 0; i < PartsNames.Length; i++)
        {
            // Part IDs belong to the body root. Arm parts are looked up separately below on each
            // arm root.
            AnimePartsID[i] = SsAnimePointSc.SSRoot_Hontai.IDGetParts(PartsNames[i]);
        }

        //武器パーツIDの読み込み
        for (int i = 0; i < ArmPartsNames.Length; i++)
        {
            // The same part name is looked up on both arm roots, because each root numbers its
            // parts on its own.
            ArmLeftAnimePartsID[i] = SsAnimePointSc.SSRoot_ArmLeft.IDGetParts(ArmPartsNames[i]);
            ArmRightAnimePartsID[i] = SsAnimePointSc.SSRoot_ArmRight.IDGetParts(ArmPartsNames[i]);
        }


        //セルID格納
        Library_SpriteStudio.Data.CellMap AnimeCell = SsAnimePointSc.SSRoot_Hontai.DataCellMap.DataGetCellMap(1);
        // SKY stages take weapon cells from cell map 2 and every other stage from map 3.
        // ArmAnimation and SetBukiAnimeParts make the same choice, so the indices stored here
        // match the map used when they are applied.
        Library_SpriteStudio.Data.CellMap BukiCell;

        if (RunGameManager.Instance.NowStageKind == EN_STAGE_KIND.SKY)
        {
            BukiCell = ssap.SSRoot_Hontai.DataCellMap.DataGetCellMap(2);
        }
        else
        {
            BukiCell = SsAnimePointSc.SSRoot_Hontai.DataCellMap.DataGetCellMap(3);
        }

        for (int i = 0; i < CellNames.Length; i++)
        {
            AnimeCellID[i] = AnimeCell.IndexGetCell(CellNames[i]);
        }

        for (int i = 0; i < BukiCellNames.Length; i++)
        {
            BukiCellID[i] = BukiCell.IndexGetCell(BukiCellNames[i]);
        }


        // AnimeUserFunc handles the numeric user data keyed in the body animations.
        // FunctionCallBackPlayEnd clears the muteki animation flag when a body animation finishes.
        SsAnimePointSc.SSRoot_Hontai.FunctionUserData =
            new Library_SpriteStudio.FunctionCallBackUserData(AnimeUserFunc);

        SsAnimePointSc.SSRoot_Hontai.FunctionPlayEnd =
            new Library_SpriteStudio.FunctionCallBackPlayEnd(FunctionCallBackPlayEnd);

        PlayerJumper = GetComponent<Jumper>();


        // With BaseAnimeFlg set, the skin is shown by toggling body parts, and the hair type is
        // taken from the skin data. Otherwise the costume's texture replaces the material block,
        // unless its TextureName is "NON".
        if (PlayerJumper.BaseAnimeFlg)
        {
            Active_HairType = PlayerJumper.SkinAnimeD.HairType;
        }
        else
        {
            // Lookup chain: the equipped costume item gives a SkinKind, and that skin's row gives
            // the texture name.
            EN_SKIN_KIND kind = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.ExItemData.param[(int)RunGameManager.Instance.PlayerData.CosItem].SkinKind;
            string texture_name = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.ExSkinAnimeData.param[(int)kind].TextureName;

            if(texture_name!= "NON")
            {
                SkinChange(texture_name);
            }
        }

        // Checks the two weapon slots. Each RS slot starts its shield animation on the shield root
        // with play count 0, the same count RunAnimeStart passes for the running animation.
        for (int i = 0; i < 2; i++)
        {
            // 武器の種類がRSならば楯のアニメを再生する
            if (RunGameManager.Instance.PlayerData.BukiType[i] == EN_BUKI_TYPE.RS)
            {
                ReadRSData(i);
            }
        }
        StartCoroutine(StartAnimeCoroutine());
    }

    void ReadRSData(int no)
    {
        // The animation name comes from the weapon kind in this slot, and it is then turned into
        // an animation index on the shield root.
        string animaname = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.RSAnimaName(RunGameManager.Instance.PlayerData.BukiKind[no]);

        int id = PlayerJumper.Shild_SSRoot.IndexGetAnimation(animaname);
        PlayerJumper.Shild_SSRoot.AnimationPlay(id, 0);
    }

    public void SkinChange(string tx_name)
    {
        if (MaterialTableChange == null)
        {

            Texture2D tex_d = Resources.Load(tx_name) as Texture2D;
            Texture2D[] tx_d = new Texture2D[1];
            tx_d[0] = tex_d;
            MaterialTableChange = Library_SpriteStudio.Utility.TableMaterial.Create(tx_d);
        }

        // Index of the first entry of the material block for texture index 1. The loop below
        // overwrites CountTextureBlock entries from this index in all three roots' tables, so the
        // body and both arms switch textures together.
        IndexTableMaterial = Library_SpriteStudio.Utility.TableMaterial.IndexGetMaterial(1);

        MaterialTableRootParts = SsAnimePointSc.SSRoot_Hontai.TableMaterial;
        RightMaterialTableRootParts = SsAnimePointSc.SSRoot_ArmRight.TableMaterial;
        LeftMaterialTableRootParts = SsAnimePointSc.SSRoot_ArmLeft.TableMaterial;

        for (int i = 0; i < Library_SpriteStudio.Utility.TableMaterial.CountTextureBlock; i++)
        {
            MaterialTableRootParts[IndexTableMaterial + i] = MaterialTableChange[i];
            RightMaterialTableRootParts[IndexTableMaterial + i] = MaterialTableChange[i];
            LeftMaterialTableRootParts[IndexTableMaterial + i] = MaterialTableChange[i];
        }
    }

    /// <summary>
    /// Waits one frame after setup, then starts Run, sets the gold bullet flag and hides the rocket
    /// bullet.
    /// </summary>
    IEnumerator StartAnimeCoroutine()
    {
        yield return null;

        // RunAnime
        RunAnimeStart();

        // Stops at the first slot holding the gold rocket launcher. The flag only allows the gold
        // bullet cell; the cell is used only while that weapon is active.
        for(int i = 0; i < 2; i++)
        {
            if(RunGameManager.Instance.PlayerData.BukiKind[i] == EN_BUKI_KIND.EN_RL_GOLD)
            {
                GoldRPGBulletFlg = true;
                break;
            }
        }
        // Hides the bullet on the body and on the left arm. The launcher then shows no loaded
        // bullet until RL_TamaViewOnOff(true) is called.
        RL_TamaViewOnOff(false);
    }

    //すべてのアニメーションが終わったあとに実行される
    public bool FunctionCallBackPlayEnd(Script_SpriteStudio_Root InstanceRoot, GameObject ObjectControl)
    {
        //無敵アニメなら無敵アニメーション終わったら無敵フラグをオフにする
        if (PlayerJumper.MutekiAnime_Flg)
        {
            // Runs when any body animation finishes, so a muteki animation flag set elsewhere is
            // cleared at the end of whatever body animation is playing.
            PlayerJumper.MutekiAnime_Flg = false;
        }
        return true;
    }


    //アニメユーザーデータ呼ばれたら実行
    public void AnimeUserFunc(Script_SpriteStudio_Root InstanceRoot, string PartsName, int PartsID,
            int AnimationNo, int FrameNoDecode, int FrameNoKeyData, Library_SpriteStudio.Data.AttributeUserData Data, bool FlagWayBack)
    {
        // Only numeric user data is acted on. Value 1 restarts Run, 3 hides both arm roots, and 4
        // shows them and plays the arm animation from its label frame. Value 2, any other number
        // and non-numeric data do nothing.
        if (Data.IsNumber)
        {
            switch (Data.Number)
            {
                case 1:
                    RunAnimeStart();
                    break;
                case 2:
                    break;
                case 3:
                    ArmAnimation(false,false);
                    break;
                case 4:
                    ArmAnimation(true,false);
                    break;
                default:
                    break;
            }
        }
    }
    //アーム用動作名を取得
    void ReqArmAnimeName(ref string left_aname,ref string right_aname)
    {
        EN_BUKI_TYPE b_type = RunGameManager.Instance.GetActiveBukiType();
        // Builds the names from the active weapon type. For example, GunAnimeName[1] is "_AR",
        // which gives "arm_left_AR" and "arm_right_AR", while the type at index 2 maps to "" and
        // gives plain "arm_left" and "arm_right".
        left_aname = "arm_left" + GunAnimeName[(int)b_type];
        right_aname = "arm_right" + GunAnimeName[(int)b_type];
    }


    //攻撃中の腕表示
    void ArmAnimation(bool view_flg,bool atk_flg)
    {
        // view_flg true activates both arm GameObjects and plays their animation once (count 1).
        // atk_flg true plays from the start; false starts at the frame that FrameNoGetLabel
        // returns for label value 268435457, on each arm separately.
        if (view_flg)
        {
            SsAnimePointSc.SSRoot_ArmRight.gameObject.SetActive(true);
            SsAnimePointSc.SSRoot_ArmLeft.gameObject.SetActive(true);

            if (atk_flg)
            {
                string anime_l = string.Empty;
                string anime_r = string.Empty;
                ReqArmAnimeName(ref anime_l, ref anime_r);
                int arm_id = SsAnimePointSc.SSRoot_ArmLeft.IndexGetAnimation(anime_l);
                SsAnimePointSc.SSRoot_ArmLeft.AnimationPlay(arm_id, 1);
                arm_id = SsAnimePointSc.SSRoot_ArmRight.IndexGetAnimation(anime_r);
                SsAnimePointSc.SSRoot_ArmRight.AnimationPlay(arm_id, 1);
            }
            else
            {
                string anime_l = string.Empty;
                string anime_r = string.Empty;
                ReqArmAnimeName(ref anime_l, ref anime_r);
                int arm_id = SsAnimePointSc.SSRoot_ArmLeft.IndexGetAnimation(anime_l);
                int start_label = SsAnimePointSc.SSRoot_ArmLeft.DataAnimation.DataGetAnimation(arm_id).FrameNoGetLabel(268435457);
                SsAnimePointSc.SSRoot_ArmLeft.AnimationPlay(arm_id, 1, start_label);
                arm_id = SsAnimePointSc.SSRoot_ArmRight.IndexGetAnimation(anime_r);
                start_label = SsAnimePointSc.SSRoot_ArmRight.DataAnimation.DataGetAnimation(arm_id).FrameNoGetLabel(268435457);
                SsAnimePointSc.SSRoot_ArmRight.AnimationPlay(arm_id, 1, start_label);
            }

            // Must match the map used when the BukiCellID indices were read: 2 on SKY stages,
            // otherwise 3.
            int buki_cellmap_no = 3;
            if (RunGameManager.Instance.NowStageKind == EN_STAGE_KIND.SKY)
            {
                buki_cellmap_no = 2;
            }

            // Applies again the weapon cell that SetBukiAnimeParts last put on an arm's GUN part
            // after the arm animation has been restarted. When LastArmKind is NON the weapon is
            // drawn on the body, and no arm cell is set.
            if(LastArmKind == EN_LAST_ARM_KIND.LEFT)
            {
                SsAnimePointSc.SSRoot_ArmLeft.CellChange(ArmLeftAnimePartsID[(int)EN_ARM_PARTS.GUN], buki_cellmap_no, LastBCellID);
            }
            else if(LastArmKind == EN_LAST_ARM_KIND.RIGHT)
            {
                SsAnimePointSc.SSRoot_ArmRight.CellChange(ArmRightAnimePartsID[(int)EN_ARM_PARTS.GUN], buki_cellmap_no, LastBCellID);
            }

            // The gold bullet sits on the left arm, which is the arm SetBukiAnimeParts uses for
            // the RL type.
            if (GoldRPGBulletFlg)
            {
                if (RunGameManager.Instance.GetActiveBuki() == EN_BUKI_KIND.EN_RL_GOLD)
                {
                    SsAnimePointSc.SSRoot_ArmLeft.CellChange(ArmLeftAnimePartsID[(int)EN_ARM_PARTS.RPG_BULLET], buki_cellmap_no, BukiCellID[(int)EN_BUKI_CELL_KIND.RL_BULLET_GOLD]);
                }
            }
        }
        else
        {
            SsAnimePointSc.SSRoot_ArmRight.gameObject.SetActive(false);
            SsAnimePointSc.SSRoot_ArmLeft.gameObject.SetActive(false);
        }
    }

    //アニメを動作名から開始
    void StartAnimation(EN_ANIME_ACTION ac)
    {
        // Maps an action to its start method. Any other action, such as JUMP_START2, JUMP_ROLL,
        // NON or the sword attacks, starts nothing and leaves the current animation playing.
        if(ac == EN_ANIME_ACTION.RUN)
        {
            RunAnimeStart();
        }
        else if(ac == EN_ANIME_ACTION.JUMP_START)
        {
            JumpAnimeStart();
        }
        else if(ac == EN_ANIME_ACTION.DIE)
        {
            DieAnimeStart();
        }
        else if(ac == EN_ANIME_ACTION.HIT)
        {
            HitAnimeStart();
        }
        else if(ac == EN_ANIME_ACTION.JUMP_FALL)
        {
            JumpFallAnimeStart();
        }
        else if(ac == EN_ANIME_ACTION.JUMP_END)
        {
            JumpEndAnimeStart();
        }
    }

    /// <summary>
    /// Shows the arms in running and ordinary jump actions and hides them in all others. Compare
    /// ArmViewOnOff, which leaves the arms as they are in other actions.
    /// </summary>
    public void ChangeArmAnimation()
    {
        switch(Now_AnimeAction)
        {
            case EN_ANIME_ACTION.RUN:
            case EN_ANIME_ACTION.JUMP_START:
            case EN_ANIME_ACTION.JUMP_FALL:
            case EN_ANIME_ACTION.JUMP_END:
                ArmAnimation(true, false);
                break;
            default:
                ArmAnimation(false, false);
                break;
        }
    }
    //通常待機
    public void RunAnimeStart()
    {
        int id = SsAnimePointSc.SSRoot_Hontai.IndexGetAnimation(ReqAnimeName(EN_ANIME_ACTION.RUN));
        // The only body action started here with play count 0; every other action method passes 1.
        SsAnimePointSc.SSRoot_Hontai.AnimationPlay(id, 0);
        ArmAnimation(true,false);

        // Setting both fields to RUN makes any later resume in UpdateAnimeData return to Run.
        Now_AnimeAction = EN_ANIME_ACTION.RUN;
        Back_AnimeAction = EN_ANIME_ACTION.RUN;
        SetPlayerAnimeSkin();
    }


    //ジャンプ開始
    void JumpAnimeStart()
    {
        int id;
        // A second jump uses a name with a weapon suffix and hides the arms. The first jump keeps
        // the arms shown. Back_AnimeAction becomes JUMP_START in both cases.
        if (PlayerJumper.CheckSecondJump())
        {
            id = SsAnimePointSc.SSRoot_Hontai.IndexGetAnimation(ReqAnimeName(EN_ANIME_ACTION.JUMP_START2));
            Now_AnimeAction = EN_ANIME_ACTION.JUMP_START2;
            ArmAnimation(false, false);

        }
        else
        {
            id = SsAnimePointSc.SSRoot_Hontai.IndexGetAnimation(ReqAnimeName(EN_ANIME_ACTION.JUMP_START));
            Now_AnimeAction = EN_ANIME_ACTION.JUMP_START;
            ArmAnimation(true,false);
        }

        SsAnimePointSc.SSRoot_Hontai.AnimationPlay(id, 1);

        Back_AnimeAction = EN_ANIME_ACTION.JUMP_START;

        SetPlayerAnimeSkin();
    }

    //ジャンプ落下
    void JumpFallAnimeStart()
    {
        Debug.Log("JumpFallAnimeStart");
        // Reuses the JumpStart animation and starts it at the frame of label value 268435457
        // instead of playing from frame 0.
        int id = SsAnimePointSc.SSRoot_Hontai.IndexGetAnimation(ReqAnimeName(EN_ANIME_ACTION.JUMP_START));
        Now_AnimeAction = EN_ANIME_ACTION.JUMP_FALL;
        ArmAnimation(true,false);
        int start_label = SsAnimePointSc.SSRoot_Hontai.DataAnimation.DataGetAnimation(id).FrameNoGetLabel(268435457);
        SsAnimePointSc.SSRoot_Hontai.AnimationPlay(id, 1, start_label);
        Back_AnimeAction = EN_ANIME_ACTION.JUMP_FALL;

        SetPlayerAnimeSkin();
    }
    //ジャンプ終了
    void JumpEndAnimeStart()
    {
        // Rolls on landing if the recorded peak is more than 3 units above the current height.
        // Example: JumpMaxY 5.5 with landing y 2.0 gives 5.5 > 5.0, so the roll plays; landing at
        // y 2.6 gives 5.5 > 5.6, which is false, so the normal JumpEnd plays.
        if (PlayerJumper.JumpMaxY > this.transform.position.y + 3.0f)
        {
            int id = SsAnimePointSc.SSRoot_Hontai.IndexGetAnimation(ReqAnimeName(EN_ANIME_ACTION.JUMP_ROLL));
            SsAnimePointSc.SSRoot_Hontai.AnimationPlay(id, 1);
            Back_AnimeAction = EN_ANIME_ACTION.JUMP_ROLL;
            Now_AnimeAction = EN_ANIME_ACTION.JUMP_ROLL;
            ArmAnimation(true,false);
        }
        else
        {
            int id = SsAnimePointSc.SSRoot_Hontai.IndexGetAnimation(ReqAnimeName(EN_ANIME_ACTION.JUMP_END));
            SsAnimePointSc.SSRoot_Hontai.AnimationPlay(id, 1);
            Back_AnimeAction = EN_ANIME_ACTION.JUMP_END;
            Now_AnimeAction = EN_ANIME_ACTION.JUMP_END;
            ArmAnimation(true,false);
        }

        SetPlayerAnimeSkin();
    }

    //ひっさつ技
    void HitAnimeStart()
    {
        int id = SsAnimePointSc.SSRoot_Hontai.IndexGetAnimation(ReqAnimeName(EN_ANIME_ACTION.HIT));
        SsAnimePointSc.SSRoot_Hontai.AnimationPlay(id, 1);
        // NON makes the resume after muteki go to Run, whatever the player was doing when hit.
        Back_AnimeAction = EN_ANIME_ACTION.NON;
        Now_AnimeAction = EN_ANIME_ACTION.HIT;
        ArmAnimation(false,false);

        SetPlayerAnimeSkin();
    }

    //やられ
    void DieAnimeStart()
    {
        // Back_AnimeAction is not touched here. A death edge only fires while die goes from false
        // to true, so it is not restarted on later calls.
        int id = SsAnimePointSc.SSRoot_Hontai.IndexGetAnimation(ReqAnimeName(EN_ANIME_ACTION.DIE));
        SsAnimePointSc.SSRoot_Hontai.AnimationPlay(id, 1);
        ArmAnimation(false,false);
        Now_AnimeAction = EN_ANIME_ACTION.DIE;
        SetPlayerAnimeSkin();
    }

    void SW_AtkRunAnime()
    {
        int id = SsAnimePointSc.SSRoot_Hontai.IndexGetAnimation(ReqAnimeName(EN_ANIME_ACTION.SW_ATK_RUN));
        SsAnimePointSc.SSRoot_Hontai.AnimationPlay(id, 1);
        // Recording RUN means a later resume in UpdateAnimeData goes back to Run and does not
        // replay the sword attack.
        Back_AnimeAction = EN_ANIME_ACTION.RUN;
        Now_AnimeAction = EN_ANIME_ACTION.SW_ATK_RUN;
        ArmAnimation(false,false);

        SetPlayerAnimeSkin();
    }

    void SW_AtkJumpAnime()
    {
        int id = SsAnimePointSc.SSRoot_Hontai.IndexGetAnimation(ReqAnimeName(EN_ANIME_ACTION.SW_ATK_JUMP));
        SsAnimePointSc.SSRoot_Hontai.AnimationPlay(id, 1);
        // Recording JUMP_START sends a later resume to UpdateAnimeData's edge checks, which
        // without a new edge replay JumpAnimeStart.
        Back_AnimeAction = EN_ANIME_ACTION.JUMP_START;
        Now_AnimeAction = EN_ANIME_ACTION.SW_ATK_JUMP;
        ArmAnimation(false,false);

        SetPlayerAnimeSkin();
    }

    //プレイヤー攻撃
    public void AtkAnimeStart()
    {
        // A sword plays a whole body attack animation, and other weapon types play only the arm
        // attack. In any action not listed, such as HIT, DIE, JUMP_START2, JUMP_ROLL or an ongoing
        // sword attack, the call does nothing.
        if (RunGameManager.Instance.GetActiveBukiType() == EN_BUKI_TYPE.SW)
        {
            if (Now_AnimeAction == EN_ANIME_ACTION.RUN || 
            Now_AnimeAction == EN_ANIME_ACTION.JUMP_END)
            {
                SW_AtkRunAnime();
            }
            else if(Now_AnimeAction == EN_ANIME_ACTION.JUMP_START || 
                Now_AnimeAction == EN_ANIME_ACTION.JUMP_FALL )
            {
                SW_AtkJumpAnime();
            }
        }
        else
        {
            if (Now_AnimeAction == EN_ANIME_ACTION.RUN ||
            Now_AnimeAction == EN_ANIME_ACTION.JUMP_START ||
                Now_AnimeAction == EN_ANIME_ACTION.JUMP_FALL ||
        Now_AnimeAction == EN_ANIME_ACTION.JUMP_END)
            {
                ArmAnimation(true, true);
            }
        }

    }
    
    //アニメーション名の要求
    string ReqAnimeName(EN_ANIME_ACTION ac)
    {
        // ActionAnimeName and GunAnimeName are indexed by enum casts. For example, the action at
        // index 4 with a weapon type at index 2 gives "anime_JumpStart2" + "" =
        // "anime_JumpStart2". Only JUMP_START2 gets a weapon suffix.
        string ret = "anime_";

        EN_BUKI_TYPE b_type = RunGameManager.Instance.GetActiveBukiType();

        if (ac == EN_ANIME_ACTION.JUMP_START2)
        {
            ret = ret + ActionAnimeName[(int)ac] + GunAnimeName[(int)b_type];
        }
        else
        {
            ret += ActionAnimeName[(int)ac];
        }

        return ret;
    }


    //動作検知

    public void UpdateAnimeData(bool jump,bool ground,float vspeed,bool muteki,
        bool gun,bool die,bool gun_change = false)
    {
        // Forces old_gun != gun so the resume branch below runs on this call, unless death or a
        // new muteki takes priority.
        if(gun_change)
        {
            old_gun = false;
            gun = true;
        }

        // Priority order: death, then the start of muteki, then the end of muteki or a weapon
        // change, and only after that ordinary movement edges.
        if (die)
        {
            if (!old_die)
            {
                DieAnimeStart();
            }
        }
        else if (muteki && !old_muteki)
        {
            HitAnimeStart();
        }
        else if (old_muteki && !muteki || old_gun != gun) //無敵アニメーションおしまい。元に戻す
        {
            // The condition groups as (old_muteki && !muteki) || (old_gun != gun). Here the
            // animation held in Back_AnimeAction is resumed.
            if (Back_AnimeAction == EN_ANIME_ACTION.NON || Back_AnimeAction == EN_ANIME_ACTION.RUN)
            {
                RunAnimeStart();
            }
            else if(Back_AnimeAction == EN_ANIME_ACTION.JUMP_FALL)
            {
                // vspeed below 0 while airborne means still falling, so the fall animation is
                // restarted. Otherwise the player has landed during muteki and goes back to Run.
                if (vspeed < 0.0f && !ground)   //まだ落ちている間は落下アニメに戻す
                {
                    Debug.Log("Fallのアニメーション");
                    StartAnimation(Back_AnimeAction);

                    // Resets the peak to the current height, so JumpEndAnimeStart's 3-unit roll
                    // test measures only the rest of the fall.
                    PlayerJumper.SetJumpMaxY(this.transform.position.y);
                }
                else
                {
                    RunAnimeStart();
                }
            }
            else
            {
                // New edges on this same call take precedence over replaying the saved action.
                if (jump && !old_jump)
                {
                    JumpAnimeStart();
                    Debug.Log("JumpAnimeStart");
                }
                else if (vspeed < 0.0f && old_vspeed >= 0.0f && !ground)
                {
                    JumpFallAnimeStart();
                    Debug.Log("JumpFallAnimeStart");
                }
                else if (!old_ground && ground)
                {
                    JumpEndAnimeStart();
                    Debug.Log("JumpEndAnimeStart");
                }
                else
                {
                    // With no new edge the saved action is restarted: JUMP_START replays
                    // JumpAnimeStart and JUMP_END replays JumpEndAnimeStart.
                    StartAnimation(Back_AnimeAction);
                }
            }
        }
        else if(RunGameManager.Instance.NowStageKind == EN_STAGE_KIND.GROUND ||
            RunGameManager.Instance.NowStageKind == EN_STAGE_KIND.WATER) 
        {
            //バック動作に保存
            if (muteki && old_muteki)
            {
                // While muteki continues, these edges only update Back_AnimeAction, so the resume
                // after muteki plays the right motion without interrupting the hit animation now.
                if (jump && !old_jump)
                {
                    Back_AnimeAction = EN_ANIME_ACTION.JUMP_START;
                }
                else if (vspeed < 0.0f && old_vspeed >= 0.0f && !ground)
                {
                    Back_AnimeAction = EN_ANIME_ACTION.JUMP_FALL;
                }
                else if (!old_ground && ground)
                {
                    Back_AnimeAction = EN_ANIME_ACTION.JUMP_END;
                }
            }
            else
            {
                if (jump && !old_jump)
                {
                    JumpAnimeStart();
                }
                else if (vspeed < 0.0f && old_vspeed >= 0.0f && !ground)
                {
                    // The start of a fall does not start an animation here; it only records
                    // JUMP_FALL and resets the peak height used for the roll test on landing.
                    PlayerJumper.SetJumpMaxY(this.transform.position.y);
                    Back_AnimeAction = EN_ANIME_ACTION.JUMP_FALL;
                    Now_AnimeAction = EN_ANIME_ACTION.JUMP_FALL;
                }
                else if (!old_ground && ground)
                {
                    JumpEndAnimeStart();
                }
            }
        }
        // Must run on every path, death included, so each edge above fires once per transition.
        old_jump = jump;
        old_ground = ground;
        old_vspeed = vspeed;
        old_muteki = muteki;
        old_gun = gun;
        old_die = die;

    }
    
    void SetAnimeHair()
    {
        // Shows the one hair part that matches Active_HairType and force-hides the other three.
        // Any type other than SHORT, TWIN or LONG shows the ponite part.
        if (PlayerJumper.BaseAnimeFlg)
        {
            if (Active_HairType == EN_HAIR_TYPE.HAIR_SHORT)
            {
                SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_SHORT], false, true);
                SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_TWIN], true, true);
                SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_LONG], true, true);
                SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_PONITE], true, true);
            }
            else if (Active_HairType == EN_HAIR_TYPE.HAIR_TWIN)
            {
                SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_TWIN], false, true);
                SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_SHORT], true, true);
                SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_LONG], true, true);
                SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_PONITE], true, true);
            }
            else if (Active_HairType == EN_HAIR_TYPE.HAIR_LONG)
            {
                SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_LONG], false, true);
                SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_SHORT], true, true);
                SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_TWIN], true, true);
                SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_PONITE], true, true);
            }
            else
            {
                SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_PONITE], false, true);
                SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_SHORT], true, true);
                SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_TWIN], true, true);
                SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.HAIR_LONG], true, true);
            }
        }
    }

    public void RL_TamaViewOnOff(bool flg)
    {
        // true shows the bullet on the body and the left arm, and false hides both. The right
        // arm's bullet part is not changed here.
        SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.RPG_BULLET], !flg, false);
        SsAnimePointSc.SSRoot_ArmLeft.HideSetForce(ArmLeftAnimePartsID[(int)EN_ARM_PARTS.RPG_BULLET], !flg, false);
    }

    //顔表示切替え処理

    void SetAnimeParts(int bui_no, EN_ANIME_PARTS parts)
    {
        // bui_no indexes SkinAnimeD.OnAnimeCell. NON hides the part. EAR_LEFT also drives
        // EAR_RIGHT with the same cell, and HAT toggles ahoge the opposite way to the hat.
        if (PlayerJumper.SkinAnimeD.OnAnimeCell[bui_no] == EN_ANIME_CELL_KIND.NON)
        {
            SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)parts], true, false);

            if (parts == EN_ANIME_PARTS.EAR_LEFT)
            {
                SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.EAR_RIGHT], true, false);
            }

            if (parts == EN_ANIME_PARTS.HAT)
            {
                //帽子がない時だけアホ毛を出す
                SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.AHOGE], false, false);
            }
        }
        else
        {
            SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)parts], false, false);
            // Cell map 1 matches the map AnimeCellID was read from in SetSSAnimeControl.
            SsAnimePointSc.SSRoot_Hontai.CellChange(AnimePartsID[(int)parts], 1, AnimeCellID[(int)PlayerJumper.SkinAnimeD.OnAnimeCell[bui_no]]);

            if (parts == EN_ANIME_PARTS.EAR_LEFT)
            {
                SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.EAR_RIGHT], false, false);
                SsAnimePointSc.SSRoot_Hontai.CellChange(AnimePartsID[(int)EN_ANIME_PARTS.EAR_RIGHT], 1, AnimeCellID[(int)PlayerJumper.SkinAnimeD.OnAnimeCell[bui_no]]);
            }

            if (parts == EN_ANIME_PARTS.HAT)
            {
                SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.AHOGE], true, false);
            }
        }
    }

    /// <summary>
    /// true shows the arms only in running and ordinary jump actions and leaves them unchanged
    /// otherwise. false always hides them.
    /// </summary>
    public void ArmViewOnOff(bool tb)
    {
        if (tb)
        {
            switch (Now_AnimeAction)
            {
                case EN_ANIME_ACTION.RUN:
                case EN_ANIME_ACTION.JUMP_START:
                case EN_ANIME_ACTION.JUMP_FALL:
                case EN_ANIME_ACTION.JUMP_END:
                    ArmAnimation(true, false);
                    break;
                default:
                    break;
            }
        }
        else
        {
            ArmAnimation(false, false);
        }
    }

    /// <summary>
    /// Records which arm now carries the weapon cell and which cell index it is, so ArmAnimation
    /// can set it again. NON with 0 means the weapon is drawn on the body.
    /// </summary>
    EN_LAST_ARM_KIND LastArmKind;
    int LastBCellID;

    /// <summary>
    /// RL weapons go on the left arm, SW weapons become body sword and saya parts, and every other
    /// type goes on the right arm. arm_flg chooses between the arm GUN part and the body GUN part.
    /// </summary>
    void SetBukiAnimeParts(EN_BUKI_KIND bkind, EN_BUKI_TYPE btype, bool arm_flg)
    {
        // The weapon kind's data row names its cell kind, which indexes BukiCellID.
        EN_BUKI_CELL_KIND bcell = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.ExBukiData.param[(int)bkind].AnimeCellName;
        int buki_cellmap_no = 3;
        if (RunGameManager.Instance.NowStageKind == EN_STAGE_KIND.SKY)
        {
            buki_cellmap_no = 2;
        }
        if (btype == EN_BUKI_TYPE.RL)
        {
            SsAnimePointSc.SSRoot_ArmRight.HideSetForce(ArmRightAnimePartsID[(int)EN_ARM_PARTS.GUN], true, false);

            if (arm_flg)
            {
                SsAnimePointSc.SSRoot_ArmLeft.HideSetForce(ArmLeftAnimePartsID[(int)EN_ARM_PARTS.GUN], false, false);
                SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.GUN], true, false);

                string anime_l = string.Empty;
                string anime_r = string.Empty;
                ReqArmAnimeName(ref anime_l, ref anime_r);
                int arm_id = SsAnimePointSc.SSRoot_ArmLeft.IndexGetAnimation(anime_l);
                int start_label = SsAnimePointSc.SSRoot_ArmLeft.DataAnimation.DataGetAnimation(arm_id).FrameNoGetLabel(268435457);
                // Starts the arm animation one frame before the label frame.
                SsAnimePointSc.SSRoot_ArmLeft.AnimationPlay(arm_id, 1, start_label - 1);


                SsAnimePointSc.SSRoot_ArmLeft.CellChange(ArmLeftAnimePartsID[(int)EN_ARM_PARTS.GUN], buki_cellmap_no, BukiCellID[(int)bcell]);

                LastArmKind = EN_LAST_ARM_KIND.LEFT;
                LastBCellID = BukiCellID[(int)bcell];

                if (GoldRPGBulletFlg)
                {
                    if (RunGameManager.Instance.GetActiveBuki() == EN_BUKI_KIND.EN_RL_GOLD)
                    {
                        SsAnimePointSc.SSRoot_ArmLeft.CellChange(ArmLeftAnimePartsID[(int)EN_ARM_PARTS.RPG_BULLET], buki_cellmap_no, BukiCellID[(int)EN_BUKI_CELL_KIND.RL_BULLET_GOLD]);
                    }
                }
            }
            else
            {
                SsAnimePointSc.SSRoot_ArmLeft.HideSetForce(ArmLeftAnimePartsID[(int)EN_ARM_PARTS.GUN], true, false);
                SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.GUN], false, false);
                SsAnimePointSc.SSRoot_Hontai.CellChange(AnimePartsID[(int)EN_ANIME_PARTS.GUN], buki_cellmap_no, BukiCellID[(int)bcell]);

                // On the body, no arm cell needs to be applied again, so the memory is cleared.
                LastArmKind = EN_LAST_ARM_KIND.NON;
                LastBCellID = 0;


                if (GoldRPGBulletFlg)
                {
                    if (RunGameManager.Instance.GetActiveBuki() == EN_BUKI_KIND.EN_RL_GOLD)
                    {
                        SsAnimePointSc.SSRoot_Hontai.CellChange(AnimePartsID[(int)EN_ANIME_PARTS.RPG_BULLET], buki_cellmap_no, BukiCellID[(int)EN_BUKI_CELL_KIND.RL_BULLET_GOLD]);
                    }
                }
            }

            SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.SW_SAYA], true, false);
            SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.SW], true, false);
        }
        else if (btype == EN_BUKI_TYPE.SW)
        {
            SsAnimePointSc.SSRoot_ArmLeft.HideSetForce(ArmLeftAnimePartsID[(int)EN_ARM_PARTS.GUN], true, false);

            SsAnimePointSc.SSRoot_ArmRight.HideSetForce(ArmRightAnimePartsID[(int)EN_ARM_PARTS.GUN], true, false);
            SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.GUN], true, false);

            // Reads the same row as bcell above.
            EN_BUKI_CELL_KIND bcell2 = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.ExBukiData.param[(int)bkind].AnimeCellName;

            SsAnimePointSc.SSRoot_Hontai.CellChange(AnimePartsID[(int)EN_ANIME_PARTS.SW], buki_cellmap_no, BukiCellID[(int)bcell2]);
            // The entry right after the sword's cell is taken as its saya cell. For example, SW at
            // index 12 pairs with SW_saya at 13.
            SsAnimePointSc.SSRoot_Hontai.CellChange(AnimePartsID[(int)EN_ANIME_PARTS.SW_SAYA], buki_cellmap_no, BukiCellID[(int)bcell2 + 1]);
            SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.SW_SAYA], false, false);
            SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.SW], false, false);

            LastArmKind = EN_LAST_ARM_KIND.NON;
            LastBCellID = 0;
        }
        else
        {
            // This branch covers every type other than RL and SW, RS included, so those weapons
            // are drawn on the right arm or the body GUN part.
            SsAnimePointSc.SSRoot_ArmLeft.HideSetForce(ArmLeftAnimePartsID[(int)EN_ARM_PARTS.GUN], true, false);

            if (arm_flg)
            {
                SsAnimePointSc.SSRoot_ArmRight.HideSetForce(ArmRightAnimePartsID[(int)EN_ARM_PARTS.GUN], false, false);
                SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.GUN], true, false);

                string anime_l = string.Empty;
                string anime_r = string.Empty;
                ReqArmAnimeName(ref anime_l, ref anime_r);
                int arm_id = SsAnimePointSc.SSRoot_ArmRight.IndexGetAnimation(anime_r);
                int start_label = SsAnimePointSc.SSRoot_ArmRight.DataAnimation.DataGetAnimation(arm_id).FrameNoGetLabel(268435457);
                SsAnimePointSc.SSRoot_ArmRight.AnimationPlay(arm_id, 1, start_label - 1);

                SsAnimePointSc.SSRoot_ArmRight.CellChange(ArmRightAnimePartsID[(int)EN_ARM_PARTS.GUN], buki_cellmap_no, BukiCellID[(int)bcell]);

                LastArmKind = EN_LAST_ARM_KIND.RIGHT;
                LastBCellID = BukiCellID[(int)bcell];
            }
            else
            {
                SsAnimePointSc.SSRoot_ArmRight.HideSetForce(ArmRightAnimePartsID[(int)EN_ARM_PARTS.GUN], true, false);
                SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.GUN], false, false);
                SsAnimePointSc.SSRoot_Hontai.CellChange(AnimePartsID[(int)EN_ANIME_PARTS.GUN], buki_cellmap_no, BukiCellID[(int)bcell]);

                LastArmKind = EN_LAST_ARM_KIND.NON;
                LastBCellID = 0;
            }

            SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.SW_SAYA], true, false);
            SsAnimePointSc.SSRoot_Hontai.HideSetForce(AnimePartsID[(int)EN_ANIME_PARTS.SW], true, false);
        }



        // 楯の描画On/Off
        if (btype == EN_BUKI_TYPE.RS)
        {
            // The shield root is visible only while the active weapon type is RS.
            PlayerJumper.Shild_SSRoot.gameObject.SetActive(true);
        }
        else
        {
            PlayerJumper.Shild_SSRoot.gameObject.SetActive(false);
        }
    }

    //スキン全てのアニメパーツ表示オン
    void SetAnimePartsAll()
    {
        // Skin slots 0 to 3 in OnAnimeCell map to ears, hat, back and tail, in that order.
        SetAnimeParts(0, EN_ANIME_PARTS.EAR_LEFT);
        SetAnimeParts(1, EN_ANIME_PARTS.HAT);
        SetAnimeParts(2, EN_ANIME_PARTS.BACK);
        SetAnimeParts(3, EN_ANIME_PARTS.TAIL);
    }

    //銃アニメ
    public void SetPlayerAnimeGun(EN_BUKI_KIND bkind, EN_BUKI_TYPE btype)
    {
        // JUMP_START2, HIT and DIE hide the arms when they start, so the weapon is drawn on the
        // body part instead.
        if (Now_AnimeAction == EN_ANIME_ACTION.JUMP_START2 ||
            Now_AnimeAction == EN_ANIME_ACTION.HIT ||
            Now_AnimeAction == EN_ANIME_ACTION.DIE)
        {
            SetBukiAnimeParts(bkind, btype, false);
        }
        else
        {
            SetBukiAnimeParts(bkind, btype, true);
        }
    }

    //スキン設定を読み込んでアニメを表示

    public void SetPlayerAnimeSkin()
    {
        // Hair and skin parts are applied only on GROUND stages, skin parts only with
        // BaseAnimeFlg, and the active weapon's parts on every stage.
        if (RunGameManager.Instance.NowStageKind == EN_STAGE_KIND.GROUND)
        {
            SetAnimeHair();

            if (PlayerJumper.BaseAnimeFlg)
            {
                SetAnimePartsAll();
            }
        }

        SetPlayerAnimeGun(RunGameManager.Instance.GetActiveBuki(), RunGameManager.Instance.GetActiveBukiType());
    }

}
