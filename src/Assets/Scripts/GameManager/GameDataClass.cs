using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plain data holder for the player's saved state, with no logic. The arrays, the list and the
/// strings start as null until assigned elsewhere.
/// </summary>
public class GameDataClass
{
    //--------------------
    //基本データ
    //--------------------
    public bool SoundMute;          /// サウンドOFF


    //--------------------
    //広告系
    //--------------------
    public int ZenmenKoukokuCt;     /// 全面広告表示回数
    public bool ZenmenKoukokuAdMobFlg;  /// 全面広告で最後に流したのがAdMobか
    public int MovieKoukokuCt;      /// 動画広告表示回数
    public int MovieMitaCt;         /// 動画広告を見た回数

    //--------------------
    //ゲーム進捗系
    //--------------------
    public int TutorialSt;          /// チュートリアルの状態（完了チェックのみ。進捗は別）
    public int ReviewCt;            /// レビュー依頼回数
    /// <summary>
    /// MaxPoint, PlayCt and the ticket counts are unsigned. Subtracting past zero in an unchecked
    /// context wraps around to a huge value instead of going negative.
    /// </summary>
    public ulong MaxPoint;              /// 総獲得距離
    /// <summary>
    /// Point and ChPoint are decimal, so mixing them with int or ulong needs explicit conversions.
    /// </summary>
    public decimal Point;               /// 所持ポイント
    public decimal ChPoint;             /// スキン購入チケット所持数
    public ulong PlayCt;                /// 総プレイ回数
    public int AtkLv;               /// 攻撃力強化レベル
    public int DefLv;               /// 防御力強化レベル
    public int JumpLv;              /// ジャンプ力強化レベル
    public int HpLv;                /// 最大HP強化レベル
    public int LuckLv;              /// 運強化レベル


    //--------------------
    //ガチャ所持数
    //--------------------
    public int HGLv;                /// ハンドガンのレベル
    public int ARLv;                /// アサルトライフル
    public int RLLv;                /// ロケランのレベル
    public int RSLv;                /// レーザー
    public int RDLv;                /// 連射
    public int SWLv;                /// 大剣
    public int OYLv;    /// 音符　ヤ○モト式

    //--------------------
    //スキン
    //--------------------
    public List<int> SkinItems; /// 所持スキン


    //--------------------
    //サーバー連携系
    //--------------------
    public bool LobiHatuOn;     /// Lobi初使用
    public bool LobiNameInputOn;     /// Lobi名前登録画面
    public string LobiName;     /// Lobiで登録した名前


    //--------------------
    //装備状況
    //--------------------
    public EN_ITEM_KIND MainBuki;   /// 主装備
    public EN_ITEM_KIND Sub1Buki;   /// 副装備１
    public EN_ITEM_KIND Sub2Buki;   /// 副装備２
    public EN_ITEM_KIND CosItem;    /// コスチューム
    public ulong SkinTicket;              /// スキンチケット所持数
    public ulong ChSkinTicket;            /// スキンチケットチャージ中数


    //--------------------
    // 初装備フラグ系
    //--------------------
    public bool HatuSoubiRL;     /// ロケラン
    public bool HatuSoubiRS;     /// レーザー
    public bool HatuSoubiRD;     /// 連射
    public bool HatuSoubiSW;     /// 大剣
    public bool HatuSoubiOY;     /// 音符
    public bool HatuSoubiAR;     /// アサルトライフル

    //--------------
    //  状況データ
    //--------------
    public int NowStageDieCt;       /// 今日のミスった回数

    /// <summary>
    /// The lengths of AreaStatus, AreaMission, HatuAreaStart and ChallengeNewFlg are not fixed by
    /// this class. Code indexing them must use whatever length was assigned.
    /// </summary>
    public EN_AREA_STATUS[] AreaStatus;     /// エリア毎の達成状況
    public ST_AREA_MISSION[] AreaMission;  /// エリア毎のクエスト状況

    public int StageClearNo;            /// ステージ番号
    public int ViewClearNo;             /// 画面上でクリアエリアを表す番号
    public int ZenkaiAreaNo;            /// Z開放のエリア番号
    public int ExZenkaiAreaNo;          /// EXZ開放のエリア番号
    public bool[] HatuAreaStart;        /// 初めてのエリアで出てくるメッセージ

    ///ランキング
    //--------------
    public string RankingName;          /// サーバーランキング名前
    public int Ranking;                 /// サーバーランキング
    public string RankingID;            /// サーバーランキングのサーバー識別用ID

    /// 挑戦してほしいフラグ
    //--------------
    public bool[] ChallengeNewFlg;      /// 挑戦してほしいもの

    /// ツイッターのフラグ
    //--------------
    public bool TwitterPresentFlg;         /// 今日ツイートしたから今日はもうツイートしない
}
