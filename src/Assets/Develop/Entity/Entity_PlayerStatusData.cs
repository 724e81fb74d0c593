using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// プレイヤーのLVごとの能力値
/// </summary>
public class Entity_PlayerStatusData : ScriptableObject
{
    //プレイヤーの各LV毎の能力値リスト
    public List<Param> param = new List<Param>();

    /// <summary>
    /// Serializable so Unity saves each row inside the asset. One row holds one level's values.
    /// Level is a string, so a numeric lookup needs a parse. Each stat group starts with a ...Point
    /// cost and then its values. HG, AR, RL, RS, RD, SW and OY follow the weapon names used in
    /// EN_BUKI_TYPE. Field types are mixed (int, long, float, double), so code reading these must
    /// convert per field. For example, HpNum is int but ARDamage is double.
    /// </summary>
    [System.Serializable]
    public class Param
    {
        /// <summary>
        /// レベル
        /// </summary>
        public string Level;
        /// <summary>
        /// 上昇に必要なポイント
        /// </summary>
        public long HpNumPoint;
        /// <summary>
        /// HP
        /// </summary>
        public int HpNum;
        /// <summary>
        /// 上昇に必要なポイント
        /// </summary>
        public long JumpNumPoint;
        /// <summary>
        /// 回数
        /// </summary>
        public int JumpNum;
        /// <summary>
        /// 上昇に必要なポイント
        /// </summary>
        public long LuckPoint;
        /// <summary>
        /// 上昇に必要なポイント
        /// </summary>
        public long AtkPoint;
        /// <summary>
        /// 初期値
        /// </summary>
        public double AtkNum;
        /// <summary>
        /// 係数
        /// </summary>
        public long AtkKeisuu;
        /// <summary>
        /// 上昇に必要なポイント
        /// </summary>
        public long DefPoint;
        /// <summary>
        /// 初期値
        /// </summary>
        public double DefNum;
        /// <summary>
        /// 上昇に必要なポイント
        /// </summary>
        public long HGPoint;
        /// <summary>
        /// 基本ダメージ
        /// </summary>
        public float HGDamage;
        /// <summary>
        /// 上昇に必要なポイント
        /// </summary>
        public long ARPoint;
        /// <summary>
        /// 基本ダメージ
        /// </summary>
        public double ARDamage;
        /// <summary>
        /// 最大玉数追加
        /// </summary>
        public long ARMaxTama;
        /// <summary>
        /// 上昇に必要なポイント
        /// </summary>
        public long RLPoint;
        /// <summary>
        /// 基本ダメージ
        /// </summary>
        public double RLDamage;
        /// <summary>
        /// 最大玉数追加
        /// </summary>
        public long RLMaxTama;
        /// <summary>
        /// 上昇に必要なポイント
        /// </summary>
        public long RSPoint;
        /// <summary>
        /// 初期値
        /// </summary>
        public double RSDamage;
        /// <summary>
        /// 初期値
        /// </summary>
        public double RSDef;
        /// <summary>
        /// 最大玉数追加
        /// </summary>
        public long RSMaxTama;
        /// <summary>
        /// 上昇に必要なポイント
        /// </summary>
        public long RDPoint;
        /// <summary>
        /// 基本ダメージ
        /// </summary>
        public double RDDamage;
        /// <summary>
        /// 攻撃回数
        /// </summary>
        public long RDAtkCt;
        /// <summary>
        /// 最大玉数追加
        /// </summary>
        public long RDMaxTama;
        /// <summary>
        /// 上昇に必要なポイント
        /// </summary>
        public long SWPoint;
        /// <summary>
        /// 基本ダメージ
        /// </summary>
        public double SWDamage;
        /// <summary>
        /// 最大玉数追加
        /// </summary>
        public long SWMaxTama;
        /// <summary>
        /// 上昇に必要なポイント
        /// </summary>
        public long OYPoint;
        /// <summary>
        /// 攻撃上昇量
        /// </summary>
        public double OYAtkUp;
        /// <summary>
        /// 防御下降量
        /// </summary>
        public double OYDefUp;
        /// <summary>
        /// 継続時間
        /// </summary>
        public float OYTime;
    }
}
