using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 武器のデータ
/// </summary>
public class Entity_BukiData : ScriptableObject
{
    //武器データのリスト
    public List<Param> param = new List<Param>();

    /// <summary>
    /// Serializable so Unity saves each row inside the asset. MinAtkBai and MaxAtkBai are the low
    /// and high ends of one attack multiplier range.
    /// </summary>
    [System.Serializable]
    public class Param
    {
        /// <summary>
        /// 武器の種類
        /// </summary>
        public EN_BUKI_KIND BukiKind;
        /// <summary>
        /// 最小倍率
        /// </summary>
        public float MinAtkBai;
        /// <summary>
        /// 最大倍率
        /// </summary>
        public float MaxAtkBai;
        /// <summary>
        /// 武器のアニメセル
        /// </summary>
        public EN_BUKI_CELL_KIND AnimeCellName;
    }
}
