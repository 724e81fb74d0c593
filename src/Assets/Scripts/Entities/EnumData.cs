using UnityEngine;

// 使用中の武器
public enum EN_ACTIVE_BUKI
{
    /// <summary>
    /// HD is -1, so BUKI1 is 0 and BUKI2 is 1. Only those two fit a zero-based two-slot index. A
    /// zeroed field defaults to BUKI1, not HD.
    /// </summary>
    HD = -1,
    BUKI1,
    BUKI2,
}

// アニメタイプのEnum定義
public enum EN_ANIME_ACTION
{
    /// <summary>
    /// Values are implicit from 0 in declaration order, so inserting a member shifts every later
    /// value. NON is last, at 10.
    /// </summary>
    RUN,
    DIE,
    HIT,
    JUMP_START,
    JUMP_START2,
    JUMP_FALL,
    JUMP_END,
    JUMP_ROLL,
    SW_ATK_RUN,
    SW_ATK_JUMP,
    NON,
}

// アニメ可動パーツのEnum定義
public enum EN_ANIME_CELL_KIND
{
    /// <summary>
    /// NON is -1, so a zeroed field reads HAT_RIBBON. Values 0–15 run from HAT_RIBBON to
    /// TAIL_DEVIL.
    /// </summary>
    NON = -1,
    HAT_RIBBON = 0,
    HAT_DINOSAUR,
    HAT_HEAD_PHONE,
    HAT_ANGEL,
    EAR_CAT,
    EAR_FOX,
    EAR_DEVIL,
    BACK_BEAR,
    BACK_DINOSAUR,
    BACK_BAG,
    BACK_DEVIL,
    BACK_ANGEL,
    TAIL_SMART,
    TAIL_FOX,
    TAIL_DINOSAUR,
    TAIL_DEVIL,
    /// <summary>
    /// Hair parts jump to 1000, leaving 16–999 empty. A loop from 0 to the largest value would
    /// cross that gap. New non-hair members added after TAIL_DEVIL take 16 onward.
    /// </summary>
    PARTS_HAIR_PONITE = 1000,
    PARTS_HAIR_SHORT = 1001,
    PARTS_HAIR_TWIN = 1002,
    PARTS_HAIR_LONG = 1003
}

// アニメパーツの使用箇所の定義
public enum EN_ANIME_PARTS
{
    /// <summary>
    /// The four hair members are 0–3, in the same order as PARTS_HAIR_* (1000–1003). For example,
    /// PARTS_HAIR_TWIN 1002 − 1000 = 2 = HAIR_TWIN. EN_HAIR_TYPE puts the same hair styles at 1–4.
    /// </summary>
    HAIR_PONITE = 0,
    HAIR_SHORT,
    HAIR_TWIN,
    HAIR_LONG,
    HAT,
    EAR_RIGHT,
    EAR_LEFT,
    BACK,
    TAIL,
    AHOGE,
    RPG_BULLET,
    GUN,
    SW_SAYA,
    SW
}

/// <summary>
/// エリアのステータス
/// </summary>
public enum EN_AREA_STATUS
{
    /// <summary>
    /// NOT_CLEAR is 0, so a zeroed status means not cleared. C1–C3 are 2–4.
    /// </summary>
    NOT_CLEAR,
    NORMAL_CLEAR,
    C1_CLEAR,
    C2_CLEAR,
    C3_CLEAR,
}

// 腕パーツのEnum定義
public enum EN_ARM_PARTS
{
    GUN = 0,
    RPG_BULLET,
}

// BGMの番号を識別するためのもの
public enum EN_BGM_KIND
{
    BGM_OPENING,	//オープニングの音楽
    BGM_MAIN,		//メインの音楽
    BGM_BOSS,		//ボス戦用の音楽
    BGM_RESULT,		//リザルト画面
};

// 武器アニメタイプのEnum定義
public enum EN_BUKI_CELL_KIND
{
    /// <summary>
    /// Member order differs from EN_BUKI_KIND. For example, HG_HORAGAI is 14 here but EN_HG_HORAGAI
    /// is 6, so no arithmetic maps one onto the other.
    /// </summary>
    NON = -1,
    HG = 0,
    HG_KOUSEN,
    HG_FLOWER,
    AR,
    AR_TRMPET,
    AR_CAT,
    RL,
    RL_KANOKE,
    RL_TUNA,
    HG2,
    HG2_SH,
    RD,
    SW,
    SW_SAYA,
    HG_HORAGAI,
    HG_GOLD,
    AR_DRAGON,
    AR_GOLD,
    HG2_REVOLVER,
    HG2_GOLD,
    RD_STAR,
    RD_GOLD,
    SW_BANKASA,
    SW_SAYA_BANKASA,
    SW_GOLD,
    SW_SAYA_GOLD,
    RL_MACHINE,
    RL_GOLD,
    RL_BULLET,
    RL_BULLET_GOLD
}

/// <summary>
///武器の種類を判断するＥｎｕｍ
/// </summary>
public enum EN_BUKI_KIND
{
    /// <summary>
    /// Each weapon family has a fixed range. HG is 1–7, AR 8–14, RL 15–21, RS 22–26, RD 27–31, SW
    /// 32–36 and OY 37–41. EN_UPGRADE_KIND counts by these ranges. EN_BUKI_NON is 0, which is the
    /// default.
    /// </summary>
    EN_BUKI_NON = 0,
    EN_HG_1,
    EN_HG_2,
    EN_HG_3,
    EN_HG_KOUSEN,
    EN_HG_FLOWR,
    EN_HG_HORAGAI,
    EN_HG_GOLD,
    /// <summary>
    /// The family start values are explicit. A member appended to a family collides with the next
    /// family's start: one added after EN_HG_GOLD gets 8, the same as EN_AR_1. C# accepts such
    /// duplicate values without error.
    /// </summary>
    EN_AR_1 = 8,
    EN_AR_2,
    EN_AR_3,
    EN_AR_TRMPET,
    EN_AR_CAT,
    EN_AR_DRAGON,
    EN_AR_GOLD,
    EN_RL_1 = 15,
    EN_RL_2,
    EN_RL_3,
    EN_RL_KANOKE,
    EN_RL_TUNA,
    EN_RL_MACHINE,
    EN_RL_GOLD,
    /// <summary>
    /// RS and RD have five members each, so one more RS member would take 27 and equal EN_RD_1.
    /// </summary>
    EN_RS_1 = 22,
    EN_RS_2,
    EN_RS_3,
    EN_RS_REVOLVER,
    EN_RS_GOLD,
    EN_RD_1 = 27,
    EN_RD_2,
    EN_RD_3,
    EN_RD_STAR,
    EN_RD_GOLD,
    EN_SW_1 = 32,
    EN_SW_2,
    EN_SW_3,
    EN_SW_BANKASA,
    EN_SW_GOLD,
    EN_OY_1 = 37,
    EN_OY_2,
    EN_OY_3,
    EN_OY_KINOKO,
    EN_OY_GOLD,
}

// 初装備の武器番号(CheckHatuBukiの戻り値、0はなし)
public enum EN_BUKI_NO
{
    /// <summary>
    /// Values run from 3 to 8. 0 means none and has no named member, so a cast from 0 gives an
    /// unnamed value.
    /// </summary>
    EN_AR_NO = 3,
    EN_OY_NO = 4,
    EN_RL_NO = 5,
    EN_RS_NO = 6,
    EN_RD_NO = 7,
    EN_SW_NO = 8,
}

// 武器のタイプ
public enum EN_BUKI_TYPE
{
    /// <summary>
    /// NON is -1, so a zeroed field reads HG. The order here (HG, AR, OY, RS, RD, SW, RL) matches
    /// EN_ITEM_TYPE 0–6. EN_SELECT_KIND uses it shifted by 2 and EN_UPGRADE_KIND shifted by 5.
    /// EN_BUKI_KIND and EN_PASSIVE_KIND instead order the families HG, AR, RL, RS, RD, SW, OY.
    /// </summary>
    NON = -1,
    HG = 0,
    AR,
    OY,
    RS,
    RD,
    SW,
    RL
}

/// <summary>
/// コインの種類を判断するＥｎｕｍ
/// </summary>
public enum EN_COIN_KIND
{
    EN_BRONZE,
    EN_SILVER,
    EN_GOLD,
}

// どうが種類のEnum定義
public enum EN_DOUGA_KIND
{
    PRESENT = 0,
    RERAMON,
}

/// <summary>
/// BUKI2 is 4, after the coins, not next to BUKI1. The coins are 1–3 here but 5–7 in EN_POOL_OBJ,
/// and BUKI1 is 0 here but 8 there, so no single offset converts between the two enums.
/// </summary>
public enum EN_DROP_ITEM_KIND
{
    BUKI1,          // 1段目の武器
    COIN_BRONZE,
    COIN_SILVER,
    COIN_GOLD,
    BUKI2           // 2段目の武器
}

/// <summary>
/// 着せ替えを序列するアイコンのタイプ
/// </summary>
public enum EN_EQKIND
{
    CHANGE,
    NON_CHECK,
    CHECK,
};

// ゲームの画面を識別するためのもの
public enum EN_GAMEN
{
    TITLE_GAMEN,		//最初の画面
    SSELECT_GAMEN,	//ステージセレクト画面
    GAME_GAMEN,		//ゲーム画面
    RESULT_GAMEN,		//リザルト画面
};

// ゲームのステータス
public enum EN_GAME_STATUS
{
    /// <summary>
    /// Values are implicit, 0–9, in declaration order. Inserting a member changes the value of
    /// every status after it.
    /// </summary>
    INIT,	            // 初期設定中
    BEFORE_RUN,	        // ビフォア1秒
    GROUND_OK,	        // 足場の生成が完了
    RUN_START,	        // ラン開始
    RUN,		        // 走っている
    RUN_END,	        // ラン終了（エリアのクリア条件を満たした状態）
    STAGE_CHANGE_INIT,  // エリアの切り替え開始
    STAGE_CHANGE,       // エリアの切り替え
    PAUSE,		        // 一時停止中
    GAMEOVER,	        // ゲームオーバー
};

// 足場のタイプ
public enum EN_GROUND_KIND
{
    LEFT,
    RIGHT,
    CENTER,
    NAIBU,
    GROUND_OBJECT,
    AIR_YUKA_LEFT,
    AIR_YUKA_RIGHT,
    AIR_YUKA_CENTER
}

// 髪のタイプ
public enum EN_HAIR_TYPE
{
    HAIR_NON,
    HAIR_PONYTAIL,
    HAIR_SHORT,
    HAIR_TWIN,
    HAIR_LONG
};

// アイテムの種類アイテム（武器含む）
public enum EN_ITEM_KIND
{
    /// <summary>
    /// Ranges by position: costumes 1–21, HG 22–28, AR 29–35, RL 36–42, RS 43–47, RD 48–52, SW
    /// 53–57, OY 58–62, ticket 63, point 64. The costume order differs from EN_SKIN_KIND (FOX is 21
    /// here, 5 there). CAT_AR/TRMPET_AR and TUNA_RL/KANOKE_RL are swapped against EN_BUKI_KIND.
    /// </summary>
    EN_NON_ITEM,
    EN_COS_SAILOR,
    EN_COS_SAILOR_TUUGAKU,
    EN_COS_CAT,
    EN_COS_RIBON,
    EN_COS_DINOSAUR,
    EN_COS_DEVIL,
    EN_COS_ANGEL,
    EN_COS_AKAZUKIN,
    EN_COS_GUNDAM,
    EN_COS_KNITHAT,
    EN_COS_PENGUIN,
    EN_COS_WOLF,
    EN_COS_MAID,
    EN_COS_WITCH,
    EN_COS_ALICE,
    EN_COS_KIMONO,
    EN_COS_CANDY,
    EN_COS_SHARK,
    EN_COS_CHINA,
    EN_COS_RABBIT,
    EN_COS_FOX,
    EN_HG,
    EN_HG2,
    EN_HG3,
    EN_KOUSEN_HG,
    EN_FLOWR_HG,
    EN_HORAGAI_HG,
    EN_HG_GOLD,
    EN_AR,
    EN_AR2,
    EN_AR3,
    EN_CAT_AR,
    EN_TRMPET_AR,
    EN_DRAGON_AR,
    EN_AR_GOLD,
    EN_RL,
    EN_RL2,
    EN_RL3,
    EN_TUNA_RL,
    EN_KANOKE_RL,
    EN_MACHINE_RL,
    EN_RL_GOLD,
    EN_RS,
    EN_RS2,
    EN_RS3,
    EN_RS4,
    EN_RS_GOLD,
    EN_RD,
    EN_RD2,
    EN_RD3,
    EN_RD4,
    EN_RD_GOLD,
    EN_SW,
    EN_SW2,
    EN_SW3,
    EN_SW4,
    EN_SW_GOLD,
    EN_OY,
    EN_OY2,
    EN_OY3,
    EN_OY4,
    EN_OY_GOLD,
    EN_ITEM_TICKET,
    EN_ITEM_POINT,
    /// <summary>
    /// EN_ITEM_MAXNUM is 65, the count of members before it. It stays a count only if new members
    /// go above it.
    /// </summary>
    EN_ITEM_MAXNUM,
}

// パッシブのLV上げ数値の種類数
public enum EN_ITEM_LVP
{
    /// <summary>
    /// EN_ITEM_NON is 0. Weapon rarities are 1–4 and skin rarities 5–7.
    /// </summary>
    EN_ITEM_NON = 0,
    EN_ITEM_BUKI_R1,
    EN_ITEM_BUKI_R2,
    EN_ITEM_BUKI_R3,
    EN_ITEM_BUKI_R4,
    EN_ITEM_SKIN_R1,
    EN_ITEM_SKIN_R2,
    EN_ITEM_SKIN_R3
}

// アイテムの種類
public enum EN_ITEM_TYPE
{
    /// <summary>
    /// EN_NON_TYPE is -1, so a zeroed field reads EN_HG_TYPE, not none. Skin, ticket and point are
    /// 7, 8 and 9.
    /// </summary>
    EN_NON_TYPE = -1,
    EN_HG_TYPE = 0, // HGの仲間
    EN_AR_TYPE,     // ARの仲間
    EN_OY_TYPE,     // OYの仲間
    EN_RS_TYPE,     // RSの仲間
    EN_RD_TYPE,     // RDの仲間
    EN_SW_TYPE,     // SWの仲間
    EN_RL_TYPE,     // RLの仲間
    EN_SKIN_TYPE,   // SKINの仲間
    EN_TICKET_TYPE, // チケット
    EN_POINT_TYPE,  // ポイント
};

public enum EN_JYUNJYO
{
    /// <summary>
    /// Steps of 100 leave 99 unused values between neighbouring members.
    /// </summary>
    EN_BACK = 3000,
    EN_CENTER = 3100,
    EN_FRONT = 3200,
}

/// <summary>
/// 感情アイコンの種類を序列
/// </summary>
public enum EN_KANJYOU_ICON
{
    HISCORE,
    BADSCORE,
    STAGECLEAR,
    NORMAL,
};


// 最後に使った腕のタイプ
public enum EN_LAST_ARM_KIND
{
    /// <summary>
    /// NON is 0, so a zeroed field already means not used yet.
    /// </summary>
    NON = 0, // まだ使っていない
    LEFT,   // 左
    RIGHT,  // 右
};

// ミッション表示の種類
public enum EN_MISSIONVIEW_KIND
{
    OFF,
    ON,
    AC_ON,
}

// パーツの種類
public enum EN_PARTS_KIND
{
    /// <summary>
    /// EN_NON_PARTS is -1, so a zeroed field reads EN_EAR.
    /// </summary>
    EN_NON_PARTS = -1,
    EN_EAR,		// 耳
    EN_HAT,		// 頭
    EN_SHOULDER,	// 肩
    EN_TAIL,		// 尻尾
    EN_HAIR,	    // 後ろの髪
    EN_GUN          // 銃
};

/// <summary>
/// 武器、スキンのパッシブを定義
/// </summary>
public enum EN_PASSIVE_KIND
{
    /// <summary>
    /// Per-weapon members follow the EN_BUKI_KIND family order. Attack ups are 5–11 (HG 5 … OY 11)
    /// and interval ups are 12–17, with EN_OY_TIME_UP at 18 in OY's place. EN_MAX_NUM is 40, the
    /// count of the members before it.
    /// </summary>
    EN_NON_PASSIVE = 0,
    EN_DOUGA_UP,    // どうが確率
    EN_RUN_UP,      // ステージ上スコア係数アップ
    EN_BOSS_UP,     // ボスのドロップ数アップ
    EN_COIN_UP,     // コインドロップ額アップ
    EN_HG_UP,       // 所持してるHGの攻撃力アップ
    EN_AR_UP,       // 所持してるARの攻撃力アップ
    EN_RL_UP,       // 所持してるRLの攻撃力アップ
    EN_RS_UP,       // 所持してるRSの攻撃力アップ
    EN_RD_UP,       // 所持してるRDの攻撃力アップ
    EN_SW_UP,       // 所持してるSWの攻撃力アップ
    EN_OY_UP,       // 所持してるOYの攻撃力アップ
    EN_HG_KANKAKU_UP,// 所持してるHGの間隔短縮
    EN_AR_KANKAKU_UP,// 所持してるARの間隔短縮
    EN_RL_KANKAKU_UP,// 所持してるRLの間隔短縮
    EN_RS_KANKAKU_UP,// 所持してるRSの間隔短縮
    EN_RD_KANKAKU_UP,// 所持してるRDの間隔短縮
    EN_SW_KANKAKU_UP,// 所持してるSWの間隔短縮
    EN_OY_TIME_UP,   // 所持してるOYが増える時間
    EN_ATK_KANKAKU_UP,//所持してる(HG、AR、OY、RS、RD、SW、RL)の間隔短縮
    EN_ATK_UP,          //所持している武器班の攻撃力UP
    EN_DEF_UP,          //被ダメ軽減(メタルチェンジャー用)
    EN_MAXHP_ATK_UP,             //珍獣orレイドボスの最大HPが満タンの時の攻撃力UP
    EN_MAXHP_DEF_UP,             //珍獣orレイドボスの最大HPが満タンでない時の防御力UP
    EN_MAXHP_ATK_DEF_UP,         //珍獣orレイドボスの最大HPが満タン時の攻撃力UP/満タンでない時の防御力UP
    EN_30PHP_ATK_UP,             //珍獣orレイドボスの現在HPが30%以下の時の攻撃力UP
    EN_30PHP_DEF_UP,             //珍獣orレイドボスの現在HPが30%以下の時の防御力UP
    EN_30PHP_ATK_DEF_UP,         //珍獣orレイドボスの現在HPが30%以下の時の攻撃力・防御力UP
    EN_MAXHP_UP,                //プレイヤーの最大HPUP(ミックスドロップ用)
    EN_JUMPCT_UP,               //ジャンプ可能回数UP(ジャンプマシュマロ用)
    EN_MUTEKI_TIME_UP,          //被ダメ無敵時間UP(エスカルゴ用)
    EN_USAGI_ATK_UP,            //うさぎ装備時の攻撃力UP(ラビットテレフォン用)
    EN_YOUSEI_ATK_UP,           //(ヨウセイアイシング用)
    EN_HP_VIEW,                 //プレイヤーのHPが見えるようになる(HPルビー用)
    EN_TAMA_KAKU_UP,         //目玉焼き用
    EN_MOVEDOWN,
    EN_KAIFUKU_UP,              //回復量UP　ポッキーレッド用
    EN_TAKARA_KAKU_UP,         //宝箱ドロップ確率UP　L-DIAMOND用
    EN_RAREMONS_KAKU_UP,      //レアモンスター出現率UP ハイパーセンサー
    EN_RAREMONS_DAMAGE_UP,    //レアモンスターのダメージUP ラータニア
    EN_MAX_NUM,
}

// ゲーム内で使うアイコンのタイプ
public enum EN_PLAYER_ICON_ANIME
{
    CHANGE,     // コスチューム変化
    HP80P_UP,   // 80パーHP上昇
    HP30P_UP,   // 30パーHP上昇
    HP30P_DOWN, // 30パーHP下降
    BUFF,       // バフ上昇
    DAME,       // バフ下降
    DIE,        // メタチェン
};

// プールするオブジェクト一覧
public enum EN_POOL_OBJ
{
    /// <summary>
    /// Coins are 5–7 and weapons 8–9 here, which differ from EN_DROP_ITEM_KIND's values.
    /// </summary>
    RL_BAKUHATU,    // RL爆発サイズのもの
    RD_HIT,         // RDのヒットエフェクト
    SWORD_HIT,      // SW用のヒットエフェクト
    HIT_PA,         // プレイヤー用ヒットエフェクト
    COIN_GET_PA,    // コインゲット時のキラキラエフェクト
    COIN_BRONZE,    // 銅コイン
    COIN_SILVER,    // 銀コイン
    COIN_GOLD,      // 金コイン
    BUKI1,      // 武器１
    BUKI2       // 武器２
}

/// <summary> リザルトチュートリアル画面で表示するメッセージ</summary>
public enum EN_RESULT_TUTORIAL_KIND
{
	TAP_NON = 0,						//なし
	TAP_NEXT,							//つぎのページへ進む
	TAP_100P,
	TAP_KYOUKA,							//LVを上げてみる(つよくなる)
	TAP_ATKDAMAGE_UP,					//ダメージがUP
	TAP_KYOUKA_MODORU,					//LVを上げてみる(モドル)
	TAP_SOUBI_BUTTON,					//装備へ(ボタン枠)
	TAP_COS_TAP,						//その枠をタップ
	TAP_SOUBI_COS,						//装備させたいコスチュームをタップして決定
	TAP_SOUBI_MODORU,					//モドルを押して一つ前に戻ろう
	TAP_RESULT_MODORU,					//モドルを押してリザルトへ
	TAP_NEXT_WAKUMODOSU,				//つぎ枠モドル(モドルを押してもらうぱたーん)
}

/// <summary>
/// 着せ替え機能で使う各情報を入れた構造体の種類を識別するのに使う
/// </summary>
public enum EN_SELECT_KIND
{
    /// <summary>
    /// Weapons are 2–8, equal to EN_BUKI_TYPE + 2; for example, RL is 6 + 2 = 8. END_COUNT is 9,
    /// the count of the members before it.
    /// </summary>
    PLAYER,     // プレイヤーの情報
    COS,        // コス情報
    HG,         // 武器系
    AR,         // 武器系
    OY,         // 武器系
    RS,         // 武器系
    RD,         // 武器系
    SW,         // 武器系
    RL,         // 武器系
    END_COUNT,
};

// 装備選択で作るボタンの種類定義
public enum EN_SET_KIND
{
    NON,
    COS,        // コス
    WP1,        // 武器１
    WP2,        // 武器２
    WP3,        // 武器３
};

/// <summary>
/// SEのパターンを指定するためのEnum
/// </summary>
/// <remarks>
/// table000020の通り記録
/// </remarks>
public enum EN_SE_SYSTEM
{
	/// <summary>
	/// Members are numbered by position. SE_NON, SE_NON2 and SE_NON3 hold 9, 13 and 18, so removing
	/// one moves every later sound down by one. SE_MISSION_CLEAR is 40.
	/// </summary>
	SE_PIKO_OK = 0,					//決定時,隠し武器以外のマウスクリック時
	SE_JUMP,						//ジャンプ音
	SE_JUMP_WATER,					//水中ジャンプ音
	SE_JUMP_SKY,					//空中ジャンプ音
	SE_GUN,							//ハンドガン攻撃HG（銃で撃つ音）
	SE_AR,							//AR攻撃SE
	SE_RL_START,					//ロケットランチャーが落ちる音
	SE_RL_HIT,						//ロケランが着弾したときの音
	SE_COIN,						//アイテムやコインをスワイプしたときの音
	SE_NON,
	SE_RELOAD_AR,					//ARのリロード完了時
	SE_RELOAD_RL,					//RLのリロード
	SE_BOM,							//オイルの爆発SE
	SE_NON2,
	SE_DIE,							//死亡時
	SE_HEAL,						//回復
	SE_POWERUP,
	SE_WARRNING,					//ダメージ時
	SE_NON3,
	SE_TAKARA_DROP,					//箱が落ちている音
	SE_CHIRIN,						//ミス音
	SE_JUMPDAI,						//ジャンプ台
	SE_TAKOSUMI,					//ダメージ無効。たこすみ。
	SE_LASER,						//レーザー発射
	SE_FLOWER,						//花火攻撃
	SE_CAT,							//猫攻撃
	SE_TRUMPET,						//トランペット攻撃
	SE_KANOKE,						//棺桶攻撃
	SE_TUNA,						//ツナ攻撃

	SE_RELOAD_RS,					//リボルバーのリロード完了時

	//新武器4種追加
	SE_RELOAD_RD,					//RDのリロード完了時
	SE_RELOAD_SW,					//SWのリロード完了時
	SE_RELOAD_OY,					//OYのリロード完了時
	SE_ATK_RS,
	SE_ATK_RD,
	SE_ATK_SW,
	SE_ATK_OY,
	SE_HIT_RD,
	SE_END_OY,
	SE_DAME_RS,
	SE_MISSION_CLEAR,				//ミッションを達成した
	SE_NON4,
};

public enum EN_SHOU_KIND
{
    /// <summary>
    /// AREA1 is 0, so AREAn has value n − 1. ARASUJI is 10 and PROLOG is 11.
    /// </summary>
    AREA1,
    AREA2,
    AREA3,
    AREA4,
    AREA5,
    AREA6,
    AREA7,
    AREA8,
    AREA9,
    AREA10,
    ARASUJI,
    PROLOG,
};

// スキンの識別子
public enum EN_SKIN_KIND
{
    /// <summary>
    /// SKIN_NON is 0, the default. SKIN_MAXNUM is 24, the count of the members before it. New skins
    /// go above it to keep that.
    /// </summary>
    SKIN_NON = 0,
    SKIN_SAILOR,			// セーラー服
    SKIN_SAILOR_TUUGAKU,	// セーラー通学
    SKIN_CAT,				// ネコ装備
    SKIN_RIBON,				// リボン装備
    SKIN_FOX,				// キツネ
    SKIN_DINOSAUR,			// 恐竜装備
    SKIN_DEVIL,				// デビル装備
    SKIN_ANGEL,				// エンジェル装備
    SKIN_AKAZUKIN,			// あかずきん
    SKIN_SILKHAT,			// シルクハット
    SKIN_GUNDAM,			// ガンダム
    SKIN_KNITHAT,			// ニット帽
    SKIN_PENGUIN,			// ペンギン
    SKIN_WOLF,				// 狼の着ぐるみ
    SKIN_MAID,				// メイド
    SKIN_WITCH,				// 魔女
    SKIN_ALICE,				// アリス
    SKIN_KIMONO,			// 着物
    SKIN_CANDY,				// キャンディ
    SKIN_SHARK,				// サメ
    SKIN_CHINA,
    SKIN_RABBIT,
    SKIN_SKY,
    SKIN_MAXNUM
};

// 着せ替え選択で使用する装備の名前表示
public enum EN_SOUBI_SELECT_KIND
{
    /// <summary>
    /// The order here differs from EN_BUKI_TYPE: AR is 0, COS is 6 and HG is 7. Values cannot be
    /// cast between the two.
    /// </summary>
    AR,
    OY,
    RS,
    RD,
    SW,
    RL,
    COS,
    HG,
};

public enum EN_STAGE_KIND
{
    GROUND,
    WATER,
    SKY,
}

public enum EN_TAKARA_STATUS
{
    START,
    YURASU,
    MOVE,
    STOP,
};

///  <summary>
///  弾動作
///  </summary>
public enum EN_TAMADOUSA
{
	NON = 0,
	LINE = 1,
	PLAYER = 2,
	WAIT = 3
};

public enum EN_TEKI_ATK_PATARN
{
    /// <summary>
    /// Numbered by position. ATK_NON1, ATK_NON2 and ATK_NON4 keep slots 4, 5 and 15, so removing
    /// one renumbers every later pattern. Keep new patterns at the end.
    /// </summary>
    NOT_ATK,
    ATK_LINE,               // 直線1タマ 既存と同じ
    ATK_PLAYER,             // 自機狙い1タマ 既存と同じ
    ATK_LINE_3WAY,          // 直線3WAY　既存と同じ
    ATK_NON1,               // 一旦空けておく
    ATK_NON2,               // 一旦空けておく
    ATK_LINE_4WAY,          // 直線4WAY用
    ATK_LINE_3REN,          // 直線で3つ連続で出すもの用
    ATK_BLOCK_OTOSI,        // 攻撃ブロック落とし用
    ATK_YUKA,               // 地面撃ち用
    ATK_RANDOM_1TAMA,       // ランダム1タマ
    ATK_RANDOM_2TAMA,       // ランダム2タマ
    ATK_FIX_1TAMA,          // 固定位置1タマ
    ATK_GIZAGIZA_1TAMA,     // ギザギザ1タマ
    ATK_CENTER_FIX_1TAMA,   // 真ん中固定1タマ
    ATK_NON4,               // 一旦空けておく
    ATK_RIGHT_TO_LEFT_5BALL_VIEWON, // 左右に5タマ
    ATK_FOG,                // 見えなくなるのは別フラグにするので、FOG表示のみ使える特殊仕様変更のもの用
    ATK_LINE_VIEWON,        // 直線1タマ 画面内に収まったらVIEWONになる
    ATK_RIGHT_TO_LEFT_5BALL,       // 左右に5タマ(VIEWBOX不使用)
    ATK_BLOCK_OTOSI_VIEWON,// 攻撃ブロック落とし用(VieWON)
    ATK_PLAYER_3WAY,        // 自機狙い3way
    ATK_TUKIDASU,           // 突き出し用
    ATK_NANAME_POS_RANDOM,  // ななめ(予備動作)
    ATK_NANAME_POS1_3,      // ななめ(予備動作)
    ATK_NANAME_POS1_2_3,    // ななめ(予備動作)
    ATK_NANAME_3BALL_RANDOM,// 画面外からランダムで３個ずつ出てくる(予備動作)
    ATK_TATE_1LINE_VIEWON,   // たて一列で表示されたらVIEWON
    ATK_YOKO_LINE_3BALL_POSY_RANDOM,    // 画面外から左右に3つ並んだ弾を出す（Y軸ランダム)
    ATK_YOKO_LINE_3BALL_ATKPOS,         // 画面外から左右に3つ並んだ弾を出す（決められたY軸に撃つ）
    ATK_TATE_LINE_3BALL_POSY_RANDOM,    // 画面外から上下に3つ並んだ弾を出す（Y軸ランダム）
    ATK_TATE_LINE_3BALL_ATKPOS,         // 画面外から上下に3つ並んだ弾を出す（決められたY軸範囲で撃つ）
    ATK_TATEZURASI_LINE_3BALL_POSY_RANDOM,    // 画面外から上下に3つ並んだ弾を出す（Y軸はプレイヤーから少しずらす　Y軸ランダム）
    ATK_TATEZURASI_LINE_3BALL_ATKPOS,         // 画面外から上下に3つ並んだ弾を出す（プレイヤーから少しずらす　決められたY軸範囲で撃つ） 
    ATK_LINE_BRESS,         // ラインビーム用
    ATK_FIX_1TAMA_VIEW_ON,  // 固定位置1タマ(VievON)
    ATK_UI_DRAW,            // UIに撃つ
    ATK_PLAYER_2REN,        // プレイヤー2連
    ATK_UESITA_4BALL,       // 3連星の上下の弾
    ATK_3TAMA_SHUTUGEN_LINE,// 3タマ出現→直線
    ATK_1TAMA_SHUTUGEN_LINE,// 1タマ出現→直線
    ATK_5TAMA_SHUTUGEN_LINE,// 5タマ出現→直線
    ATK_WAIT_3TAMA_PLAYER,  // 3タマ出現→プレイヤー狙い射撃
    ATK_WAIT_1TAMA_PLAYER,  // 1タマ出現→プレイヤー狙い射撃
    ATK_WAIT_5TAMA_PLAYER,  // 5タマ出現→プレイヤー狙い射撃
    ATK_HOUBUTU_TAMA,       // 放物線タマ
    ATK_BLOCK_OTOSI_3REN,   // 攻撃ブロック落とし 3連用（予備動作なし、VieWの入りを判定する用）
    ATK_BLOCK_OTOSI_3REN_VIEWON,// 攻撃ブロック落とし 3連用（予備動作なし）
    ATK_TAMA_9LINE, // 9回弾き攻撃（予備動作なし、VieWの入りを判定する用）
    ATK_TAMA_9LINE_VIEWON,// 9回弾き攻撃（予備動作なし）
    ATK_BARRIER_TEKI_KOTEI, // バリアが消えるまで固定。バリアを表示してから攻撃。(バリア砲台用)
    ATK_WAIT_KABE_9TAMA_PLAYER, // 9タマ→プレイヤー狙い
    ATK_WAIT_KABE_9TAMA_LINE,   // 9タマ→直線
    ATK_CALL_TEKI,          // 雑魚を呼び出す攻撃
    ATK_PLAYER_VIEW,        // TAMA_VIEWのときのみプレイヤー狙い決定。たまった後にそこに撃つ
};

// 画面に登場する敵の識別子
public enum EN_TEKI_KIND
{
    /// <summary>
    /// Values are implicit. The order is S2, then S1, then S3, so value order does not follow the
    /// prefix number.
    /// </summary>
    S2_WORM,            //●芋虫                                UP2-2
    S2_ONI,             //●                                    UP2-1
    S2_SHRIMP,          //●                                    UP2-5
    S2_FISH2,           //●プクプクフィッシュ                  UP2-6
    S2_SNOW,            //●ユキダルマの子                      UP2-3
    S2_WIGHT,           //●                                    UP2-10       
    S2_HOUSI,           //●
    S2_ANGEL,           //●                                    UP2-4
    S2_DRAGON4_BOSS1,   //●                                    エリア1   BOSS
    S2_SHEEPDEVIL_BOSS2,//●お羊デビル                          エリア2   BOSS
    S2_ROBO_BOSS3,      //●ロボ１                              エリア3   BOSS 
    S2_TAKO_BOSS4,      //●                                    エリア4   BOSS
    S2_FOX_BOSS5,       //●きつねさん                          エリア5   BOSS
    S2_SNOWMAN_BOSS6,   //●                                    エリア6   BOSS
    S2_DEVIL_BOSS7,     //●                                    エリア7   BOSS
    S2_LUCIFER_BOSS8,   //●                                    エリア8   BOSS
    S1_BIRD_BOSS1,      //●鷲アンデット                        S-1 エリア1  BOSS
    S1_DRAGON_BOSS2,    //●ボーンフレア                        S-1 エリア2  BOSS
    S1_MUSI_BOSS3,      //●蜂アンデット                        S-1 エリア3  BOSS
    S1_UNICORN_BOSS4,   //●ユニコーンドア                      S-1 エリア4  BOSS
    S1_DRAGON2_BOSS5,   //●ドラゴンドア                        S-1 エリア5  BOSS
    S1_ANUBIS_BOSS6,    //●アヌビスドア                        S-1 エリア6  BOSS
    S1_DRAGON3_BOSS7,   //●エイジ・オブ・スカルドラゴン        S-1 エリア7  BOSS
    S1_BEE,             //●蜂ミイラ                            S-1 UP-1
    S1_BAT,             //●コウモリドラゴン                    S-1 UP-5
    S1_DEVIL,           //●顔アンデット                        S-1 UP-2
    S1_FISH,            //●ヒレンジャー                        S-1 UP-3
    S1_HONE,            //●顔のないドラゴン２号                S-1 UP-2
    S1_SINIGAMI,        //●アンデット                          S-1 UP-3
    S1_CROW,            //●カラス骨                            S-1 UP-4
    S1_FAIRY,           //●ツイステッドドア                    S-1 UP-4
    S3_SHEEPBONE,       //●羊骨                                エリア20
    S3_COTTON,          //●ワタアメーバ                        エリア21
    S3_PUDDING,         //●ドロップツインズ                    エリア22
    S3_MACHINE,         //●オーブン                            エリア23
    S3_OUMUGAI,         //●オオムガイ                          エリア24
    S3_SHEEP_MOCO,      //●ハイパー羊もこもこ                  エリア25
    S3_CLIONE,          //●大人クリオネ                        エリア26
    S3_LIZARD,          //●モービルケーキ                      エリア27
    S3_DONUT,           //●                                    エリア28
    S3_PANSY,           //●                                    エリア29
    S3_MOTH,            //●蛾                                  エリア30
    S3_SWEETS_BOSS,     //●                                 S3-1  エリア31 BOSS
    S3_FAIRY_BOSS,      //●惑わむ銀色の夢にいざなう魔女        S3-2 エリア32 BOSS
    S3_MERMAID_BOSS,    //●人魚                                S3-3  エリア33 BOSS
    S3_SHEEP_BOSS,      //●CASE:暴走羊骨                      S3-4   エリア34 BOSS
    S3_ROBOT_BOSS,      //●改造大型ロボット                    S3-5 エリア35 BOSS
    S3_BELIAL_BOSS,     //●                                    エリア36 BOSS

};
// 敵の状態
public enum EN_TEKI_MOVE
{
    NOT_MOVE,
    MOVE_Y1,
    MOVE_PLAYER_TUIJYUU,
    MOVE_PLAYER_TUIJYUU_RANDOM,
    MOVE_BASEPOS_RANDOM
};

public enum EN_TEKI_STATUS
{
    /// <summary>
    /// INIT is 0, so a zeroed status starts at initialisation.
    /// </summary>
    INIT,           // 初期化
    BASE_MOVE,      // 移動してくる
    BATTLE,         // 戦闘中
    DIE,            // 死亡
    DIE_MOVE,       // 死亡時の動作
    DESTROY         // 旧仕様の破壊
};

// 敵のキャラ状態
public enum EN_TEKI_TYPE
{
	/// <summary>
	/// ZAKO is 0, the default. RARE is 6.
	/// </summary>
	ZAKO = 0,		//雑魚
	TYUUBOSS,		//ミニボス
	BOSS_END,		//ボス終了
	BIG_BOSS_END,	//終了ボス
	TAMA,			//玉（弾）
	BOSS_NON_HOUSHUU, //プレイヤー狙い弾（収集不可能）
	RARE,			//レアモンスター
};

// 武器のアップグレードのタイプ
public enum EN_UPGRADE_KIND
{
    /// <summary>
    /// Stats are 0–4. Weapons are 5–11, equal to EN_BUKI_TYPE + 5; for example, HG is 0 + 5 = 5.
    /// </summary>
    ATK, // 攻撃
    DEF, // 防御
    JUMP,// ジャンプ
    HP,	 // HP
    LUCK,// 幸運
    HG,  // HGをつよくできる数値をカウント(EN_BUKI_KINDのEN_HG_1〜EN_HG_GOLDの時に増える)
    AR,	 // ARをつよくできる数値をカウント(EN_BUKI_KINDのEN_AR_1〜EN_AR_GOLDの時に増える)
    OY,  // OYは使い道がない
    RS,  // RSをつよくできる数値をカウント(EN_BUKI_KINDのEN_RS_1〜EN_RS_GOLDの時に増える)
    RD,  // RDをつよくできる数値をカウント(EN_BUKI_KINDのEN_RD_1〜EN_RD_GOLDの時に増える)
    SW,	 // SWをつよくできる数値をカウント(EN_BUKI_KINDのEN_SW_1〜EN_SW_GOLDの時に増える)
    RL,	 // RLをつよくできる数値をカウント(EN_BUKI_KINDのEN_RL_1〜EN_RL_GOLDの時に増える)

    /// <summary>
    /// MAX_COUNT is 12, the count of the members before it. It stays a count only if new members go
    /// above it.
    /// </summary>
    MAX_COUNT,
};
