/*
 * Runs one play session of the runner. Awake registers the static instance and spawns the selected
 * area. Start builds the player stats, object pools and HUD, and Update drives the first stage
 * handoff, auto-fire, the OY buff timer and the launcher gauge. StageChangeCoroutine moves from
 * stage to stage with fades and cut-ins, and wraps StageNo into a repeating range from 46. Damage
 * flows from KillCharacter through KillCharacterCo to AllCharactersAreDead, and a lethal hit or
 * the end of an area reaches GameOverFunc, which records results, saves and loads the result
 * scene. Status gates most steps and cannot leave GAMEOVER once it is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using MoreMountains.Tools;
using static Library_SpriteStudio;
using UnityEngine.SceneManagement;

namespace MoreMountains.InfiniteRunnerEngine
{
	/// <summary>
	/// A singleton handling points and the game status
	/// </summary>
	public class RunGameManager : MonoBehaviour
	{
		/// <summary>
		/// StartingPosition is where the first character spawns, and StageChangeCoroutine moves the
		/// character back to it at every stage change.
		/// </summary>
		[Header("Prefabs")]
		public GameObject StartingPosition;
		/// <summary>
		/// A prefab, not a live object: InstantiateCharacters clones it, and the rest of the class
		/// works through the clone stored in CurrentPlayableCharacters.
		/// </summary>
		public Jumper PlayableCharacters;
		public GameObject AnimeParentObj;
		/// <summary>
		/// Backing field for Instance. Awake overwrites it with whichever manager woke last, and
		/// nothing in this class clears it.
		/// </summary>
		protected static RunGameManager _instance;
        /// <summary>
        /// ChNowPoints is kept exactly 100 above NowPoints. AddPoints, SetPoints and GameOverFunc
        /// compare NowPoints with ChNowPoints - 100, and on a mismatch they rebuild NowPoints from
        /// it. Example: NowPoints 500 goes with ChNowPoints 600, and Start and Reset pair 0 with
        /// 100.
        /// </summary>
        [HideInInspector]
        public ulong ChNowPoints;
        /// <summary>
        /// Start and Reset set this to 1, but only Start copies it into Time.timeScale and
        /// _savedTimeScale.
        /// </summary>
        [HideInInspector]
        public float TimeScale;
		/// <summary>
		/// Holds the value Time.timeScale had before the last SetTimeScale call. ResetTimeScale,
		/// and so UnPause, put it back.
		/// </summary>
		protected float _savedTimeScale;
		protected IEnumerator _scoreCoroutine;
		/// <summary>
		/// Pause records Status here only when Time.timeScale is above zero, so a second press
		/// while paused unpauses instead of overwriting the saved status.
		/// </summary>
		protected EN_GAME_STATUS _statusBeforePause;
        /// <summary>
        /// Per-run stats built by SetPlayerData. Each two-entry array holds slot 0 and slot 1, next
        /// to the handgun values, HP, jump count and the OY buff fields that Update and ChangeBuki
        /// advance.
        /// </summary>
        public ST_PlayerData PlayerData;
        public GameObject KuraiImage;
        public UISlider HpSlider;
        public UISprite HpFrontSprite;
        public UISprite HpBackSprite;
        public UISprite HpWakuSprite;
        /// <summary>
        /// Read from a StageLuck column of the stage table. ViewHeartObj lowers the heart chance by
        /// 10 points for each level above 1.
        /// </summary>
        [HideInInspector]
        public int StageLvNo = 0;
        /// <summary>
        /// Global index into ExStageData, ExStageTakaraData and CutInText. StageChangeCoroutine
        /// raises it every stage, and CheckEndLessMode sends it back to 46 once it reaches 56.
        /// </summary>
        [HideInInspector]
        public int StageNo = 0;     //クリアしているとそのステージの一個前のステージ
        /// <summary>
        /// Index into StageCtlSc.StageDatas for the current stage inside the area. It resets to 0
        /// at each wrap back to stage 46.
        /// </summary>
        [HideInInspector]
        public int LoopStageNo = 0;
        /// <summary>
        /// Values 0 to 3 pick a column of the stage tables directly. Values 4 to 9, which this
        /// class reaches only through wraps in StageChangeCoroutine, use column 3 scaled by the
        /// Mugen arrays at ShuukaiNum - 4.
        /// </summary>
        [HideInInspector]
        public int ShuukaiNum = 0;
        public MultipleObjectPooler MultiPooler;
        public BGImageManagerScript BGImageMSc;     //Start後
        [HideInInspector]
        public PlayerDataManagerScript PDataMSc;
        public GameObject FadeOutBack;
        /// <summary>
        /// StageChangeCoroutine loops until GameStartFadeOutEnd sets this to -1, so a fade that
        /// never reports its end holds the stage change at that point.
        /// </summary>
        int WhiteGamenStatus = 0;  // 1 : FadeIn  0 : FadeOut  -1 : うごいてない

        [HideInInspector]
        public StageControllerScript StageCtlSc;

        //とりあえず離れとこう
        public GameObject BaseGroundObj;
        public GameObject BaseJimenObj;

        public UILabel ScoreLabel;
        AdManager AdMSc;
        public GameObject PreKatanaHitObj;
        public GameObject PreBossEndParticleObj;
        public GameObject PreTekiEndParticleObj;
        GameObject Teki_Go;
        Vector2 Hit_Pos = Vector2.zero;
        public GameObject PreKireruParticle;
        public GameObject PrePauseObj;
        public GameObject NGUICameraObj;
        public Camera NGUICamera;
        public Camera[] ViewCamera;
        public GameObject HakaObj;
        public GameObject HeartObj;
        public GameObject WarrningObj;
        public Script_SpriteStudio_Root WarrningSSRoot;
        [HideInInspector]
        public EN_STAGE_KIND NowStageKind;
        public DistanceSpawner StageDistanceSc;

        //BukiSetWaku
        public GameObject SetBukiWakuObj;
        public UILabel Buki1TamaLabel;
        public UILabel Buki2TamaLabel;
        public GameObject MaskBuki1Obj;
        public GameObject MaskBuki2Obj;
        public UISprite BukiHGSprite;
        public UISprite Buki1Sprite;
        public UISprite Buki2Sprite;
        public GameObject OYGuruguru1Obj;
        public GameObject OYGuruguru2Obj;
        public UISlider OY1Slider;
        public UISlider OY2Slider;
        /// <summary>
        /// Scratch value for the launcher gauge in Update. It turns the remaining interval into a
        /// fill fraction between 0 and 1.
        /// </summary>
        float TempNextCt;
        /// <summary>
        /// Base intervals in seconds for each weapon type. ReqBukiKankaku scales them by passives,
        /// and Update counts BukiNextCt down by Time.deltaTime toward the next shot.
        /// </summary>
        public float HGKankaku = 1.5f;
        public float ARKankaku = 0.1f;
        public float RLKankaku = 2.4f;
        public float RSKankaku = 0.8f;
        public float RDKankaku = 1.8f;
        public float SWKankaku = 1.2f;

        //最大数
        public int ARTamaup = 30;
        /// <summary>
        /// These amounts, together with ARTamaup above, are what BukiGet adds to a slot for each
        /// weapon type. The total is then clamped to that slot's MaxTamaNum.
        /// </summary>
        public int RLTamaup = 1;
        public int RSTamaup = 10;
        public int RDTamaup = 10;
        public int SWTamaup = 5;
        public int OYTamaup = 1;


        public GameObject PreTakaraObj;
        /// <summary>
        /// The item won at each drop index, up to five per run. CheckTakaraDrop fills it in order,
        /// and GetDropSkin hands every entry to PDataMSc at game over.
        /// </summary>
        EN_ITEM_KIND[] DropSkin;
        TakaraScript[] TakaraSc;
        /// <summary>
        /// Number of drops so far and the next free index into DropSkin, TakaraSc and RareDropFlg.
        /// CheckTakaraDrop refuses further drops at 5.
        /// </summary>
        [HideInInspector]
        public int TakaraCt;
        [HideInInspector]
        public int GetStageGCoinNum = 0;    //StageNum毎のDieしてもリセットしないコインの手持ち数
        [HideInInspector]
        public int GetStageSCoinNum = 0;    //StageNum毎のDieしてもリセットしないコインの手持ち数


        public GameObject PreStoryStartObj;
        //CutIn
        public GameObject PreCutInObj;
        /// <summary>
        /// Set before a cut-in is spawned and cleared by CutInEnd. StageChangeCoroutine waits on it
        /// while the game is paused.
        /// </summary>
        bool CutInFlg = false;
        /// <summary>
        /// Indexed by StageNo in StageChangeCoroutine. Its Length also decides whether the cut-in
        /// and the loading marker appear, so adding or removing entries changes which stages show a
        /// cut-in.
        /// </summary>
        string[] CutInText = { "この銃も久しぶりね♪", "夜桜もいいね♪", "スペシャルスイーツ！",
                               "何あの歓声・・・", "ウリエルさんは占い師？", "あっ！あれが妖精の国？",
                               "全部が大きくてたのしー", "ティターニアさん！？", "誰かいるのかな・・・",
                               "久しぶりね！　X！", "サーラちゃんって人魚？", "なんとかなったね♪",
                               "羊の魔法使い楽しみだね", "X・・何が起きてるの？", "わっ！ちょっ・・待っ！",
                               "シグラ様すごすぎ・・・", "変な機械がいっぱいだね", "ここにXがいるの？",
                               "ハァッ・・もう走れない", "何でこんなに悪魔が・・", "何こいつ・・・強いっ！",
                               "私が未来を変えなくちゃ", "多分アイツが・・・", "相変わらずパフェ最高♪",
                               "ここからが本番！", "王様っ！しっかりしてっ", "アイツの目的は何・・？",
                               "ここも今は無事みたい", "ミミ達、Xに会えたかな", "やっぱりまだ現れないね",
                               "っ！次はあなたの番よ！", "Xを破壊神にはさせない", "やっぱり何かがおかしい", 
                               "サーラちゃん！よかった", "お祭りの間は来ない？", "何でこんなひどい事を！",
                               "Xが消えるなんて嫌よ！", "私は人間・・・だよね？", "王様たちが魔界の力を",
                               "Xが私のご先祖様・・・", "シグラ様っ！！", "X、私・・・",
                               "今度こそアイツを倒す！", "急がないと！", "みんな・・・ごめんね", 
                               "ベリアル！覚悟しなさい" };

        public GameObject FadeObj;
        /// <summary>
        /// Scene load started by ChangeGameGamen with activation held back. FadeOutEnd releases it
        /// when the fade tween finishes.
        /// </summary>
        AsyncOperation Async;

        //刀
        public KatanaPlayerControlScript KatanaPlayerSc;    //Jumperで使ってるのをとりあえず
        public KatanaHaniScript KatanaAtkHaniSc;

        //WhiteLoadingObj
        public GameObject WhiteLoadingObj;

        //絵のPool
        public GameObject[] PrePoolObj;
        /// <summary>
        /// Indexed by EN_POOL_OBJ and filled in SetPoolData. Entries for RL, RD or SW stay null
        /// unless one of the two slots holds that type.
        /// </summary>
        [HideInInspector]
        public PoolScript[] PlayerPoolObj;
        /// <summary>
        /// Attack-point offsets that SetAtkPointSa passes to SetAtkPos_Sa for three specific
        /// loadout items. Every other item gets Vector3.zero.
        /// </summary>
        Vector3 AR_Trmpet_Sa = new Vector3(-0.065f,0.019f,0.0f);
        Vector3 AR_Cat_Sa = new Vector3(-0.197f, 0.051f, 0.0f);
        Vector3 HG_Flower_Sa = new Vector3(0.0f, 0.042f, 0.0f);

        /// <summary>
        /// Seconds since Awake, summed from Time.deltaTime in Update. It stops growing while
        /// Time.timeScale is 0.
        /// </summary>
        [HideInInspector]
        public float KeikaTime = 0f;

       //TeacherCatch
        public GameObject[] AreaObjcts;
        GameManagerScript GManagerSc;

        //PlayerIconAcAnim
        public Script_SpriteStudio_Root PlayerIconAnimeSSRoot;
        EN_PLAYER_ICON_ANIME PlayerIconAcAnime;

        //Challenge用
        [HideInInspector]
        public int GoldCoinNum = 0;
        /// <summary>
        /// Starts true each run and becomes false on any negative ChangeHp except -1000, the value
        /// GameOverFunc uses. MissionCheck needs it still true for the third mission.
        /// </summary>
        [HideInInspector]
        public bool NotDamageFlg;

        //以下無限用
        // 順に2・4・8倍
        ulong PointsPerSecond = 10;
        /// <summary>
        /// Multipliers for ShuukaiNum 4 to 9, indexed by ShuukaiNum - 4. The cap of 9 in
        /// StageChangeCoroutine keeps the index inside the six entries. Example: ShuukaiNum 6 reads
        /// 8.0.
        /// </summary>
        double[] MugenCoinBai = { 2.0, 4.0, 8.0, 16.0, 32.0, 64.0 };
        double[] MugenRunBai = { 2.0, 4.0, 8.0, 16.0, 32.0, 64.0 };

        /// <summary>
        /// GetTekiAtkBai multiplies column 3 of TekiAtkBai by this array. Example: ShuukaiNum 4
        /// gives 1.2016 times that column.
        /// </summary>
        double[] MugenAtkBai = { 1.2016, 1.4438, 1.7348, 2.0845, 2.5047, 3.0096 };

        [HideInInspector]
        public double[] MugenHpBai = { 2.486611, 6.183236, 15.3753, 38.2324, 95.06913, 236.40 };

        /// <summary>
        /// ChangeHp clamps this to the range 0 to PlayerData.HpNum. SetHp writes it without
        /// clamping.
        /// </summary>
        public int CurrentHp { get; protected set; }
        public Jumper CurrentPlayableCharacters { get; set; }
        public ulong NowPoints { get; protected set; }
        /// <summary>
        /// Written only through SetStatus, which ignores every change once GAMEOVER is reached.
        /// </summary>
        public EN_GAME_STATUS Status { get; protected set; }

        /// <summary>
        /// Returns the manager registered in Awake, or null before any has woken.
        /// </summary>
        public static RunGameManager Instance
        {
            get
            {
                return _instance;
            }
        }



        /// <summary>
        /// Unity runs Awake before Start, and Start relies on the StageCtlSc set here for
        /// FillObjectPool.
        /// </summary>
        public void Awake()
        {
            KeikaTime = 0f;
            _instance = this;
            PDataMSc = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance;
            GManagerSc = SingletonMonoBehaviour<GameManagerScript>.Instance;
            PDataMSc.SetSkinPassiveData();
            //以下、stage作
            GameObject area_obj = Instantiate(AreaObjcts[PDataMSc.SelectArea]);
            area_obj.transform.parent = AnimeParentObj.transform;
            area_obj.transform.localPosition = Vector3.zero;
            StageCtlSc = area_obj.GetComponent<StageControllerScript>();


        }

        // Use this for initialization
        protected virtual void Start()
        {
            //ステージオブジェクトの絵の読み込みを起動最初に行っておく。
            MultipleObjectPooler.Instance.FillObjectPool(StageCtlSc);

            GoldCoinNum = 0;    //通常のゴールドコインのみカウント
            NotDamageFlg = true;
            // Clears the five mission markers that MissionCheck sets at game over, so the result
            // view shows only this run's clears.
            for (int i = 0; i < 5; i++)
            {
                //mission達成描画用diary
                PDataMSc.MissionClearView[i] = false;
            }

            // Update's timers use Time.deltaTime, so firing and buff timing follow real seconds
            // rather than this frame rate.
            Application.targetFrameRate = 30;
            //しろがめん最初からだして
            FadeObj.SetActive(true);

            WarrningObj.SetActive(false);

            //play beginning
			SetStatus(EN_GAME_STATUS.INIT);
            // When the warning animation ends, this callback hides the warning object and stops
            // its looping sound; WarrningStart starts both.
            WarrningSSRoot.FunctionPlayEnd = new FunctionCallBackPlayEnd(FunctionCallBackPlayEnd);//コールバック

            AdMSc = SingletonMonoBehaviour<AdManager>.Instance;
            AdMSc.HideBanner();
            // -1 means no fade is in progress until NotWhiteStart begins one at the first stage
            // handoff in Update.
            WhiteGamenStatus = -1;
            TimeScale = 1f;
            _savedTimeScale = TimeScale;
            // Time.timeScale is global and survives scene loads in Unity, so it is set back to 1
            // here.
            Time.timeScale = TimeScale;
            Hit_Pos = Vector2.zero;

            ShuukaiNum = PDataMSc.SelectShuukai;
            // Start caps the value at 3, so values above 3 can come only from the wrap in
            // StageChangeCoroutine.
            if (ShuukaiNum > 3)
            {
                ShuukaiNum = 3;
            }
            // AreaToStage maps the selected area to the global StageNo of its first stage.
            int start_stage_no = PDataMSc.AreaToStage[PDataMSc.SelectArea];

            // Must run before SetPoolData and SetHp, because both read the weapon types and HpNum
            // it fills.
            SetPlayerData();

            //レベルの設定
            StageLvNo = (int)PDataMSc.ExStageData.param[start_stage_no].StageLuck[0];
            // The first stage always reads StageLuck column 0 whatever ShuukaiNum is.
            // StageChangeCoroutine picks the column from ShuukaiNum for later stages.
            StageNo = start_stage_no;
            LoopStageNo = 0;
            // The event name joins the clear count and ShuukaiNum, with the death and play counts
            // attached. Example: StageClearNo 5 with ShuukaiNum 1 gives START5_1.
            string eventname = "START" + SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.GameData.StageClearNo + "_" + ShuukaiNum;
            Analytics.CustomEvent(eventname, new Dictionary<string, object>
                {
                    { "DEAD", SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.GameData.NowStageDieCt },
                    { "TOTAL", (int)SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.GameData.PlayCt }
                });
            


            //武器ごとのPOOL作成
            SetPoolData();

            NowPoints = 0;      //これがResult表示に使われているのが・・
            ChNowPoints = 100;   //ごまかしておこう

            GetStageGCoinNum = 0;    //StageNum毎のDieしてもリセットしないコインの手持ち数
            GetStageSCoinNum = 0;    //StageNum毎のDieしてもリセットしないコインの手持ち数
            // The five drop slots start empty, and the shared RareDropFlg entries are cleared so
            // the results reflect only this run.
            DropSkin = new EN_ITEM_KIND[5];
            for (int i = 0; i < 5; i++)
            {
                DropSkin[i] = EN_ITEM_KIND.EN_NON_ITEM;
                PDataMSc.RareDropFlg[i] = false;
            }
            TakaraSc = new TakaraScript[5];
            TakaraCt = 0;

            // HakaObj shows the play count only after at least one earlier run and is hidden
            // otherwise.
            if (PDataMSc.GameData.PlayCt > 0)
            {
                HakaObj.GetComponent<HakaScript>().SetDeadNum((int)PDataMSc.GameData.PlayCt);
            }
            else
            {
                HakaObj.SetActive(false);
            }
            HeartObj.SetActive(false);



            // Needs StageNo and ShuukaiNum set above. IncrementScore adds a tenth of this value
            // every 0.1 s.
            PointsPerSecond = GetPointsPerSecond();


            // Also sizes the HP bar from the maximum HP, since the value passed in is HpNum.
            SetHp(PlayerData.HpNum);

            // The BGM is skipped when UrawazaFlg is set; the same check guards the BGM at cut-ins.
            if (!PDataMSc.UrawazaFlg) { SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM(EN_BGM_KIND.BGM_MAIN); }
            // BEFORE_RUN lasts until Status becomes GROUND_OK, which Update turns into the first
            // stage start. Nothing in this class sets GROUND_OK.
            SetStatus(EN_GAME_STATUS.BEFORE_RUN);



            PlayerIconAnimeSSRoot.FunctionPlayEnd = new FunctionCallBackPlayEnd(AnimeCallBackPlayIconEnd);//コールバック
            // Seeding the tracker with CHANGE lets the next call resolve to an HP-based clip.
            // CHANGE is never stored anywhere else, so the inequality check in SetPlayerIconAnime
            // always lets this first clip play.
            PlayerIconAcAnime = EN_PLAYER_ICON_ANIME.CHANGE;
            SetPlayerIconAnime(EN_PLAYER_ICON_ANIME.CHANGE);

            
            // FadeOutBack stays visible until the first NotWhiteStart fades it away.
            FadeOutBack.SetActive(true);
            PDataMSc.RareTekiDialogOn = false;

        }


        //アニメイベントからのコールバック
        public bool AnimeCallBackPlayIconEnd(Script_SpriteStudio_Root InstanceRoot, GameObject ObjectControl)
        {
            
            // After a DAME clip ends, the icon goes back to its HP-based state unless the run is
            // over. For any other clip this callback changes nothing.
            if (PlayerIconAcAnime == EN_PLAYER_ICON_ANIME.DAME)
            {
                if (Status != EN_GAME_STATUS.GAMEOVER)
                {
                    SetPlayerIconAnime(EN_PLAYER_ICON_ANIME.CHANGE);
                }
            }

            return true;
        }
        /// <summary>
        /// CHANGE is a request, not a state. It resolves to BUFF while the OY buff runs, otherwise
        /// to an HP band. Example: 50 of 100 HP gives 0.5, between the bands, so HP30P_UP plays
        /// clip HP_2. DIE is final: once played, every later call returns immediately.
        /// </summary>
        void SetPlayerIconAnime(EN_PLAYER_ICON_ANIME en_anime = EN_PLAYER_ICON_ANIME.CHANGE)
        {
            if (PlayerIconAcAnime == EN_PLAYER_ICON_ANIME.DIE)
            {
                return;
            }
            if (en_anime == EN_PLAYER_ICON_ANIME.CHANGE)
            {
                if (PlayerData.OY_Kouka_Flg == true)
                {
                    SetPlayerIconAnime(EN_PLAYER_ICON_ANIME.BUFF);
                    return;
                }
                // Bands: 0.8 or more maps to HP80P_UP (clip HP_3), 0.3 or less to HP30P_DOWN (clip
                // HP_1), anything between to HP30P_UP (clip HP_2).
                float hp_f = (float)CurrentHp / PlayerData.HpNum;
                if (hp_f >= 0.8f)
                {
                    SetPlayerIconAnime(EN_PLAYER_ICON_ANIME.HP80P_UP);
                }
                else if (hp_f <= 0.3f)
                {
                    SetPlayerIconAnime(EN_PLAYER_ICON_ANIME.HP30P_DOWN);
                }
                else
                {
                    SetPlayerIconAnime(EN_PLAYER_ICON_ANIME.HP30P_UP);
                }
            }
            else
            {
                // A request for the clip already tracked is skipped, so repeated hits during DAME
                // do not restart it.
                if (PlayerIconAcAnime != en_anime)
                {
                    string ac_name;
                    if (en_anime == EN_PLAYER_ICON_ANIME.DIE)
                    {
                        PlayerIconAnimeSSRoot.AnimationPlay(PlayerIconAnimeSSRoot.IndexGetAnimation("Die"));
                    }
                    else if (en_anime == EN_PLAYER_ICON_ANIME.DAME)
                    {
                        PlayerIconAnimeSSRoot.AnimationPlay(PlayerIconAnimeSSRoot.IndexGetAnimation("dame"));
                    }
                    else
                    {
                        if (en_anime == EN_PLAYER_ICON_ANIME.BUFF)
                        {
                            ac_name = "buff";
                        }
                        else if (en_anime == EN_PLAYER_ICON_ANIME.HP30P_UP)
                        {
                            ac_name = "HP_2";
                        }
                        else if (en_anime == EN_PLAYER_ICON_ANIME.HP30P_DOWN)
                        {
                            ac_name = "HP_1";
                        }
                        else
                        {
                            ac_name = "HP_3";
                        }
                        PlayerIconAnimeSSRoot.AnimationPlay(PlayerIconAnimeSSRoot.IndexGetAnimation(ac_name), 0);
                    }

                    // Only concrete clips are stored here. AnimeCallBackPlayIconEnd reads this
                    // value to know whether a DAME clip has just ended.
                    PlayerIconAcAnime = en_anime;
                }


            }

        }



        /// <summary>
        /// Creates the effect, coin and weapon pools for this run and pre-draws instances, parking
        /// them out of view at x = -20. Pools tied to RL, RD and SW exist only when a slot holds
        /// that type, and their pre-drawn objects are switched off again. The three numbers given
        /// to GetObjectPool are PoolScript settings.
        /// </summary>
        void SetPoolData()
        {
            //いったん、初期は３、５、６個の多いやつを入れて個数をオーバーしたら止める。
            //アニメなどがあるやつは終わったら消えるやつ以外はPool作れない〜
            
            PlayerPoolObj = new PoolScript[10];
            if (CheckBukiType(EN_BUKI_TYPE.RL))
            {
                PlayerPoolObj[(int)EN_POOL_OBJ.RL_BAKUHATU] = PoolScript.GetObjectPool(PrePoolObj[(int)EN_POOL_OBJ.RL_BAKUHATU],3,2,5);
            }
            if (CheckBukiType(EN_BUKI_TYPE.RD))
            {
                PlayerPoolObj[(int)EN_POOL_OBJ.RD_HIT] = PoolScript.GetObjectPool(PrePoolObj[(int)EN_POOL_OBJ.RD_HIT], 9, 5, 5);
            }
            if (CheckBukiType(EN_BUKI_TYPE.SW))
            {
                PlayerPoolObj[(int)EN_POOL_OBJ.SWORD_HIT] = PoolScript.GetObjectPool(PrePoolObj[(int)EN_POOL_OBJ.SWORD_HIT], 9, 6, 5);
            }

            // These five pools are created for every loadout, whatever the slots hold.
            PlayerPoolObj[(int)EN_POOL_OBJ.HIT_PA] = PoolScript.GetObjectPool(PrePoolObj[(int)EN_POOL_OBJ.HIT_PA], 50, 30, 5);
            PlayerPoolObj[(int)EN_POOL_OBJ.COIN_GET_PA] = PoolScript.GetObjectPool(PrePoolObj[(int)EN_POOL_OBJ.COIN_GET_PA], 60, 30, 5);
            PlayerPoolObj[(int)EN_POOL_OBJ.COIN_BRONZE] = PoolScript.GetObjectPool(PrePoolObj[(int)EN_POOL_OBJ.COIN_BRONZE], 300, 150, 5);
            PlayerPoolObj[(int)EN_POOL_OBJ.COIN_SILVER] = PoolScript.GetObjectPool(PrePoolObj[(int)EN_POOL_OBJ.COIN_SILVER], 60, 40, 5);
            PlayerPoolObj[(int)EN_POOL_OBJ.COIN_GOLD] = PoolScript.GetObjectPool(PrePoolObj[(int)EN_POOL_OBJ.COIN_GOLD], 20, 10, 5);

            //シザーサーベルと小鍵
            int temp_bno = (int)PlayerData.BukiType[0] - 1 + 8;
            // The prefab index is the slot's EN_BUKI_TYPE value minus 1 plus 8, so a type with
            // value 1 reads PrePoolObj[8]. PrePoolObj must list the weapon prefabs in enum order
            // from index 8.
            PlayerPoolObj[(int)EN_POOL_OBJ.BUKI1] = PoolScript.GetObjectPool(PrePoolObj[temp_bno], 10, 8, 5);
            temp_bno = (int)PlayerData.BukiType[1] - 1 + 8;
            PlayerPoolObj[(int)EN_POOL_OBJ.BUKI2] = PoolScript.GetObjectPool(PrePoolObj[temp_bno], 10, 8, 5);
            // Parking spot for the pre-drawn instances, away from the play area.
            Vector3 pos_temp = new Vector3(-20,0,0);

            GameObject obj_wk;
            GameObject obj_wk2;
            GameObject obj_wk3;

            //以下一回だけアクティブになる処理の入ったものはあらかじめ見えないところに出して置き、非アクティブにしておく
            //プレイヤー弾
            for (int i = 0; i < 30; i++)
            {
                // Thirty passes draw 30 hit effects and 30 coin pickup effects. Each result is
                // null-checked before it is moved.
                obj_wk = Instance.PlayerPoolObj[(int)EN_POOL_OBJ.COIN_GET_PA].GetInstance();
                if (obj_wk != null)
                {
                    obj_wk.transform.position = pos_temp;
                }
                obj_wk = Instance.PlayerPoolObj[(int)EN_POOL_OBJ.HIT_PA].GetInstance();
                if (obj_wk != null)
                {
                    obj_wk.transform.position = pos_temp;
                }
            }
            //敵HIT成功すると消えるやつ
            for (int i = 0; i < 150; i++)
            {
                // 150 bronze coins are drawn here, 10 silver in the next loop, and 5 gold plus 5
                // from each slot's pool in the loop after that.
                obj_wk = Instance.PlayerPoolObj[(int)EN_POOL_OBJ.COIN_BRONZE].GetInstance();
                if (obj_wk != null)
                {
                    obj_wk.transform.position = pos_temp;
                }

            }
            for (int i = 0; i < 10; i++)
            {
                obj_wk = Instance.PlayerPoolObj[(int)EN_POOL_OBJ.COIN_SILVER].GetInstance();
                if (obj_wk != null)
                {
                    obj_wk.transform.position = pos_temp;
                }
            }
            for (int i = 0; i < 5; i++)
            {
                obj_wk = Instance.PlayerPoolObj[(int)EN_POOL_OBJ.COIN_GOLD].GetInstance();
                if (obj_wk != null)
                {
                    obj_wk.transform.position = pos_temp;
                }
                obj_wk2 = Instance.PlayerPoolObj[(int)EN_POOL_OBJ.BUKI1].GetInstance();
                if (obj_wk2 != null)
                {
                    obj_wk2.transform.position = pos_temp;
                }
                obj_wk3 = Instance.PlayerPoolObj[(int)EN_POOL_OBJ.BUKI2].GetInstance();
                if (obj_wk3 != null)
                {
                    obj_wk3.transform.position = pos_temp;
                }
            }
            // Three RD instances are drawn, parked and then switched off, ready for the first
            // attack. The SW block below does the same with three instances and the RL block with
            // one.
            if (CheckBukiType(EN_BUKI_TYPE.RD))
            {
                //Atkが押されたタイミングで作る子機ミサイル
                obj_wk = Instance.PlayerPoolObj[(int)EN_POOL_OBJ.RD_HIT].GetInstance();
                if (obj_wk != null)
                {
                    obj_wk.transform.position = pos_temp;
                }
                obj_wk2 = Instance.PlayerPoolObj[(int)EN_POOL_OBJ.RD_HIT].GetInstance();
                if (obj_wk2 != null)
                {
                    obj_wk2.transform.position = pos_temp;
                }
                obj_wk3 = Instance.PlayerPoolObj[(int)EN_POOL_OBJ.RD_HIT].GetInstance();
                if (obj_wk3 != null)
                {
                    obj_wk3.transform.position = pos_temp;
                }
                obj_wk.SetActive(false);
                obj_wk2.SetActive(false);
                obj_wk3.SetActive(false);
            }
            if (CheckBukiType(EN_BUKI_TYPE.SW))
            {
                //Atkが押されたタイミングで作る子機ミサイル
                obj_wk = Instance.PlayerPoolObj[(int)EN_POOL_OBJ.SWORD_HIT].GetInstance();
                if (obj_wk != null)
                {
                    obj_wk.transform.position = pos_temp;
                }
                obj_wk2 = Instance.PlayerPoolObj[(int)EN_POOL_OBJ.SWORD_HIT].GetInstance();
                if (obj_wk2 != null)
                {
                    obj_wk2.transform.position = pos_temp;
                }
                obj_wk3 = Instance.PlayerPoolObj[(int)EN_POOL_OBJ.SWORD_HIT].GetInstance();
                if (obj_wk3 != null)
                {
                    obj_wk3.transform.position = pos_temp;
                }
                obj_wk.SetActive(false);
                obj_wk2.SetActive(false);
                obj_wk3.SetActive(false);
            }
            if (CheckBukiType(EN_BUKI_TYPE.RL))
            {
                //Atkが押されたタイミングで作るランチャー
                obj_wk = Instance.PlayerPoolObj[(int)EN_POOL_OBJ.RL_BAKUHATU].GetInstance();
                if (obj_wk != null)
                {
                    obj_wk.transform.position = pos_temp;
                }
                obj_wk.SetActive(false);
            }
        }




        //PlayerData
        //PlayerDataへの代入
        void SetPlayerData()
        {
            // Both slots get fresh two-entry arrays before either branch fills them. Index 0 is
            // slot 1 and index 1 is slot 2 in the rest of the class.
            PlayerData.BukiType = new EN_BUKI_TYPE[2];
            PlayerData.BukiKind = new EN_BUKI_KIND[2];
            PlayerData.BukiDamage = new double[2];
            PlayerData.DSubNum1 = new double[2];
            PlayerData.DSubNum2 = new double[2];
            PlayerData.ISubNum = new int[2];
            PlayerData.MaxTamaNum = new int[2];
            PlayerData.BukiTamaCt = new int[2];
            // The debug path takes every stat from GameManagerScript. Otherwise
            // PDataMSc.SetPlayerData fills PlayerData from saved data.
            if (SingletonMonoBehaviour<GameManagerScript>.Instance.DebugFlg)
            {
                PlayerData.HpNum = GManagerSc.Deb_Hp;
                PlayerData.JumpCt = GManagerSc.Deb_JumpNum;
                PlayerData.LuckLv = GManagerSc.Deb_LuckLv;
                PlayerData.HGDamage = GManagerSc.Deb_Atk * GManagerSc.Deb_HGDamageKeisuu;
                PlayerData.AtkKeisuu = GManagerSc.Deb_AtkKeisuu;
                PlayerData.Def = (ulong)GManagerSc.Deb_Def;
                PlayerData.HGKind = GManagerSc.Deb_HG;
                PlayerData.CosItem = GManagerSc.Deb_Skin;
                PlayerData.BukiKind[0] = PDataMSc.ExItemData.param[(int)GManagerSc.Deb_Buki1].BukiKind;
                PlayerData.BukiType[0] = (EN_BUKI_TYPE)PDataMSc.ExItemData.param[(int)GManagerSc.Deb_Buki1].ItemType;
                // For an OY item the bare coefficient is stored, because GetAtkDamage multiplies
                // the active damage by it. Other types scale it by the attack stat.
                if (PlayerData.BukiType[0] == EN_BUKI_TYPE.OY)
                {
                    PlayerData.BukiDamage[0] = GManagerSc.Deb_DamageKeisuu1;
                }
                else
                {
                    PlayerData.BukiDamage[0] = GManagerSc.Deb_DamageKeisuu1 * GManagerSc.Deb_Atk;
                }
                PlayerData.DSubNum1[0] = GManagerSc.Deb_Sub1Num1;
                PlayerData.DSubNum2[0] = GManagerSc.Deb_Sub2Num1;
                PlayerData.ISubNum[0] = GManagerSc.Deb_ISubNum1;
                PlayerData.MaxTamaNum[0] = GManagerSc.Deb_StockTama1;

                PlayerData.BukiKind[1] = PDataMSc.ExItemData.param[(int)GManagerSc.Deb_Buki2].BukiKind;
                PlayerData.BukiType[1] = (EN_BUKI_TYPE)PDataMSc.ExItemData.param[(int)GManagerSc.Deb_Buki2].ItemType;
                if (PlayerData.BukiType[1] == EN_BUKI_TYPE.OY)
                {
                    PlayerData.BukiDamage[1] = GManagerSc.Deb_DamageKeisuu2;
                }
                else
                {
                    PlayerData.BukiDamage[1] = GManagerSc.Deb_DamageKeisuu2 * GManagerSc.Deb_Atk;
                }
                PlayerData.DSubNum1[1] = GManagerSc.Deb_Sub1Num2;
                PlayerData.DSubNum2[1] = GManagerSc.Deb_Sub2Num2;
                PlayerData.ISubNum[1] = GManagerSc.Deb_ISubNum2;
                PlayerData.MaxTamaNum[1] = GManagerSc.Deb_StockTama2;

            }
            else
            {
                PDataMSc.SetPlayerData(ref PlayerData);
            }

            // Slot 0 is checked first, so it wins if both slots hold OY. OY_BukiNo -2 marks no OY
            // slot. OY_KoukaTime comes from the OY slot's DSubNum2.
            if (PlayerData.BukiType[0] == EN_BUKI_TYPE.OY)
            {
                PlayerData.OY_BukiNo = 0;
                PlayerData.OY_KoukaTime = (float)PlayerData.DSubNum2[PlayerData.OY_BukiNo];
            }
            else if (PlayerData.BukiType[1] == EN_BUKI_TYPE.OY)
            {
                PlayerData.OY_BukiNo = 1;
                PlayerData.OY_KoukaTime = (float)PlayerData.DSubNum2[PlayerData.OY_BukiNo];
            }
            else
            {
                PlayerData.OY_BukiNo = -2;
                PlayerData.OY_KoukaTime = 0.0f;
            }
            // The buff is off at the start, and ChangeBuki sets OY_ZanTime to the full duration
            // each time the buff is used.
            PlayerData.OY_ZanTime = 0.0f;
            PlayerData.OY_Kouka_Flg = false;
            if (CurrentPlayableCharacters != null)
            {
                CurrentPlayableCharacters.BufferAnimeObj.SetActive(false);
            }
            // Every run starts on the handgun with a full interval, so the first shot comes once
            // that interval has run out and Status is RUN.
            PlayerData.ActiveBukiNo = EN_ACTIVE_BUKI.HD;

            PlayerData.BukiNextCt = ReqGunNextCt();
            PlayerData.RL_TamaSetFlg = false;

            // Icons for the three buttons. An empty icon name disables that sprite.
            BukiButtonSet(PlayerData.HGKind, BukiHGSprite);
            BukiButtonSet(PlayerData.BukiKind[0], Buki1Sprite);
            BukiButtonSet(PlayerData.BukiKind[1], Buki2Sprite);

            BukiTamaView();
        }

        /// <summary>
        /// Two parts: a one-shot handoff when Status is GROUND_OK, then, in any run status, the OY
        /// buff timer, auto-fire and the launcher gauge each frame.
        /// </summary>
        void Update()
        {
            KeikaTime += Time.deltaTime;
            //次のステージへ受け渡し
            if (Status == EN_GAME_STATUS.GROUND_OK)
            {
                //ステージクリア時バナー表示は１フレームあける
                AdMSc.HideBanner();
                //まずはレベルの変更
                StageCtlSc.SetStageNo(false, true);

                // Spawns the first character; this is the first place this class sets
                // CurrentPlayableCharacters.
                InstantiateCharacters(true);

                // GROUND needs no change here. SKY hides BaseJimenObj and switches off the base
                // ground collider.
                if (StageCtlSc.StageDatas[LoopStageNo].StageImageSc.StageKind == EN_STAGE_KIND.GROUND)
                {

                }
                else if (StageCtlSc.StageDatas[LoopStageNo].StageImageSc.StageKind == EN_STAGE_KIND.SKY)
                {
                    BaseJimenObj.SetActive(false);
                    BaseGroundObj.GetComponent<BoxCollider2D>().enabled = false;
                }
                // Frees unused assets and forces collection before play starts. The same sequence
                // runs at each stage change and before the result scene loads.
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                System.GC.Collect();

                NotWhiteStart(0.5f);



                // Moving to RUN_START makes this branch run only once, and the return below keeps
                // the firing code out of this frame.
                SetStatus(EN_GAME_STATUS.RUN_START);
                // Starts the score coroutine. This class never stops it, so it keeps running until
                // the scene unloads.
                AutoIncrementScore(true);
                CurrentPlayableCharacters.ChangeStage(StageCtlSc.StageDatas[LoopStageNo].StageImageSc.StageKind);
                StageCtlSc.StartWave(1.5f, ShuukaiNum, LoopStageNo);
                StartZoomOutFunc();

                CheckHatuStageStory();
                return;
            }

            if (Status == EN_GAME_STATUS.RUN || Status == EN_GAME_STATUS.RUN_START || Status == EN_GAME_STATUS.RUN_END)
            {
                if (CurrentPlayableCharacters != null)
                {
                    // The buff timer runs only in RUN, so it freezes during RUN_START and RUN_END
                    // and while paused.
                    if (Status == EN_GAME_STATUS.RUN && PlayerData.OY_Kouka_Flg == true)
                    {
                        PlayerData.OY_ZanTime -= Time.deltaTime;
                        // On expiry the buff is cleared, the icon returns to its HP band, and
                        // OY_ZanTime is preloaded with the full duration for the next use.
                        if (PlayerData.OY_ZanTime < 0.0f)
                        {
                            PlayerData.OY_ZanTime = 0.0f;
                            PlayerData.OY_Kouka_Flg = false;
                            SetPlayerIconAnime(EN_PLAYER_ICON_ANIME.CHANGE);
                            if (CurrentPlayableCharacters != null)
                            {
                                CurrentPlayableCharacters.BufferAnimeObj.SetActive(false);
                            }
                            OYButtonDraw(false);
                            PlayerData.OY_ZanTime = PlayerData.OY_KoukaTime;
                            BukiTamaView();
                            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_END_OY);
                        }
                        else
                        {
                            // Example: 3 of 10 seconds left sets the OY slider to 0.3.
                            OYSliderDraw((PlayerData.OY_ZanTime / PlayerData.OY_KoukaTime));
                        }
                    }

                    // The interval keeps falling below zero while no shot goes out, so a shot
                    // waiting for a target fires in the first frame one is found.
                    PlayerData.BukiNextCt -= Time.deltaTime;
                    bool atk_check = false;
                    // Firing needs RUN, an elapsed interval and MutekiAnime_Flg false. AR, RL and
                    // RD fire every time. SW and the other types fire only when an enemy is found,
                    // and only then reset BukiNextCt.
                    if (Status == EN_GAME_STATUS.RUN && PlayerData.BukiNextCt <= 0.0f
                        && CurrentPlayableCharacters.MutekiAnime_Flg == false)
                    {
                        EN_BUKI_TYPE bt = GetActiveBukiType();
                        if (bt == EN_BUKI_TYPE.AR)
                        {
                            MGunShoot();
                            CurrentPlayableCharacters.SSAnimeCSc.AtkAnimeStart();
                        }
                        else if (bt == EN_BUKI_TYPE.RL)
                        {
                            //Launcherの時は出撃前のAnime表示
                            RGunShoot();
                            // The launcher empties its gauge and hides the loaded round right
                            // after the shot; the gauge code below fills it again.
                            CurrentPlayableCharacters.SetPlayerWaitGage(0.0f);
                            CurrentPlayableCharacters.SSAnimeCSc.RL_TamaViewOnOff(false);
                            PlayerData.RL_TamaSetFlg = false;
                            CurrentPlayableCharacters.SSAnimeCSc.AtkAnimeStart();
                        }
                        else if (bt == EN_BUKI_TYPE.SW)
                        {
                            //刀の時はAtkが外れると残らない設定
                            if (SwAtkShoot() == true)
                            {
                                CurrentPlayableCharacters.SSAnimeCSc.AtkAnimeStart();
                            }
                        }
                        else if (bt == EN_BUKI_TYPE.RD)
                        {
                            //レディオミサイルからやる
                            RDShoot();
                            CurrentPlayableCharacters.SSAnimeCSc.AtkAnimeStart();
                        }
                        else
                        {
                            // Covers the remaining types, HG and RS among them; both fire only
                            // when CheckHitTeki finds an enemy.
                            if (NormalGunShoot(bt) == true)
                            {
                                CurrentPlayableCharacters.SSAnimeCSc.AtkAnimeStart();
                            }
                        }
                        // Marks an attempt on this frame even when the target check failed, which
                        // skips the gauge update below for that frame.
                        atk_check = true;
                    }



                    //rlゲージ処理
                    if (atk_check == false)
                    {
                        if (GetActiveBukiType() == EN_BUKI_TYPE.RL)
                        {
                            TempNextCt = PlayerData.BukiNextCt;
                            if (PlayerData.BukiNextCt < 0.0f)
                            {
                                TempNextCt = 0.0f;
                            }
                            // The fill uses the base RLKankaku. Example: 0.5 s left of 2.4 gives
                            // (2.4 - 0.5) / 2.4 = 0.79, above 0.75, so the loaded round is shown
                            // once.
                            TempNextCt = (RLKankaku - TempNextCt) / RLKankaku;
                            if (PlayerData.RL_TamaSetFlg == false && TempNextCt > 0.75f)
                            {
                                CurrentPlayableCharacters.SSAnimeCSc.RL_TamaViewOnOff(true);
                                PlayerData.RL_TamaSetFlg = true;
                            }

                            CurrentPlayableCharacters.SetPlayerWaitGage(TempNextCt);
                        }
                    }
                }  
            }
        }


        /// <summary>
        /// Attacks only when CheckHitTeki reports an enemy and fills Teki_Go and Hit_Pos. It
        /// returns false otherwise, so Update skips the attack animation and tries again next
        /// frame.
        /// </summary>
        bool SwAtkShoot()
        {
            Teki_Go = null;
            if (CurrentPlayableCharacters.CheckHitTeki(ref Teki_Go, ref Hit_Pos) == true)
            {
                CurrentPlayableCharacters.CreateSwAtk(Hit_Pos);
                // When ChangeGunTamaNum switches to the handgun, ChangeBuki has already set the
                // handgun interval. The second assignment below therefore runs only while the slot
                // still has count left.
                PlayerData.BukiNextCt = ReqGunNextCt();

                //ここで次回撃てる時の表示を変更する
                if (ChangeGunTamaNum(-1) == false)
                {
                    PlayerData.BukiNextCt = ReqGunNextCt();
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// RS spends one count per hit and plays its own sound. The handgun and other types have no
        /// count and only reset the interval. Both create the projectile with the hit flag true.
        /// </summary>
        bool NormalGunShoot(EN_BUKI_TYPE btype)
        {
            Teki_Go = null;
            if (CurrentPlayableCharacters.CheckHitTeki(ref Teki_Go, ref Hit_Pos) == true)
            {
                if (btype == EN_BUKI_TYPE.RS)
                {
                    if (ChangeGunTamaNum(-1) == false)
                    {
                        PlayerData.BukiNextCt = ReqGunNextCt();
                    }
                    RS_HitSoundPlay();
                }
                else
                {
                    GunHitSoundPlay();
                    PlayerData.BukiNextCt = ReqGunNextCt();
                }
                CurrentPlayableCharacters.CreatePlayerTama(Teki_Go, Hit_Pos, true);
                return true;
            }
            return false;
        }




        void RD_SoundPlay()
        {
            EN_BUKI_KIND bkind = EN_BUKI_KIND.EN_BUKI_NON;
            if (PlayerData.ActiveBukiNo == EN_ACTIVE_BUKI.BUKI1)
            {
                bkind = PlayerData.BukiKind[0];
            }
            else if (PlayerData.ActiveBukiNo == EN_ACTIVE_BUKI.BUKI2)
            {
                bkind = PlayerData.BukiKind[1];
            }
            if (bkind == EN_BUKI_KIND.EN_RD_1)
            {
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_ATK_RD);
            }
            else
            {
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_ATK_RD);
            }
        }

        /// <summary>
        /// Plays the gun sound only when the active slot holds the EN_RS_1 kind. Other RS kinds
        /// play nothing here.
        /// </summary>
        void RS_HitSoundPlay()
        {
            EN_BUKI_KIND bkind = EN_BUKI_KIND.EN_BUKI_NON;
            if (PlayerData.ActiveBukiNo == EN_ACTIVE_BUKI.BUKI1)
            {
                bkind = PlayerData.BukiKind[0];
            }
            else if (PlayerData.ActiveBukiNo == EN_ACTIVE_BUKI.BUKI2)
            {
                bkind = PlayerData.BukiKind[1];
            }
            if (bkind == EN_BUKI_KIND.EN_RS_1)
            {
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_GUN);
            }
        }



        /// <summary>
        /// Picks the hit sound from the saved loadout item for the active slot; the handgun falls
        /// back to MainBuki.
        /// </summary>
        void GunHitSoundPlay()
        {
            EN_ITEM_KIND gun_kind;
            if (PlayerData.ActiveBukiNo == EN_ACTIVE_BUKI.BUKI1)
            {
                gun_kind = PDataMSc.GameData.Sub1Buki;
            }
            else if (PlayerData.ActiveBukiNo == EN_ACTIVE_BUKI.BUKI2)
            {
                gun_kind = PDataMSc.GameData.Sub2Buki;
            }
            else
            {
                gun_kind = PDataMSc.GameData.MainBuki;
            }
            if (gun_kind == EN_ITEM_KIND.EN_FLOWR_HG)
            {
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_FLOWER);
            }
            else if (gun_kind == EN_ITEM_KIND.EN_KOUSEN_HG)
            {
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_LASER);
            }
            else
            {
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_GUN);
            }
        }
        void MGunHitSoundPlay()
        {
            // A roll of 0 to 5 out of 0 to 99 gives a 6% chance of the item-specific sound for the
            // two AR items. Every other case plays the plain AR sound.
            int temp_no = Random.Range(0, 100);
            if (temp_no < 6)
            {
                EN_ITEM_KIND gun_kind = EN_ITEM_KIND.EN_NON_ITEM;
                if (PlayerData.ActiveBukiNo == EN_ACTIVE_BUKI.BUKI1)
                {
                    gun_kind = PDataMSc.GameData.Sub1Buki;
                }
                if (PlayerData.ActiveBukiNo == EN_ACTIVE_BUKI.BUKI2)
                {
                    gun_kind = PDataMSc.GameData.Sub2Buki;
                }
                if (gun_kind == EN_ITEM_KIND.EN_CAT_AR)
                {
                    SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_CAT);
                }
                else if (gun_kind == EN_ITEM_KIND.EN_TRMPET_AR)
                {
                    SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_TRUMPET);
                }
                else
                {
                    SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_AR);
                }
            }
            else
            {
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_AR);
            }
        }
        void RGunShotSoundPlay()
        {

            // Only slot 1 and slot 2 map to an item. The two named launcher items get their own
            // sound and everything else plays the default launcher start.
            EN_ITEM_KIND gun_kind = EN_ITEM_KIND.EN_NON_ITEM;
            if (PlayerData.ActiveBukiNo == EN_ACTIVE_BUKI.BUKI1)
            {
                gun_kind = PDataMSc.GameData.Sub1Buki;
            }
            if (PlayerData.ActiveBukiNo == EN_ACTIVE_BUKI.BUKI2)
            {
                gun_kind = PDataMSc.GameData.Sub2Buki;
            }
            if (gun_kind == EN_ITEM_KIND.EN_KANOKE_RL)
            {
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_KANOKE);
            }
            else if (gun_kind == EN_ITEM_KIND.EN_TUNA_RL)
            {
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_TUNA);
            }
            else
            {
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_RL_START);
            }
        }


        /// <summary>
        /// Fires whenever the interval allows, hit or not. hit_flg tells CreatePlayerTama whether
        /// Teki_Go and Hit_Pos point at a target.
        /// </summary>
        void MGunShoot()
        {
            bool hit_flg = CurrentPlayableCharacters.CheckHitObject(ref Teki_Go, ref Hit_Pos);
            MGunHitSoundPlay();
            CurrentPlayableCharacters.CreatePlayerTama(Teki_Go, Hit_Pos, hit_flg);    //画面外だとBosGoが空で来る

            PlayerData.BukiNextCt = ReqGunNextCt();
            //ここで次回撃てる時の表示を変更する

            if (ChangeGunTamaNum(-1) == false)
            {
                PlayerData.BukiNextCt = ReqGunNextCt();
            }
        }
        /// <summary>
        /// Always fires once the interval allows. The count and interval handling match MGunShoot.
        /// </summary>
        void RGunShoot()
        {
            RGunShotSoundPlay();
            CurrentPlayableCharacters.CreateLauncher();
            PlayerData.BukiNextCt = ReqGunNextCt();
            //ここで次回撃てる時の表示を変更する
            if (ChangeGunTamaNum(-1) == false)
            {
                PlayerData.BukiNextCt = ReqGunNextCt();
            }
        }


        /// <summary>
        /// Always fires once the interval allows and spends one count, as the launcher does.
        /// </summary>
        void RDShoot()
        {
            RD_SoundPlay();
            CurrentPlayableCharacters.CreateRD();
            PlayerData.BukiNextCt = ReqGunNextCt(); //RDはUpdatePosの処理でチェックしてある
            //ここで次回撃てる時の表示を変更する
            if (ChangeGunTamaNum(-1) == false)
            {
                PlayerData.BukiNextCt = ReqGunNextCt();
            }
        }


        /// <summary>
        /// Interval = base interval for the type × that type's passive × the shared attack-interval
        /// passive. Example: HG with passives 0.9 and 1.0 gives 1.5 × 0.9 × 1.0 = 1.35 s. Types
        /// without a branch, such as OY, return 0.
        /// </summary>
        float ReqBukiKankaku(EN_BUKI_TYPE btype)
        {
            float kankaku = 0.0f;
            if (btype == EN_BUKI_TYPE.HG)
            {
                kankaku = HGKankaku * (float)PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_HG_KANKAKU_UP];
            }
            else if (btype == EN_BUKI_TYPE.AR)
            {
                kankaku = ARKankaku * (float)PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_AR_KANKAKU_UP];
            }
            else if (btype == EN_BUKI_TYPE.RL)
            {
                kankaku = RLKankaku * (float)PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_RL_KANKAKU_UP];
            }
            else if (btype == EN_BUKI_TYPE.RS)
            {
                kankaku = RSKankaku * (float)PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_RS_KANKAKU_UP];
            }
            else if (btype == EN_BUKI_TYPE.RD)
            {
                kankaku = RDKankaku * (float)PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_RD_KANKAKU_UP];
            }
            else if (btype == EN_BUKI_TYPE.SW)
            {
                kankaku = SWKankaku * (float)PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_SW_KANKAKU_UP];
            }
            kankaku *= (float)PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_ATK_KANKAKU_UP];

            return kankaku;
        }
        /// <summary>
        /// With oy_flg, the OY item is spent to start the buff and the active slot stays as it was.
        /// Otherwise the active slot changes, the launcher gauge shows only for RL, and the
        /// interval restarts at the full value for the new weapon. With no character, nothing
        /// happens.
        /// </summary>
        void ChangeBuki(EN_ACTIVE_BUKI ac_buki, bool oy_flg = false)
        {
            if(CurrentPlayableCharacters == null)
            {
                //Die中の誤作動防止用
                return;
            }

            if (oy_flg == true)
            {
                CurrentPlayableCharacters.OY_Used_Particle();
                // Spends one count from the OY slot, not from the active slot.
                PlayerData.BukiTamaCt[PlayerData.OY_BukiNo]--;
                //あとこうかじかんもきめる
                PlayerData.OY_ZanTime = PlayerData.OY_KoukaTime;
                PlayerData.OY_Kouka_Flg = true;
                if (CurrentPlayableCharacters != null)
                {
                    CurrentPlayableCharacters.BufferAnimeObj.SetActive(true);
                }
                // The icon resolves to BUFF because OY_Kouka_Flg is already true at this point.
                SetPlayerIconAnime(EN_PLAYER_ICON_ANIME.CHANGE);

                OYButtonDraw(true);
                BukiTamaView();
            }
            else
            {
                PlayerData.ActiveBukiNo = ac_buki;
                ActiveBukiWakuMove();
                EN_BUKI_TYPE btype = GetActiveBukiType();
                if (btype == EN_BUKI_TYPE.RL)
                {
                    //ランチャーはゲージだす感じで
                    CurrentPlayableCharacters.PlayerWaitGageOnOff(true);
                    CurrentPlayableCharacters.SSAnimeCSc.RL_TamaViewOnOff(true);
                }
                else
                {
                    CurrentPlayableCharacters.PlayerWaitGageOnOff(false);
                    CurrentPlayableCharacters.SSAnimeCSc.RL_TamaViewOnOff(false);
                }

                // A full interval instead of the remaining one, so switching weapons never yields
                // an instant shot.
                PlayerData.BukiNextCt = ReqBukiKankaku(btype);
                PlayerData.RL_TamaSetFlg = false;

                BukiTamaView();
                CurrentPlayableCharacters.SSAnimeCSc.SetPlayerAnimeGun(GetActiveBuki(), GetActiveBukiType());
                CurrentPlayableCharacters.SSAnimeCSc.ChangeArmAnimation();
                SetAtkPointSa();
            }
        }

        //攻撃Point用の位置補正
        void SetAtkPointSa()
        {
            // Handgun maps to MainBuki, slot 1 to Sub1Buki and anything else to Sub2Buki. That
            // item's offset is then sent to the character.
            EN_ITEM_KIND temp_kind;
            if (PlayerData.ActiveBukiNo == EN_ACTIVE_BUKI.HD)
            {
                temp_kind = PDataMSc.GameData.MainBuki;
            }
            else if (PlayerData.ActiveBukiNo == EN_ACTIVE_BUKI.BUKI1)
            {
                temp_kind = PDataMSc.GameData.Sub1Buki;
            }
            else
            {
                temp_kind = PDataMSc.GameData.Sub2Buki;
            }

            Vector3 temp_sa = Vector3.zero;
            if (temp_kind == EN_ITEM_KIND.EN_FLOWR_HG)
            {
                temp_sa = HG_Flower_Sa;
            }
            else if (temp_kind == EN_ITEM_KIND.EN_TRMPET_AR)
            {
                temp_sa = AR_Trmpet_Sa;
            }
            else if (temp_kind == EN_ITEM_KIND.EN_CAT_AR)
            {
                temp_sa = AR_Cat_Sa;
            }

            CurrentPlayableCharacters.SetAtkPos_Sa(temp_sa);
        }


        //Hdの時にtrueになる
        bool ChangeGunTamaNum(long num)
        {
            // Adds num to the active slot's count. At zero or below it switches to the handgun and
            // returns true. A negative slot value has no count, so it returns false at once.
            // Example: count 1 with num -1 gives 0, the slot is dropped, and callers skip their
            // interval reset.
            bool hdflg = false;
            int ac_bno = (int)PlayerData.ActiveBukiNo;
            if (ac_bno < 0)
            {
                return hdflg;
            }
            PlayerData.BukiTamaCt[ac_bno] += (int)num;
            if (PlayerData.BukiTamaCt[ac_bno] <= 0)
            {
                ChangeBuki(EN_ACTIVE_BUKI.HD);
                hdflg = true;
            }
            BukiTamaView();
            return hdflg;
        }

        /// <summary>
        /// The icon name comes from GetBukiIconName for the kind. A non-empty name is assigned to
        /// the sprite.
        /// </summary>
        void BukiButtonSet(EN_BUKI_KIND b_kind, UISprite sp)
        {
            string sp_name = PDataMSc.GetBukiIconName(b_kind);
            if (sp_name == string.Empty)
            {
                sp.enabled = false;
            }
            else
            {
                sp.spriteName = sp_name;
            }
        }


        /// <summary>
        /// Moves the selection frame to x -238, -80 or 80 for the handgun, slot 1 or slot 2, at a
        /// fixed y.
        /// </summary>
        void ActiveBukiWakuMove()
        {
            if (PlayerData.ActiveBukiNo == EN_ACTIVE_BUKI.HD)
            {
                SetBukiWakuObj.transform.localPosition = new Vector3(-238, -507.5f, 0.0f);
            }
            else if (PlayerData.ActiveBukiNo == EN_ACTIVE_BUKI.BUKI1)
            {
                SetBukiWakuObj.transform.localPosition = new Vector3(-80.0f, -507.5f, 0.0f);
            }
            else if (PlayerData.ActiveBukiNo == EN_ACTIVE_BUKI.BUKI2)
            {
                SetBukiWakuObj.transform.localPosition = new Vector3(80.0f, -507.5f, 0.0f);
            }
        }
        /// <summary>
        /// An empty slot hides its label and shows its mask. The label turns blue at or above
        /// MaxTamaNum, black when above zero, and red at zero. At zero the mask stays off only
        /// while that slot's OY buff runs.
        /// </summary>
        void TamaChangeView(EN_ACTIVE_BUKI ch_no)
        {
            if (ch_no == EN_ACTIVE_BUKI.BUKI1)
            {
                if (PlayerData.BukiKind[0] == EN_BUKI_KIND.EN_BUKI_NON)
                {
                    Buki1TamaLabel.gameObject.SetActive(false);
                    MaskBuki1Obj.SetActive(true);

                }
                else
                {
                    Buki1TamaLabel.text = PlayerData.BukiTamaCt[0].ToString();
                    if (PlayerData.BukiTamaCt[0] > 0)
                    {
                        if(PlayerData.BukiTamaCt[0] >= PlayerData.MaxTamaNum[0])
                        {
                            Buki1TamaLabel.color = Color.blue;
                        }
                        else
                        {
                            Buki1TamaLabel.color = Color.black;
                        }
                        MaskBuki1Obj.SetActive(false);
                    }
                    else
                    {
                        Buki1TamaLabel.color = Color.red;
                        if (PlayerData.OY_BukiNo == 0)
                        {
                            if (PlayerData.OY_Kouka_Flg == true)
                            {
                                MaskBuki1Obj.SetActive(false);
                            }
                            else
                            {
                                MaskBuki1Obj.SetActive(true);
                            }
                        }
                        else
                        {
                            MaskBuki1Obj.SetActive(true);
                        }
                        
                    }
                }
            }
            else if (ch_no == EN_ACTIVE_BUKI.BUKI2)
            {
                // Same rules as slot 1, using index 1 and OY_BukiNo 1.
                if (PlayerData.BukiKind[1] == EN_BUKI_KIND.EN_BUKI_NON)
                {
                    Buki2TamaLabel.gameObject.SetActive(false);
                    MaskBuki2Obj.SetActive(true);

                }
                else
                {
                    Buki2TamaLabel.text = PlayerData.BukiTamaCt[1].ToString();
                    if (PlayerData.BukiTamaCt[1] > 0)
                    {
                        if (PlayerData.BukiTamaCt[1] >= PlayerData.MaxTamaNum[1])
                        {
                            Buki2TamaLabel.color = Color.blue;
                        }
                        else
                        {
                            Buki2TamaLabel.color = Color.black;
                        }
                        MaskBuki2Obj.SetActive(false);
                    }
                    else
                    {
                        Buki2TamaLabel.color = Color.red;
                        if (PlayerData.OY_BukiNo == 1)
                        {
                            if (PlayerData.OY_Kouka_Flg == true)
                            {
                                MaskBuki2Obj.SetActive(false);
                            }
                            else
                            {
                                MaskBuki2Obj.SetActive(true);
                            }
                        }
                        else
                        {
                            MaskBuki2Obj.SetActive(true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Refreshes both slot labels and the selection frame. Most changes to counts or the active
        /// slot end with this call.
        /// </summary>
        void BukiTamaView()
        {
            TamaChangeView(EN_ACTIVE_BUKI.BUKI1);
            TamaChangeView(EN_ACTIVE_BUKI.BUKI2);
            ActiveBukiWakuMove();
        }




        /// <summary>
        /// Tweens a value from 0 to 1 over 1 s after a 1 s delay, and iTween calls ValueChange by
        /// name on every update.
        /// </summary>
        void StartZoomOutFunc()
        {
            //カメラ位置　2f→5f (3f)
            
            iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 1f, "onupdate", "ValueChange" , "delay", 1.0f));
        }
        //カメラ移動調整用
        void ValueChange(float val)
        {
            float cam_size;
            Vector3 cam_vec;

            // A linear blend: size 2 to 5 and x 0 to 2 at a fixed y of -1, applied to every view
            // camera. Example: 0.5 gives size 3.5 at (1, -1, 0).
            cam_size = 2.0f + 3.0f * val;
            cam_vec = new Vector3(2.0f * val, -1f, 0);
            for (int i = 0; i < ViewCamera.Length; i++)
            {
                ViewCamera[i].orthographicSize = cam_size;
                ViewCamera[i].gameObject.transform.position = cam_vec;
            }
        }



        /// <summary>
        /// Stage completion runs as a coroutine, so it can wait for fades and cut-ins across
        /// frames.
        /// </summary>
        public void NextStage()
        {
            //１フレームあけて再生成
            StartCoroutine(StageChangeCoroutine());

        }

        /// <summary>
        /// Fades out, may show a cut-in, and then either ends the area through GameOverFunc or
        /// advances StageNo and LoopStageNo and starts the next wave. Each wait lets a game over
        /// interrupt it, and the GAMEOVER checks stop it there.
        /// </summary>
        IEnumerator StageChangeCoroutine()
        {
            //次のStageを用意するコルーチン
            if (Status== EN_GAME_STATUS.GAMEOVER)
            {
                yield break;
            }
            // Coin counters for the stage reset before anything else.
            GetStageGCoinNum = 0;    //StageNum毎のDieしてもリセットしないコインの手持ち数
            GetStageSCoinNum = 0;    //StageNum毎のDieしてもリセットしないコインの手持ち数

            SetStatus(EN_GAME_STATUS.STAGE_CHANGE_INIT);
            WhiteStart(0.5f);

            // The cut-in and the loading marker exclude each other. When StageNo is not past
            // StageClearNo and has a text entry, a cut-in will follow, so the marker stays hidden.
            if (PDataMSc.GameData.StageClearNo <= StageNo && StageNo < CutInText.Length)
            {
                //１ー１を自力でクリアしていないか、２ループめならLoadは消す。
                WhiteLoadingObj.SetActive(false);
            }
            else
            {
                WhiteLoadingObj.SetActive(true);
            }
            // Waits for GameStartFadeOutEnd to mark the fade done.
            while (WhiteGamenStatus != -1)
            {
                yield return null;
            }
            SetStatus(EN_GAME_STATUS.STAGE_CHANGE);
            //CutInを入れる
            if (PDataMSc.GameData.StageClearNo <= StageNo && StageNo < CutInText.Length)
            {
                //１ー１を自力でクリアしていないか、２ループめならCutInは消す。
                Pause(false);
                // The game is paused without the menu, and the BGM restarts for the cut-in unless
                // UrawazaFlg is set.
                if (!PDataMSc.UrawazaFlg) { SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM(EN_BGM_KIND.BGM_MAIN); }
                CutInFlg = true;
                CutInScript csc = NGUITools.AddChild(NGUICameraObj, PreCutInObj).GetComponent<CutInScript>();
                csc.OyaObj = gameObject;
                csc.SetCutInMoji(CutInText[StageNo]);     //ステージNOで表示するテキストを変更しうる
                yield return null;
                // Held until CutInEnd clears the flag. Time.timeScale is 0 here, but yield return
                // null still resumes every frame.
                while (CutInFlg)
                {
                    yield return null;
                }

                UnPause();
                yield return null;
            }



            //各StageController用
            if (StageNo < 46 && LoopStageNo + 1 >= StageCtlSc.StageDatas.Length)
            {
                // Last stage of an area below 46: StageNo is raised so it counts as cleared, a
                // short fade runs, and the run ends through GameOverFunc(true). ResultNextAreaFlg
                // is set only when this clear goes past the saved StageClearNo.
                StageNo++;
                WhiteStart(0.1f);
                while (WhiteGamenStatus != -1)
                {
                    yield return null;
                }
                //ステージクリア
                PDataMSc.StageClearFlg = true;
                if (PDataMSc.GameData.StageClearNo < StageNo)
                {
                    PDataMSc.ResultNextAreaFlg = true;
                    PDataMSc.GameData.ZenkaiAreaNo = PDataMSc.SelectArea + 1;
                }
                else
                {
                    PDataMSc.ResultNextAreaFlg = false;
                }
                GameOverFunc(true);
                yield break;
            }


            // HakaObj is shown only at the first stage of a run.
            HakaObj.SetActive(false);

            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            System.GC.Collect();


            // A game over can arrive during the waits above. The coroutine stops here, and
            // GameOverFunc has already taken over.
            if(Status == EN_GAME_STATUS.GAMEOVER)
            {
                //リザルトにいく
                yield break;
            }


            // Resets the zoom, hides the old waves, moves the base ground back to x 0 and switches
            // off every pooled stage object before the next stage is built.
            StageCtlSc.ZoomModosuFunc();
            StageCtlSc.NotActiveOldWaveObj();
            Vector3 pos = BaseGroundObj.transform.position;
            pos.x = 0.0f;
            BaseGroundObj.transform.position = pos;
            BaseGroundObj.SetActive(true);
            MultiPooler.AllPoolObject_NotActive();
            //まずは次のレベルの変更
            StageNo++;

            // The kind of the stage being left is kept, to decide whether the character must be
            // rebuilt.
            EN_STAGE_KIND old_st_kind = StageCtlSc.StageDatas[LoopStageNo].StageImageSc.StageKind;
            // Example: finishing StageNo 55 makes it 56, so it wraps to 46 with LoopStageNo 0 and
            // ShuukaiNum raised by one, capped at 9.
            if (CheckEndLessMode() == true)
            {
                StageNo = EndLessModeStartStage();
                LoopStageNo = 0;
                ShuukaiNum++;
                if (ShuukaiNum > 9)
                {
                    ShuukaiNum = 9;
                }
            }
            else {
                LoopStageNo++;
            }

            // ShuukaiNum above 3 reuses StageLuck column 3.
            if (ShuukaiNum > 3)
            {
                StageLvNo = (int)PDataMSc.ExStageData.param[StageNo].StageLuck[3];
            }
            else
            {
                StageLvNo = (int)PDataMSc.ExStageData.param[StageNo].StageLuck[ShuukaiNum];
            }
            
            StageCtlSc.SetStageNo(true, false);
            // A change of stage kind rebuilds the character: the old one dies, a frame passes,
            // then a new clone is spawned with first_flg true.
            if (old_st_kind != StageCtlSc.StageDatas[LoopStageNo].StageImageSc.StageKind)
            {
                CurrentPlayableCharacters.Die();
                yield return null;          //CurrentPlayableCharacters.JumpObjがnullでも回避するためにいる。
                InstantiateCharacters(true);
            }
            CurrentPlayableCharacters.ChangeStage(StageCtlSc.StageDatas[LoopStageNo].StageImageSc.StageKind);
            
            // GROUND and WATER keep the base ground and its collider, SKY removes both, and any
            // other kind keeps them.
            if (StageCtlSc.StageDatas[LoopStageNo].StageImageSc.StageKind == EN_STAGE_KIND.GROUND 
                || StageCtlSc.StageDatas[LoopStageNo].StageImageSc.StageKind == EN_STAGE_KIND.WATER)
            {
                BaseJimenObj.SetActive(true);
                BaseGroundObj.GetComponent<BoxCollider2D>().enabled = true;
            }
            else if (StageCtlSc.StageDatas[LoopStageNo].StageImageSc.StageKind == EN_STAGE_KIND.SKY)
            {
                BaseJimenObj.SetActive(false);
                BaseGroundObj.GetComponent<BoxCollider2D>().enabled = false;
            }
            else
            {
                //EN_STAGE_KIND.NORMALはまだ存在しませんが念の為に位置では同じにしておの
                BaseJimenObj.SetActive(true);
                BaseGroundObj.GetComponent<BoxCollider2D>().enabled = true;
            }

            // Rolls for the heart after StageLvNo is updated. The first stage never shows it,
            // because Start hides it and only this coroutine calls ViewHeartObj.
            ViewHeartObj();

            // Another frame passes before the character is moved back to StartingPosition and its
            // jump height is reset.
            yield return null;
            CurrentPlayableCharacters.transform.position = StartingPosition.transform.position;
            CurrentPlayableCharacters.SetJumpMaxY(-99f, true);

            NotWhiteStart(0.5f);
            // Recomputed because StageNo and possibly ShuukaiNum changed.
            PointsPerSecond = GetPointsPerSecond();
            SetStatus(EN_GAME_STATUS.RUN_START);
            StageCtlSc.StartWave(1.5f, ShuukaiNum, LoopStageNo);

            CheckHatuStageStory();
            yield return new WaitForSeconds(0.5f);
        }

        //無限かどうか
        public bool CheckEndLessMode()
        {
            // StageNo 56 or higher counts as past the repeating range, which triggers the wrap in
            // StageChangeCoroutine.
            if (StageNo >= 56)
            {
                return true;
            }
            return false;
        }

        //無限の始まりステージ
        public int EndLessModeStartStage()
        {
            // With the wrap at 56, the repeating stages run from 46 through 55.
            return 46;
        }

        public void CutInEnd()
        {
            CutInFlg = false;
        }


        /// <summary>
        /// For areas below 10, a story panel is offered when StageNo is past StageClearNo,
        /// TutorialSt is 0, CheckHatuBuki returns nonzero, or the area has not been started.
        /// SetStoryData decides whether it shows. If it does, the game pauses without the menu
        /// until StartStoryEnd; otherwise the panel is destroyed. The area is then marked as
        /// started.
        /// </summary>
        void CheckHatuStageStory()
        {
            //初回流しは１面だけ特別なので、初めての場合虚ろ以外では流れない
            int stage_clear_num = PDataMSc.GameData.StageClearNo;
            int hatu_buki = PDataMSc.CheckHatuBuki();

            if (PDataMSc.SelectArea < 10)
            {
                if (StageNo > stage_clear_num
                    || PDataMSc.GameData.TutorialSt == 0
                    || hatu_buki != 0
                    || !PDataMSc.GameData.HatuAreaStart[PDataMSc.SelectArea]
                    )
                {
                    GameObject temp_obj = NGUITools.AddChild(NGUICameraObj, PreStoryStartObj);
                    bool sflg = temp_obj.GetComponent<StageStartStoryScript>().SetStoryData(StageNo, gameObject, hatu_buki, PDataMSc.GameData.HatuAreaStart[PDataMSc.SelectArea]);
                    if (sflg)
                    {
                        Pause(false);
                    }
                    else
                    {
                        Destroy(temp_obj);
                    }

                    if (!PDataMSc.GameData.HatuAreaStart[PDataMSc.SelectArea])
                    {
                        PDataMSc.GameData.HatuAreaStart[PDataMSc.SelectArea] = true;
                    }

                }

            }
            
        }
        /// <summary>
        /// Chance in percent = LuckLv × 10 + 20 - (StageLvNo - 1) × 10, floored at 0. Example:
        /// LuckLv 2 at StageLvNo 3 gives 40 - 20 = 20, so a roll of 0 to 19 out of 0 to 99 shows
        /// the heart.
        /// </summary>
        void ViewHeartObj()
        {
            int hno = PlayerData.LuckLv * 10 + 20;

            hno -= (StageLvNo - 1) * 10;
            if (hno < 0)
            {
                hno = 0;
            }
            bool flg = false;
            if (hno != 0)
            {
                int rno = Random.Range(0, 100);
                if (rno < hno)
                {
                    flg = true;
                }
            }
            if (flg)
            {
                HeartObj.SetActive(true);
            }
            else
            {
                HeartObj.SetActive(false);
            }
        }



        /// <summary>
        /// Plays the fade tween backwards to cover the screen and sets status 1. The flag returns
        /// to -1 only through GameStartFadeOutEnd.
        /// </summary>
        void WhiteStart(float tf = 0.5f)
        {
            //0.5fでFadeIn終了
            FadeOutBack.SetActive(true);
            WhiteGamenStatus = 1;
            TweenAlpha ta = FadeOutBack.GetComponent<TweenAlpha>();
            ta.duration = tf;
            ta.enabled = true;
            ta.PlayReverse();
        }
        /// <summary>
        /// Plays the same tween forward to uncover the screen and sets status 0, so
        /// GameStartFadeOutEnd will hide the overlay.
        /// </summary>
        void NotWhiteStart(float tf = 0.5f)
        {
            WhiteGamenStatus = 0;
            TweenAlpha ta = FadeOutBack.GetComponent<TweenAlpha>();
            ta.delay = 0.01f;
            ta.duration = tf;
            ta.enabled = true;
            ta.PlayForward();
        }
        /// <summary>
        /// The overlay is hidden and its tween disabled only after an uncovering fade (status 0).
        /// Either way the status becomes -1, which releases the waits in StageChangeCoroutine.
        /// </summary>
        public void GameStartFadeOutEnd()
        {
            if (WhiteGamenStatus == 0)
            {
                FadeOutBack.SetActive(false);
                FadeOutBack.GetComponent<TweenAlpha>().enabled = false;

            }
            WhiteGamenStatus = -1;
        }

        /// <summary>
        /// Adds the per-type amount to one slot and clamps it to MaxTamaNum. Example: AR at 20 with
        /// a maximum of 40 gets 30, reaches 50 and is cut to 40. Only that slot's label is
        /// refreshed.
        /// </summary>
        void BukiGet(int bno)
        {
            EN_BUKI_TYPE btype = PlayerData.BukiType[bno];
            if (btype == EN_BUKI_TYPE.AR)
            {
                PlayerData.BukiTamaCt[bno] += ARTamaup;
            }
            else if (btype == EN_BUKI_TYPE.RL)
            {
                PlayerData.BukiTamaCt[bno] += RLTamaup;
            }
            else if (btype == EN_BUKI_TYPE.RS)
            {
                PlayerData.BukiTamaCt[bno] += RSTamaup;
            }
            else if (btype == EN_BUKI_TYPE.RD)
            {
                PlayerData.BukiTamaCt[bno] += RDTamaup;
            }
            else if (btype == EN_BUKI_TYPE.SW)
            {
                PlayerData.BukiTamaCt[bno] += SWTamaup;
            }
            else if (btype == EN_BUKI_TYPE.OY)
            {
                PlayerData.BukiTamaCt[bno] += OYTamaup;
            }
            if (PlayerData.BukiTamaCt[bno] > PlayerData.MaxTamaNum[bno])
            {
                PlayerData.BukiTamaCt[bno] = PlayerData.MaxTamaNum[bno];
            }

            if (bno == 0)
            {
                TamaChangeView(EN_ACTIVE_BUKI.BUKI1);
            }
            else
            {
                TamaChangeView(EN_ACTIVE_BUKI.BUKI2);
            }
        }


        /// <summary>
        /// The pickup type picks the slot, and slot 0 wins when both hold that type. A type in
        /// neither slot logs an error and is ignored.
        /// </summary>
        public void GetGunItem(EN_BUKI_TYPE btype)
        {
            int bno;
            if (btype == PlayerData.BukiType[0])
            {
                bno = 0;
            }
            else if (btype == PlayerData.BukiType[1])
            {
                bno = 1;
            }
            else
            {
                Debug.LogError("とった武器アイテムが変");
                return;
            }
            BukiGet(bno);

        }

        /// <summary>
        /// Heals 100 scaled by the heal passive, so 1.2 gives 120, and ChangeHp caps the result at
        /// the maximum.
        /// </summary>
        public void GetHeartItem()
        {
            ChangeHp((int)(100 * PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_KAIFUKU_UP]));
            SetPlayerIconAnime(EN_PLAYER_ICON_ANIME.CHANGE);
        }



        /// <summary>
        /// GAMEOVER is final: any later call is ignored, including UnPause restoring an older
        /// status.
        /// </summary>
        public virtual void SetStatus(EN_GAME_STATUS newStatus)
        {
            if (Status != EN_GAME_STATUS.GAMEOVER)
            {
                Status = newStatus;
            }
        }

        /// <summary>
        /// Unity also calls a method named Reset in the editor. It restores the score pair and the
        /// TimeScale field without touching Time.timeScale.
        /// </summary>
        public virtual void Reset()
        {
            NowPoints = 0;
            ChNowPoints = 100;
            TimeScale = 1f;
            SetStatus(EN_GAME_STATUS.BEFORE_RUN);
        }

        Coroutine IncrementScoreCo;
        /// <summary>
        /// The handle is kept so that false can stop the coroutine started by the last true call.
        /// </summary>
        public virtual void AutoIncrementScore(bool status)
        {
            if (status)
            {
                IncrementScoreCo = StartCoroutine(IncrementScore());
            }
            else
            {
                StopCoroutine(IncrementScoreCo);    //動いているものを止める
            }
        }
        /// <summary>
        /// Every 0.1 s of scaled time in a run status, adds PointsPerSecond / 10. Integer division
        /// drops the remainder, so 10 and 15 both give 1 per tick. WaitForSeconds uses scaled time,
        /// so no points accrue while paused.
        /// </summary>
        protected virtual IEnumerator IncrementScore()
        {
            while (true)
            {
                if ((Status == EN_GAME_STATUS.RUN) || (Status == EN_GAME_STATUS.RUN_START) || (Status == EN_GAME_STATUS.RUN_END))
                {
                    if (PointsPerSecond != 0)
                    {
                        AddPoints(PointsPerSecond / 10);
                    }
                }
                yield return new WaitForSeconds(0.1f);
            }
        }

        /// <summary>
        /// Checks the shadow pair, adds, caps at 18446744073709551610 (five below ulong.MaxValue),
        /// then refreshes ChNowPoints and the label with thousands separators, so 1234567 shows as
        /// 1,234,567.
        /// </summary>
        public virtual void AddPoints(ulong pointsToAdd)
        {
            if(NowPoints != ChNowPoints - 100)
            {
                Debug.LogError("ポイントが変だよ");
                NowPoints = ChNowPoints - 100;
            }
            NowPoints += pointsToAdd;
            if (NowPoints >= 18446744073709551610)
            {
                NowPoints = 18446744073709551610;
                Debug.LogError("ポイントが最大値を超えたよ");
            }
            ChNowPoints = NowPoints + 100;
            ScoreLabel.text = string.Format("{0:#,##0}", NowPoints);
        }

        /// <summary>
        /// Same checks and cap as AddPoints, but replaces the score instead of adding to it.
        /// </summary>
        public virtual void SetPoints(ulong points)
        {
            if (NowPoints != ChNowPoints - 100)
            {
                Debug.LogError("ポイントが変だよ");
                NowPoints = ChNowPoints - 100;
            }
            NowPoints = points;
            if (NowPoints >= 18446744073709551610)
            {
                NowPoints = 18446744073709551610;
                Debug.LogError("ポイントが最大値を超えたよ");
            }
            ChNowPoints = NowPoints + 100;
            ScoreLabel.text = string.Format("{0:#,##0}", NowPoints);
        }

        /// <summary>
        /// The bar width follows the value passed, at about 0.833 units per HP truncated, so 300
        /// gives about 250. The back and frame sprites copy that width.
        /// </summary>
        public virtual void SetHp(int lives)
        {
            CurrentHp = lives;
            HpFrontSprite.width = (int)(lives * 0.8333333f);
            HpBackSprite.width = HpFrontSprite.width;
            HpWakuSprite.width = HpFrontSprite.width;
            HpDraw(CurrentHp, PlayerData.HpNum, true);
        }

        /// <summary>
        /// Adds a certain ammount of lives to the current ammount and updates the gui.
        /// </summary>
        public virtual void ChangeHp(int lives)
        {
            // -1000 is the value GameOverFunc passes, so it does not count as taking damage for
            // the third mission.
            if(lives < 0 && lives != -1000)
            {
                NotDamageFlg = false;
            }
            // Clamped to the range 0 to HpNum, so healing above the maximum or damage beyond zero
            // is dropped.
            CurrentHp += lives;
            if (CurrentHp > PlayerData.HpNum)
            {
                CurrentHp = PlayerData.HpNum;
            }
            else if(CurrentHp < 0)
            {
                CurrentHp = 0;
            }

            HpDraw(CurrentHp, PlayerData.HpNum) ;
        }

        /// <summary>
        /// Saves the current global time scale so ResetTimeScale can return to it.
        /// </summary>
        public void SetTimeScale(float newTimeScale)
        {
            _savedTimeScale = Time.timeScale;
            Time.timeScale = newTimeScale;
        }

        public void ResetTimeScale()
        {
            Time.timeScale = _savedTimeScale;
        }
        /// <summary>
        /// A toggle keyed on Time.timeScale. Above zero it freezes time, records Status, switches
        /// to PAUSE and optionally adds the pause menu; at zero it calls UnPause. Cut-ins and story
        /// panels pass false to skip the menu.
        /// </summary>
        public void Pause(bool pause_view = true)
        {
            if (Time.timeScale > 0.0f)
            {
                SetTimeScale(0.0f);

                _statusBeforePause = Status;
                SetStatus(EN_GAME_STATUS.PAUSE);
                if (pause_view == true)
                {
                    NGUITools.AddChild(NGUICameraObj, PrePauseObj);
                }
            }
            else
            {
                UnPause();
            }
        }

        /// <summary>
        /// Restores the time scale and the status saved by Pause. SetStatus keeps GAMEOVER if the
        /// run ended meanwhile.
        /// </summary>
        public virtual void UnPause()
		{
			Instance.ResetTimeScale ();
			Instance.SetStatus (_statusBeforePause);
		}

        /// <summary>
        /// Clones the prefab under AnimeParentObj. With first_flg it goes to StartingPosition;
        /// otherwise it uses the same drop positions as ReStartPosMove. The clone replaces
        /// CurrentPlayableCharacters, and ChangeStage receives !first_flg.
        /// </summary>
        protected virtual void InstantiateCharacters(bool first_flg)
        {
            //new once

            Jumper nextMPl = Instantiate(PlayableCharacters);
            nextMPl.transform.SetParent(AnimeParentObj.transform);
            if (first_flg)
            {
                nextMPl.transform.position = new Vector2(StartingPosition.transform.position.x, StartingPosition.transform.position.y);
            }
            else
            {
                if (NowStageKind == EN_STAGE_KIND.GROUND)
                {
                    if (StageCtlSc.ZoomOutFlg == true)
                    {
                        nextMPl.transform.position = new Vector2(0, 6.3f);
                    }
                    else
                    {
                        nextMPl.transform.position = new Vector2(0, 5f);
                    }
                }
                else
                {
                    if (StageCtlSc.ZoomOutFlg == true)
                    {
                        nextMPl.transform.position = new Vector2(-1.5f, 0f);
                    }
                    else
                    {
                        nextMPl.transform.position = new Vector2(-1f, 0f);
                    }
                }
            }
            nextMPl.SetInitialPosition(new Vector3(0.0f,0.0f, 0.0f));
            nextMPl.SetPlayerData(PlayerData.JumpCt,first_flg);
            CurrentPlayableCharacters = nextMPl;
            CurrentPlayableCharacters.ChangeStage(StageCtlSc.StageDatas[LoopStageNo].StageImageSc.StageKind, !first_flg);
        }

        /// <summary>
        /// With koteiflg true, atk is used as is, truncated to a whole number. Otherwise damage =
        /// atk / defense, where defense = PlayerData.Def × the RS slot factor × the OY buff factor
        /// × the HP passives; zero defense gives 500, and the result is clamped to 30..500.
        /// Example: atk 1200 against Def 10 with every factor 1 gives 120.
        /// </summary>
        public virtual void KillCharacter(Jumper player, double atk = 100, bool koteiflg = true, bool otita_flg = true)
        {
            long damage = (long)atk;
            if (Status == EN_GAME_STATUS.GAMEOVER)
            {
                return;
            }
            
            if (koteiflg == false)
            {
                double def = 1.0d;
                if (GetActiveBukiType() == EN_BUKI_TYPE.RS)
                {
                    if (PlayerData.ActiveBukiNo != EN_ACTIVE_BUKI.HD)
                    {
                        // An active RS slot multiplies defense by its DSubNum1; the handgun never
                        // does.
                        def = PlayerData.DSubNum1[(int)PlayerData.ActiveBukiNo];
                    }
                }
                if (PlayerData.OY_Kouka_Flg == true)
                {
                    def *= PlayerData.DSubNum1[PlayerData.OY_BukiNo];
                }
                //パッシブ計算
                def = PlayerData.Def * def;
                PassiveDefHpHenka(ref def);

                if (def == 0)
                {
                    damage = 500;
                }
                else
                {
                    damage = (long)(atk / def);
                }
                
                if (damage < 30)
                {
                    damage = 30;
                }
                else if (damage > 500){
                    damage = 500;
                }
            }
            StartCoroutine(KillCharacterCo(player, otita_flg, damage));
            
        }
        /// <summary>
        /// At full HP both max-HP passives multiply defense, and at 30% or less both low-HP
        /// passives do; in between, defense is unchanged. Example: 25 of 100 HP is 0.25, so the
        /// low-HP pair applies.
        /// </summary>
        private void PassiveDefHpHenka(ref double def)
        {
            if (CurrentHp == PlayerData.HpNum)
            {
                def *= (PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_MAXHP_DEF_UP] * PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_MAXHP_ATK_DEF_UP]);
            }
            else
            {
                float hp_f = (float)CurrentHp / PlayerData.HpNum;
                if (hp_f <= 0.3f)
                {
                    def *= (PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_30PHP_DEF_UP] * PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_30PHP_ATK_DEF_UP]);
                }
            }
        }



        /// <summary>
        /// Hits outside the run statuses are ignored. A lethal hit without otita_flg ends the run.
        /// With otita_flg, a lethal hit kills the character, and AllCharactersAreDead then ends the
        /// run or respawns it. Otherwise the invincibility flags are set for GetMutekiTime seconds
        /// and the HP loss comes a frame later.
        /// </summary>
        protected virtual IEnumerator KillCharacterCo(Jumper player, bool otita_flg,long damage)
        {
            if (Status != EN_GAME_STATUS.RUN && Status != EN_GAME_STATUS.RUN_START && Status != EN_GAME_STATUS.RUN_END)
            {
                yield break;
            }
            SetPlayerIconAnime(EN_PLAYER_ICON_ANIME.DAME);

            //ダメージを受ける処理
            if (CurrentHp <= damage && otita_flg==false)
            {
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_DIE);
                CurrentPlayableCharacters.SetDieFlg(true);
                AllCharactersAreDead(otita_flg, damage);
            }
            else if (otita_flg)
            {
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_DIE);
                if (CurrentHp <= damage)
                {
                    player.Die();
                    AllCharactersAreDead(otita_flg, damage);
                }
                else
                {
                    AllCharactersAreDead(otita_flg, damage);
                }
                
                SetPlayerIconAnime(EN_PLAYER_ICON_ANIME.DAME);
            }
            else  //無敵
            {
                if (GetActiveBukiType() == EN_BUKI_TYPE.RS)
                {
                    SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_DAME_RS);
                }
                else
                {
                    SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_DIE);
                }

                player.ResetGravity();
                player.ResetJumpNum();
                player.SetMutekiFlg(true);
                player.SetMutekiAnimeFlg(true);
                player.MutekiTime = GetMutekiTime();
                yield return null;
                AllCharactersAreDead(otita_flg, damage);
            }

        }

        //パッシブの計算をここでしようit
        float GetMutekiTime()
        {
            // 1.5 s times the passive, so 1.2 gives 1.8 s.
            return (float)(1.5f * PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_MUTEKI_TIME_UP]);
        }
        /// <summary>
        /// Shows KuraiImage for 0.3 s of scaled time.
        /// </summary>
        IEnumerator DieEnshutu()
        {
            KuraiImage.SetActive(true);
            yield return new WaitForSeconds(0.3f);
            KuraiImage.SetActive(false);
        }

        /// <summary>
        /// Lethal case: clears StageClearFlg, plays DIE, runs GameOverFunc, then subtracts the
        /// damage; HP is already 0 after GameOverFunc's -1000 and stays clamped there. Non-lethal
        /// case: with otita_flg the character is moved back and made invincible, then KuraiImage
        /// flashes and HP drops.
        /// </summary>
        protected virtual void AllCharactersAreDead(bool otita_flg, long damage)
		{
            if (CurrentHp <= damage)
            {
                PDataMSc.StageClearFlg = false;
                SetPlayerIconAnime(EN_PLAYER_ICON_ANIME.DIE);
                GameOverFunc(false);
                ChangeHp((int)( - damage));
            }
            else
            {
                if (otita_flg)
                {
                    System.GC.Collect();

                    //復活の再位置
                    if (NowStageKind == EN_STAGE_KIND.GROUND)
                    {
                        ReStartPosMove();
                        CurrentPlayableCharacters.SetMutekiFlg(true);
                        CurrentPlayableCharacters.MutekiTime = GetMutekiTime();
                        CurrentPlayableCharacters.PlayerLayerChange(true);
                    }
                    else
                    {
                        ReStartPosMove();
                        CurrentPlayableCharacters.SetMutekiFlg(true);
                        CurrentPlayableCharacters.MutekiTime = GetMutekiTime();
                        CurrentPlayableCharacters.PlayerLayerChange(true);
                    }
                }
                StartCoroutine(DieEnshutu());
                ChangeHp((int)(-damage));
            }


        }


        /// <summary>
        /// Places the character by stage kind and zoom: GROUND at (0, 6.3) when zoomed out or (0,
        /// 5) otherwise, any other kind at (-1.5, 0) or (-1, 0). The character then gets its jump
        /// data and stage kind again.
        /// </summary>
        void ReStartPosMove()
        {
            if (NowStageKind == EN_STAGE_KIND.GROUND)
            {
                if (StageCtlSc.ZoomOutFlg == true)
                {
                    CurrentPlayableCharacters.transform.position = new Vector2(0, 6.3f);
                }
                else
                {
                    CurrentPlayableCharacters.transform.position = new Vector2(0, 5);
                }
            }
            else
            {
                if (StageCtlSc.ZoomOutFlg == true)
                {
                    CurrentPlayableCharacters.transform.position = new Vector2(-1.5f, 0);
                }
                else
                {
                    CurrentPlayableCharacters.transform.position = new Vector2(-1, 0);
                }
            }
            CurrentPlayableCharacters.SetInitialPosition(new Vector3(0.0f, 0.0f, 0.0f));
            CurrentPlayableCharacters.SetPlayerData(PlayerData.JumpCt, false);   //上から降ってくる (着地で重さを戻す)
            CurrentPlayableCharacters.ChangeStage(StageCtlSc.StageDatas[LoopStageNo].StageImageSc.StageKind, true);
        }

        /// <summary>
        /// Ends the run once. It zeroes HP, locks Status at GAMEOVER, freezes pooled objects and
        /// the background, records points and area progress, updates counters, grants drops and
        /// missions, saves, and loads the result scene after 0.5 s on a clear or 2 s on a death. A
        /// second call only logs and returns.
        /// </summary>
        void GameOverFunc(bool area_clear)
        {
            if (Status == EN_GAME_STATUS.GAMEOVER)
            {
                Debug.LogError("ゲームオーバーが２回きてるよ。今までなら問題が起こっている");
                return;
            }

            // Lowers HP by 1000, clamped at 0. This value is exempt from clearing NotDamageFlg.
            ChangeHp(-1000);

            SetStatus(EN_GAME_STATUS.GAMEOVER);
            AllStageObjectStop();
            StartCoroutine(DieEnshutu());


            //最後の確認
            if (NowPoints != ChNowPoints - 100)
            {
                Debug.LogError("ポイントが変だよ");
                NowPoints = ChNowPoints - 100;
            }

            if (PDataMSc.GameData.MaxPoint < NowPoints)
            {
                PDataMSc.GameData.MaxPoint = NowPoints;
            }
            PDataMSc.KonkaiPoint = NowPoints;
            PDataMSc.AddPoint(NowPoints);
            PDataMSc.KonkaiClearStageNo = StageNo;
            PDataMSc.AreaClearFlg = false;
            bool isClear = false;
            // Each ShuukaiNum advances the area status one step, and only from the status just
            // below it: 0 from NOT_CLEAR, 1 from NORMAL_CLEAR, 2 from C1_CLEAR, 3 from C2_CLEAR.
            // StageNo above 46 never counts as an area clear.
            if (StageNo <= 46 && area_clear)
            {
                PDataMSc.AreaClearFlg = true;
                if (ShuukaiNum == 0)
                {
                    if (PDataMSc.GameData.AreaStatus[PDataMSc.SelectArea] == EN_AREA_STATUS.NOT_CLEAR)
                    {
                        PDataMSc.GameData.AreaStatus[PDataMSc.SelectArea] = EN_AREA_STATUS.NORMAL_CLEAR;
                        PDataMSc.GameData.ChallengeNewFlg[PDataMSc.SelectArea] = true;
                    }
                }
                else if (ShuukaiNum == 1)
                {
                    if (PDataMSc.GameData.AreaStatus[PDataMSc.SelectArea] == EN_AREA_STATUS.NORMAL_CLEAR)
                    {
                        PDataMSc.GameData.AreaStatus[PDataMSc.SelectArea] = EN_AREA_STATUS.C1_CLEAR;
                        PDataMSc.ResultNewClearFlg = true;
                        PDataMSc.GameData.ChallengeNewFlg[PDataMSc.SelectArea] = true;
                    }
                }
                else if (ShuukaiNum == 2)
                {
                    if (PDataMSc.GameData.AreaStatus[PDataMSc.SelectArea] == EN_AREA_STATUS.C1_CLEAR)
                    {
                        PDataMSc.GameData.AreaStatus[PDataMSc.SelectArea] = EN_AREA_STATUS.C2_CLEAR;
                        PDataMSc.ResultNewClearFlg = true;
                        PDataMSc.GameData.ChallengeNewFlg[PDataMSc.SelectArea] = true;
                    }
                }
                else if (ShuukaiNum == 3)
                {
                    if (PDataMSc.GameData.AreaStatus[PDataMSc.SelectArea] == EN_AREA_STATUS.C2_CLEAR)
                    {
                        PDataMSc.GameData.AreaStatus[PDataMSc.SelectArea] = EN_AREA_STATUS.C3_CLEAR;
                    }
                }

                isClear = true;
            }
            // While TutorialSt is not -1 it is set to 1, and the ad, play and review counters are
            // left alone.
            if (PDataMSc.GameData.TutorialSt != -1)
            {
                Debug.Log("チュートリアル１だよ");
                PDataMSc.GameData.TutorialSt = 1;
            }
            else
            {
                if (PDataMSc.GameData.ZenmenKoukokuCt > 0) { PDataMSc.GameData.ZenmenKoukokuCt--; }
                if (AdMSc.MoviewJyunbi() == true)
                {
                    if (PDataMSc.GameData.MovieKoukokuCt > 0) { PDataMSc.GameData.MovieKoukokuCt--; }
                }
                // A death raises PlayCt and a clear does not, while NowStageDieCt rises in both
                // cases.
                if (area_clear == false) { PDataMSc.GameData.PlayCt++; }
                PDataMSc.GameData.NowStageDieCt++;
                if (PDataMSc.GameData.ReviewCt > 0) { PDataMSc.GameData.ReviewCt--; }
            }
            
            
            // Drops and missions are recorded before SaveData, so the save includes them.
            GetDropSkin();
            MissionCheck(isClear, ShuukaiNum);
            PDataMSc.SaveData();
            if (area_clear)
            {
                StartCoroutine(ChangeGameGamen("ResultScene", 0.5f));
            }
            else
            {
                StartCoroutine(ChangeGameGamen("ResultScene", 2.0f));
            }


        }

        /// <summary>
        /// Area 10 has no missions. The five are a first clear, 10 or more gold coins, a clear with
        /// NotDamageFlg still true, a clear at ShuukaiNum 1, and a clear at ShuukaiNum 3. Each is
        /// granted once, adds its reward from ExAreaData and marks its MissionClearView entry.
        /// </summary>
        void MissionCheck(bool mclear_flg, int shuukai)
        {
            if (PDataMSc.SelectArea == 10) { return; }
            //クリア確認
            bool first_flg = false;
            bool hard_flg = false;
            bool ultimate_flg = false;
            if (mclear_flg)
            {
                ST_AREA_MISSION tempMs = PDataMSc.GameData.AreaMission[PDataMSc.SelectArea];
                if (tempMs.ClearNum == 0)
                {
                    first_flg = true;
                }
                tempMs.ClearNum++;
                PDataMSc.GameData.AreaMission[PDataMSc.SelectArea] = tempMs;

                if (shuukai == 1)
                {
                    hard_flg = true;
                }
                else if (shuukai == 3)
                {
                    ultimate_flg = true;
                }
            }

            // true=新しいスキンタイプが手に入ったら
            bool newItemFlg;
            if (first_flg && PDataMSc.GameData.AreaMission[PDataMSc.SelectArea].M1 == false)
            {
                PDataMSc.GameData.AreaMission[PDataMSc.SelectArea].M1 = true;
                newItemFlg = PDataMSc.AddItem(PDataMSc.ExAreaData.param[PDataMSc.SelectArea].MissionItem[0], PDataMSc.ExAreaData.param[PDataMSc.SelectArea].MissionItemNum[0]);
                if (newItemFlg) { PDataMSc.NewItemMFlg = true; }
                PDataMSc.MissionClearView[0] = true;
            }
            // The gold-coin mission is checked on a death too, not only on a clear.
            if (GoldCoinNum >= 10 && PDataMSc.GameData.AreaMission[PDataMSc.SelectArea].M2 == false)
            {
                PDataMSc.GameData.AreaMission[PDataMSc.SelectArea].M2 = true;
                newItemFlg = PDataMSc.AddItem(PDataMSc.ExAreaData.param[PDataMSc.SelectArea].MissionItem[1], PDataMSc.ExAreaData.param[PDataMSc.SelectArea].MissionItemNum[1]);
                if (newItemFlg) { PDataMSc.NewItemMFlg = true; }
                PDataMSc.MissionClearView[1] = true;
            }
            if (mclear_flg && NotDamageFlg && PDataMSc.GameData.AreaMission[PDataMSc.SelectArea].M3 == false)
            {
                PDataMSc.GameData.AreaMission[PDataMSc.SelectArea].M3 = true;
                newItemFlg = PDataMSc.AddItem(PDataMSc.ExAreaData.param[PDataMSc.SelectArea].MissionItem[2], PDataMSc.ExAreaData.param[PDataMSc.SelectArea].MissionItemNum[2]);
                if (newItemFlg) { PDataMSc.NewItemMFlg = true; }
                PDataMSc.MissionClearView[2] = true;
            }
            if (hard_flg && PDataMSc.GameData.AreaMission[PDataMSc.SelectArea].M4 == false)
            {
                PDataMSc.GameData.AreaMission[PDataMSc.SelectArea].M4 = true;
                newItemFlg = PDataMSc.AddItem(PDataMSc.ExAreaData.param[PDataMSc.SelectArea].MissionItem[3], PDataMSc.ExAreaData.param[PDataMSc.SelectArea].MissionItemNum[3]);
                if (newItemFlg) { PDataMSc.NewItemMFlg = true; }
                PDataMSc.MissionClearView[3] = true;
            }
            if (ultimate_flg && PDataMSc.GameData.AreaMission[PDataMSc.SelectArea].M5 == false)
            {
                PDataMSc.GameData.AreaMission[PDataMSc.SelectArea].M5 = true;
                newItemFlg = PDataMSc.AddItem(PDataMSc.ExAreaData.param[PDataMSc.SelectArea].MissionItem[4], PDataMSc.ExAreaData.param[PDataMSc.SelectArea].MissionItemNum[4]);
                if (newItemFlg) { PDataMSc.NewItemMFlg = true; }
                PDataMSc.MissionClearView[4] = true;
            }


            return;
        }




        /// <summary>
        /// For each of the five drop slots, marks it new when it is a real item the player holds
        /// none of, then adds it and copies it to DropSkinData. Ticket, point and empty slots are
        /// never new. AddItem is called for empty slots as well.
        /// </summary>
        void GetDropSkin()
        {
            for (int i = 0; i < 5; i++)
            {
                if (DropSkin[i] == EN_ITEM_KIND.EN_ITEM_TICKET || DropSkin[i] == EN_ITEM_KIND.EN_ITEM_POINT)
                {
                    PDataMSc.NewSkinFlg[i] = false;
                }
                else if (DropSkin[i] != EN_ITEM_KIND.EN_NON_ITEM)
                {
                    if (PDataMSc.GameData.SkinItems[(int)DropSkin[i]] == 0)
                    {
                        PDataMSc.NewSkinFlg[i] = true;
                    }
                    else
                    {
                        PDataMSc.NewSkinFlg[i] = false;
                    }
                }
                else
                {
                    PDataMSc.NewSkinFlg[i] = false;
                }
                PDataMSc.AddItem(DropSkin[i], 1);
                PDataMSc.DropSkinData[i] = DropSkin[i];
                
            }
        }


        public void StopButton()
        {
            if (Status == EN_GAME_STATUS.RUN || Status == EN_GAME_STATUS.RUN_START || Status == EN_GAME_STATUS.RUN_END)
            {
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK);
                Pause();
            }
        }

        /// <summary>
        /// The slider shows current over maximum HP, so 30 of 120 gives 0.25.
        /// </summary>
        void HpDraw(int zan_hp ,int max_hp,bool set_flg = false)
        {
            HpSlider.value = (float)zan_hp / PlayerData.HpNum;
        }


        void AllStageObjectStop()
        {
            MultiPooler.AllPoolObject_MoveStop();
            BGImageMSc.StopBackGround();
        }

        /// <summary>
        /// True in run statuses and during both stage-change statuses, so the background keeps
        /// moving through fades.
        /// </summary>
        public bool CheckHaikeiMove()
        {
            if (Status == EN_GAME_STATUS.RUN || Status == EN_GAME_STATUS.RUN_START || Status == EN_GAME_STATUS.RUN_END
                || Status == EN_GAME_STATUS.STAGE_CHANGE || Status == EN_GAME_STATUS.STAGE_CHANGE_INIT)
            {
                return true;
            }
            return false;
        }


        //以下ステージ用
        public void GetCoinScore(ref ulong coin_score)
        {
            // ShuukaiNum 0 to 3 reads CoinScore at that index. ShuukaiNum 4 to 9 reads column 3 ×
            // MugenCoinBai[ShuukaiNum - 4]. Both are multiplied by the coin passive. Example:
            // ShuukaiNum 5 with CoinScore[3] 100 and passive 1.0 gives 400.
            if (ShuukaiNum < 4)
            {
                coin_score = (ulong)(PDataMSc.ExStageData.param[StageNo].CoinScore[ShuukaiNum] * PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_COIN_UP]);
            }
            else { 
                coin_score = (ulong)(PDataMSc.ExStageData.param[StageNo].CoinScore[3] * MugenCoinBai[ShuukaiNum - 4] * PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_COIN_UP]);
            }
        }
        /// <summary>
        /// passive_flg false skips the boss passive only for ShuukaiNum 0 to 3. From 4 up the
        /// passive always applies, with the MugenCoinBai multiplier.
        /// </summary>
        public void GetBossScore(ref ulong boss_score, bool passive_flg = true)
        {
            if(ShuukaiNum < 4)
            {
                if (passive_flg)
                {
                    boss_score = (ulong)(PDataMSc.ExStageData.param[StageNo].TekiScore[ShuukaiNum] * PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_BOSS_UP]);
                }
                else
                {
                    boss_score = PDataMSc.ExStageData.param[StageNo].TekiScore[ShuukaiNum];
                }
            }
            else
            {
                boss_score = (ulong)(PDataMSc.ExStageData.param[StageNo].TekiScore[3] * MugenCoinBai[ShuukaiNum - 4] * PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_BOSS_UP]);
            }
        }
        /// <summary>
        /// Enemy attack multiplier for the current stage. The value is used as is for ShuukaiNum 0
        /// to 3 and scaled by MugenAtkBai beyond that.
        /// </summary>
        public double GetTekiAtkBai()
        {
            if (ShuukaiNum < 4)
            {
                return PDataMSc.ExStageData.param[StageNo].TekiAtkBai[ShuukaiNum];
            }
            else
            {
                return PDataMSc.ExStageData.param[StageNo].TekiAtkBai[3] * MugenAtkBai[ShuukaiNum - 4];
            }
        }
        /// <summary>
        /// Only the two end types score; other enemy types add nothing here.
        /// </summary>
        public void AddBossScore(EN_TEKI_TYPE teki_type)
        {
            ulong bossscore = 0u;
            if (teki_type == EN_TEKI_TYPE.BOSS_END || teki_type == EN_TEKI_TYPE.BIG_BOSS_END)
            {
                GetBossScore(ref bossscore);
                AddPoints(bossscore);
            }
        }

        //シーンをロードして切り替え
        IEnumerator ChangeGameGamen(string scene_name, float wait_time = 0.0f)
        {
            yield return new WaitForSeconds(wait_time);

            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            System.GC.Collect();
            // Loads in the background with activation held. Unity stops reporting progress near
            // 0.9 while activation is withheld, so the loop ends there or after about 3 s.
            Async = SceneManager.LoadSceneAsync(scene_name);
            Async.allowSceneActivation = false;
            float tout = 0.0f;
            bool lflg = true;
            while (Async.progress < 0.899f && lflg)
            {
                yield return new WaitForSeconds(0.0f);
                tout += Time.deltaTime;
                if (tout > 3f)
                {
                    Debug.LogError("タイムアウト、画面切り替え");
                    lflg = false;
                }
            }
            yield return new WaitForSeconds(0.1f);


            // The fade tween's finish callback sets allowSceneActivation, so the scene switches
            // only after the fade completes.
            TweenAlpha ta = FadeObj.GetComponent<TweenAlpha>();
            EventDelegate.Set(ta.onFinished, FadeOutEnd);
            ta.enabled = true;
            FadeObj.SetActive(true);
            ta.PlayReverse();

        }



        //ジャンプ操作用
        public void OnPressGamen(bool isDown)
        {
            if (CurrentPlayableCharacters == null)
            {
                return;
            }
            // Input counts in the run statuses and in STAGE_CHANGE_INIT. A press starts the
            // character's main action and a release ends it.
            if (Status != EN_GAME_STATUS.RUN && Status != EN_GAME_STATUS.RUN_START && Status != EN_GAME_STATUS.RUN_END && Status != EN_GAME_STATUS.STAGE_CHANGE_INIT)
            {
                //PressOn or Up
                return;
            }

            if (isDown)
            {
                CurrentPlayableCharacters.MainActionStart();
            }
            else
            {
                CurrentPlayableCharacters.MainActionEnd();
            }
        }


        //Warrning用
        public void WarrningStart()
        {
            // Shows and plays the warning with a looping sound. FunctionCallBackPlayEnd stops both
            // when the clip ends.
            WarrningObj.SetActive(true);
            WarrningSSRoot.HideSetForce(-1);
            WarrningSSRoot.AnimationPlay(0, 1);
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE_Loop(EN_SE_SYSTEM.SE_WARRNING);
        }
        //WarrningEnd
        public bool FunctionCallBackPlayEnd(Script_SpriteStudio_Root InstanceRoot, GameObject ObjectControl)
        {
            WarrningObj.SetActive(false);
            WarrningSSRoot.HideSetForce(-1, true);
            SingletonMonoBehaviour<SoundManager>.Instance.StopSE_Loop();
            return true;
        }

        //NormalとCaveで間の調整
        public void SetStageDistance()
        {
            // GROUND spaces spawns 1 to 2 units apart with a y range of ±1. Other kinds keep the
            // same x with a y range of ±3.
            if (NowStageKind == EN_STAGE_KIND.GROUND)
            {
                StageDistanceSc.MinimumGap = new Vector3(1.0f, -1.0f, 0.0f);
                StageDistanceSc.MaximumGap = new Vector3(2.0f, 1.0f, 0.0f);
                StageDistanceSc.MinimumYClamp = -1.0f;
                StageDistanceSc.MaximumYClamp = 1.0f;
            }
            else
            {
                StageDistanceSc.MinimumGap = new Vector3(0.0f, -3.0f, 0.0f);
                StageDistanceSc.MaximumGap = new Vector3(0.0f, 3.0f, 0.0f);
                StageDistanceSc.MinimumYClamp = -3.0f;
                StageDistanceSc.MaximumYClamp = 3.0f;
            }
        }




        /// <summary>
        /// Interval for whichever slot is active, using ReqBukiKankaku.
        /// </summary>
        float ReqGunNextCt()
        {
            EN_BUKI_TYPE btype = GetActiveBukiType();
            return ReqBukiKankaku(btype);
        }


        //Tekiは画面外に出ると死ぬので、正しく判定がとれる
        //rare_flgは武器アイテムと区別するためのフラグ
        public void CheckTakaraDrop(Vector3 pos, bool rare_flg = false)
        {
            EN_ITEM_KIND drop_skin;
            // A rare call sets the dialog flag even when all five drop slots are used.
            if (rare_flg == true) {PDataMSc.RareTekiDialogOn = true;}
            if (TakaraCt >= 5)
            {
                return;
            }

            // ShuukaiNum picks the table columns: 0, 1 and 2 map to L1 to L3, and every value from
            // 3 up uses L4.
            if (!rare_flg)
            {
                if (ShuukaiNum == 0)
                {
                    drop_skin = DropSkinData(PDataMSc.ExStageTakaraData.param[StageNo].L1_Items, PDataMSc.ExStageTakaraData.param[StageNo].L1_DropKaku);
                }
                else if (ShuukaiNum == 1)
                {
                    drop_skin = DropSkinData(PDataMSc.ExStageTakaraData.param[StageNo].L2_Items, PDataMSc.ExStageTakaraData.param[StageNo].L2_DropKaku);
                }
                else if (ShuukaiNum == 2)
                {
                    drop_skin = DropSkinData(PDataMSc.ExStageTakaraData.param[StageNo].L3_Items, PDataMSc.ExStageTakaraData.param[StageNo].L3_DropKaku);
                }
                else
                {
                    drop_skin = DropSkinData(PDataMSc.ExStageTakaraData.param[StageNo].L4_Items, PDataMSc.ExStageTakaraData.param[StageNo].L4_DropKaku);
                }
            }
            else
            {
                if (ShuukaiNum == 0)
                {
                    drop_skin = DropSkinData(PDataMSc.ExStageTakaraData.param[StageNo].L1_RareItems, PDataMSc.ExStageTakaraData.param[StageNo].L1_RareDropKaku,true);
                }
                else if (ShuukaiNum == 1)
                {
                    drop_skin = DropSkinData(PDataMSc.ExStageTakaraData.param[StageNo].L2_RareItems, PDataMSc.ExStageTakaraData.param[StageNo].L2_RareDropKaku, true);
                }
                else if (ShuukaiNum == 2)
                {
                    drop_skin = DropSkinData(PDataMSc.ExStageTakaraData.param[StageNo].L3_RareItems, PDataMSc.ExStageTakaraData.param[StageNo].L3_RareDropKaku, true);
                }
                else
                {
                    drop_skin = DropSkinData(PDataMSc.ExStageTakaraData.param[StageNo].L4_RareItems, PDataMSc.ExStageTakaraData.param[StageNo].L4_RareDropKaku, true);
                }
            }

            if (drop_skin != EN_ITEM_KIND.EN_NON_ITEM)
            {
                DropSkin[TakaraCt] = drop_skin;
                if (rare_flg == true)
                {
                    PDataMSc.RareDropFlg[TakaraCt] = true;
                }

                Vector3 stage_pos;
                Vector3 ui_pos;

                // World position to screen through Camera.main, then to NGUI world through
                // NGUICamera, with z 1 as the depth from that camera.
                stage_pos = Camera.main.WorldToScreenPoint(pos);
                stage_pos.z = 1;

                ui_pos = NGUICamera.ScreenToWorldPoint(stage_pos);
                GameObject taka_obj = NGUITools.AddChild(NGUICameraObj, PreTakaraObj);
                TakaraSc[TakaraCt] = taka_obj.GetComponent<TakaraScript>();
                taka_obj.transform.position = ui_pos;
                TakaraSc[TakaraCt].SetTakara(TakaraCt);
                TakaraCt++;
            }

        }

        /// <summary>
        /// A cumulative roll: a value in [0, 100) is compared with running sums of the weights, and
        /// the first entry whose sum exceeds it wins. Example: weights 10 and 20 give sums 10 and
        /// 30, so a roll of 25 picks the second. Non-rare weights get the drop passive, and stages
        /// from 46 halve every weight. A roll beyond the total returns EN_NON_ITEM.
        /// </summary>
        EN_ITEM_KIND DropSkinData(EN_ITEM_KIND[] skin ,float[] kaku, bool rare_flg = false)
        {
            EN_ITEM_KIND ret = EN_ITEM_KIND.EN_NON_ITEM;
            float rnd_kaku = Random.Range(0.0f,100.0f);
            float sum = 0.0f;
            // The roll is forced to 1 on stages 1 and 3 until they are cleared, so the first entry
            // wins whenever its weight exceeds 1.
            if ((StageNo == 1 && PDataMSc.GameData.StageClearNo <= 1) || 
                (StageNo == 3 && PDataMSc.GameData.StageClearNo <= 3))
            {
                rnd_kaku = 1.0f;
            }

            int max = skin.Length;
            for (int i = 0; i < max; i++)
            {
                // An EN_NON_ITEM entry ends the list, and a running sum of zero or less also stops
                // the search. A point or ticket entry, or an item already at MaxLv, is returned as
                // EN_ITEM_TICKET.
                if (skin[i] == EN_ITEM_KIND.EN_NON_ITEM)
                {
                    break;
                }
                float temp;
                if (rare_flg == false) { temp = kaku[i] * (float)PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_TAKARA_KAKU_UP]; }
                else { temp = kaku[i]; }
                if (StageNo >= 46) { temp /= 2.0f; }
                sum += temp ;
                if (sum <= 0.0f)
                {
                    break;
                }                
                else if (rnd_kaku < sum)
                {
                    if (skin[i] == EN_ITEM_KIND.EN_ITEM_POINT || skin[i] == EN_ITEM_KIND.EN_ITEM_TICKET)
                    {
                        ret = EN_ITEM_KIND.EN_ITEM_TICKET;
                        break;
                    }
                    int temp_maxlv = PDataMSc.ExItemData.param[(int)skin[i]].MaxLv;
                    if (PDataMSc.GameData.SkinItems[(int)skin[i]] < temp_maxlv)
                    { 
                        ret = skin[i]; 
                        break; 
                    }
                    else { 
                        ret = EN_ITEM_KIND.EN_ITEM_TICKET;
                        break;
                    }
                }
            }
            return ret;
        }


        public void StartStoryEnd()
        {
            UnPause();
        }



        /// <summary>
        /// Same column rule as GetCoinScore, using RunScore, MugenRunBai and the run passive.
        /// </summary>
        public ulong GetPointsPerSecond()
        {
            ulong get_points;
            if (ShuukaiNum < 4)
            {
                get_points = (ulong)(PDataMSc.ExStageData.param[StageNo].RunScore[ShuukaiNum] * PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_RUN_UP]);
            }
            else
            {
                get_points = (ulong)(PDataMSc.ExStageData.param[StageNo].RunScore[3] * MugenRunBai[ShuukaiNum - 4] * PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_RUN_UP]);
            }
            return get_points;
        }




        public void FadeInEnd()
        {
            FadeObj.SetActive(false);
        }

        void FadeOutEnd()
        {
            Async.allowSceneActivation = true;
        }


        /// <summary>
        /// True when either slot holds the type; SetPoolData uses it to skip unused pools.
        /// </summary>
        bool CheckBukiType(EN_BUKI_TYPE btype)
        {
            if (PlayerData.BukiType[0] == btype )
            {
                return true;
            }
            else if (PlayerData.BukiType[1] == btype)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The handgun slot reports HG. An unknown ActiveBukiNo reports NON, which gets a zero
        /// interval from ReqBukiKankaku.
        /// </summary>
        public EN_BUKI_TYPE GetActiveBukiType()
        {
            EN_BUKI_TYPE temp_buki = EN_BUKI_TYPE.NON;
            if (PlayerData.ActiveBukiNo == EN_ACTIVE_BUKI.HD)
            {
                temp_buki = EN_BUKI_TYPE.HG;
            }
            else if (PlayerData.ActiveBukiNo == EN_ACTIVE_BUKI.BUKI1)
            {
                temp_buki = PlayerData.BukiType[0];
            }
            else if (PlayerData.ActiveBukiNo == EN_ACTIVE_BUKI.BUKI2)
            {
                temp_buki = PlayerData.BukiType[1];
            }

            return temp_buki;
        }
        public EN_BUKI_TYPE GetActiveBukiType(EN_ACTIVE_BUKI ac)
        {
            EN_BUKI_TYPE temp_buki = EN_BUKI_TYPE.NON;
            if (ac == EN_ACTIVE_BUKI.HD)
            {
                temp_buki = EN_BUKI_TYPE.HG;
            }
            else if (ac == EN_ACTIVE_BUKI.BUKI1)
            {
                temp_buki = PlayerData.BukiType[0];
            }
            else if (ac == EN_ACTIVE_BUKI.BUKI2)
            {
                temp_buki = PlayerData.BukiType[1];
            }

            return temp_buki;
        }
        /// <summary>
        /// The handgun slot reports HGKind; slots 1 and 2 report their BukiKind entries.
        /// </summary>
        public EN_BUKI_KIND GetActiveBuki()
        {
            EN_BUKI_KIND temp_buki = EN_BUKI_KIND.EN_BUKI_NON;
            if (PlayerData.ActiveBukiNo == EN_ACTIVE_BUKI.HD)
            {
                temp_buki = PlayerData.HGKind;
            }
            else if (PlayerData.ActiveBukiNo == EN_ACTIVE_BUKI.BUKI1)
            {
                temp_buki = PlayerData.BukiKind[0];
            }
            else if (PlayerData.ActiveBukiNo == EN_ACTIVE_BUKI.BUKI2)
            {
                temp_buki = PlayerData.BukiKind[1];
            }

            return temp_buki;
        }

        /// <summary>
        /// Does nothing when the handgun is already active. Otherwise it switches with a full
        /// handgun interval and plays the reload sound.
        /// </summary>
        public void HGButtonOn()
        {
            if (PlayerData.ActiveBukiNo == EN_ACTIVE_BUKI.HD)
            {
                return;
            }
            ChangeBuki(EN_ACTIVE_BUKI.HD);
            ReloadSoundPlay(EN_BUKI_TYPE.HG);
        }
        /// <summary>
        /// When slot 0 holds the OY item, the button only triggers the buff, and only when the buff
        /// is off and the count is not zero; that slot never becomes active. Otherwise it switches
        /// to slot 1. Buki2ButtonOn mirrors this for slot 2.
        /// </summary>
        public void Buki1ButtonOn()
        {
            if (PlayerData.ActiveBukiNo == EN_ACTIVE_BUKI.BUKI1)
            {
                return;
            }            

            if (PlayerData.OY_BukiNo == 0)
            {
                if (PlayerData.OY_Kouka_Flg == false && PlayerData.BukiTamaCt[0] != 0)
                {
                    ChangeBuki(EN_ACTIVE_BUKI.BUKI1, true);
                    ReloadSoundPlay(PlayerData.BukiType[0], true);
                }
            }
            else
            {
                ChangeBuki(EN_ACTIVE_BUKI.BUKI1);
                ReloadSoundPlay(PlayerData.BukiType[0]);
            }            
        }
        public void Buki2ButtonOn()
        {
            if (PlayerData.ActiveBukiNo == EN_ACTIVE_BUKI.BUKI2)
            {
                return;
            }

            if (PlayerData.OY_BukiNo == 1)
            {
                if (PlayerData.OY_Kouka_Flg == false && PlayerData.BukiTamaCt[1] != 0)
                {
                    ChangeBuki(EN_ACTIVE_BUKI.BUKI2, true);
                    ReloadSoundPlay(PlayerData.BukiType[1], true);
                }
            }
            else
            {
                ChangeBuki(EN_ACTIVE_BUKI.BUKI2);
                ReloadSoundPlay(PlayerData.BukiType[1]);
            }
        }

        /// <summary>
        /// OY plays its attack sound when the buff is triggered and its reload sound otherwise. HG
        /// and AR share one reload sound.
        /// </summary>
        public void ReloadSoundPlay(EN_BUKI_TYPE btype,bool buki_change_flg = false)
        {
            if (btype == EN_BUKI_TYPE.HG)
            {
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_RELOAD_AR);
            }
            else if (btype == EN_BUKI_TYPE.AR)
            {
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_RELOAD_AR);
            }
            else if (btype == EN_BUKI_TYPE.RL)
            {
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_RELOAD_RL);
            }
            else if (btype == EN_BUKI_TYPE.RS)
            {
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_RELOAD_RS);
            }
            else if (btype == EN_BUKI_TYPE.RD)
            {
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_RELOAD_RD);
            }
            else if (btype == EN_BUKI_TYPE.SW)
            {
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_RELOAD_SW);
            }
            else if (btype == EN_BUKI_TYPE.OY)
            {
                if (buki_change_flg)
                {
                    SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_ATK_OY);
                }
                else
                {
                    SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_RELOAD_OY);
                }
                
            }

        }




        //ステージ内のやられ中のボスの位置を取得で、ステージが変わるとnull
        public bool NowStageTekiPos(ref float fx ,ref float fy)
        {
            // Returns false before StageCtlSc exists. Otherwise StageCtlSc fills fx and fy and
            // gives the result.
            if (StageCtlSc == null)
            {
                return false;
            }
            return StageCtlSc.NowStageTekiPos(ref fx, ref fy);
        }



        //シザーすべーる用
        public double GetAtkDamage()
        {
            double ret;
            // Base damage comes from the handgun or the active slot, is multiplied by the OY
            // slot's BukiDamage while the buff runs, and then gets the passives. Example: 50 with
            // an OY factor of 1.5 gives 75 before passives.
            if (PlayerData.ActiveBukiNo == EN_ACTIVE_BUKI.HD)
            {
                ret = PlayerData.HGDamage;
            }
            else
            {
                ret = PlayerData.BukiDamage[(int)PlayerData.ActiveBukiNo];
            }
            if (PlayerData.OY_Kouka_Flg == true)
            {
                ret *= PlayerData.BukiDamage[PlayerData.OY_BukiNo];
            }

            //パッシブ計算
            PassiveAtkHenka(ref ret);

            return ret;
        }
        /// <summary>
        /// The HP passives follow the same full or 30%-and-below rule as PassiveDefHpHenka. Then
        /// WATER and SKY each add one more multiplier; other stage kinds add none.
        /// </summary>
        void PassiveAtkHenka(ref double damage)
        {
            if (CurrentHp == PlayerData.HpNum)
            {
                damage *= (PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_MAXHP_ATK_UP] * PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_MAXHP_ATK_DEF_UP]);
            }
            else
            {
                float hp_f = (float)CurrentHp / PlayerData.HpNum;
                if (hp_f <= 0.3f)
                {
                    damage *= (PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_30PHP_ATK_UP] * PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_30PHP_ATK_DEF_UP]);
                }
            }

            if (NowStageKind == EN_STAGE_KIND.WATER)
            {
                damage *= PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_USAGI_ATK_UP];
            }
            else if (NowStageKind == EN_STAGE_KIND.SKY)
            {
                damage *= PDataMSc.Passive_Data[(int)EN_PASSIVE_KIND.EN_YOUSEI_ATK_UP];
            }

        }

        /// <summary>
        /// Resets the OY slider to full and shows or hides it with its spinner. Any OY_BukiNo other
        /// than 0 uses the slot 2 widgets.
        /// </summary>
        void OYButtonDraw(bool onoff)
        {
            if (PlayerData.OY_BukiNo == 0)
            {
                OY1Slider.value = 1.0f;
                OY1Slider.gameObject.SetActive(onoff);
                OYGuruguru1Obj.SetActive(onoff);
            }
            else
            {
                OY2Slider.value = 1.0f;
                OY2Slider.gameObject.SetActive(onoff);
                OYGuruguru2Obj.SetActive(onoff);
            }
        }
        /// <summary>
        /// Sets the remaining-time fraction on the OY slot's slider. With no OY slot (-2), neither
        /// slider changes.
        /// </summary>
        void OYSliderDraw(float fp)
        {
            if (PlayerData.OY_BukiNo == 0)
            {
                OY1Slider.value = fp;
            }
            else if(PlayerData.OY_BukiNo == 1)
            {
                OY2Slider.value = fp;
            }

        }



    }
}
