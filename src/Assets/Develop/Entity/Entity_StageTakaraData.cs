using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ステージ準拠のドロップアイテムのレア差
/// </summary>
public class Entity_StageTakaraData : ScriptableObject
{
    //ステージごとのドロップアイテムデータリスト
    public List<Param> param = new List<Param>();

    /// <summary>
    /// Serializable so Unity saves each row inside the asset. There are four drop levels, each with
    /// a normal pair and a rare pair: an item list and a DropKaku table. Each table is read next to
    /// the item list of the same level and kind, so both arrays in a pair keep the same length and
    /// order.
    /// </summary>
    [System.Serializable]
    public class Param
    {
        /// <summary>
        /// ステージ番号
        /// </summary>
        public string StageNo;
        /// <summary>
        /// レベル１のドロップアイテム一覧
        /// </summary>
        public EN_ITEM_KIND[] L1_Items;
        /// <summary>
        /// レベル１のドロップアイテムテーブル
        /// </summary>
        public float[] L1_DropKaku;
        /// <summary>
        /// レベル１のレアアイテム一覧
        /// </summary>
        public EN_ITEM_KIND[] L1_RareItems;
        /// <summary>
        /// レベル１のレアアイテムテーブル
        /// </summary>
        public float[] L1_RareDropKaku;
        /// <summary>
        /// レベル２のドロップアイテム一覧
        /// </summary>
        public EN_ITEM_KIND[] L2_Items;
        /// <summary>
        /// レベル２のドロップアイテムテーブル
        /// </summary>
        public float[] L2_DropKaku;
        /// <summary>
        /// レベル２のレアアイテム一覧
        /// </summary>
        public EN_ITEM_KIND[] L2_RareItems;
        /// <summary>
        /// レベル２のレアアイテムテーブル
        /// </summary>
        public float[] L2_RareDropKaku;
        /// <summary>
        /// レベル３のドロップアイテム一覧
        /// </summary>
        public EN_ITEM_KIND[] L3_Items;
        /// <summary>
        /// レベル３のドロップアイテムテーブル
        /// </summary>
        public float[] L3_DropKaku;
        /// <summary>
        /// レベル３のレアアイテム一覧
        /// </summary>
        public EN_ITEM_KIND[] L3_RareItems;
        /// <summary>
        /// レベル３のレアアイテムテーブル
        /// </summary>
        public float[] L3_RareDropKaku;
        /// <summary>
        /// レベル４のドロップアイテム一覧
        /// </summary>
        public EN_ITEM_KIND[] L4_Items;
        /// <summary>
        /// レベル４のドロップアイテムテーブル
        /// </summary>
        public float[] L4_DropKaku;
        /// <summary>
        /// レベル４のレアアイテム一覧
        /// </summary>
        public EN_ITEM_KIND[] L4_RareItems;
        /// <summary>
        /// レベル４のレアアイテムテーブル
        /// </summary>
        public float[] L4_RareDropKaku;
    }
}
