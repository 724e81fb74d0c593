/*
 * Drives one enemy through its whole life in a run: InitTeki, or CallInitTeki for a child summoned
 * by another enemy, resets its stats and starts an iTween chain from Init_Pos to Start_Pos to
 * Base_Pos. From there a movement pattern loops by naming its own method as the tween's
 * oncomplete. Update counts down AtkCt and starts the attack animation, and the SpriteStudio
 * user-data callback then fires TamaCreate, which picks an Atk_Patarn entry and spawns objects
 * from the parallel AtkObj and AtkSpeed arrays. Hits arrive through AtariTama, which tints the
 * sprite, updates the HP bar and, at zero HP, runs the DieFunc coroutine. Teki_Status is shared by
 * all of these, and every comparison against DIE treats values at or above it as dead.
 */
using UnityEngine;
using System.Collections;
using MoreMountains.InfiniteRunnerEngine;

//敵キャラクターの制御クラス
public class TekiScript : MonoBehaviour
{
    /// <summary>
    /// Compared against two specific kinds: S3_BELIAL_BOSS gets two extra wing parts toggled in
    /// Start, and S2_WIGHT runs the periodic hide/show cycle in Update.
    /// </summary>
    public EN_TEKI_KIND TekiKind;

    /// <summary>
    /// Current hit points; AtariTama subtracts damage and clamps at 0, and the HP bar shows Hp /
    /// MaxHp.
    /// </summary>
    private double Hp;				//HP
    /// <summary>
    /// Recomputed on every InitTeki from dSetHp and the stage multiplier tables, or set to a fifth
    /// of the parent's MaxHp in CallInitTeki; the initializer 100 only matters before either runs.
    /// </summary>
    private double MaxHp = 100;
    /// <summary>
    /// Base HP from the inspector; RARE enemies use it unscaled, while every other type multiplies
    /// it by TekiHpBai and, from round 4 on, also by MugenHpBai.
    /// </summary>
    public double dSetHp = 100;

    /// <summary>
    /// Read once in BasePosEnd: MOVE_Y1 shuttles between Pos2 and Pos1, the two TUIJYUU patterns
    /// track the player's Y, and MOVE_BASEPOS_RANDOM wanders around Base_Pos. Any other value
    /// leaves the enemy parked at Base_Pos.
    /// </summary>
    public EN_TEKI_MOVE TekiMovePatarn;
    /// <summary>
    /// Unscaled AtkKankaku captured in Awake; both initializers fall back to the current AtkKankaku
    /// when it is not positive, and InitTeki restores AtkKankaku from it before applying round
    /// scaling.
    /// </summary>
    private float BaseAtkKankaku;
    /// <summary>
    /// Indexed by attack number, parallel to Atk_Patarn and AtkObj; the bullet-making Create
    /// methods read AtkSpeed[atkno] as the speed, so it must cover every index whose pattern uses
    /// it.
    /// </summary>
    public float[] AtkSpeed;

    /// <summary>
    /// ReqKougekiNo draws an index into this array and TamaCreate dispatches on the entry found
    /// there; the same index selects the prefab in AtkObj.
    /// </summary>
    public EN_TEKI_ATK_PATARN[] Atk_Patarn;
    /// <summary>
    /// Prefabs instantiated per attack; for ATK_CALL_TEKI the prefab must carry a TekiScript, since
    /// CallTeki calls CallInitTeki on it.
    /// </summary>
    public GameObject[] AtkObj;

    /// <summary>
    /// Local positions used by the tween chain: Init_Pos is snapped to on init, Start_Pos is the
    /// entrance target, Base_Pos the resting point and the centre of random and tracking moves, and
    /// Pos1/Pos2 serve both as MOVE_Y1 endpoints and as the min/max of random offsets.
    /// </summary>
    public Vector3 Init_Pos;
    public Vector3 Start_Pos;
    public Vector3 Base_Pos;
    public Vector3 Pos1;
    public Vector3 Pos2;

    /// <summary>
    /// Lifecycle state: INIT during the entrance, BASE_MOVE while moving to Base_Pos, BATTLE while
    /// attacking, then DIE, DIE_MOVE and DESTROY inside DieFunc, or DESTROY directly when a RARE
    /// enemy escapes. A child also reads its parent's value here every frame.
    /// </summary>
    [HideInInspector]
    public EN_TEKI_STATUS Teki_Status;

    /// <summary>
    /// Forces the HP bar on; without it the bar appears only when the EN_HP_VIEW passive is nonzero
    /// (see ReqHpBarView).
    /// </summary>
    public bool HpBarFlg;

    /// <summary>
    /// Seconds left until the next attack animation may start; reloaded from GetAtkKankaku each
    /// time one starts and forced to 0 between shots of a multi-shot pattern.
    /// </summary>
    private float AtkCt;

    /// <summary>
    /// SpriteStudio root whose callbacks Start wires to this script; animation playback, part
    /// hiding and the colour blend all go through it.
    /// </summary>
    public Script_SpriteStudio_Root SSRoot;
    /// <summary>
    /// Switched on and off together with the colliders in ColliderOnOff, so it is inactive during
    /// the entrance and after death.
    /// </summary>
    public GameObject AnimeParentObj;

    /// <summary>
    /// MOVE_Y1 leg selector: false after heading to Pos2, so the next leg goes to Pos1; true the
    /// other way round. BattlePosMoveEnd flips it after every leg.
    /// </summary>
    private bool MoveUpFlg;
    /// <summary>
    /// Attack point transform; most attacks spawn at its world position, and the aimed shots
    /// measure the direction to the player from it.
    /// </summary>
    public GameObject AtkPointObj;

    //----アニメーション発色用ワーク----
    private Color Moto_Color;
    /// <summary>
    /// Reddish tint mixed over the sprite on a non-lethal hit; setting Moto_Color (white) with NON
    /// removes it again.
    /// </summary>
    private Color Atari_Color;
    /// <summary>
    /// Overall colour-blend handle fetched once in Start; AtariTama and Update switch it between
    /// the hit tint and no tint.
    /// </summary>
    private Library_SpriteStudio.Control.ColorBlendOverwrite AnimeColorBlend;

    /// <summary>
    /// Attack interval in seconds before the time-based shortening; InitTeki rewrites it per round,
    /// so the inspector value survives only through BaseAtkKankaku.
    /// </summary>
    public float AtkKankaku = 3.0f;

    /// <summary>
    /// Used as the iTween duration in seconds for each movement leg, so a larger value means slower
    /// movement; a RARE enemy's escape takes half of it.
    /// </summary>
    public float MoveSpeed = 3.0f;

    /// <summary>
    /// Selects HP scaling, the attack-interval decay curve, time-over behaviour, death sound, death
    /// particle, treasure drop and HP bar placement.
    /// </summary>
    public EN_TEKI_TYPE TekiType;

    /// <summary>
    /// HP bar prefab added under NGUI_Parent; HpGageYPos is its vertical offset for every type
    /// except ZAKO, which uses a fixed -80.
    /// </summary>
    public GameObject PreUIStatus;
    public float HpGageYPos;

    /// <summary>
    /// HP bar created by the initializers; it stays null whenever the bar isn't wanted, which is
    /// why every use checks it first.
    /// </summary>
    [HideInInspector]
    public UnitHUD MonsterUIView;

    /// <summary>
    /// Parent for HP bars and for UI-drawn attacks; a child copies its parent's because
    /// CallInitTeki runs before the child's Start.
    /// </summary>
    private GameObject NGUI_Parent;

    /// <summary>
    /// Death particle parented to this enemy; the next init destroys it so a reactivated enemy
    /// doesn't carry the old effect along.
    /// </summary>
    private GameObject DieEnshutuObj;
    /// <summary>
    /// Sword-hit effect taken from the pool; the previous one is deactivated before each new hit
    /// and on init.
    /// </summary>
    private GameObject HitEnshutuObj;
    /// <summary>
    /// True from the start of the attack animation until its play-end callback; it gates both
    /// starting a new attack and spawning bullets from user data.
    /// </summary>
    private bool AtkFlg;
    /// <summary>
    /// Hidden state and the time left in the current visible or hidden phase, both set by
    /// AnimationOnOff.
    /// </summary>
    private bool KieteruFlg;
    private float KieteruTimeCt;

    /// <summary>
    /// Remaining shots of a multi-shot pattern and the attack index locked for them; while the
    /// count is nonzero ReqKougekiNo returns RenzokuAtkNo instead of drawing.
    /// </summary>
    private int RenzokuAtkCt;
    private int RenzokuAtkNo;

    /// <summary>
    /// Seconds spent in BATTLE while the game status is RUN; drives the attack-interval shortening
    /// and the time-over switch to tracking or escape.
    /// </summary>
    private float ShutugenTime;

    /// <summary>
    /// Object named View found in Start; view_on attacks are parented under it.
    /// </summary>
    private GameObject AnimeViewObj;

    /// <summary>
    /// Base attack; InitTeki multiplies it by GetTekiAtkBai to get AllAtkNum, the damage value
    /// handed to bullets.
    /// </summary>
    public double Atk = 100;
    /// <summary>
    /// Hit tint active flag and its remaining time in seconds; AtariTama starts it at 0.1 and
    /// Update counts it down.
    /// </summary>
    private bool HitColorFlg;
    private float HitColorCt;
    /// <summary>
    /// Lockout after a launcher or katana hit: for 0.5 s further hits of those kinds are ignored.
    /// Update only counts it down while in BATTLE with the game status RUN.
    /// </summary>
    private float Luncher_HitCt;

    /// <summary>
    /// Damage passed to SetTamaData; children copy their parent's value instead of computing their
    /// own.
    /// </summary>
    private double AllAtkNum;

    /// <summary>
    /// With WingAnimeFlg set, Start hides the wing parts when WingOnOffFlg is false and shows them
    /// when it is true.
    /// </summary>
    public bool WingAnimeFlg;
    public bool WingOnOffFlg;

    public bool TimeOverPlayerMoveFlg = true;		//playerの出現時間を過ぎたらPlayerの座標に向かって移動する

    /// <summary>
    /// Parent enemy of a summoned child, set in CallInitTeki; null for a normally spawned enemy.
    /// When set, the child dies with its parent, decrements the parent's KobunCt on death, and is
    /// destroyed instead of just deactivated.
    /// </summary>
    private TekiScript OyaTekiSc;
    [HideInInspector]
    public int KobunCt;
    /// <summary>
    /// Nesting depth of redraws in CallTeki, capped at 10 and reset to 0 on the way out.
    /// </summary>
    private int SaiChuusenCt;   //子分を呼ぶ攻撃の再抽選の回数

    //初期設定
    void Awake()
    {
        // Captured before any init so later inits can restore the inspector interval after
        // InitTeki has rescaled AtkKankaku.
        BaseAtkKankaku = AtkKankaku;
        OyaTekiSc = null;
    }

    //初期設定
    void Start()
    {
        // Looked up by hierarchy path and by name: NGUI_Parent receives HP bars and UI attacks,
        // AnimeViewObj receives view_on spawns.
        NGUI_Parent = GameObject.Find("/UI Root/Camera");
        AnimeViewObj = GameObject.Find("View");

        // Clears the hit tint, the launcher lockout and the child count.
        HitColorFlg = false;
        HitColorCt = 0.0f;
        Luncher_HitCt = 0.0f;
        KobunCt = 0;

        // Hit reports from SpriteStudio are routed to AtariTama; below, user data at attack
        // keyframes goes to AnimeUserFunc and animation end to FunctionCallBackPlayEnd, which ends
        // the attack.
        SSRoot.FunctionAtariKaraUketa = FunctionAtariKaraUketa;
        AnimeColorBlend = SSRoot.DataGetColorBlendOverwrite();
        Moto_Color = Color.white;
        Atari_Color = new Color(1,0.3f,0.3f);
        // Starts with no tint; Update uses the same NON/Moto_Color call to clear the hit flash.
        AnimeColorBlend.SetOverall(Library_SpriteStudio.KindColorOperation.NON, ref Moto_Color);

        SSRoot.FunctionUserData = AnimeUserFunc;
        SSRoot.FunctionPlayEnd = FunctionCallBackPlayEnd;

        AtkFlg = false;
        // Wing toggling happens once here, so changing WingOnOffFlg after Start has no effect.
        if(WingAnimeFlg == true)
        {
            //羽のアニメーションのOn/Offを行う
            int PartNo = SSRoot.IDGetParts("wing_left1");
            // AnimationOnOff hides with true and shows with false, so the wing parts are visible
            // exactly when WingOnOffFlg is true.
            SSRoot.HideSetForce(PartNo, !WingOnOffFlg, true);

            PartNo = SSRoot.IDGetParts("wing_right1");
            SSRoot.HideSetForce(PartNo, !WingOnOffFlg, true);

            // S3_BELIAL_BOSS has a second pair of wing parts, toggled the same way.
            if(TekiKind == EN_TEKI_KIND.S3_BELIAL_BOSS)
            {
                //死神だけは羽の数が２倍
                PartNo = SSRoot.IDGetParts("wing_left1_1");
                SSRoot.HideSetForce(PartNo, !WingOnOffFlg, true);

                PartNo = SSRoot.IDGetParts("wing_right1_1");
                SSRoot.HideSetForce(PartNo, !WingOnOffFlg, true);
            }

        }

        //とりあえず一時間知るアニメーション
        AnimationOnOff(true, 1.0f);

    }

    //メインループ
    void Update()
    {
        //連続ヒット間隔
        if (HitColorFlg == true)
        {
            // The tint lasts HitColorCt seconds, then reverts to the untinted blend and clears the
            // flag so the next hit can tint again.
            HitColorCt -= Time.deltaTime;
            if (HitColorCt <= 0.0f)
            {
                AnimeColorBlend.SetOverall(Library_SpriteStudio.KindColorOperation.NON, ref Moto_Color);
                HitColorFlg = false;
                HitColorCt = 0.0f;
            }
        }

        //状態による処理
        if ( Teki_Status == EN_TEKI_STATUS.BATTLE)
        {
            // Everything battle-related pauses unless the game status is RUN, including the
            // interval countdown, ShutugenTime and the launcher lockout.
            if(RunGameManager.Instance.Status == EN_GAME_STATUS.RUN)
            {
                ShutugenTime += Time.deltaTime;
                // AtkCt keeps counting down while an attack animation plays; once it reaches 0, a
                // new attack waits until the play-end callback clears AtkFlg.
                if(AtkCt > 0.0f )
                {
                    AtkCt -= Time.deltaTime;
                }
                else
                {
                    if (AtkFlg == false)
                    {
                        AtkFlg = true;
                        // Bullets aren't created here; they spawn when the animation reaches user
                        // data 1 (AnimeUserFunc).
                        AnimationPlay("anime_Atk", false);
                        // Interval taken at attack start; for a non-boss with AtkKankaku 3 at
                        // ShutugenTime 20 this is 3 × 0.6 = 1.8, randomized to 1.44..2.16 s.
                        AtkCt = GetAtkKankaku();

                        //攻撃時は必ず見えるようにする
                        AnimationOnOff(true, 1.0f);
                    }

                }

                //出現アニメ中はダメージ対象外
                if ((int)Teki_Status < (int)EN_TEKI_STATUS.DIE)
                {
                    // Counts the launcher/katana lockout down to exactly 0 so AtariTama's "> 0"
                    // test reopens.
                    if (Luncher_HitCt > 0.0f)
                    {
                        Luncher_HitCt -= Time.deltaTime;
                        if (Luncher_HitCt <= 0.0f)
                        {
                            Luncher_HitCt = 0.0f;
                        }
                    }


                    //透明になるボス
                    if (TekiKind == EN_TEKI_KIND.S2_WIGHT)
                    {
                        // Wight cycle: when the phase timer runs out, a hidden enemy reappears for
                        // 1 s and a visible one vanishes for a random 8..12 s (10 ± 20%). Hits and
                        // attack starts call AnimationOnOff(true, 1) and so restart the visible
                        // phase.
                        KieteruTimeCt -= Time.deltaTime;
                        if (KieteruTimeCt <= 0.0f)
                        {
                            if(KieteruFlg == true)
                            {
                                AnimationOnOff(true, 1.0f);
                            }
                            else
                            {
                                AnimationOnOff(false, 10.0f, true);
                            }
                        }
                    }
                }

            }
        }

        //親が死んだら子分も死ぬ
        if(OyaTekiSc != null)
        {
            // Runs every frame regardless of game status; DieFunc sets DIE before its first yield,
            // so this starts it only once.
            if ((int)Teki_Status < (int)EN_TEKI_STATUS.DIE )
            {
                if ((int)OyaTekiSc.Teki_Status >= (int)EN_TEKI_STATUS.DIE)
                {
                    StartCoroutine(DieFunc());
                }
            }
        }
    }

    //Hpバーの表示
    bool ReqHpBarView()
    {
        // The bar is wanted when forced per enemy or when the EN_HP_VIEW passive slot is nonzero.
        if (HpBarFlg == true || PlayerDataManagerScript.Instance.Passive_Data[(int)EN_PASSIVE_KIND.EN_HP_VIEW] != 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sets visibility of part 0 and starts a phase timer of tct seconds. With randomflg, tct
    /// becomes a random value within ±20%, so 10 gives 8..12.
    /// </summary>
    void AnimationOnOff(bool tb, float tct, bool randomflg=false)
    {
        if (randomflg == true)
        {
            // Float Random.Range includes both ends.
            tct = Random.Range(tct * 0.8f, tct * 1.2f);
        }

        if (tb == true)
        {
            //1:フレーム番号 値:false
            SSRoot.HideSetForce(0, false);
            KieteruFlg = false;

            KieteruTimeCt = tct;

            // Showing also turns an existing HP bar back on.
            if (ReqHpBarView() == true)
            {
                if(MonsterUIView != null)
                {
                    MonsterUIView.HpBarOnOff(true);
                }
            }
        }
        else
        {
            // Hiding spawns the PreKireruParticle effect as a child at the enemy's centre and
            // turns the HP bar off.
            GameObject ObjIns = Instantiate(RunGameManager.Instance.PreKireruParticle);
            ObjIns.transform.parent = gameObject.transform;
            ObjIns.transform.localPosition = Vector3.zero;

            //1:フレーム番号 値:true
            SSRoot.HideSetForce(0, true);
            KieteruFlg = true;

            KieteruTimeCt = tct;
            if(ReqHpBarView() == true)
            {
                if (MonsterUIView != null)
                {
                    MonsterUIView.HpBarOnOff(false);
                }
            }
        }
    }

    //アニメの再生が終わった時の処理
    public bool FunctionCallBackPlayEnd( Script_SpriteStudio_Root InstanceRoot , GameObject ObjectControl )
    {
        // Only an attack animation ending does anything; DieFunc clears AtkFlg first, so the death
        // animation ending is ignored here.
        if (AtkFlg == true)
        {
            // A nonzero RenzokuAtkCt means a multi-shot pattern has shots left; zeroing AtkCt lets
            // Update start the next attack animation on the next RUN frame, where ReqKougekiNo
            // returns the locked index. A three-shot line thus fires over three consecutive attack
            // animations.
            if (RenzokuAtkCt != 0)
            {
                AtkCt = 0.0f;
            }

            AnimationPlay("anime_Idle", true);
            AtkFlg = false;
        }

        return true;
    }

    ////SSから取得したUser Data時の処理
    public void AnimeUserFunc(Script_SpriteStudio_Root InstanceRoot, string PartsName, int PartsID, int AnimationNo, int FrameNoDecode, int FrameNoKeyData, Library_SpriteStudio.Data.AttributeUserData Data, bool FlagWayBack)
    {
        // Each user-data callback carrying the number 1 while an attack is running spawns one
        // volley.
        if (Data.IsNumber == true && Data.Number == 1)
        {
            //操作キャラがいる時に処理する
            if (RunGameManager.Instance.CurrentPlayableCharacters != null)
            {
                // AtkFlg false means the key came from a non-attack animation or after the attack
                // ended, and nothing is spawned.
                if (AtkFlg == true)
                {
                    //弾の作成
                    TamaCreate();
                }
            }
        }
    }

    /// <summary>
    /// Toggles AnimeParentObj and whichever of CircleCollider2D and BoxCollider2D is present; with
    /// them off the enemy can't be hit.
    /// </summary>
    void ColliderOnOff( bool tb )
    {
        AnimeParentObj.SetActive(tb);
        if (gameObject.GetComponent<CircleCollider2D>() != null)
        {
            gameObject.GetComponent<CircleCollider2D>().enabled = tb;
        }

        if (gameObject.GetComponent<BoxCollider2D>() != null)
        {
            gameObject.GetComponent<BoxCollider2D>().enabled = tb;
        }
    }

    //敵の初期化
    public void CallInitTeki(GameObject oya_obj)
    {
        // Summoned-child init, called by the parent's CallTeki right after Instantiate; it mirrors
        // InitTeki but takes HP, damage and UI parent from the parent enemy.
        Luncher_HitCt = 0.0f;
        OyaTekiSc = oya_obj.GetComponent<TekiScript>();
        NGUI_Parent = OyaTekiSc.NGUI_Parent;    //Startの前に呼ばれるので親のUIを使う

        // Children get a fifth of the parent's MaxHp, so a parent with 500 spawns children with
        // 100, starting at full HP.
        MaxHp = OyaTekiSc.MaxHp / 5;
        Hp = MaxHp;

        // Fallback for when no positive interval was captured in Awake.
        if(BaseAtkKankaku <= 0.0f)
        {
            BaseAtkKankaku = AtkKankaku;
        }

        // INIT with colliders off keeps the child unhittable and not attacking until StartPosEnd
        // runs.
        Teki_Status = EN_TEKI_STATUS.INIT;
        transform.localPosition = Init_Pos;
        ColliderOnOff(false);

        RenzokuAtkCt = 0;
        RenzokuAtkNo = 0;

        // AtkKankaku isn't rescaled for children; they attack at their own inspector interval,
        // shortened only by their own ShutugenTime.
        AllAtkNum = OyaTekiSc.AllAtkNum;

        ShutugenTime = 0.0f;

        //出現
        iTween.MoveTo(gameObject,
                            iTween.Hash("x", Start_Pos.x,
                                        "y", Start_Pos.y,
                                        "z", Start_Pos.z,
                                        "time", 0.5f,
                                        "oncomplete", "StartPosEnd",
                                        "easeType", iTween.EaseType.easeOutBack,
                                        "islocal", true));
        // Idle loops during the entrance; the attack animation only starts once BATTLE is reached.
        AnimationPlay("anime_Idle", true);
        gameObject.SetActive(true);

        // A leftover death particle is parented to this object, so it must go before reactivation.
        if (DieEnshutuObj != null)
        {
            GameObject.Destroy(DieEnshutuObj);
        }

        if (HitEnshutuObj != null)
        {
            HitEnshutuObj.SetActive(false);
        }

        // Children have no HpFlg; their bar is created whenever ReqHpBarView allows.
        if (ReqHpBarView() == true)
        {
            //アイテムUIを追加する
            MonsterUIView = NGUITools.AddChild(NGUI_Parent, PreUIStatus).GetComponent<UnitHUD>();

            // ZAKO bars sit at a fixed offset; other types use HpGageYPos.
            if (TekiType == EN_TEKI_TYPE.ZAKO)
            {
                MonsterUIView.SetHpBarPosition(-80.0f);
            }
            else
            {
                MonsterUIView.SetHpBarPosition(HpGageYPos);
            }

            // The bar follows this transform and starts full.
            MonsterUIView.target = gameObject.transform;
            MonsterUIView.SetHpBar(1.0f);

            MonsterUIView.HpBarOnOff(true);
        }

    }

    //本体がいる場合
    public void InitTeki(int shuukai, int stageno, bool HpFlg = false)
    {
        // Main-enemy init for round shuukai and stage index stageno; it runs on each reuse, so it
        // resets all battle state. HpFlg gates creation of the HP bar.
        if (BaseAtkKankaku <= 0.0f)
        {
            BaseAtkKankaku = AtkKankaku;
        }

        Luncher_HitCt = 0.0f;

        // INIT with colliders off keeps the enemy unhittable during the entrance tween.
        Teki_Status = EN_TEKI_STATUS.INIT;
        transform.localPosition = Init_Pos;
        ColliderOnOff(false);
        GetComponent<MovingObject>().enabled = false;   //倒れた時に動かし始めたものを止める

        // Resetting KobunCt forgets any children from a previous life.
        KobunCt = 0;
        RenzokuAtkCt = 0;
        RenzokuAtkNo = 0;

        // RARE ignores the round tables and uses dSetHp as is.
        if (TekiType == EN_TEKI_TYPE.RARE)
        {
            MaxHp = dSetHp;
        }
        else
        {
            // From round 4 on, HP uses the round-3 multiplier times MugenHpBai[shuukai - 4];
            // shuukai 5 gives dSetHp × TekiHpBai[3] × MugenHpBai[1].
            if (shuukai < 4)
            {
                // Rounds 0..3 index TekiHpBai directly; the table row comes from
                // RunGameManager.Instance.StageNo, not from the stageno argument.
                MaxHp = dSetHp * PlayerDataManagerScript.Instance.ExStageData.param[RunGameManager.Instance.StageNo].TekiHpBai[shuukai];
            }
            else
            {
                //周回の戦闘は第三周回のHP倍率で計算する
                MaxHp = dSetHp * PlayerDataManagerScript.Instance.ExStageData.param[RunGameManager.Instance.StageNo].TekiHpBai[3];

                //1.区間の距離から割り出す
                MaxHp = MaxHp * RunGameManager.Instance.MugenHpBai[shuukai - 4];
            }
        }

        // Every init starts at full HP.
        Hp = MaxHp;

        // Damage handed to bullets, scaled by the manager's current attack multiplier.
        AllAtkNum = Atk * RunGameManager.Instance.GetTekiAtkBai();

        ShutugenTime = 0.0f;

        // After the restore, round 3 and later outside water stages scale the interval by 2 /
        // shuukai (round 4 gives half, round 8 a quarter), and round 0 stage 0 doubles it; a base
        // of 3 s becomes 1.5 s or 6 s respectively.
        AtkKankaku = BaseAtkKankaku;    //使い回す時は倍にした間隔を戻す

        //７週目以降はテキの攻撃頻度が激しくゲームバランスがおかしくなるので水ステージ以外修正をかける
        if (shuukai >= 3 && RunGameManager.Instance.NowStageKind != EN_STAGE_KIND.WATER)
        {
            //3周で半分
            AtkKankaku = BaseAtkKankaku * (2.0f / shuukai);
        }
        else if (shuukai == 0 && stageno == 0)
        {
            //１〜３ステージの初回ステージは合わせて倍の攻撃頻度
            AtkKankaku = BaseAtkKankaku * 2.0f;
        }


        //出現
        iTween.MoveTo(gameObject,
                            iTween.Hash("x", Start_Pos.x,
                                        "y", Start_Pos.y,
                                        "z", Start_Pos.z,
                                        "time", 0.5f,
                                        "oncomplete", "StartPosEnd",
                                        "easeType", iTween.EaseType.easeOutBack,
                                        "islocal", true));
        // The enemy is activated after the tween is queued and its state has been reset.
        AnimationPlay("anime_Idle", true);
        gameObject.SetActive(true);

        if (DieEnshutuObj != null)
        {
            GameObject.Destroy(DieEnshutuObj);
        }

        if (HitEnshutuObj != null)
        {
            HitEnshutuObj.SetActive(false);
        }

        // Both the caller's HpFlg and ReqHpBarView must allow the bar.
        if (HpFlg == true && ReqHpBarView() == true)
        {
            //アイテムUIを追加する
            MonsterUIView = NGUITools.AddChild(NGUI_Parent, PreUIStatus).GetComponent<UnitHUD>();

            if (TekiType == EN_TEKI_TYPE.ZAKO)
            {
                MonsterUIView.SetHpBarPosition(-80.0f);
            }
            else
            {
                MonsterUIView.SetHpBarPosition(HpGageYPos);
            }

            MonsterUIView.target = gameObject.transform;
            MonsterUIView.SetHpBar(1.0f);

            MonsterUIView.HpBarOnOff(true);
        }
    }

    /// <summary>
    /// The interval shrinks as ShutugenTime grows and is floored at 10% of AtkKankaku. Boss types
    /// keep the full interval for 30 s and then lose 1% per second (ShutugenTime 50 gives 80%, 120
    /// s or more gives 10%). Other types lose 2% per second from the start (20 s gives 60%, 45 s or
    /// more gives 10%).
    /// </summary>
    float GetAtkKankaku()
    {
        //30秒を超えると攻撃頻度が落ちる（連射を防ぐ）
        float tKankaku = AtkKankaku;

        if (TekiType == EN_TEKI_TYPE.BOSS_END || TekiType == EN_TEKI_TYPE.BIG_BOSS_END || TekiType == EN_TEKI_TYPE.BOSS_NON_HOUSHUU)
        {
            if (ShutugenTime >= 30.0f)
            {
                //30秒最初(最大1０秒)
                float tTimeOver = 100 - (ShutugenTime - 30);
                if (tTimeOver < 10)
                {
                    tTimeOver = 10;
                }

                tKankaku *= tTimeOver / 100;
            }
        }
        else
        {
            float tTimeOver = 100 - (ShutugenTime * 2);
            if (tTimeOver < 10)
            {
                tTimeOver = 10;
            }

            tKankaku *= tTimeOver / 100;
        }

        // Adds ±20% jitter, so a 1.8 s interval returns 1.44..2.16.
        return Random.Range(tKankaku * 0.8f, tKankaku * 1.2f);
    }

    //出現位置へ移動
    void StartPosEnd()
    {
        // Entrance done: the enemy becomes hittable and heads to Base_Pos. Its name is passed as a
        // string in both initializers' oncomplete, so renaming it breaks the chain without a
        // compile error.
        ColliderOnOff(true);

        Teki_Status = EN_TEKI_STATUS.BASE_MOVE;

        //基本位置へ移動
        iTween.MoveTo(gameObject,
                            iTween.Hash("x", Base_Pos.x,
                                        "y", Base_Pos.y,
                                        "z", Base_Pos.z,
                                        "time", 0.5f,
                                        "oncomplete", "BasePosEnd",
                                        "easeType", iTween.EaseType.linear,
                                        "islocal", true));
    }

    //基本位置へ移動
    void BasePosEnd()
    {
        // A kill during BASE_MOVE must not put the enemy back into BATTLE or start a movement
        // loop.
        if( Teki_Status >= EN_TEKI_STATUS.DIE)
        {
            //既に殺られていたら処理しない
            return;
        }

        // From here Update starts counting ShutugenTime and attack intervals.
        Teki_Status = EN_TEKI_STATUS.BATTLE;

        // The first attack comes early: for a non-boss with a 3 s interval at ShutugenTime 0, the
        // 2.4..3.6 s interval is further multiplied by 0.3..0.8.
        float tkankaku = Random.Range(0.3f, 0.8f); //ドスンからドスンの間隔
        AtkCt = GetAtkKankaku() * tkankaku;

        // The first MOVE_Y1 leg goes to Pos2 with an ease-in-out-back; later legs are linear and
        // alternate through BattlePosMoveEnd.
        if (TekiMovePatarn == EN_TEKI_MOVE.MOVE_Y1)
        {
            MoveUpFlg = false;
            //バトルポジションへ移動
            iTween.MoveTo(gameObject,
                                iTween.Hash("x", Pos2.x,
                                            "y", Pos2.y,
                                            "time", MoveSpeed,
                                            "easeType", iTween.EaseType.easeInOutBack,
                                            "oncomplete", "BattlePosMoveEnd",
                                            "islocal", true));
        }
        else if(TekiMovePatarn == EN_TEKI_MOVE.MOVE_PLAYER_TUIJYUU)
        {
            PlayerTuijyuuMove();
        }
        else if (TekiMovePatarn == EN_TEKI_MOVE.MOVE_PLAYER_TUIJYUU_RANDOM)
        {
            PlayerTuijyuuMoveRandom();
        }
        else if (TekiMovePatarn == EN_TEKI_MOVE.MOVE_BASEPOS_RANDOM)
        {
            BaseMoveRandom();
        }
    }

    /// <summary>
    /// Time-over test run at the end of each random or MOVE_Y1 leg: boss types switch to tracking
    /// after 90 s, RARE flees after 15 s, and everything else tracks after 40 s. Returning true
    /// tells the caller not to queue its own next leg, since a new tween chain has already taken
    /// over.
    /// </summary>
    bool CheckBossShutugenTimeOver()
    {
        if (TekiType == EN_TEKI_TYPE.BOSS_END || TekiType == EN_TEKI_TYPE.BIG_BOSS_END || TekiType == EN_TEKI_TYPE.BOSS_NON_HOUSHUU)
        {
            if (ShutugenTime >= 90.0f)
            {
                PlayerTuijyuuMove();
                return true;
            }
        }
        else if (TekiType == EN_TEKI_TYPE.RARE)
        {
            // The escape tween goes to local (-3, 4) in half of MoveSpeed, and on completion
            // RareMonsNigetaEnd removes the enemy with no death effect, score or drop.
            if (ShutugenTime >= 15.0f)
            {
                //逃げる
                iTween.MoveTo(gameObject,
                                    iTween.Hash("x", -3.0f,
                                                "y", 4.0f,
                                                "time", MoveSpeed * 0.5f,
                                                "easeType", iTween.EaseType.easeInBack,
                                                "oncomplete", "RareMonsNigetaEnd",
                                                "islocal", true));
                return true;
            }

        }
        else
        {
            if (ShutugenTime >= 40.0f)
            {
                PlayerTuijyuuMove();
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// Ends a fled RARE enemy: removes the HP bar, marks DESTROY and deactivates it without running
    /// DieFunc.
    /// </summary>
    void RareMonsNigetaEnd()
    {
        //Hpバー削除
        if (ReqHpBarView() == true && MonsterUIView != null)
        {
            NGUITools.Destroy(MonsterUIView.gameObject);
        }

        Teki_Status = EN_TEKI_STATUS.DESTROY;
        gameObject.SetActive(false);
    }

    //Playerの位置に向かって移動
    void PlayerTuijyuuMove()
    {
        // Tracking loop: each leg moves to Base_Pos.x and the player's Y, taking MoveSpeed
        // seconds, then calls itself again through oncomplete. With no player it returns to
        // Base_Pos and retries when that move completes.
        if (RunGameManager.Instance.CurrentPlayableCharacters == null)
        {
            iTween.MoveTo(gameObject,
                                iTween.Hash("x", Base_Pos.x,
                                            "y", Base_Pos.y,
                                            "time", MoveSpeed,
                                            "easeType", iTween.EaseType.linear,
                                            "oncomplete", "PlayerTuijyuuMove",
                                            "islocal", true));
            return;
        }

        // The player's Y is clamped to -9..3 before use, so a player at Y 5 is tracked at 3.
        float tPosY = RunGameManager.Instance.CurrentPlayableCharacters.transform.position.y;
        if (tPosY > 3.0f)
        {
            //異常値の場合は処理しない
            tPosY = 3.0f;
        }
        else if (tPosY < -9.0f)
        {
            //異常値の場合は処理しない
            tPosY = -9.0f;
        }

        iTween.MoveTo(gameObject,
                            iTween.Hash("x", Base_Pos.x,
                                        "y", tPosY,
                                        "time", MoveSpeed,
                                        "easeType", iTween.EaseType.linear,
                                        "oncomplete", "PlayerTuijyuuMove",
                                        "islocal", true));
    }

    //Playerの位置のランダムで出現物を出し続ける
    void PlayerTuijyuuMoveRandom()
    {
        // Same loop as PlayerTuijyuuMove, but each leg adds a fresh random offset between Pos1 and
        // Pos2 to both Base_Pos.x and the clamped player Y.
        bool bReset=false;
        if (RunGameManager.Instance.CurrentPlayableCharacters == null)
        {
            bReset = true;
        }

        if (bReset == true)
        {
            iTween.MoveTo(gameObject,
                                iTween.Hash("x", Base_Pos.x,
                                            "y", Base_Pos.y,
                                            "time", MoveSpeed,
                                            "easeType", iTween.EaseType.linear,
                                            "oncomplete", "PlayerTuijyuuMoveRandom",
                                            "islocal", true));
            return;
        }

        float tPosY = RunGameManager.Instance.CurrentPlayableCharacters.transform.position.y;
        if (tPosY > 3.0f)
        {
            //異常値の場合は処理しない
            tPosY = 3.0f;
        }
        else if (tPosY < -9.0f)
        {
            //異常値の場合は処理しない
            tPosY = -9.0f;
        }

        // The offsets are drawn per axis, so the target is a random point in the Pos1..Pos2 box
        // around the tracked spot.
        float tMosRndX = Random.Range(Pos1.x, Pos2.x);
        float tMosRndY = Random.Range(Pos1.y, Pos2.y);

        iTween.MoveTo(gameObject,
                            iTween.Hash("x", Base_Pos.x + tMosRndX,
                                        "y", tPosY + tMosRndY,
                                        "time", MoveSpeed,
                                        "easeType", iTween.EaseType.linear,
                                        "oncomplete", "PlayerTuijyuuMoveRandom",
                                        "islocal", true));
    }

    //基本位置のランダム値で出現物を出し続ける
    void BaseMoveRandom()
    {
        // Stops the loop for a dead enemy so it doesn't queue another leg.
        if( Teki_Status >= EN_TEKI_STATUS.DIE)
        {
            return;
        }

        //2016/12/22 スマホ版でバグが発生。ゲームステータスが０になっている変なタイミングでこの関数を繰り返していた。
        //対応：ゲームステータスが走行中、スタート演出中、終了演出中以外は処理を終了する
        if (RunGameManager.Instance.Status != EN_GAME_STATUS.RUN &&
            RunGameManager.Instance.Status != EN_GAME_STATUS.RUN_START &&
            RunGameManager.Instance.Status != EN_GAME_STATUS.RUN_END )
        {
            return;
        }

        // The time-over switch applies only when TimeOverPlayerMoveFlg is set, except that RARE
        // enemies always check so they can escape.
        if (TimeOverPlayerMoveFlg == true || TekiType == EN_TEKI_TYPE.RARE)
        {
            if (CheckBossShutugenTimeOver() == true)
            {
                return;
            }
        }

        // Each leg picks a fresh offset from the Pos1..Pos2 box around Base_Pos; Pos1 (-1,-2) and
        // Pos2 (1,2) keep the enemy within ±1 in X and ±2 in Y.
        float tMosRndX = Random.Range(Pos1.x, Pos2.x);
        float tMosRndY = Random.Range(Pos1.y, Pos2.y);

        iTween.MoveTo(gameObject,
                            iTween.Hash("x", Base_Pos.x + tMosRndX,
                                        "y", Base_Pos.y + tMosRndY,
                                        "time", MoveSpeed,
                                        "easeType", iTween.EaseType.linear,
                                        "oncomplete", "BaseMoveRandom",
                                        "islocal", true));

    }

    //バトル位置での移動終了
    void BattlePosMoveEnd()
    {
        // End of a MOVE_Y1 leg; it applies the same dead, game-status and time-over checks as
        // BaseMoveRandom before queuing the opposite leg.
        if (Teki_Status >= EN_TEKI_STATUS.DIE)
        {
            //既に殺られていたら処理しない
            return;
        }

        //2016/12/22 スマホ版でバグが発生。ゲームステータスが０になっている変なタイミングでこの関数を繰り返していた。
        //対応：ゲームステータスが走行中、スタート演出中、終了演出中以外は処理を終了する
        if (RunGameManager.Instance.Status != EN_GAME_STATUS.RUN &&
            RunGameManager.Instance.Status != EN_GAME_STATUS.RUN_START &&
            RunGameManager.Instance.Status != EN_GAME_STATUS.RUN_END)
        {
            return;
        }

        if (TimeOverPlayerMoveFlg == true || TekiType == EN_TEKI_TYPE.RARE)
        {
            if (CheckBossShutugenTimeOver() == true)
            {
                return;
            }
        }

        //バトルポジション１に移動
        if (MoveUpFlg == false)
        {
            // Legs after the first are linear and take MoveSpeed seconds each.
            iTween.MoveTo(gameObject,
                                iTween.Hash("x", Pos1.x,
                                            "y", Pos1.y,
                                            "time", MoveSpeed,
                                            "easeType", iTween.EaseType.linear,
                                            "oncomplete", "BattlePosMoveEnd",
                                            "islocal", true));
            MoveUpFlg = true;

        }
        else
        {
            iTween.MoveTo(gameObject,
                                iTween.Hash("x", Pos2.x,
                                            "y", Pos2.y,
                                            "time", MoveSpeed,
                                            "easeType", iTween.EaseType.linear,
                                            "oncomplete", "BattlePosMoveEnd",
                                            "islocal", true));
            MoveUpFlg = false;

        }
    }


    //弾が当たった時の処理
    public void AtariTama(double damage, bool luncher_flg=false,bool katana_flg=false)
    {
        //死んでいる時は処理しない
        if (Teki_Status >= EN_TEKI_STATUS.DIE)
        {
            return;
        }

        //ゲームオーバーになっている場合は処理しない
        if (RunGameManager.Instance.Status == EN_GAME_STATUS.GAMEOVER)
        {
            return;
        }

        // Launcher and katana hits share one 0.5 s lockout: the first sets Luncher_HitCt, and any
        // such hit inside the window is dropped whole, while ordinary hits are never locked out.
        if (luncher_flg == true || katana_flg == true)
        {
            if (Luncher_HitCt > 0.0f)
            {
                return;
            }
            Luncher_HitCt = 0.5f;
        }


        if (katana_flg == true)
        {
            // Only katana hits show the sword-hit effect.
            HitEnshutuFunc();
        }

        // RARE enemies ignore the incoming damage and take the EN_RAREMONS_DAMAGE_UP passive value
        // instead; if that value is 0, hits don't reduce their HP.
        if (TekiType == EN_TEKI_TYPE.RARE)
        {
            //レアモンスターは固定ダメージを受ける
            damage = PlayerDataManagerScript.Instance.Passive_Data[(int)EN_PASSIVE_KIND.EN_RAREMONS_DAMAGE_UP];
        }

        //状態による処理
        Hp -= damage;
        // Clamped so the bar never shows a negative fraction.
        if (Hp <= 0)
        {
            Hp = 0;
        }

        // A lethal hit skips the tint and the bar update; DieFunc removes the bar.
        if (Hp <= 0)
        {
            //死んだ時の処理
            StartCoroutine(DieFunc());
        }
        else
        {
            //とりあえず一時間知るアニメーション
            AnimationOnOff(true, 1.0f);

            //該当時は発色
            if (HitColorFlg == false)
            {
                // The tint starts only when none is active, so rapid hits don't extend the 0.1 s
                // flash.
                AnimeColorBlend.SetOverall(Library_SpriteStudio.KindColorOperation.MIX, ref Atari_Color);
                HitColorFlg = true;
                HitColorCt = 0.1f;
            }
            
            //Hpが変更になれば表示を変更
            if (ReqHpBarView() == true && MonsterUIView != null)
            {
                // The bar fraction is Hp / MaxHp, so 30 of 100 shows 0.3.
                MonsterUIView.SetHpBar((float)(Hp / MaxHp));
            }
        }
    }

    /// <summary>
    /// Keeps one sword-hit effect per enemy: the previous pooled instance is deactivated before a
    /// new one is taken from the pool and placed on the enemy.
    /// </summary>
    void HitEnshutuFunc()
    {
        if (HitEnshutuObj != null)
        {
            HitEnshutuObj.SetActive(false);
        }

        //オブジェクトプールから取得
        HitEnshutuObj = RunGameManager.Instance.PlayerPoolObj[(int)EN_POOL_OBJ.SWORD_HIT].GetInstance();
        HitEnshutuObj.transform.position = this.transform.position;
    }

    //死んだ時の処理
    IEnumerator DieFunc()
    {
        // Death sequence over 1.7 s; decrementing the parent's KobunCt first frees a slot for it
        // to summon again.
        if (OyaTekiSc != null)
        {
            OyaTekiSc.KobunCt--;
        }

        // These steps run before the first yield, so the status is already DIE when the next
        // Update or hit checks it; iTween.Stop ends whichever movement loop was running.
        AtkFlg = false;
        ColliderOnOff(false);
        Teki_Status = EN_TEKI_STATUS.DIE;
        iTween.Stop(gameObject);

        //必ず見えるアニメに切り替える
        AnimationOnOff(true, 100.0f);

        //死ぬ時の音
        if (TekiType == EN_TEKI_TYPE.ZAKO || TekiType == EN_TEKI_TYPE.TYUUBOSS || TekiType == EN_TEKI_TYPE.BOSS_NON_HOUSHUU)
        {
            // ZAKO, TYUUBOSS and BOSS_NON_HOUSHUU play SE_DIE; every other type plays SE_BOM.
            SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_DIE, false);
        }
        else
        {
            SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_BOM, false);
        }


        //Hpバー削除
        if (ReqHpBarView() == true && MonsterUIView != null)
        {
            MonsterUIView.HpBarOnOff(false);
            NGUITools.Destroy(MonsterUIView.gameObject);
        }

        // Called for every type, not only for bosses.
        RunGameManager.Instance.AddBossScore(TekiType);

        //残留爆発
        if (TekiType == EN_TEKI_TYPE.BOSS_END || TekiType == EN_TEKI_TYPE.BIG_BOSS_END || TekiType == EN_TEKI_TYPE.BOSS_NON_HOUSHUU || TekiType == EN_TEKI_TYPE.RARE)
        {
            // Boss types and RARE get the large particle. BOSS_END and BIG_BOSS_END drop treasure
            // with false, RARE with true, and BOSS_NON_HOUSHUU drops nothing.
            DieEnshutuObj = (GameObject)Instantiate(
                            RunGameManager.Instance.PreBossEndParticleObj, transform.position, Quaternion.identity);

            //宝を落とす
            if (TekiType == EN_TEKI_TYPE.BOSS_END || TekiType == EN_TEKI_TYPE.BIG_BOSS_END)
            {
                RunGameManager.Instance.CheckTakaraDrop(gameObject.transform.position, false);
            }
            else if (TekiType == EN_TEKI_TYPE.RARE)
            {
                RunGameManager.Instance.CheckTakaraDrop(gameObject.transform.position,true);
            }
        }
        else
        {
            DieEnshutuObj = (GameObject)Instantiate(
                            RunGameManager.Instance.PreTekiEndParticleObj, transform.position, Quaternion.identity);
        }

        // Parented so the particle moves with the falling body; the next init destroys it.
        DieEnshutuObj.transform.parent = gameObject.transform;
        AnimationPlay("anime_Die", false);

        // After 0.2 s the body starts moving through MovingObject, after another 1.0 s it is
        // marked DESTROY, and 0.5 s later it is removed.
        yield return new WaitForSeconds(0.2f);

        //移動開始
        Teki_Status = EN_TEKI_STATUS.DIE_MOVE;
        GetComponent<MovingObject>().enabled = true;

        yield return new WaitForSeconds(1.0f);

        Teki_Status = EN_TEKI_STATUS.DESTROY;

        yield return new WaitForSeconds(0.5f);

        //本体ではない場合（子孫の場合）はオブジェクトごと削除する
        if(OyaTekiSc != null)
        {
            // Summoned children are destroyed outright; a main enemy is only deactivated, and
            // InitTeki reactivates it.
            Destroy(MonsterUIView);
            Destroy(gameObject);
        }
        gameObject.SetActive(false);
    }

    //敵に弾が当たった時の関数
    void FunctionAtariKaraUketa(Script_SpriteStudio_Root InstanceRoot, double damage, bool luncher_flg, bool katana_flg)
    {
        // Forwards SpriteStudio hit reports unchanged to AtariTama.
        AtariTama(damage, luncher_flg, katana_flg);
    }

    //アニメーションの再生
    void AnimationPlay(string anime_name , bool loop )
    {
        // Looks the animation up by name; a looping play passes 0 as the second argument and a
        // one-shot passes 1.
        int AnimeNo = SSRoot.IndexGetAnimation(anime_name);

        if (loop == true)
        {
            SSRoot.AnimationPlay(AnimeNo, 0, -1); //無限
        }
        else
        {
            SSRoot.AnimationPlay(AnimeNo, 1, -1); //無限
        }

    }

    //攻撃アニメの何回目を使うか決める
    int ReqKougekiNo()
    {
        //連続攻撃の場合は最初に決めた物を使用する
        if (RenzokuAtkCt != 0)
        {
            // Keeps the index fixed until every shot of the pattern has fired.
            return RenzokuAtkNo;
        }

        // Early rounds limit the draw to the leading entries: with five patterns, round 0 below
        // stage 46 picks index 0 or 1, round 0 from stage 46 picks 0..2, round 1 picks 0..2 or,
        // from stage 46, 0..3, and later rounds use all five.
        int atkCt = Atk_Patarn.Length;
        if (atkCt <= 1)
        {
            return 0;
        }

        if (RunGameManager.Instance.ShuukaiNum == 0 && atkCt > 2)
        {
            if (RunGameManager.Instance.StageNo >= 46)
            {
                atkCt = 3;
            }
            else
            {
                atkCt = 2;
            }
        }
        else if (RunGameManager.Instance.ShuukaiNum == 1 && atkCt > 2)
        {
            if (RunGameManager.Instance.StageNo >= 46 && atkCt > 3)
            {
                atkCt = 4;
            }
            else
            {
                atkCt = 3;
            }
        }

        // Integer Random.Range excludes the upper bound.
        return Random.Range(0, atkCt);
    }

    //攻撃アニメのタイミングで弾を作成
    void TamaCreate()
    {

        // Dispatches on the chosen pattern; a value matched by no branch spawns nothing.
        // Multi-shot patterns set RenzokuAtkCt on their first shot and count it down on each later
        // one, relying on FunctionCallBackPlayEnd to chain the attack animations.
        int AtkNo = ReqKougekiNo();

        if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_YUKA)					//地面から一発
        {
            CreateYuka(AtkNo);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_BLOCK_OTOSI)		//ブロック落とし地面表示
        {
            CreateObject(AtkNo);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_BLOCK_OTOSI_VIEWON)//ブロック落とし地面非表示
        {
            // The view-on block drop places the object at the attack point and parents it under
            // AnimeViewObj.
            CreateObject(AtkNo,true,true);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_FOG)				//霧
        {
            // Fog passes false, so it spawns at the world origin rather than at the attack point.
            CreateObject(AtkNo,false);
        }
        else if(Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_RIGHT_TO_LEFT_5BALL_VIEWON)
        {
            CreateRightLeft5Tama(AtkNo, true);
        }
        else if(Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_RIGHT_TO_LEFT_5BALL)
        {
            CreateRightLeft5Tama(AtkNo);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_RANDOM_1TAMA)
        {
            CreateRandom1Tama(AtkNo);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_RANDOM_2TAMA)
        {
            CreateRandom2Tama(AtkNo);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_GIZAGIZA_1TAMA)
        {
            CreateGizaGiza1Tama(AtkNo);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_FIX_1TAMA)
        {
            // ATK_FIX_1TAMA keeps the attack point's Y, while ATK_CENTER_FIX_1TAMA below passes
            // false for a random Y.
            CreateFix1Tama(AtkNo, true);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_FIX_1TAMA_VIEW_ON)
        {
            CreateFix1Tama(AtkNo, true, true);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_CENTER_FIX_1TAMA)
        {
            CreateFix1Tama(AtkNo, false);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_LINE_3REN)
        {
            //横に連続３発
            if (RenzokuAtkCt == 0)
            {
                // The first shot sets 3 and fires, leaving 2; the next two attacks fire and leave
                // 1 and then 0, which unlocks a new draw.
                RenzokuAtkCt = 3;
                RenzokuAtkNo = AtkNo;
                CreateLine(AtkNo);
                RenzokuAtkCt--;
            }
            else
            {
                CreateLine(AtkNo);
                RenzokuAtkCt--;
            }
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_PLAYER_2REN)
        {
            //２連プレイヤーショット
            if (RenzokuAtkCt == 0)
            {
                // Two shots: the first leaves 1, the second leaves 0.
                RenzokuAtkCt = 2;
                RenzokuAtkNo = AtkNo;
                CreatePlayerTama(AtkNo);
                RenzokuAtkCt--;
            }
            else
            {
                CreatePlayerTama(AtkNo);
                RenzokuAtkCt--;
            }
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_LINE_3WAY)
        {
            CreateLine3Way(AtkNo);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_LINE_4WAY)
        {
            CreateLine4Way(AtkNo);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_LINE)
        {
            //横ライン
            CreateLine(AtkNo);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_LINE_VIEWON)
        {
            //横ライン
            CreateLine(AtkNo, true);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_PLAYER)
        {
            CreatePlayerTama(AtkNo);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_PLAYER_VIEW)
        {
            CreatePlayerTama(AtkNo, true);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_NANAME_POS_RANDOM)
        {
            // Random.Range(0, 3) yields 0, 1 or 2, one of the three rows in CreateNanameTama.
            int NanameRnd = Random.Range(0, 3);
            CreateNanameTama(AtkNo, NanameRnd);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_NANAME_POS1_3)
        {
            //ななめ２発（北側と南周り
            CreateNanameTama(AtkNo, 0);
            // Rows 0 and 2 fire together, at y 5 and y 0.
            CreateNanameTama(AtkNo, 2);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_NANAME_POS1_2_3)
        {
            //ななめ３発、連続に飛ばす
            StartCoroutine(NanameTama3(AtkNo));
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_NANAME_3BALL_RANDOM)
        {
            // The integer range excludes 3, so the burst comes from row 1 or row 2 and never from
            // row 0 at y 5.
            int RndBalNum = Random.Range(1, 3);
            StartCoroutine(CreateNanameTama3Ren(AtkNo, RndBalNum));
        }
        //Playerに三発
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_PLAYER_3WAY)
        {
            CreateLine3Way_Player(AtkNo);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_TUKIDASU)
        {
            CreateUnderPos(AtkNo);
        }
        else if(Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_TATE_1LINE_VIEWON)
        {
            //右の壁を５発弾でふさぐ
            CreateTate1Line(AtkNo, true);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_YOKO_LINE_3BALL_POSY_RANDOM)
        {
            // A random row 0..2; 3 means the player's row, which the ATKPOS variant below uses.
            int Ren3LineRndKind = Random.Range(0, 3);
            StartCoroutine(CreateGamenOutYokoLineTama3Ren(AtkNo,Ren3LineRndKind));
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_YOKO_LINE_3BALL_ATKPOS)
        {
            //攻撃者の地点
            StartCoroutine(CreateGamenOutYokoLineTama3Ren(AtkNo, 3));
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_TATE_LINE_3BALL_POSY_RANDOM)
        {
            // The three bullets of this vertical pattern spawn in the same frame, so no coroutine
            // is needed.
            int LineNo = Random.Range(0, 3);
            CreateGamenOutTateLineTama3Ren(AtkNo,LineNo);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_TATE_LINE_3BALL_ATKPOS)
        {
            CreateGamenOutTateLineTama3Ren(AtkNo, 3);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_TATEZURASI_LINE_3BALL_POSY_RANDOM)
        {
            int LineNo = Random.Range(0, 3);
            StartCoroutine(CreateGamenOutTateZurasiLineTama3Ren(AtkNo, LineNo));
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_TATEZURASI_LINE_3BALL_ATKPOS)
        {
            StartCoroutine(CreateGamenOutTateZurasiLineTama3Ren(AtkNo, 3));
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_LINE_BRESS)
        {
            CreateBress(AtkNo);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_UI_DRAW)
        {
            CreateUIObj(AtkNo);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_UESITA_4BALL)
        {
            CreateRightLeftUesita4Tama(AtkNo);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_3TAMA_SHUTUGEN_LINE)
        {
            Create3TamaShutugen(AtkNo, EN_TAMADOUSA.LINE);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_WAIT_3TAMA_PLAYER)
        {
            Create3TamaShutugen(AtkNo, EN_TAMADOUSA.PLAYER);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_1TAMA_SHUTUGEN_LINE)
        {
            Create1TamaShutugen(AtkNo, EN_TAMADOUSA.LINE);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_WAIT_1TAMA_PLAYER)
        {
            Create1TamaShutugen(AtkNo, EN_TAMADOUSA.PLAYER);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_5TAMA_SHUTUGEN_LINE)
        {
            Create5TamaShutugen(AtkNo, EN_TAMADOUSA.LINE);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_WAIT_5TAMA_PLAYER)
        {
            Create5TamaShutugen(AtkNo, EN_TAMADOUSA.PLAYER);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_WAIT_KABE_9TAMA_PLAYER)
        {
            Create9TamaKabe(AtkNo, EN_TAMADOUSA.PLAYER);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_WAIT_KABE_9TAMA_LINE)
        {
            Create9TamaKabe(AtkNo, EN_TAMADOUSA.WAIT);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_HOUBUTU_TAMA)
        {
            CreateHoubutuTama(AtkNo);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_BLOCK_OTOSI_3REN)
        {
            //横に連続３発
            if (RenzokuAtkCt == 0)
            {
                // Same three-shot counting as ATK_LINE_3REN, applied to block drops.
                RenzokuAtkCt = 3;
                RenzokuAtkNo = AtkNo;
                CreateObject(AtkNo);
                RenzokuAtkCt--;
            }
            else
            {
                CreateObject(AtkNo);
                RenzokuAtkCt--;
            }
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_BLOCK_OTOSI_3REN_VIEWON)
        {
            //横に連続３発
            if (RenzokuAtkCt == 0)
            {
                RenzokuAtkCt = 3;
                RenzokuAtkNo = AtkNo;
                CreateObject(AtkNo, true, true);
                RenzokuAtkCt--;
            }
            else
            {
                CreateObject(AtkNo, true, true);
                RenzokuAtkCt--;
            }
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_TAMA_9LINE)
        {
            //横に通常ライン
            CreateRightLeft9Tama(AtkNo);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_TAMA_9LINE_VIEWON)
        {
            //横に通常ライン
            CreateRightLeft9Tama(AtkNo, true);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_BARRIER_TEKI_KOTEI)
        {
            CreateBarrier(AtkNo);
        }
        else if (Atk_Patarn[AtkNo] == EN_TEKI_ATK_PATARN.ATK_CALL_TEKI)
        {
            // Summons a child enemy, limited by KobunCt.
            CallTeki(AtkNo);
        }
    }

    /// <summary>
    /// With two children alive, the slot is redrawn by calling TamaCreate again; the redraw may
    /// pick any pattern, including this one. SaiChuusenCt caps nested redraws at ten, after which
    /// the attack does nothing, and it is reset on the way out.
    /// </summary>
    void CallTeki(int atkno)
    {
        if (KobunCt >= 2)
        {
            Debug.Log("再抽選");
            if (SaiChuusenCt < 10)  //呼ぶ攻撃ばかり引いても10回で止める
            {
                SaiChuusenCt++;
                TamaCreate();
            }
            SaiChuusenCt = 0;
            return;
        }

        KobunCt++;
        // The child is placed beside the parent under the same transform parent and initialized
        // from it; KobunCt is raised here, and the child's DieFunc lowers it again.
        GameObject ObjIns = Instantiate(AtkObj[atkno]);
        ObjIns.transform.parent = gameObject.transform.parent;
        ObjIns.GetComponent<TekiScript>().CallInitTeki(gameObject);
    }

    /// <summary>
    /// Spawned at the attack point and parented to the enemy so it follows its movement; no bullet
    /// data is set.
    /// </summary>
    void CreateBarrier(int atkno)
    {
        GameObject ObjIns = Instantiate(AtkObj[atkno]);
        ObjIns.transform.position = AtkPointObj.transform.position;

        ObjIns.transform.parent = gameObject.transform;
    }

    /// <summary>
    /// A column of nine left-moving bullets at x 8, y -6 to 6 in steps of 1.5, with one gap.
    /// </summary>
    void CreateRightLeft9Tama(int atkno, bool view_on = false)
    {
        Vector3[] tPosArray ={
            new Vector3(8.0f,-6.0f,0.0f),
            new Vector3(8.0f,-4.5f,0.0f),
            new Vector3(8.0f,-3.0f,0.0f),
            new Vector3(8.0f,-1.5f,0.0f),
            new Vector3(8.0f,0.0f,0.0f),
            new Vector3(8.0f,1.5f,0.0f),
            new Vector3(8.0f,3.0f,0.0f),
            new Vector3(8.0f,4.5f,0.0f),
            new Vector3(8.0f,6.0f,0.0f),

            };

        //穴が空いた状態で出力する
        int PassCt = Random.Range(2, 8);

        // PassCt is 2..7 because the integer range excludes 8, so the gap falls on a row from y -3
        // to 4.5; PassCt 4 leaves y 0 open and fires 8 bullets.
        for (int ct = 0; ct < 9; ct++)
        {
            if (ct != PassCt)
            {
                GameObject ObjIns = Instantiate(AtkObj[atkno]);
                // The parent is set before the world position, so the position assigned next is
                // the one that counts.
                if (view_on == true)
                {
                    ObjIns.transform.parent = AnimeViewObj.transform;
                }

                ObjIns.transform.position = tPosArray[ct];
                ObjIns.transform.localRotation = Quaternion.identity;
                TekiTamaScript tamaSc = ObjIns.GetComponent<TekiTamaScript>();
                tamaSc.SetTamaData(gameObject, Vector3.left, AtkSpeed[atkno], AllAtkNum, true, false, EN_TAMADOUSA.NON, 0.0f, false);
            }
        }
    }

    //放物線の弾を作る
    void CreateHoubutuTama(int atkno)
    {
        // The only shot that uses the vector (-0.8, 3) and passes true as the last argument.
        GameObject ObjIns = Instantiate(AtkObj[atkno]);
        ObjIns.transform.position = AtkPointObj.transform.position;

        TekiTamaScript tamaSc = ObjIns.GetComponent<TekiTamaScript>();
        tamaSc.SetTamaData(gameObject, new Vector3(-0.8f, 3.0f, 0.0f), AtkSpeed[atkno], AllAtkNum, true, false, EN_TAMADOUSA.NON, 0, true);
    }

    //一つだけ出現させて接触、もしくは時間経過で自滅する
    void Create1TamaShutugen(int atkno, EN_TAMADOUSA dousa)
    {
        // Parented to the enemy so it moves with it; LINE passes 5.0 as the final value and other
        // modes pass 1.0.
        GameObject ObjIns = Instantiate(AtkObj[atkno]);
        ObjIns.transform.position = AtkPointObj.transform.position;

        TekiTamaScript tamaSc = ObjIns.GetComponent<TekiTamaScript>();
        ObjIns.transform.parent = gameObject.transform;
        if (dousa == EN_TAMADOUSA.LINE)
        {
            tamaSc.SetTamaData(gameObject, Vector3.zero, AtkSpeed[atkno], AllAtkNum, true, false, dousa,5.0f);
        }
        else
        {
            tamaSc.SetTamaData(gameObject, Vector3.zero, AtkSpeed[atkno], AllAtkNum, true, false, dousa,1.0f);
        }
    }

    //三つだけ出現させて接触、もしくは時間経過で自滅する
    void Create3TamaShutugen(int atkno, EN_TAMADOUSA dousa)
    {
        // A column of three at the attack point's Y + 1, Y and Y - 1. LINE passes 5.0 to each,
        // while other modes pass 1.0, 1.5 and 2.0, staggered by index.
        for (int ct = 0; ct < 3; ct++)
        {
            GameObject ObjIns = Instantiate(AtkObj[atkno]);
            if (ct == 0)
            {
                ObjIns.transform.position = new Vector3(AtkPointObj.transform.position.x, AtkPointObj.transform.position.y + 1.0f, AtkPointObj.transform.position.z);
            }
            else if (ct == 1)
            {
                ObjIns.transform.position = AtkPointObj.transform.position;
            }
            else
            {
                ObjIns.transform.position = new Vector3(AtkPointObj.transform.position.x, AtkPointObj.transform.position.y - 1.0f, AtkPointObj.transform.position.z);
            }
            TekiTamaScript tamaSc = ObjIns.GetComponent<TekiTamaScript>();
            ObjIns.transform.parent = gameObject.transform;
            if (dousa == EN_TAMADOUSA.LINE)
            {
                tamaSc.SetTamaData(gameObject, Vector3.zero, AtkSpeed[atkno], AllAtkNum, true, false, dousa, 5.0f);
            }
            else
            {
                tamaSc.SetTamaData(gameObject, Vector3.zero, AtkSpeed[atkno], AllAtkNum, true, false, dousa, ct * 0.5f + 1.0f);
            }
        }
    }

    //壁になる弾を９つ出現させて接触もしくは時間経過で自滅する
    void Create9TamaKabe(int atkno, EN_TAMADOUSA dousa)
    {
        // Arrow-shaped spread opening to the right: three at the attack point's X (Y 0 and ±0.5),
        // four at X + 0.5 (Y ±1 and ±0.25) and two at X + 1 (Y ±1.5), all parented to the enemy.
        for (int ct = 0; ct < 9; ct++)
        {
            GameObject ObjIns = Instantiate(AtkObj[atkno]);

            if (ct == 0)
            {
                ObjIns.transform.position = AtkPointObj.transform.position;
            }
            else if (ct == 1)
            {
                ObjIns.transform.position = new Vector3(AtkPointObj.transform.position.x, AtkPointObj.transform.position.y + 0.5f, AtkPointObj.transform.position.z);
            }
            else if (ct == 2)
            {
                ObjIns.transform.position = new Vector3(AtkPointObj.transform.position.x, AtkPointObj.transform.position.y - 0.5f, AtkPointObj.transform.position.z);
            }
            else if (ct == 3)
            {
                ObjIns.transform.position = new Vector3(AtkPointObj.transform.position.x + 0.5f, AtkPointObj.transform.position.y + 1.0f, AtkPointObj.transform.position.z);
            }
            else if (ct == 4)
            {
                ObjIns.transform.position = new Vector3(AtkPointObj.transform.position.x + 0.5f, AtkPointObj.transform.position.y - 1.0f, AtkPointObj.transform.position.z);
            }
            else if (ct == 5)
            {
                ObjIns.transform.position = new Vector3(AtkPointObj.transform.position.x + 0.5f, AtkPointObj.transform.position.y + 0.25f, AtkPointObj.transform.position.z);
            }
            else if (ct == 6)
            {
                ObjIns.transform.position = new Vector3(AtkPointObj.transform.position.x + 0.5f, AtkPointObj.transform.position.y - 0.25f, AtkPointObj.transform.position.z);
            }
            else if (ct == 7)
            {
                ObjIns.transform.position = new Vector3(AtkPointObj.transform.position.x + 1.0f, AtkPointObj.transform.position.y + 1.5f, AtkPointObj.transform.position.z);
            }
            else
            {
                ObjIns.transform.position = new Vector3(AtkPointObj.transform.position.x + 1.0f, AtkPointObj.transform.position.y - 1.5f, AtkPointObj.transform.position.z);
            }

            TekiTamaScript tamaSc = ObjIns.GetComponent<TekiTamaScript>();
            ObjIns.transform.parent = gameObject.transform;
            // LINE and WAIT share a flat 5.0; the PLAYER mode staggers 5.0 up to 6.6 in steps of
            // 0.2 by index.
            if (dousa == EN_TAMADOUSA.LINE || dousa == EN_TAMADOUSA.WAIT)
            {
                //時間経過で５秒で自滅
                tamaSc.SetTamaData(gameObject, Vector3.zero, AtkSpeed[atkno], AllAtkNum, true, false, dousa, 5.0f);
            }
            else
            {
                //時間経過５秒以降で順に自滅
                tamaSc.SetTamaData(gameObject, Vector3.zero, AtkSpeed[atkno], AllAtkNum, true, false, dousa, (5.0f + ct * 0.2f));
            }
        }
    }

    //五つ出現させて接触、もしくは時間経過で自滅する
    void Create5TamaShutugen(int atkno, EN_TAMADOUSA dousa)
    {
        // A column of five from the attack point's Y + 2 to Y - 2; LINE passes 5.0 to each, and
        // other modes pass 1.0 up to 3.0 in steps of 0.5.
        for (int ct = 0; ct < 5; ct++)
        {
            GameObject ObjIns = Instantiate(AtkObj[atkno]);
            if (ct == 0)
            {
                ObjIns.transform.position = new Vector3(AtkPointObj.transform.position.x, AtkPointObj.transform.position.y + 2.0f, AtkPointObj.transform.position.z);
            }
            else if (ct == 1)
            {
                ObjIns.transform.position = new Vector3(AtkPointObj.transform.position.x, AtkPointObj.transform.position.y + 1.0f, AtkPointObj.transform.position.z);
            }
            else if (ct == 2)
            {
                ObjIns.transform.position = AtkPointObj.transform.position;
            }
            else if (ct == 3)
            {
                ObjIns.transform.position = new Vector3(AtkPointObj.transform.position.x, AtkPointObj.transform.position.y - 1.0f, AtkPointObj.transform.position.z);
            }
            else
            {
                ObjIns.transform.position = new Vector3(AtkPointObj.transform.position.x, AtkPointObj.transform.position.y - 2.0f, AtkPointObj.transform.position.z);
            }

            TekiTamaScript tamaSc = ObjIns.GetComponent<TekiTamaScript>();
            ObjIns.transform.parent = gameObject.transform;
            if (dousa == EN_TAMADOUSA.LINE)
            {
                tamaSc.SetTamaData(gameObject, Vector3.zero, AtkSpeed[atkno], AllAtkNum, true, false, dousa, 5.0f);
            }
            else
            {
                tamaSc.SetTamaData(gameObject, Vector3.zero, AtkSpeed[atkno], AllAtkNum, true, false, dousa, ct * 0.5f + 1.0f);
            }
        }
    }

    //UIのばらまき
    void CreateUIObj(int atkno)
    {
        // Added under the NGUI camera at a random local position, x -300..300 and y -500..300 in
        // NGUI units; it gets no bullet data.
        GameObject ObjIns = NGUITools.AddChild(NGUI_Parent, AtkObj[atkno]);

        float rndxPos = Random.Range(-300.0f, 300.0f);
        float rndyPos = Random.Range(-500.0f, 300.0f);
        ObjIns.transform.localPosition = new Vector3(rndxPos, rndyPos, 0.0f);
    }

    //ブレス攻撃 画面を常時右から左まで横断
    void CreateBress(int atkno)
    {
        // Parented to the attack point, so the breath follows it while the enemy moves.
        GameObject ObjIns = Instantiate(AtkObj[atkno]);
        ObjIns.transform.parent = AtkPointObj.transform;
        ObjIns.transform.localPosition = Vector3.zero;
        ObjIns.transform.localRotation = Quaternion.identity; //重要・・これを指定しないと進行方向にするために回転したのがそのまま移動に使われる
    }

    /// <summary>
    /// kind × 10 + pitch encodes row and offset for CreateGamenOutLineTama; pitches 0, 1 and 2, 0.2
    /// s apart, give a stepped vertical line, so kind 1 fires at y -1.5, then -1, then -0.5.
    /// </summary>
    IEnumerator CreateGamenOutTateZurasiLineTama3Ren(int atkno, int kind)
    {
        CreateGamenOutLineTama(atkno, kind * 10);
        yield return new WaitForSeconds(0.2f);
        CreateGamenOutLineTama(atkno, kind * 10 + 1);
        yield return new WaitForSeconds(0.2f);
        CreateGamenOutLineTama(atkno, kind * 10 + 2);
    }

    /// <summary>
    /// The same three pitches in a single frame form a straight vertical wall of three bullets 0.5
    /// apart.
    /// </summary>
    void CreateGamenOutTateLineTama3Ren(int atkno, int kind)
    {
        CreateGamenOutLineTama(atkno, kind * 10);
        CreateGamenOutLineTama(atkno, kind * 10 + 1);
        CreateGamenOutLineTama(atkno, kind * 10 + 2);
    }


    //右の壁を弾でふさぐ
    void CreateTate1Line(int atkno, bool view_on)
    {
        // A diagonal of five from (16,3) down to (8,-3); all move left at the same speed, so they
        // arrive as a slanted wall.
        Vector3[] tPosArray ={
                new Vector3(16,3,0),
                new Vector3(14,1.5f,0),
                new Vector3(12,0,0),
                new Vector3(10,-1.5f,0),
                new Vector3(8,-3,0),
                };

        for (int ct = 0; ct < 5; ct++)
        {
            GameObject ObjIns = Instantiate(AtkObj[atkno]);
            if (view_on == true)
            {
                ObjIns.transform.parent = AnimeViewObj.transform;
            }
            ObjIns.transform.position = tPosArray[ct];
            ObjIns.transform.localRotation = Quaternion.identity;
            TekiTamaScript tamaSc = ObjIns.GetComponent<TekiTamaScript>();
            tamaSc.SetTamaData(gameObject, Vector3.left, AtkSpeed[atkno], AllAtkNum, true, false, EN_TAMADOUSA.NON, 0.0f, false);
        }
    }

    //３チャンで攻撃
    IEnumerator CreateGamenOutYokoLineTama3Ren(int atkno, int kind)
    {
        // Pitch 1 (no offset) every time, so three bullets follow each other on one row 0.2 s
        // apart; with kind 3 the player's Y is read again for each bullet.
        CreateGamenOutLineTama(atkno, kind*10+1);
        yield return new WaitForSeconds(0.2f);
        CreateGamenOutLineTama(atkno, kind*10+1);
        yield return new WaitForSeconds(0.2f);
        CreateGamenOutLineTama(atkno, kind*10+1);
    }

    //カメラ外を横切る弾
    void CreateGamenOutLineTama(int atkno, int kind)
    {
        // Spawns one left-moving bullet at x 8 from an encoded kind. The tens digit picks the row
        // (0 → y 1, 1 → y -1, 3 → player Y + 0.4, anything else → y -3) and the ones digit the
        // offset (0 → -0.5, 2 → +0.5, otherwise 0), so 31 fires level with the raised player Y.
        GameObject ObjIns;

        int KindNum = kind / 10;
        int KindPitch = kind % 10;

        float tPlus = 0.0f;
        if (KindPitch == 0)
        {
            tPlus = -0.5f;
        }
        else if (KindPitch == 2)
        {
            tPlus = 0.5f;
        }

        if (KindNum == 3)
        {
            //攻撃者のポジションで攻撃を広げる
            if (RunGameManager.Instance.CurrentPlayableCharacters == null)
            {
                //プレイヤーがいない場合は処理しない
                return; 
            }

            Vector3 tPlayerPos = RunGameManager.Instance.CurrentPlayableCharacters.transform.position;
            tPlayerPos.y += 0.4f;
            ObjIns = Instantiate(AtkObj[atkno]);
            // Starts from the prefab's own position so its Z is kept; only X and Y are replaced.
            Vector3 tCreatePos = ObjIns.transform.position;
            tCreatePos.x = 8;
            tCreatePos.y = tPlayerPos.y + tPlus;
            ObjIns.transform.position = tCreatePos;
        }
        else
        {
            ObjIns = Instantiate(AtkObj[atkno]);
            if (KindNum == 0)
            {
                ObjIns.transform.position = new Vector3(8, 1 + tPlus, 0);
            }
            else if (KindNum == 1)
            {
                ObjIns.transform.position = new Vector3(8, -1 + tPlus, 0);
            }
            else
            {
                ObjIns.transform.position = new Vector3(8, -3 + tPlus, 0);
            }
        }
        ObjIns.transform.localRotation = Quaternion.identity; //重要・・これを指定しないと進行方向にするために回転したのがそのまま移動に使われる
        TekiTamaScript tamaSc = ObjIns.GetComponent<TekiTamaScript>();
        tamaSc.SetTamaData(gameObject, Vector3.left, AtkSpeed[atkno], AllAtkNum, true, false, EN_TAMADOUSA.NON, 0.0f, false);
    }


    //ななめに連続３発
    IEnumerator NanameTama3(int atkno)
    {
        // Rows 2, 1 and 0 half a second apart, so the burst climbs from y 0 to y 5.
        CreateNanameTama(atkno, 2);
        yield return new WaitForSeconds(0.5f);
        CreateNanameTama(atkno, 1);
        yield return new WaitForSeconds(0.5f);
        CreateNanameTama(atkno, 0);
    }

    //ななめに連続３発
    IEnumerator CreateNanameTama3Ren(int atkno, int no)
    {
        // The same row three times, 0.2 s apart.
        CreateNanameTama(atkno, no);
        yield return new WaitForSeconds(0.2f);
        CreateNanameTama(atkno, no);
        yield return new WaitForSeconds(0.2f);
        CreateNanameTama(atkno, no);
    }

    //斜め外から打ち込む
    void CreateNanameTama(int atkno, int kind)
    {
        // The row comes from kind (0 → y 5, 1 → y 2.5, any other value → y 0) at x 8. The bullet
        // is rotated 45° and sent along (-1,-1) at a fixed speed of 2.0 instead of AtkSpeed.
        GameObject ObjIns = Instantiate(AtkObj[atkno]);
        if (kind == 0)
        {
            ObjIns.transform.position = new Vector3(8, 5, 0);
        }
        else if (kind == 1)
        {
            ObjIns.transform.position = new Vector3(8, 2.5f, 0);
        }
        else
        {
            ObjIns.transform.position = new Vector3(8, 0, 0);
        }
        ObjIns.transform.localRotation = Quaternion.Euler(0, 0, 45.0f);
        TekiTamaScript tamaSc = ObjIns.GetComponent<TekiTamaScript>();
        Vector3 NanameVec = new Vector3(-1.0f, -1.0f, 0.0f);
        tamaSc.SetTamaData(gameObject, NanameVec, 2.0f, AllAtkNum, true, false, EN_TAMADOUSA.NON, 0.0f, false);
    }

    //地面から攻撃
    void CreateYuka(int atkno)
    {
        // Same as CreateLine except for passing false as the first flag.
        GameObject ObjIns = Instantiate(AtkObj[atkno]);
        ObjIns.transform.position = AtkPointObj.transform.position;
        ObjIns.transform.localRotation = Quaternion.identity;
        TekiTamaScript tamaSc = ObjIns.GetComponent<TekiTamaScript>();
        tamaSc.SetTamaData(gameObject, Vector3.left, AtkSpeed[atkno], AllAtkNum, false, false, EN_TAMADOUSA.NON, 0.0f, false);
    }

    //攻撃ポイントのオブジェクトを作る
    void CreateObject(int atkno, bool pos_atk_flg = true ,bool view_on=false)
    {
        // Spawns a non-bullet object at the attack point, or at the world origin when pos_atk_flg
        // is false; SetTamaData is not called.
        GameObject ObjIns = Instantiate(AtkObj[atkno]);
        if (view_on == true)
        {
            ObjIns.transform.parent = AnimeViewObj.transform;
        }
        if (pos_atk_flg == true)
        {
            ObjIns.transform.position = AtkPointObj.transform.position;
        }
        else
        {
            ObjIns.transform.position = Vector3.zero; ;
        }
        ObjIns.transform.localRotation = Quaternion.identity;
    }

    void CreateRightLeft5Tama(int atkno, bool view_on = false)
    {
        // Start X values staggered from 8 to 16 bring the five bullets in one after another, in
        // the order y 2, -2, 1, -1, 0.
        Vector3[] tPosArray ={
                new Vector3(8,2,0),
                new Vector3(12,1,0),
                new Vector3(16,0,0),
                new Vector3(14,-1,0),
                new Vector3(10,-2,0),
                };

        for (int ct = 0; ct < 5; ct++)
        {
            GameObject ObjIns = Instantiate(AtkObj[atkno]);
            if (view_on == true)
            {
                ObjIns.transform.parent = AnimeViewObj.transform;
            }
            ObjIns.transform.position = tPosArray[ct];
            ObjIns.transform.localRotation = Quaternion.identity;
            TekiTamaScript tamaSc = ObjIns.GetComponent<TekiTamaScript>();
            tamaSc.SetTamaData(gameObject, Vector3.left, AtkSpeed[atkno], AllAtkNum, true, false, EN_TAMADOUSA.NON, 0.0f, false);
        }
    }

    void CreateRightLeftUesita4Tama(int atkno, bool view_on=false)
    {
        // Rows alternate one unit below and above the attack point's Y, 2.5 apart in X; an attack
        // Y of 0 gives (8,-1), (10.5,1), (13,-1), (15.5,1).
        float YPos = AtkPointObj.transform.position.y;
        Vector3[] tPosArray ={
                new Vector3(8,YPos-1,0),
                new Vector3(10.5f,YPos+1,0),
                new Vector3(13,YPos-1,0),
                new Vector3(15.5f,YPos+1,0),
                };

        for (int ct = 0; ct < 4; ct++)
        {
            GameObject ObjIns = Instantiate(AtkObj[atkno]);
            if (view_on == true)
            {
                ObjIns.transform.parent = AnimeViewObj.transform;
            }
            ObjIns.transform.position = tPosArray[ct];
            ObjIns.transform.localRotation = Quaternion.identity;
            TekiTamaScript tamaSc = ObjIns.GetComponent<TekiTamaScript>();
            tamaSc.SetTamaData(gameObject, Vector3.left, AtkSpeed[atkno], AllAtkNum, true, false, EN_TAMADOUSA.NON, 0.0f, false);
        }
    }

    //攻撃ポイントで攻撃生成
    void CreateGizaGiza1Tama(int atkno)
    {
        // Uses a fixed speed of 1.0 and is the only call that passes true as the second flag.
        GameObject ObjIns = Instantiate(AtkObj[atkno]);
        ObjIns.transform.position = AtkPointObj.transform.position;
        ObjIns.transform.localRotation = Quaternion.identity;
        TekiTamaScript tamaSc = ObjIns.GetComponent<TekiTamaScript>();
        tamaSc.SetTamaData(gameObject, Vector3.left, 1.0f, AllAtkNum, true, true, EN_TAMADOUSA.NON, 0.0f, false);
    }

    //横平行線
    void CreateLine(int atkno,bool view_on=false)
    {
        // A single left-moving bullet from the attack point.
        GameObject ObjIns = Instantiate(AtkObj[atkno]);
        if (view_on == true)
        {
            ObjIns.transform.parent = AnimeViewObj.transform;
        }
        ObjIns.transform.position = AtkPointObj.transform.position;
        ObjIns.transform.localRotation = Quaternion.identity;
        TekiTamaScript tamaSc = ObjIns.GetComponent<TekiTamaScript>();
        tamaSc.SetTamaData(gameObject, Vector3.left, AtkSpeed[atkno], AllAtkNum, true, false, EN_TAMADOUSA.NON, 0.0f, false);
    }

    void CreateRandom1Tama(int atkno)
    {
        // Direction X in -1..-0.05 always has a leftward part, and Y in -1..1 lets the shot climb
        // or dive; the vector is passed without normalizing.
        GameObject ObjIns = Instantiate(AtkObj[atkno]);
        ObjIns.transform.position = AtkPointObj.transform.position;
        ObjIns.transform.localRotation = Quaternion.identity;
        TekiTamaScript tamaSc = ObjIns.GetComponent<TekiTamaScript>();
        float xVec = Random.Range(-1.0f, -0.05f);
        float  yVec = Random.Range(-1.0f, 1.0f);

        tamaSc.SetTamaData(gameObject, new Vector3(xVec, yVec ,0.0f),AtkSpeed[atkno], AllAtkNum,true,false,EN_TAMADOUSA.NON,0.0f,false);
    }

    void CreateRandom2Tama(int atkno)
    {
        // Two independent random directions.
        CreateRandom1Tama(atkno);
        CreateRandom1Tama(atkno);
    }

    //弾が初めからあり迫って来る
    void CreateFix1Tama(int atkno, bool atkpos_flg, bool view_on=false)
    {
        // A stationary shot with zero direction and zero speed; with atkpos_flg false it keeps the
        // attack point's X and picks Y in -1.5..0.5.
        GameObject ObjIns = Instantiate(AtkObj[atkno]);
        if (view_on == true)
        {
            ObjIns.transform.parent = AnimeViewObj.transform;
        }
        if (atkpos_flg == true)
        {
            ObjIns.transform.position = AtkPointObj.transform.position;
        }
        else
        {
            Vector3 tPos = AtkPointObj.transform.position;
            tPos.y = Random.Range(-1.5f, 0.5f);
            ObjIns.transform.position = tPos;
        }
        ObjIns.transform.localRotation = Quaternion.identity;
        TekiTamaScript tamaSc = ObjIns.GetComponent<TekiTamaScript>();
        tamaSc.SetTamaData(gameObject, Vector3.zero, 0.0f, AllAtkNum, true, false, EN_TAMADOUSA.NON, 0.0f, false);
    }

    //Player向けて出現させる
    void CreatePlayerTama(int atkno, bool view_on=false)
    {
        //プレイヤーの座標に弾を発射
        if (RunGameManager.Instance.CurrentPlayableCharacters == null)
        {
            // Without a player there is nothing to aim at, so no bullet is made.
            return;
        }
        GameObject ObjIns = Instantiate(AtkObj[atkno]);
        if (view_on == true)
        {
            ObjIns.transform.parent = AnimeViewObj.transform;
        }
        ObjIns.transform.position = AtkPointObj.transform.position;
        TekiTamaScript tamaSc = ObjIns.GetComponent<TekiTamaScript>();

        Vector3 tPlayerPos = RunGameManager.Instance.CurrentPlayableCharacters.transform.position;
        tPlayerPos.y += 0.4f; //弾の方向が３分の一高い
        // The aim is the normalized vector from the attack point to the player raised 0.4. The
        // sprite's rotation is computed from that vector with 2 subtracted from X, which flattens
        // the visual angle, while travel stays on the true aim: aim (-0.6, 0.8) turns the sprite
        // toward (-2.6, 0.8) but moves along (-0.6, 0.8).
        Vector3 tAimVec = (tPlayerPos - AtkPointObj.transform.position).normalized;
        tAimVec.x -= 2.0f; //少し上側に発射していたので補焼
        ObjIns.transform.rotation = Quaternion.FromToRotation(Vector3.left, tAimVec);
        tAimVec.x += 2.0f;
        tamaSc.SetTamaData(gameObject, tAimVec, AtkSpeed[atkno], AllAtkNum, true, false, EN_TAMADOUSA.NON, 0.0f, false);
    }

    //３ｗａｙライン
    void CreateLine3Way(int atkno)
    {
        // Direction vectors and sprite rotations are paired by index, and the middle bullet goes
        // straight left.
        Vector3[] tVecArray ={
                new Vector3(-0.64278f,0.766f,0),
                new Vector3(-1.0f,0.0f,0),
                new Vector3(-0.64278f,-0.766f,0),
                };

        float[] tvecFlp = { -30, 0, 30 };

        for (int ct = 0; ct < 3; ct++)
        {
            GameObject ObjIns = Instantiate(AtkObj[atkno]);
            ObjIns.transform.position = AtkPointObj.transform.position;
            ObjIns.transform.localRotation = Quaternion.Euler(0, 0, tvecFlp[ct]);
            TekiTamaScript tamaSc = ObjIns.GetComponent<TekiTamaScript>();
            tamaSc.SetTamaData(gameObject, tVecArray[ct], AtkSpeed[atkno], AllAtkNum, true, false, EN_TAMADOUSA.NON, 0.0f, false);
        }
    }

    void CreateLine3Way_Player(int atkno, bool view_on = false)
    {
        //プレイヤーの座標に弾を発射
        if (RunGameManager.Instance.CurrentPlayableCharacters == null)
        {
            return;
        }
        GameObject ObjIns;
        TekiTamaScript tamaSc;
        Vector3 tPlayerPos = RunGameManager.Instance.CurrentPlayableCharacters.transform.position;
        tPlayerPos.y += 0.4f; //弾の方向が３分の一高い

        // GetAim gives the angle toward the player in degrees, and the side bullets go 70° either
        // way; a player straight to the left gives 180°, so the bullets head at 110°, 180° and
        // 250°.
        float tCenterRot = GetAim(AtkPointObj.transform.position, tPlayerPos);

        float tLeftRot = Mathf.Deg2Rad * (tCenterRot - 70);
        float tCenterRotR = Mathf.Deg2Rad * (tCenterRot);
        float tRightRot = Mathf.Deg2Rad * (tCenterRot + 70);

        // Cosine and sine of each angle give unit direction vectors, which also set each sprite's
        // rotation from the left-facing default.
        Vector3[] tVecArray ={
                new Vector3(Mathf.Cos(tLeftRot),Mathf.Sin(tLeftRot),0.0f),
                new Vector3(Mathf.Cos(tCenterRotR),Mathf.Sin(tCenterRotR),0.0f),
                new Vector3(Mathf.Cos(tRightRot),Mathf.Sin(tRightRot),0.0f),
                };

        for (int ct = 0; ct < 3; ct++)
        {
            ObjIns = Instantiate(AtkObj[atkno]);
            if (view_on == true)
            {
                ObjIns.transform.parent = AnimeViewObj.transform;
            }
            ObjIns.transform.position = AtkPointObj.transform.position;
            ObjIns.transform.rotation = Quaternion.FromToRotation(Vector3.left, tVecArray[ct]);
            tamaSc = ObjIns.GetComponent<TekiTamaScript>();
            tamaSc.SetTamaData(gameObject, tVecArray[ct], AtkSpeed[atkno], AllAtkNum, true, false, EN_TAMADOUSA.NON, 0.0f, false);
        }
    }

    void CreateLine4Way(int atkno)
    {
        // Four directions paired by index with the rotations in tvecFlp, fanned symmetrically
        // above and below the horizontal.
        Vector3[] tVecArray ={
                new Vector3(-0.1736f,0.9848f,0.0f),
                new Vector3(-0.891f,0.454f,0.0f),
                new Vector3(-0.891f,-0.454f,0),
                new Vector3(-0.1736f,-0.9848f,0.0f),
                };

        float[] tvecFlp = { -60, -20, 20,60 };

        for (int ct = 0; ct < 4; ct++)
        {
            GameObject ObjIns = Instantiate(AtkObj[atkno]);
            ObjIns.transform.position = AtkPointObj.transform.position;
            ObjIns.transform.localRotation = Quaternion.Euler(0, 0, tvecFlp[ct]);
            TekiTamaScript tamaSc = ObjIns.GetComponent<TekiTamaScript>();
            tamaSc.SetTamaData(gameObject, tVecArray[ct], AtkSpeed[atkno], AllAtkNum, true, false, EN_TAMADOUSA.NON, 0.0f, false);
        }
    }

    //主人公の下側から飛び出してくる弾
    void CreateUnderPos(int atkno, bool view_on=false)
    {
        // Spawned below the play area at a random Y between -13 and -9.4 and 3 units right of the
        // attack point; no bullet data is set, so its motion comes from the prefab.
        GameObject ObjIns = Instantiate(AtkObj[atkno]);
        if (view_on == true)
        {
            ObjIns.transform.parent = AnimeViewObj.transform;
        }

        Vector3 tPos = AtkPointObj.transform.position;
        tPos.y = Random.Range(-9.40f, -13.00f);

        //強制的に後ろ気味に飛び出す
        tPos.x += 3.0f;
        ObjIns.transform.position = tPos;
        ObjIns.transform.localRotation = Quaternion.identity;
    }




/// <summary>
/// Angle from p1 to p2 in degrees via Atan2, in the range -180..180; Vector3 arguments convert
/// implicitly and drop Z. p1 (0,0) and p2 (-1,1) give 135.
/// </summary>
public float GetAim( Vector2 p1 , Vector2 p2){
        float dx = p2.x - p1.x;
        float dy = p2.y - p1.y;
        float rad = Mathf.Atan2( dy , dx );
        return rad * Mathf.Rad2Deg;
    }
}
