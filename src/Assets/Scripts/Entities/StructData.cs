using UnityEngine;

/// <summary>
/// A zeroed value has every flag false and ClearNum 0. ClearNum is a separate field, so nothing
/// here keeps it equal to the number of true flags.
/// </summary>
public struct ST_AREA_MISSION
{
    public bool M1;             //各ミッションカウント
    public bool M2;
    public bool M3;
    public bool M4;
    public bool M5;
    public int ClearNum;        //クリアした数
}

/// <summary>
/// A struct, so assignment copies the fields. The array fields still refer to the same arrays, so
/// copies share them. In a default value every array is null.
/// </summary>
public struct ST_PlayerData
{
    /// <summary>
    /// HPの数値
    /// </summary>
    public int HpNum;

    /// <summary>
    /// ジャンプの数値
    /// </summary>
    public int JumpCt;

    /// <summary>
    /// プレイヤーの防御力
    /// </summary>
    public double Def;

    /// <summary>
    /// HGの攻撃力
    /// </summary>
    public double HGDamage;

    /// <summary>
    /// プレイヤーの攻撃力のアップ係数
    /// </summary>
    public long AtkKeisuu;

    /// <summary>
    /// 選んだ装備武器の種類
    /// </summary>   
    public EN_BUKI_KIND HGKind;
    public EN_BUKI_TYPE[] BukiType;
    public EN_BUKI_KIND[] BukiKind;

    /// <summary>
    /// 武器の攻撃力
    /// </summary>
    public double[] BukiDamage;
    public double[] DSubNum1;
    public double[] DSubNum2;

    /// <summary>
    /// 武器の補正用
    /// </summary>
    public int[] ISubNum;

    /// <summary>
    /// 所持できる最大弾数
    /// </summary>
    public int[] MaxTamaNum;

    /// <summary>
    /// 残りの弾数をカウントする
    /// </summary>   
    public int[] BukiTamaCt;
    /// <summary>
    /// A default ST_PlayerData has 0 here, which is BUKI1, not HD.
    /// </summary>
    public EN_ACTIVE_BUKI ActiveBukiNo;

    /// <summary>
    /// 選んだこすの情報
    /// </summary>
    public EN_ITEM_KIND CosItem;

    public float BukiNextCt;
    public bool RL_TamaSetFlg;

    /// <summary>
    /// 幸運のレベル
    /// </summary>
    public int LuckLv;

    /// <summary>
    /// OYの効果継続時間
    /// </summary>
    public float OY_KoukaTime;

    /// <summary>
    /// 効果をかけた時にセットする
    /// </summary>
    public float OY_ZanTime;

    /// <summary>
    /// 効果中を判断するフラグ
    /// </summary>
    public bool OY_Kouka_Flg;

    /// <summary>
    /// 効果をかけた時の武器情報
    /// </summary>
    public int OY_BukiNo;

};
