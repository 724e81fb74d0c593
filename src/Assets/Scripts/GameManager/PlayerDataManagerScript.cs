/*
 * Keeps the player's save data and the game's master tables in one singleton that survives scene
 * loads. It also derives gameplay values from that data. Awake loads the Resources tables, then
 * calls DataLoad, which reads PDATA.bin, AES-decrypts it and unpacks it with MsgPack into
 * GameData. If the file is missing or unreadable, DataLoad builds fresh defaults and saves them
 * instead. Start then sizes the per-run arrays and computes Passive_Data from owned items, so
 * SetPlayerData and anything else reading Passive_Data must run after Start. Item, point and
 * ticket changes are made in memory and clamped, and they reach disk only when SaveData is called.
 */
using System.Collections.Generic;
using UnityEngine;
using MsgPack.Serialization;
using System;
using System.IO;

// システム管理クラス

public class PlayerDataManagerScript : SingletonMonoBehaviour<PlayerDataManagerScript>
{
    // セーブ＆ロードするクラス
    [HideInInspector]
	public GameDataClass	GameData;

	// 今回の獲得ポイント
	[HideInInspector]
	public ulong KonkaiPoint;

    // クリアしたステージ数
    [HideInInspector]
    public int KonkaiClearStageNo;

    // 動画強制表示フラグ
    [HideInInspector]
    public bool DougaOK;

    // 動画表示閉じるボタンあり
    [HideInInspector]
    public bool DougaClose;

    // 連続全面広告を見たフラグ
    [HideInInspector]
    public bool ZenmenKoukokuFlg;

	// ドロップしたスキン
	[HideInInspector]
	public EN_ITEM_KIND[]	DropSkinData;

	// 新しいゲットしたかフラグ
	[HideInInspector]
	public bool[]			NewSkinFlg;

	// レアドロップだったかフラグ
	[HideInInspector]
	public bool[]			RareDropFlg;

    // 新しいスキン獲得がされたかフラグ
    [HideInInspector]
    public bool NewItemMFlg;

    /// <summary>
    /// Loaded in Awake from the BukiData resource; SetPlayerData indexes its param list by an item
    /// row's BukiKind.
    /// </summary>
    [HideInInspector]
    public Entity_BukiData		ExBukiData;

    /// <summary>
    /// Loaded in Awake from the SkinAnimeData resource.
    /// </summary>
    [HideInInspector]
    public Entity_SkinAnimeData ExSkinAnimeData;

	/// <summary>
	/// Loaded in Awake from the ItemData resource. Its param list is indexed by EN_ITEM_KIND
	/// values, so row i describes the item whose owned count is GameData.SkinItems[i]. It supplies
	/// MaxLv, ItemType, BukiKind and the passive values.
	/// </summary>
	[HideInInspector]
	public Entity_ItemData		ExItemData;

    /// <summary>
    /// Loaded in Awake from the ItemLvPData resource.
    /// </summary>
    [HideInInspector]
    public Entity_ItemLvPData   ExItemLvPData;

    /// <summary>
    /// Loaded in Awake from the PlayerStatusData resource. Its param list is indexed by a level
    /// such as GameData.HpLv or GameData.RSLv, and each row holds the stat values for that level
    /// and the point cost of the next upgrade.
    /// </summary>
    [HideInInspector]
    public Entity_PlayerStatusData ExPlayerStatusData;

    /// <summary>
    /// Loaded in Awake from the StageData resource.
    /// </summary>
    [HideInInspector]
    public Entity_StageData     ExStageData;

    /// <summary>
    /// Loaded in Awake from the StageTakaraData resource.
    /// </summary>
    [HideInInspector]
    public Entity_StageTakaraData ExStageTakaraData;

    /// <summary>
    /// Loaded in Awake from the AreaData resource.
    /// </summary>
    [HideInInspector]
    public Entity_AreaData ExAreaData;

	// ランキングに登録された自分のデータの順位番号
	[HideInInspector]
	public long MyRankingNo;

	// ランキング更新したフラグ
	[HideInInspector]
	public bool RankingKousin;

	// ステージクリアしたフラグ
	[HideInInspector]
	public bool StageClearFlg;

    // 裏技でクリアしたフラグ
    [HideInInspector]
    public bool UrawazaFlg;
    
    // パッシブ情報
    [HideInInspector]
    public double[] Passive_Data;


    // スキン画面で選択しているエリア番号
    [HideInInspector]
    public int SelectArea;

    /// <summary>
    /// Reset to 0 in Awake.
    /// </summary>
    [HideInInspector]
    public int SelectShuukai;

    // エリアからステージ番号を得るParam。AreaToStageのAreaが0から始まる配列
    [HideInInspector]
    public int[] AreaToStage;

    /// <summary>
    /// Parallel to AreaToStage: each start is the previous start plus the previous count. For
    /// example, area 4 starts at 16 and has 5 stages, so area 5 starts at 21.
    /// </summary>
    [HideInInspector]
    public int[] AreaStageCt;

    /// <summary>
    /// Reset to false in Awake.
    /// </summary>
    [HideInInspector]
    public bool ResultNextAreaFlg;

    /// <summary>
    /// Reset to false in Awake.
    /// </summary>
    [HideInInspector]
    public bool ResultNewClearFlg;

    /// <summary>
    /// Sized to five entries in Awake, the same count as the M1 to M5 flags kept per area.
    /// </summary>
    [HideInInspector]
    public bool[] MissionClearView;

    [HideInInspector]
    public bool AreaClearFlg;

    [HideInInspector]
    public bool RareTekiDialogOn;

	// AES暗号を使用
	private AesCryptography AesClass = new AesCryptography();


    /// <summary>
    /// Unity calls Awake before Start, so GameData already exists when Start computes the passives.
    /// </summary>
    void Awake () {
        // Only the first registered instance keeps running. Any duplicate created by reloading a
        // scene destroys its own GameObject before touching shared state.
        if(this != SingletonMonoBehaviour<PlayerDataManagerScript>.Instance) {
            Destroy(this.gameObject);
            return;
        }else{
            // Keeps the instance alive across scene loads, so flags like KonkaiPoint carry from
            // gameplay into the result screens.
            DontDestroyOnLoad (this);
        }

        ZenmenKoukokuFlg = false;

		// 今回のポイントを記録
		KonkaiPoint = 0;
		MyRankingNo = 0;
		RankingKousin = false;
		StageClearFlg = false;
        UrawazaFlg = false;

        AreaToStage = new int[] { 0, 4, 8, 12, 16, 21, 26, 31, 36, 41, 46 };   // エリアから淳番で見た開始ステージ
        AreaStageCt = new int[] { 4, 4, 4, 4, 5, 5, 5, 5, 5, 5,10 };           // エリア内のステージ数
        MissionClearView = new bool[5];
		SelectArea = 0;
		SelectShuukai = 0;
        ResultNextAreaFlg = false;
        ResultNewClearFlg = false;
		
		// The tables load before DataLoad because DataLoad's debug overrides call SetItem and
		// AddItem. Those read ExItemData.param for MaxLv and ItemType.
		ExBukiData = Resources.Load("BukiData") as Entity_BukiData;
		ExSkinAnimeData = Resources.Load("SkinAnimeData") as Entity_SkinAnimeData;
        ExItemData = Resources.Load("ItemData") as Entity_ItemData;
        ExItemLvPData = Resources.Load("ItemLvPData") as Entity_ItemLvPData;

        ExPlayerStatusData = Resources.Load("PlayerStatusData") as Entity_PlayerStatusData;
        ExStageData = Resources.Load("StageData") as Entity_StageData;
        ExStageTakaraData = Resources.Load("StageTakaraData") as Entity_StageTakaraData;
        ExAreaData = Resources.Load("AreaData") as Entity_AreaData;

        // Fills GameData from disk or with defaults; every method below assumes GameData is
        // non-null after this.
        DataLoad ();
    }

	// Use this for initialization
	void Start () {
		// The five slots here match the five-entry loops in CheckNewFlg and ClearNewBadge. Each
		// run starts with no dropped skins and no new or rare marks.
		DropSkinData = new EN_ITEM_KIND[5];
		NewSkinFlg = new bool[5];
		RareDropFlg = new bool[5];
		for (int i = 0; i < 5; i++) {
            DropSkinData[i] = EN_ITEM_KIND.EN_NON_ITEM;
			NewSkinFlg[i] = false;
			RareDropFlg[i] = false;
		}
        NewItemMFlg = false;

        // Sized by the enum's max value so any EN_PASSIVE_KIND can index it. It is filled only
        // after GameData.SkinItems exists.
        Passive_Data = new double[(int)EN_PASSIVE_KIND.EN_MAX_NUM];
        SetSkinPassiveData();
    }
	
	private string getDataFileName(){

        // Unityのプライベートディレクトに保存する
        string dirPath = Application.persistentDataPath;

        // Save and load share this one fixed path, so there is a single save slot per install.
        string result = string.Format("{0}/{1}", dirPath, "PDATA.bin");

        return result;
    }

	/// <summary>
	/// Builds a complete default save and writes it at once, replacing any file already on disk.
	/// Point and ChPoint start at 0 and 100, and SkinTicket and ChSkinTicket at 0 and 100. AddPoint
	/// and the ticket methods require that pairing and repair Point or SkinTicket when it breaks.
	/// </summary>
	public void DataInit(){
        GameData = new GameDataClass(); 

        GameData.TutorialSt = 0;
        GameData.SoundMute = false;
        GameData.ReviewCt = 50;
        GameData.ZenmenKoukokuCt = 3;
        GameData.MovieKoukokuCt = 3;
        GameData.ZenmenKoukokuAdMobFlg = false;
		GameData.StageClearNo = 0;
        GameData.ZenkaiAreaNo = (int)EN_AREA_STATUS.NOT_CLEAR;
        GameData.ViewClearNo = 0;
        GameData.ExZenkaiAreaNo = (int)EN_AREA_STATUS.NOT_CLEAR;
        GameData.MaxPoint = 0;
		GameData.Point = 0;
		// Shadow copy kept equal to Point plus 100; AddPoint compares against it.
		GameData.ChPoint = 100;
        GameData.MovieMitaCt = 1;
		GameData.JumpLv = 0;
		GameData.HpLv = 0;
        GameData.LuckLv = 0;
        GameData.PlayCt = 0;
        GameData.LobiHatuOn = false;
        GameData.LobiNameInputOn = false;
        GameData.LobiName = string.Empty;
        GameData.SkinTicket = 0;
        // Shadow copy kept equal to SkinTicket plus 100; ChangeSkinTicket and SetSkinTicket
        // compare against it.
        GameData.ChSkinTicket = 100;

        GameData.HatuSoubiRL = false;
        GameData.HatuSoubiRS = false;
        GameData.HatuSoubiRD = false;
        GameData.HatuSoubiSW = false;
        GameData.HatuSoubiOY = false;
        GameData.HatuSoubiAR = false;

        //ステージ中のデス回数
        GameData.NowStageDieCt = 0;

        InitSkinItemData();
        InitSoubiSkin();

        // Each per-area array holds ten entries, all reset by the loop below.
        GameData.AreaStatus = new EN_AREA_STATUS[10];
        GameData.AreaMission = new ST_AREA_MISSION[10];
        GameData.HatuAreaStart = new bool[10];
        GameData.ChallengeNewFlg = new bool[10];
        for (int i = 0; i < 10; i++) {
            GameData.AreaStatus[i] = EN_AREA_STATUS.NOT_CLEAR;
            GameData.AreaMission[i].M1 = false;
            GameData.AreaMission[i].M2 = false;
            GameData.AreaMission[i].M3 = false;
            GameData.AreaMission[i].M4 = false;
            GameData.AreaMission[i].M5 = false;
            GameData.AreaMission[i].ClearNum = 0;
            GameData.HatuAreaStart[i] = false;
            GameData.ChallengeNewFlg[i] = false;
        }

        GameData.TwitterPresentFlg = false;

        GameData.Ranking = 0;

        // Saving here means the next DataLoad finds a file even if the game exits before any other
        // save.
        SaveData();
	}

    /// <summary>
    /// Creates one owned count per EN_ITEM_KIND value, all zero. The exceptions are the starting
    /// weapon and costume, which get 1 so the defaults set in InitSoubiSkin are owned items.
    /// </summary>
    private void InitSkinItemData()
    {
        GameData.SkinItems = new List<int>();
        for (int i = 0; i < (int)EN_ITEM_KIND.EN_ITEM_MAXNUM; i++ ) {
            GameData.SkinItems.Add(0);
        }

        // デフォルトスキンは変えちゃダメ。
        GameData.SkinItems[(int)EN_ITEM_KIND.EN_HG] = 1;
		GameData.SkinItems[(int)EN_ITEM_KIND.EN_COS_SAILOR] = 1;
    }

	private void InitSoubiSkin(){
        // デフォルト装備
		GameData.MainBuki = EN_ITEM_KIND.EN_HG;
		GameData.Sub1Buki = EN_ITEM_KIND.EN_NON_ITEM;
		GameData.Sub2Buki = EN_ITEM_KIND.EN_NON_ITEM;
		GameData.CosItem = EN_ITEM_KIND.EN_COS_SAILOR;
	}

	/// <summary>
	/// Returns false when it had to fall back to DataInit (file missing or unreadable) and true
	/// when it loaded the file. A successful load can still be followed by padding of SkinItems and
	/// by debug overrides read from GameManagerScript. Those changes are saved only in the branches
	/// that call SaveData.
	/// </summary>
	public bool DataLoad (){
		string filepath = getDataFileName();

        bool chkFile = File.Exists(filepath);
        if (chkFile == false){
			Debug.LogWarning ("ファイルなし : " + filepath);
            Debug.LogWarning("初期化する");

            DataInit();
			return false;
		}
		
        // ファイル登録
        GameDataClass wkGameData = null ;
        // DeployPlayerData returns true on failure, so true here means the file could not be used.
        bool wk_err = DeployPlayerData(filepath, ref wkGameData);

        if(wk_err == true) {
            Debug.Log("PlayerData 初期化する");
            DataInit();
            return false;
        }

        // From here on GameData is the loaded copy; wkGameData was only a holding variable for the
        // ref call.
        GameData = wkGameData;

        // A save written when the enum had fewer item kinds is padded with zeros and saved. For
        // example, a stored list of 40 counts with EN_ITEM_MAXNUM at 45 gets five zero entries
        // appended.
        if (GameData.SkinItems != null) {
            if (GameData.SkinItems.Count < (int)EN_ITEM_KIND.EN_ITEM_MAXNUM) {
                for(int i = GameData.SkinItems.Count; i< (int)EN_ITEM_KIND.EN_ITEM_MAXNUM; i++ ) {
                    GameData.SkinItems.Add(0);
                }
                SaveData();
            }
             
        }else{
            // A save with no list gets the default list rebuilt in memory, including the two
            // starting items at 1.
            InitSkinItemData();
        }


        // Sets every kind from index 1 upward through SetItem, which clamps each to its MaxLv. Any
        // kind in that range that is the ticket or point kind is routed by SetItem to
        // ChangeSkinTicket or AddPoint instead.
        if(SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_AllSkinFlg){
            Debug.LogError("スキンの数を設定するフラグが立ってるよ。絶対このまま出荷しないよ");
            for (int i = 1; i < (int)EN_ITEM_KIND.EN_ITEM_MAXNUM; i++) {
                SetItem((EN_ITEM_KIND)i, SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_AllSkinNum );
            }

            // A debug count of 0 clears every item, so the starting weapon and costume are put
            // back to 1 to keep them owned.
            if (SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_AllSkinNum == 0) {
                GameData.SkinItems[(int)EN_ITEM_KIND.EN_HG] = 1;
                GameData.SkinItems[(int)EN_ITEM_KIND.EN_COS_SAILOR] = 1;
            }

        }
        

        if (SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_ItemFlg){
            Debug.LogError("１つのスキン設定するフラグが立ってるよ。絶対このまま出荷しないよ");
            AddItem(SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_ItemKind, SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_ItemNum);
        }

		if (SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_ClearStageFlg) {
            Debug.LogError("クリアステージを設定するフラグが立ってるよ。絶対このまま出荷しないよ" );
			GameData.StageClearNo = SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_ClearStage;
            GameData.ViewClearNo = SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_ClearViewNo;
		}

        if (SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_SkinTicketFlg) {
            Debug.LogError("チケット設定するフラグが立ってるよ。絶対このまま出荷しないよ");
            // SetSkinTicket replaces the count outright and updates ChSkinTicket, unlike
            // ChangeSkinTicket, which adds.
            SetSkinTicket((long)SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_SkinTicketNum);
		}

        if (SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_PointFlg) {
            Debug.LogError("ポイント設定するフラグが立ってるよ。絶対このまま出荷しないよ");
            GameData.Point = SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_Point;
            // ChPoint is written alongside Point so the next AddPoint does not see a mismatch and
            // undo the override.
            GameData.ChPoint = SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_Point + 100;
		}

        if (SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_LvSetFlg) {
            Debug.LogError("Lv設定。絶対このまま出荷しないよ");
            GameData.HpLv = SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_HpLv;
            GameData.JumpLv = SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_JumpLv;
            GameData.LuckLv = SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_LuckLv2;
            GameData.AtkLv = SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_AtkLv;
            GameData.DefLv = SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_DefLv;
            GameData.HGLv = SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_HGLv;
            GameData.ARLv = SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_ARLv;
            GameData.RLLv = SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_RLLv;
            GameData.RSLv = SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_RSLv;
            GameData.RDLv = SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_RDLv;
            GameData.SWLv = SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_SWLv;
            GameData.OYLv = SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_OYLv;

        }


        // Writes to disk only when at least one debug override changed GameData.
        if (SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_AllSkinFlg
                || SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_ClearStageFlg
                || SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_SkinTicketFlg
                || SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_ItemFlg
                || SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_PointFlg
                || SingletonMonoBehaviour<GameManagerScript>.Instance.Deb_LvSetFlg) {

			SaveData();
		}

        return true;
    }


    /// <summary>
    /// Reads the whole file, AES-decrypts it, then MsgPack-unpacks it into a new GameDataClass. It
    /// returns true, leaving gdata null, when an IOException or FormatException is thrown.
    /// Exceptions of other types are not caught here.
    /// </summary>
    private bool DeployPlayerData(string szFile, ref GameDataClass gdata)
    {

        bool err_flg = false;
        // Cleared before the try so that a failed read never hands back a partly filled object.
        gdata = null;

        try
        {
            //============================================
            //　ファイルが改変してあったら、初期化する
            //============================================
            byte[] contentData = File.ReadAllBytes(szFile);
            // A file whose bytes were edited is expected to fail here or in Unpack, and that
            // failure leads DataLoad to reinitialize.
            byte[] decryptData = AesClass.Decrypt(contentData);

            var packer = new MsgPack.ObjectPacker();
            gdata = packer.Unpack<GameDataClass>(decryptData);
        }
        catch (IOException e)
        {
            Debug.LogError("Err = " + e.Message);
            err_flg = true;
        }
        catch (System.FormatException ex)	//改変があった場合
        {
            Debug.LogError("PlayerData FormatError: " + ex.Message);
            err_flg = true;
        }

        return err_flg;
    }

    /// <summary>
    /// Mirror of DeployPlayerData: packs GameData, encrypts it with the same AesCryptography
    /// instance and overwrites the whole file.
    /// </summary>
    public void SaveData () {
        MsgPack.ObjectPacker packer = new MsgPack.ObjectPacker();

        byte[] gdata = packer.Pack(GameData);
        byte[] encryptData = AesClass.Encrypt(gdata);

        string filepath = getDataFileName();
		File.WriteAllBytes (filepath, encryptData);
	}

    

	/// <summary>
	/// Adds num to an item's owned count. It returns true only when the count was 0 before, marking
	/// a first acquisition. Ticket and point kinds go to ChangeSkinTicket and AddPoint, and
	/// EN_NON_ITEM does nothing. For example, count 3 plus 5 with MaxLv 6 gives 8, clamped to 6. It
	/// neither saves nor recomputes Passive_Data.
	/// </summary>
	public bool AddItem(EN_ITEM_KIND item, long num){
        // 新しいスキン獲得時に立つフラグ用
		bool ret = false;
        // スキンは布と同じように０番から始めるていで管理

		if (item == EN_ITEM_KIND.EN_ITEM_TICKET){
			ChangeSkinTicket(num);
		}else if (item == EN_ITEM_KIND.EN_ITEM_POINT) {
            AddPoint(num);
        }else if (item != EN_ITEM_KIND.EN_NON_ITEM){
            if(GameData.SkinItems[(int)item] == 0){
                ret = true;
			}
            GameData.SkinItems[(int)item] += (int)num;
			int Max = ExItemData.param[(int)item].MaxLv;
            if(GameData.SkinItems[(int)item] > Max ){
                GameData.SkinItems[(int)item] = Max;
            }
            CheckBukiSoubi(item);
		}

		return ret;
	}

	/// <summary>
	/// Same as AddItem but assigns the count instead of adding to it. The ticket and point kinds
	/// still add num rather than set it. The return value still reports whether the previous count
	/// was 0.
	/// </summary>
	public bool SetItem(EN_ITEM_KIND item, long num)
    {
        // 新しいスキン獲得時に立つフラグ用
        bool ret = false;

        // スキンは布と同じように０番から始めるていで管理
        if (item == EN_ITEM_KIND.EN_ITEM_TICKET) {
            ChangeSkinTicket(num);
        } else if (item == EN_ITEM_KIND.EN_ITEM_POINT) {
            AddPoint(num);
        } else if (item != EN_ITEM_KIND.EN_NON_ITEM) {
            if(GameData.SkinItems[(int)item] == 0){
                ret = true;
            }

            GameData.SkinItems[(int)item] = (int)num;
            int Max = ExItemData.param[(int)item].MaxLv;
            if(GameData.SkinItems[(int)item] > Max ){
                GameData.SkinItems[(int)item] = Max;
            }
            CheckBukiSoubi(item);
        }

        return ret;
    }

    /// <summary>
    /// Auto-equips a newly added sub-weapon. If Sub1Buki is empty the item goes there. Otherwise it
    /// goes to Sub2Buki only when that slot is empty and the item's type differs from Sub1Buki's
    /// type. When both slots are filled, or the item is not one of the listed types, equipment is
    /// left alone.
    /// </summary>
    private void CheckBukiSoubi(EN_ITEM_KIND item)
    {
        // 追加した武器が上手いこと装備できてるか確認
        switch (ExItemData.param[(int)item].ItemType) {

            // 装備１２に付けられる武器
            case EN_ITEM_TYPE.EN_AR_TYPE:
            case EN_ITEM_TYPE.EN_OY_TYPE:
            case EN_ITEM_TYPE.EN_RS_TYPE:
            case EN_ITEM_TYPE.EN_RD_TYPE:
            case EN_ITEM_TYPE.EN_SW_TYPE:
            case EN_ITEM_TYPE.EN_RL_TYPE:
                if (GameData.Sub1Buki == EN_ITEM_KIND.EN_NON_ITEM) {
                    GameData.Sub1Buki = item;
                } else if (GameData.Sub2Buki == EN_ITEM_KIND.EN_NON_ITEM) {
                    if (ExItemData.param[(int)GameData.Sub1Buki].ItemType != ExItemData.param[(int)item].ItemType) {
                        GameData.Sub2Buki = item;
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Adds sp to Point, which may be negative. It first checks that Point equals ChPoint minus
    /// 100. On a mismatch it logs and restores Point from ChPoint, so ChPoint is the value trusted.
    /// For example, with Point 50, ChPoint 150 and sp -80, the result -30 clamps to 0 and ChPoint
    /// becomes 100.
    /// </summary>
    public void AddPoint(decimal sp)
    {
        // ポイントの足し算をしたら、表示用のポイントを１００付け足す
        if (GameData.Point != GameData.ChPoint - 100)
        {
            Debug.LogError("ポイントデータが変になったよ");
            GameData.Point = GameData.ChPoint - 100;
        }

        GameData.Point += sp;
        if(sp >= 0)
        {
            // Upper clamp only runs for non-negative sp and lower clamp only for negative sp, so
            // each direction checks the bound it could cross.
            if (GameData.Point > 999999999999999999999999999m)
            {
                Debug.LogError("ポイントの最大を超えたよ");
                GameData.Point = 999999999999999999999999999m;
            }
        }else if(sp < 0)
        {
            if (GameData.Point < 0)
            {
                Debug.LogError("ポイントの最小を超えたよ");
                GameData.Point = 0;
            }
        }
        // Re-establishes the Point plus 100 pairing after every change, including the clamped
        // cases.
        GameData.ChPoint = GameData.Point + 100;
    }

    private void readCSVData(string filename)
    {
    }

    /// <summary>
    /// Rebuilds Passive_Data from scratch each call. Multiplier kinds start at 1 and additive kinds
    /// at 0. Then each item with a nonzero count contributes through SetSkinPassiveNum. It must be
    /// called again after counts or equipment change, because SetPlayerData reads Passive_Data as
    /// it stands.
    /// </summary>
    public void SetSkinPassiveData()
    {
        int ItemNum = GameData.SkinItems.Count;

        // 全部１で初期化する
        for(int i = 0; i < Passive_Data.Length; i++) {
            // 1 is the neutral value for the multiplier kinds applied with *= in
            // SetSkinPassiveNum.
            Passive_Data[i] = 1;
        }
        // 加算するタイプは０に初期化する
        Passive_Data[(int)EN_PASSIVE_KIND.EN_JUMPCT_UP] = 0;
        // These two start at 0 because jump-count passives are summed and the no-passive slot is
        // never a factor.
        Passive_Data[(int)EN_PASSIVE_KIND.EN_NON_PASSIVE] = 0;


        // Iterates SkinItems.Count and reads ExItemData.param at the same index, which relies on
        // the table having a row for every stored count.
        for (int i=0;i<ItemNum;i++){
			if (GameData.SkinItems[i] > 0){
				SetSkinPassiveNum(ExItemData.param[i],GameData.SkinItems[i]);
			}
		}
	}

	/// <summary>
	/// Only non-weapon items, or weapons currently in the main or a sub slot, apply their passive.
	/// Jump count adds DefaultNum, HP view is set to 1, and every other kind multiplies by
	/// DefaultNum + UpNum × (count − 1). For example, DefaultNum 1.1, UpNum 0.05 and count 3 give
	/// 1.2, and two such items stack to 1.44.
	/// </summary>
	private void SetSkinPassiveNum(Entity_ItemData.Param para,int num){
        if (para.BukiKind == EN_BUKI_KIND.EN_BUKI_NON || para.ID == GameData.MainBuki || para.ID == GameData.Sub1Buki || para.ID == GameData.Sub2Buki){
            switch (para.PassiveKind) {
                case EN_PASSIVE_KIND.EN_JUMPCT_UP:
                    Passive_Data[(int)para.PassiveKind] += para.DefaultNum;
                    break;
                case EN_PASSIVE_KIND.EN_HP_VIEW:
                    Passive_Data[(int)para.PassiveKind] = 1;
                    break;
                case EN_PASSIVE_KIND.EN_NON_PASSIVE:
                    break;
                default:
                    Passive_Data[(int)para.PassiveKind] *= (para.DefaultNum + para.UpNum * (num - 1));
                    break;
            }
            
        }            
	}

	/// <summary>
	/// Adds ad_ct to the ticket count after the same shadow check AddPoint uses, restoring
	/// SkinTicket from ChSkinTicket on a mismatch. The sum is computed as a signed long and clamped
	/// to 0 through 100,000,000 before being stored back as unsigned. For example, 30 tickets minus
	/// 50 gives 0, not a wrapped value.
	/// </summary>
	public void ChangeSkinTicket(long ad_ct){
		// 現在のチケット数が異常だった場合＆１００を足してない遊び心のない修正済み他のチケット増減はしない
        if (GameData.SkinTicket != GameData.ChSkinTicket - 100){
            Debug.LogError("チケット数異常");
            // ChSkinTicket is treated as the reference value, so SkinTicket is rebuilt from it.
            GameData.SkinTicket = GameData.ChSkinTicket - 100ul;
		}
		
		long wkct = (long)GameData.SkinTicket;
		wkct += ad_ct;
        // 壊れないようにしておく
        if (wkct < 0){
            wkct = 0;
        } else if (wkct > 100000000L) {
            wkct = 100000000L;
        }


        GameData.SkinTicket = (ulong)wkct;
        GameData.ChSkinTicket = GameData.SkinTicket + 100ul;
	}	

    /// <summary>
    /// Assigns rather than adds, clamping to the same 0 through 100,000,000 range and keeping
    /// ChSkinTicket at the count plus 100.
    /// </summary>
    public void SetSkinTicket(long set_ct)
    {
        // 現在のチケット数が異常だった場合＆１００を足してない遊び心のない修正済み他のチケット増減はしない
        if (GameData.SkinTicket != GameData.ChSkinTicket - 100) {
            Debug.LogError("チケット数異常");
            GameData.SkinTicket = GameData.ChSkinTicket - 100ul;
        }

        if (set_ct < 0) {
            set_ct = 0;
        } else if (set_ct > 100000000L) {
            set_ct = 100000000L;
        }


        GameData.SkinTicket = (ulong)set_ct;
        GameData.ChSkinTicket = GameData.SkinTicket + 100ul;
    }


    /// <summary>
    /// Fills the caller's ST_PlayerData from the current levels and Passive_Data, so Start must
    /// have run. HP is the table HP at HpLv times the max-HP multiplier, truncated to int. It
    /// writes BukiKind, BukiType and the per-slot arrays at indexes 0 and 1, so those arrays must
    /// already hold at least two entries.
    /// </summary>
    public void SetPlayerData(ref ST_PlayerData PlayerData)
    {
        //HP
        PlayerData.HpNum = (int)(ExPlayerStatusData.param[GameData.HpLv].HpNum * Passive_Data[(int)EN_PASSIVE_KIND.EN_MAXHP_UP]);

        // The jump passive is additive, so its summed value is rounded and added to the table's
        // jump count rather than multiplied.
        PlayerData.JumpCt = ExPlayerStatusData.param[GameData.JumpLv].JumpNum + Mathf.RoundToInt((float)Passive_Data[(int)EN_PASSIVE_KIND.EN_JUMPCT_UP]);

        PlayerData.LuckLv = GameData.LuckLv;

        PlayerData.CosItem = GameData.CosItem;

        //防御力
        PlayerData.Def = (ulong)(ExPlayerStatusData.param[GameData.DefLv].DefNum * Passive_Data[(int)EN_PASSIVE_KIND.EN_DEF_UP]);

        //バトル時のATK計算

        // メイン武器の計算
        Entity_ItemData.Param wk_eip = ExItemData.param[(int)GameData.MainBuki];
        // ExBukiData is indexed by the item's BukiKind, not by the item kind itself.
        Entity_BukiData.Param wk_ebp = ExBukiData.param[(int)wk_eip.BukiKind];

        double atknum = ExPlayerStatusData.param[GameData.AtkLv].AtkNum;
        atknum *= Passive_Data[(int)EN_PASSIVE_KIND.EN_ATK_UP];

        // atknum already includes the attack passive and is shared by all three weapon calls.
        ReqBukiAtkBai(wk_eip, wk_ebp, GameData.MainBuki, atknum, ref PlayerData);

        PlayerData.HGKind = wk_ebp.BukiKind;

        // 補助武器1の情報
        wk_eip = ExItemData.param[(int)GameData.Sub1Buki];
        // An empty sub slot still reads the table row for EN_NON_ITEM, since Sub1Buki is used as
        // an index.
        wk_ebp = ExBukiData.param[(int)wk_eip.BukiKind];
        PlayerData.BukiKind[0] = wk_eip.BukiKind;
        PlayerData.BukiType[0] = (EN_BUKI_TYPE)wk_eip.ItemType;
        ReqBukiAtkBai(wk_eip, wk_ebp, GameData.Sub1Buki, atknum, ref PlayerData ,0);

        // 補助武器2の情報
        wk_eip = ExItemData.param[(int)GameData.Sub2Buki];
        wk_ebp = ExBukiData.param[(int)wk_eip.BukiKind];
        PlayerData.BukiKind[1] = wk_eip.BukiKind;
        PlayerData.BukiType[1] = (EN_BUKI_TYPE)wk_eip.ItemType;
        ReqBukiAtkBai(wk_eip, wk_ebp, GameData.Sub2Buki, atknum, ref PlayerData, 1);

    }

    /// <summary>
    /// The weapon multiplier runs linearly from MinAtkBai by (count − 1) / MaxLv. With Min 1.0, Max
    /// 2.0, MaxLv 5 and count 5, it is 1 + 1 × 4/5 = 1.8, and count 1 gives exactly MinAtkBai. Each
    /// branch uses its own weapon level and passive, and an item type that matches no branch leaves
    /// pdata unchanged for that slot.
    /// </summary>
    private void ReqBukiAtkBai(Entity_ItemData.Param en_item, Entity_BukiData.Param en_buki, EN_ITEM_KIND item, double atknum,ref ST_PlayerData pdata ,int subno = 0 )
    {
        float ct = GameData.SkinItems[(int)item];
        float max = en_item.MaxLv;
        double atk_bai = ( en_buki.MinAtkBai + ( (en_buki.MaxAtkBai - en_buki.MinAtkBai) * ((ct-1) / max) ) );

        double buki_damage;
        if(en_item.ItemType == EN_ITEM_TYPE.EN_HG_TYPE) {
            buki_damage = ExPlayerStatusData.param[GameData.HGLv].HGDamage * atk_bai * Passive_Data[(int)EN_PASSIVE_KIND.EN_HG_UP];
            // The main slot writes HGDamage instead of the per-slot arrays, so subno is not used
            // for it.
            pdata.HGDamage = atknum * buki_damage;
        }else if (en_item.ItemType == EN_ITEM_TYPE.EN_AR_TYPE) {
            buki_damage = ExPlayerStatusData.param[GameData.ARLv].ARDamage * atk_bai * Passive_Data[(int)EN_PASSIVE_KIND.EN_AR_UP];
            pdata.BukiDamage[subno] = atknum * buki_damage;
            // The unused side values are zeroed so figures from a weapon previously in this slot
            // do not carry over in the reused struct.
            pdata.DSubNum1[subno] = 0;
            pdata.DSubNum2[subno] = 0;
            pdata.ISubNum[subno] = 0;
            pdata.MaxTamaNum[subno] = (int)ExPlayerStatusData.param[GameData.ARLv].ARMaxTama;
        } else if(en_item.ItemType == EN_ITEM_TYPE.EN_RL_TYPE){
            buki_damage = ExPlayerStatusData.param[GameData.RLLv].RLDamage * atk_bai * Passive_Data[(int)EN_PASSIVE_KIND.EN_RL_UP];
            pdata.BukiDamage[subno] = atknum * buki_damage;
            pdata.DSubNum1[subno] = 0;
            pdata.DSubNum2[subno] = 0;
            pdata.ISubNum[subno] = 0;
            pdata.MaxTamaNum[subno] = (int)ExPlayerStatusData.param[GameData.RLLv].RLMaxTama;
        } else if (en_item.ItemType == EN_ITEM_TYPE.EN_RS_TYPE) {
            buki_damage = ExPlayerStatusData.param[GameData.RSLv].RSDamage * atk_bai * Passive_Data[(int)EN_PASSIVE_KIND.EN_RS_UP];
            pdata.BukiDamage[subno] = atknum * buki_damage;
            pdata.DSubNum1[subno] = ExPlayerStatusData.param[GameData.RSLv].RSDef;
            pdata.DSubNum2[subno] = 0;
            pdata.ISubNum[subno] = 0;
            pdata.MaxTamaNum[subno] = (int)ExPlayerStatusData.param[GameData.RSLv].RSMaxTama;
        } else if (en_item.ItemType == EN_ITEM_TYPE.EN_RD_TYPE) {
            buki_damage = ExPlayerStatusData.param[GameData.RDLv].RDDamage * atk_bai * Passive_Data[(int)EN_PASSIVE_KIND.EN_RD_UP];
            pdata.BukiDamage[subno] = atknum * buki_damage;
            pdata.DSubNum1[subno] = 0;
            pdata.DSubNum2[subno] = 0;
            pdata.ISubNum[subno] = (int)ExPlayerStatusData.param[GameData.RDLv].RDAtkCt;
            pdata.MaxTamaNum[subno] = (int)ExPlayerStatusData.param[GameData.RDLv].RDMaxTama;
        } else if (en_item.ItemType == EN_ITEM_TYPE.EN_SW_TYPE) {
            buki_damage = ExPlayerStatusData.param[GameData.SWLv].SWDamage * atk_bai* Passive_Data[(int)EN_PASSIVE_KIND.EN_SW_UP];
            pdata.BukiDamage[subno] = atknum * buki_damage;
            pdata.DSubNum1[subno] = 0;
            pdata.DSubNum2[subno] = 0;
            pdata.ISubNum[subno] = 0;
            pdata.MaxTamaNum[subno] = (int)ExPlayerStatusData.param[GameData.SWLv].SWMaxTama;
        } else if (en_item.ItemType == EN_ITEM_TYPE.EN_OY_TYPE) {
            // This type takes no part in the attack formula. It uses neither atknum nor atk_bai,
            // and it stores attack-up, defence-up and time values scaled by its own passives.
            pdata.BukiDamage[subno] = ExPlayerStatusData.param[GameData.OYLv].OYAtkUp * Passive_Data[(int)EN_PASSIVE_KIND.EN_OY_UP];
            pdata.DSubNum1[subno] = ExPlayerStatusData.param[GameData.OYLv].OYDefUp * Passive_Data[(int)EN_PASSIVE_KIND.EN_OY_UP];
            pdata.DSubNum2[subno] = ExPlayerStatusData.param[GameData.OYLv].OYTime * Passive_Data[(int)EN_PASSIVE_KIND.EN_OY_TIME_UP];
            pdata.ISubNum[subno] = 0;
            pdata.MaxTamaNum[subno] = 1;
        }
    }

	//ポイントで強化できるものに買えるだけのポイントがあった場合、渡したゲームオブジェクトを表示する
	public void CheckStoreNew(GameObject badge_obj){
        //プレイヤー系
        long chk_p = ExPlayerStatusData.param[GameData.AtkLv].AtkPoint;
        // Shows badge_obj as soon as one upgrade's cost at the current level is at or below Point,
        // and hides it when none is. A cost of -1 never counts as affordable. Player stats and the
        // handgun are always checked, and each other weapon type only when CheckPlayerItem finds
        // an owned item of that type.
        if(chk_p <= GameData.Point && chk_p != -1){
			badge_obj.SetActive(true);
			return;
		}
        chk_p = ExPlayerStatusData.param[GameData.DefLv].DefPoint;
        if (chk_p <= GameData.Point && chk_p != -1) {
            badge_obj.SetActive(true);
            return;
        }
        chk_p = ExPlayerStatusData.param[GameData.JumpLv].JumpNumPoint;
        if (chk_p <= GameData.Point && chk_p != -1) {
            badge_obj.SetActive(true);
            return;
        }
        chk_p = ExPlayerStatusData.param[GameData.HpLv].HpNumPoint;
        if (chk_p <= GameData.Point && chk_p != -1) {
            badge_obj.SetActive(true);
            return;
        }
        chk_p = ExPlayerStatusData.param[GameData.LuckLv].LuckPoint;
        if (chk_p <= GameData.Point && chk_p != -1) {
            badge_obj.SetActive(true);
            return;
        }
        // ハンドジャンル
        chk_p = ExPlayerStatusData.param[GameData.HGLv].HGPoint;
        if (chk_p <= GameData.Point && chk_p != -1) {
            badge_obj.SetActive(true);
            return;
        }

        // その他の武器
        if (CheckPlayerItem(EN_ITEM_TYPE.EN_AR_TYPE)) {
            chk_p = ExPlayerStatusData.param[GameData.ARLv].ARPoint;
            if (chk_p <= GameData.Point && chk_p != -1) {
                badge_obj.SetActive(true);
                return;
            }
        }

        if (CheckPlayerItem(EN_ITEM_TYPE.EN_RL_TYPE)) {
            chk_p = ExPlayerStatusData.param[GameData.RLLv].RLPoint;
            if (chk_p <= GameData.Point && chk_p != -1) {
                badge_obj.SetActive(true);
                return;
            }
        }

        if (CheckPlayerItem(EN_ITEM_TYPE.EN_RS_TYPE)) {
            chk_p = ExPlayerStatusData.param[GameData.RSLv].RSPoint;
            if (chk_p <= GameData.Point && chk_p != -1) {
                badge_obj.SetActive(true);
                return;
            }
        }

        if (CheckPlayerItem(EN_ITEM_TYPE.EN_RD_TYPE)) {
            chk_p = ExPlayerStatusData.param[GameData.RDLv].RDPoint;
            if (chk_p <= GameData.Point && chk_p != -1) {
                badge_obj.SetActive(true);
                return;
            }
        }

        if (CheckPlayerItem(EN_ITEM_TYPE.EN_SW_TYPE)) {
            chk_p = ExPlayerStatusData.param[GameData.SWLv].SWPoint;
            if (chk_p <= GameData.Point && chk_p != -1) {
                badge_obj.SetActive(true);
                return;
            }
        }

        if (CheckPlayerItem(EN_ITEM_TYPE.EN_OY_TYPE)) {
            chk_p = ExPlayerStatusData.param[GameData.OYLv].OYPoint;
            if (chk_p <= GameData.Point && chk_p != -1) {
                badge_obj.SetActive(true);
                return;
            }
        }

        badge_obj.SetActive(false);

    }

    /// <summary>
    /// Linear scan for any item with a nonzero count whose table row has the given type.
    /// </summary>
    public bool CheckPlayerItem(EN_ITEM_TYPE itype)
    {
        int wkNum = GameData.SkinItems.Count;

        for (int i = 0; i < wkNum; i++) {
            if (GameData.SkinItems[i] != 0) {
                if (ExItemData.param[i].ItemType == itype) {
                    return true;
                }
            }
        }
        return false;
    }

	/// <summary>
	/// The badge stays hidden while StageClearNo is below 2, whatever the new flags say.
	/// </summary>
	public void CheckNewBadge(GameObject newbadege){

        if (GameData.StageClearNo < 2){
			newbadege.SetActive (false);
			return;
		}


		if (CheckNewFlg () == false) {
			newbadege.SetActive (false);
		} else {
			newbadege.SetActive (true);
		}

	}


	/// <summary>
	/// True when a new item was flagged or any of the five drop slots is marked new.
	/// </summary>
	public bool CheckNewFlg(){
        // 新しいスキンがでたよ
        if (NewItemMFlg) {
            return true;
        }

		for (int i = 0; i < 5; i++) {
			if (NewSkinFlg [i] == true) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Resets every new mark; gobj may be null when only the flags need clearing.
	/// </summary>
	public void ClearNewBadge(GameObject gobj) {
		for (int i = 0; i < 5; i++) {
			NewSkinFlg [i] = false;
		}
        NewItemMFlg = false;


		if (gobj != null) {
			gobj.SetActive (false);
		}
	}

	/// <summary>
	/// Returns the EN_BUKI_NO value of the first equipped sub-weapon type whose first-equip flag is
	/// still false. The order is RL, RS, RD, SW, AR, then OY, and it returns 0 when none qualifies.
	/// Both sub slots are looked up in ExItemData, so empty slots read the EN_NON_ITEM row.
	/// </summary>
	public int CheckHatuBuki(){

		EN_ITEM_TYPE	type1;
		EN_ITEM_TYPE	type2;

		type1 = ExItemData.param[(int)(GameData.Sub1Buki)].ItemType;
		type2 = ExItemData.param[(int)(GameData.Sub2Buki)].ItemType;

		// 初めてのリロード装備
		if (GameData.HatuSoubiRL == false) {
            if (type1 == EN_ITEM_TYPE.EN_RL_TYPE || type2 == EN_ITEM_TYPE.EN_RL_TYPE) {
                return (int)EN_BUKI_NO.EN_RL_NO;
			}
		}
		
		// 初めてのリボルバー装備
		if (GameData.HatuSoubiRS == false) {
            if (type1 == EN_ITEM_TYPE.EN_RS_TYPE || type2 == EN_ITEM_TYPE.EN_RS_TYPE) {
                return (int)EN_BUKI_NO.EN_RS_NO;
			}
		}
		
		// 初めてのロケットランチャー装備
		if (GameData.HatuSoubiRD == false) {
            if (type1 == EN_ITEM_TYPE.EN_RD_TYPE || type2 == EN_ITEM_TYPE.EN_RD_TYPE) {
                return (int)EN_BUKI_NO.EN_RD_NO;
			}
		}
		
		// 初めてのソードオフ装備
		if (GameData.HatuSoubiSW == false) {
            if (type1 == EN_ITEM_TYPE.EN_SW_TYPE || type2 == EN_ITEM_TYPE.EN_SW_TYPE) {
                return (int)EN_BUKI_NO.EN_SW_NO;
			}
		}
		
		// 初めての女神の鎧装備
		if (GameData.HatuSoubiAR == false) {
            if (type1 == EN_ITEM_TYPE.EN_AR_TYPE || type2 == EN_ITEM_TYPE.EN_AR_TYPE) {
                return (int)EN_BUKI_NO.EN_AR_NO;
			}
		}
		
		// 初めてのオーガの指装備
		if (GameData.HatuSoubiOY == false) {
            if (type1 == EN_ITEM_TYPE.EN_OY_TYPE || type2 == EN_ITEM_TYPE.EN_OY_TYPE) {
                return (int)EN_BUKI_NO.EN_OY_NO;
			}
		}

		return 0;
	}

    // 初装備フラグを立てる
    public void SetHatuBukiFlg(int hatubuki_no)
    {
        // Expects a value from CheckHatuBuki; each check stands alone, so 0 or an unknown number
        // sets nothing. The flag reaches disk only with a later SaveData.
        if ( hatubuki_no == (int)EN_BUKI_NO.EN_RL_NO) {
            GameData.HatuSoubiRL = true;
        }
        if (hatubuki_no == (int)EN_BUKI_NO.EN_RS_NO) {
            GameData.HatuSoubiRS = true;
        }
        if (hatubuki_no == (int)EN_BUKI_NO.EN_RD_NO) {
            GameData.HatuSoubiRD = true;
        }
        if (hatubuki_no == (int)EN_BUKI_NO.EN_SW_NO) {
            GameData.HatuSoubiSW = true;
        }
        if (hatubuki_no == (int)EN_BUKI_NO.EN_OY_NO) {
            GameData.HatuSoubiOY = true;
        }
        if (hatubuki_no == (int)EN_BUKI_NO.EN_AR_NO) {
            GameData.HatuSoubiAR = true;
        }
    }

	/// <summary>
	/// Returns the icon of the first item row with this BukiKind, or an empty string when no row
	/// matches.
	/// </summary>
	public string GetBukiIconName(EN_BUKI_KIND bkind){
		for(int i=0;i<ExItemData.param.Count;i++){
			if(ExItemData.param[i].BukiKind == bkind ){
				return ExItemData.param[i].IconName;
			}
		}
		return "";
	}

    /// <summary>
    /// Fixed names for the revolver kinds; any other kind gets an empty string.
    /// </summary>
    public string RSAnimaName( EN_BUKI_KIND bkind)
    {
        if (bkind == EN_BUKI_KIND.EN_RS_1 || bkind == EN_BUKI_KIND.EN_RS_2 || bkind == EN_BUKI_KIND.EN_RS_3) {
            return "icon_HG2";
        }else if (bkind == EN_BUKI_KIND.EN_RS_GOLD) {
            return "icon_HG2_gold";
        }else if (bkind == EN_BUKI_KIND.EN_RS_REVOLVER) {
            return "icon_HG2_revolver";
        }

        return "";
    }

}
