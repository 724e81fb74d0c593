using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// アイテムデータ
/// </summary>
public class Entity_ItemData : ScriptableObject
{
    //アイテムデータのリスト
    public List<Param> param = new List<Param>();

    /// <summary>
    /// Serializable so Unity saves each row inside the asset. UseItemNumPattern is an EN_ITEM_LVP,
    /// the same type as Entity_ItemLvPData.ItemLvPatarn, so it names one row of that table. Both
    /// BukiKind and SkinKind exist on every row, so a row is also the link from an EN_ITEM_KIND to
    /// those two enums. Their member orders differ, so no cast can replace that link.
    /// </summary>
    [System.Serializable]
    public class Param
    {
        /// <summary>
        /// アイテムキー
        /// </summary>
        public EN_ITEM_KIND ID;
        /// <summary>
        /// アイテム名前
        /// </summary>
        public string Name;
        /// <summary>
        /// アイテムタイプ
        /// </summary>
        public EN_ITEM_TYPE ItemType;
        /// <summary>
        /// 武器情報
        /// </summary>
        public EN_BUKI_KIND BukiKind;
        /// <summary>
        /// コス情報
        /// </summary>
        public EN_SKIN_KIND SkinKind;
        /// <summary>
        /// レア数
        /// </summary>
        public long RareNum;
        /// <summary>
        /// パッシブキー
        /// </summary>
        public EN_PASSIVE_KIND PassiveKind;
        /// <summary>
        /// 基準値の値補正
        /// </summary>
        public double DefaultNum;
        /// <summary>
        /// 計算時に上がる値の値補正
        /// </summary>
        public double UpNum;
        /// <summary>
        /// 計算時に使用する一覧（EN_ITEM_LVPと対応する）
        /// </summary>
        public EN_ITEM_LVP UseItemNumPattern;
        /// <summary>
        /// 最大LV
        /// </summary>
        public int MaxLv;
        /// <summary>
        /// スキルの効果文
        /// </summary>
        public string SkillKouka;
        /// <summary>
        ///  スキルの説明文
        /// </summary>
        public string Setumei;
        /// <summary>
        /// アイコン名
        /// </summary>
        public string IconName;
    }
}
