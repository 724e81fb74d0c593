/*
 * Tracks one wave of enemies for the StageControllerScript on its parent. WaveTekiInit shows the
 * wave and, when a rare enemy is set, rebuilds the enemy list with a chance of adding it. It then
 * initialises each enemy. While the game is in RUN_START, RUN or RUN_END, Update polls enemy
 * statuses every 0.1 s. It switches the game to RUN_END once every enemy is at DIE or later, and
 * tells the controller once every enemy is DESTROY. ReqTekiPos reports the leftmost enemy still
 * alive.
 */
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

public class WaveObjScript : MonoBehaviour {
    public List<GameObject> TekiObj; //1ウェーブで扱う敵
    public GameObject RareTekiObj;
    /// <summary>
    /// Percent chance out of 100, multiplied by the player's rare-monster passive value before the
    /// roll.
    /// </summary>
    public float RareTekiKakuritu = 2.5f; //レア敵が出る可能性

    private List<TekiScript> TekiSc; //1ウェーブで扱う敵のスクリプト
    private int TekiCt; //敵の数
    private float MsTimeCt; //ミスカウント
    private StageControllerScript StageCtlSc; 
    private bool ZenmetuFlg;
    private bool StageClearFlg;


    void Awake()
    {
        MsTimeCt = 0f;
        TekiCt = TekiObj.Count;
        TekiSc = new List<TekiScript>();
        for(int i = 0;i < TekiCt; i++)
        {
            TekiSc.Add(TekiObj[i].GetComponent<TekiScript>());
        }

        //全滅判定しに行くお
        StageCtlSc = this.gameObject.transform.parent.gameObject.GetComponent<StageControllerScript>();

        ZenmetuFlg = false;
        StageClearFlg = false;
    }


    // Update is called once per frame
    void Update ()
    {
        if(RunGameManager.Instance.Status != EN_GAME_STATUS.RUN && RunGameManager.Instance.Status != EN_GAME_STATUS.RUN_START
            && RunGameManager.Instance.Status != EN_GAME_STATUS.RUN_END)
        {
            return;
        }

        if(ZenmetuFlg == false)
        {
            MsTimeCt += Time.deltaTime;
            if (MsTimeCt >= 0.1f)
            {
                bool zenmetu_flg = true;
                bool clear_flg = true;
                for (int i = 0; i < TekiCt; i++)
                {
                    if (TekiSc[i].Teki_Status != EN_TEKI_STATUS.DESTROY)
                    {
                        zenmetu_flg = false;
                    }
                    if(TekiSc[i].Teki_Status < EN_TEKI_STATUS.DIE)
                    {
                        clear_flg = false;
                        break;
                    }
                }
                // StageClearFlg makes the RUN_END switch happen once per wave, even though checks
                // keep running until wipe-out.
                if(StageClearFlg == false && clear_flg == true)
                {
                    StageClearFlg = true;
                    RunGameManager.Instance.SetStatus(EN_GAME_STATUS.RUN_END);
                }
                if (zenmetu_flg == true)
                {
                    StageCtlSc.NowWaveTekiZenmetu();
                    ZenmetuFlg = true;
                }

                // Subtracting instead of zeroing keeps the 0.1 s cadence when a frame runs long.
                MsTimeCt -= 0.1f;
            }
        }

    }
    public void WaveTekiInit(int shukai,bool lastwave,int stageno)
    {
        MsTimeCt = 0f;
        ZenmetuFlg = false;
        StageClearFlg = false;

        WaveOnOff(true);

        TekiCt = TekiObj.Count;

        Debug.Log("WaveTekiInit stageno = " + stageno);
        Debug.Log("RareTekiObj = " + RareTekiObj);
        if(RareTekiObj != null)
        {
            TekiSc.Clear();

            for (int i = 0; i < TekiCt; i++)
            {
                TekiSc.Add(TekiObj[i].GetComponent<TekiScript>());
            }


            // The rare roll happens only while TakaraCt is below 5. For example, a chance of 2.5
            // with a passive value of 2 means a roll under 5 out of 100 adds the rare enemy.
            if (RunGameManager.Instance.TakaraCt < 5)
            {
                float rare_rnd = Random.Range(0f, 100f);

                //レア敵を出現率を、消費肉管理人で増やすことが出来る
                if (rare_rnd < RareTekiKakuritu * (float)SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.Passive_Data[(int)EN_PASSIVE_KIND.EN_RAREMONS_KAKU_UP])
                {
                    TekiSc.Add(RareTekiObj.GetComponent<TekiScript>());
                }
            }
            // The count includes the rare enemy, so Update and ReqTekiPos also track it. Without a
            // RareTekiObj, the list built in Awake is kept.
            TekiCt = TekiSc.Count;
        }

        //敵を初期化
        for (int i = 0; i < TekiCt; i++)
        {
            TekiSc[i].InitTeki(shukai, stageno);
        }
    }
    public void WaveOnOff(bool tb)
    {
        if(tb == true)
        {
            this.gameObject.transform.localPosition = Vector3.zero;
        }
        else
        {
            // An inactive wave is also parked 30 units to the right of its parent.
            this.gameObject.transform.localPosition = new Vector3(30f, 0f, 0f);
        }
        this.gameObject.SetActive(tb);
    }

    //見てる敵を見て、先頭の敵の位置を返す
    public bool ReqTekiPos(ref float fx,ref float fy)
    {
        bool flg = false;
        // Starting at 10 means only enemies left of x = 10 qualify. The smallest x wins: with
        // living enemies at 4 and 7, fx becomes 4. fx and fy are left untouched when the method
        // returns false.
        float far = 10f;

        for (int i = 0; i < TekiCt; i++)
        {
            //倒されていない敵

            if (TekiSc[i].Teki_Status < EN_TEKI_STATUS.DIE)
            {
                if (TekiSc[i].gameObject.transform.position.x < far)
                {
                    fx = TekiSc[i].gameObject.transform.position.x;
                    fy = TekiSc[i].gameObject.transform.position.y;
                    far = fx;
                    flg = true;
                }
            }
        }

        return flg;

    }
}
