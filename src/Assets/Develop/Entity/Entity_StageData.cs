using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ステージ毎作用のステージの値
/// </summary>
public class Entity_StageData : ScriptableObject
{
    //ステージデータのリスト
    public List<Param> param = new List<Param>();

    /// <summary>
    /// Serializable so Unity saves each row inside the asset. Every stat is an array, so one stage
    /// row carries several values per stat. The attack and score arrays are ulong, so they can
    /// never hold a negative value.
    /// </summary>
    [System.Serializable]
    public class Param
    {
        /// <summary>
        /// ステージ番号
        /// </summary>
        public string StageNo;
        /// <summary>
        /// 敵のHP倍率
        /// </summary>
        public double[] TekiHpBai;
        /// <summary>
        /// 敵の攻撃倍率
        /// </summary>
        public ulong[] TekiAtkBai;
        /// <summary>
        /// 幸運値
        /// </summary>
        public long[] StageLuck;
        /// <summary>
        /// ベースのスコア
        /// </summary>
        public ulong[] RunScore;
        /// <summary>
        /// ステージ中に倒した敵の数当たりの係数
        /// </summary>
        public ulong[] TekiScore;
        /// <summary>
        /// ステージ中に取得したコイン１枚あたりの係数
        /// </summary>
        public ulong[] CoinScore;
    }
}
