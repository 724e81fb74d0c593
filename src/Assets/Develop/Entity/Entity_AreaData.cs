using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// エリアデータ
/// </summary>
public class Entity_AreaData : ScriptableObject
{
    //エリアデータのリスト
    public List<Param> param = new List<Param>();

    /// <summary>
    /// Serializable so Unity saves each row inside the asset. MissionItemNum holds the counts in
    /// mission order: mission 1, then 2, then 3.
    /// </summary>
    [System.Serializable]
    public class Param
    {
        /// <summary>
        ///エリア番号
        /// </summary>
        public string AreaNo;
        /// <summary>
        ///MissionItemを格納
        /// </summary>
        public EN_ITEM_KIND[] MissionItem;
        /// <summary>
        ///<para>ミッション1の個数、2の個数、3の個数の順に格納する</para>
        /// </summary>
        public long[] MissionItemNum;
    }
}
