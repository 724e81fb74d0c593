/*
 * Moves an enemy projectile and applies its hit. SetTamaData must be called first to set
 * direction, speed, damage and movement mode. Update then bends or flips the velocity, and
 * destroys the shot on a stage change or when its shooter has died. It also releases held shots
 * when their time runs out or the player comes level with them. FixedUpdate adds velocity times
 * speed times the frame time to the position. On touching a Player-tagged object with a Jumper it
 * deals AtkBai times Atk through RunGameManager unless that Jumper is invincible, and then
 * destroys itself either way.
 */
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;
using MoreMountains.Tools;

public class TekiTamaScript : MonoBehaviour
{
    private Vector3 Speed_vec;
    [SerializeField]
    private float Speed = 2f;
    private Vector3 Speed_DownVec;

    private bool ColliderOnFlg;
    private bool GizaGizaFlg;
    private bool UpFlg;
    private float YTimeCt;
    private bool HoubutuFlg;
    private double Atk;
    public double AtkBai = 1;
    private EN_TAMADOUSA TamaDousa;
    private float AutoMoveTime;
    public bool BlockFlg;
    private TekiScript TekiSc;


    public void SetTamaData(GameObject teki_obj,Vector3 sp_vec,float sp,double atknum,bool collider_on = true,
        bool gizagiza = false,EN_TAMADOUSA dousa = EN_TAMADOUSA.NON,float auto_time = 0f, bool houbutu = false)
    {
        //敵のステータスを取っておく＞＜
        if(teki_obj != null)
            TekiSc = teki_obj.GetComponent<TekiScript>();
        else
            TekiSc = null;

        Speed_vec = sp_vec;
        Speed = sp;
        ColliderOnFlg = collider_on;
        GizaGizaFlg = gizagiza;
        Atk = atknum;
        TamaDousa = dousa;
        HoubutuFlg = houbutu;
        // Zigzag setup picks a random first direction and a 0.2 s flip timer. The vertical speed
        // is twice the horizontal magnitude: for example, sp_vec (-1,0,0) gives Speed_vec (-1,2,0)
        // and Speed_DownVec (-1,-2,0).
        if (GizaGizaFlg)
        {
            int rnd = Random.Range(0, 2);
            if(rnd == 0)
            {
                UpFlg = true;
            }
            else
            {
                UpFlg = false;
            }
            YTimeCt = 0.2f;
            Vector3 svv = Speed_vec;
            svv.y = Mathf.Abs(Speed_vec.x) * 2f;
            Speed_vec = svv;

            svv.y *= -1f;
            Speed_DownVec = svv;
        }

        //動きを制御したいとき
        if(dousa == EN_TAMADOUSA.LINE || dousa == EN_TAMADOUSA.PLAYER || dousa == EN_TAMADOUSA.WAIT)
        {
            // Held modes switch off the timed self-destruct and MovingObject so the shot stays put
            // until Update releases it. AutoMoveTime is the longest it can be held.
            if( GetComponent<destroyThisTimed>() != null)
            {
                GetComponent<destroyThisTimed>().enabled = false;
                
            }
            if (GetComponent<MovingObject>() != null)
            {
                GetComponent<MovingObject>().enabled = false;
            }
            AutoMoveTime = auto_time;
        }

    }

    // 3Dの場合はOnTriggerEnter、2DはOnTriggerEnter2D
    void OnTriggerEnter2D(Collider2D other)
    {
        // With collider_on false the shot passes through players and TamaDestroyTag objects alike.
        if (!ColliderOnFlg)
            return;

        // もしぶつかった相手がプレイヤーだったら
        if (other.gameObject.CompareTag("Player"))
        {
            Jumper jm = other.gameObject.GetComponent<Jumper>();
            if(jm == null)
            {
                return;
            }
            if (jm.GetMutekiFlg() == false)
            {

                RunGameManager.Instance.KillCharacter(jm,AtkBai * Atk, false, false);

            }
            Destroy(this.gameObject);
        }
        else if(other.gameObject.CompareTag("TamaDestroyTag"))
        {
            Destroy(this.gameObject);
        }
    }

    void Update()
    {

        if (HoubutuFlg)
        {
            Debug.Log("Speed_vec.y = " + Speed_vec.y);
            // Parabolic shots lose 6 units per second of vertical speed each second, so an upward
            // launch arcs back down.
            Speed_vec.y -= 6f * Time.deltaTime;
        }
        if (GizaGizaFlg)
        {
            YTimeCt -= Time.deltaTime;
            if(YTimeCt <= 0f)
            {
                if(UpFlg)
                {
                    UpFlg = false;
                }
                else
                {
                    UpFlg = true;
                }
                // Adding the overshoot keeps the average period at 0.2 s; for example, a timer at
                // -0.03 restarts at 0.17.
                YTimeCt = 0.2f + YTimeCt;   //過ぎた分を差し引く
            }
        }

        //バトルフェイズ前段階だったら消滅！
        if(RunGameManager.Instance != null)
        {
            if(RunGameManager.Instance.Status == EN_GAME_STATUS.STAGE_CHANGE)
            {
                Destroy(this.gameObject);
                return;
            }
        }
        if (TamaDousa == EN_TAMADOUSA.LINE || TamaDousa == EN_TAMADOUSA.PLAYER || TamaDousa == EN_TAMADOUSA.WAIT)
        {
            //敵が倒れてたら消滅
            if(TekiSc != null)
            {
                // Any status from DIE onward counts as fallen, so a held shot vanishes with its
                // shooter instead of firing later.
                if(TekiSc.Teki_Status >= EN_TEKI_STATUS.DIE)
                {
                    TamaDousa = EN_TAMADOUSA.NON;
                    Destroy(this.gameObject);
                    return;
                }
            }

            bool move_flg = false;
            AutoMoveTime -= Time.deltaTime;
            if(AutoMoveTime <= 0f)
            {
                move_flg = true;
            }

            //Lineはプレイヤーと横軸が近かったら
            if(TamaDousa == EN_TAMADOUSA.LINE && move_flg == false)
            {
                if(RunGameManager.Instance.CurrentPlayableCharacters != null)
                {
                    float player_y = RunGameManager.Instance.CurrentPlayableCharacters.transform.position.y;
                    float tama_y = this.gameObject.transform.position.y;
                    // LINE releases early when the player's y is within 0.5 of the shot's; for
                    // example, a shot at 1.0 fires for a player at 1.3 but not at 1.6.
                    if(tama_y - 0.5f < player_y && player_y < tama_y + 0.5f)
                    {
                        move_flg = true;
                    }
                }
            }

            if (move_flg)
            {
                // LINE and WAIT fly straight left at the set speed. PLAYER aims a unit vector at
                // the player's position at this moment and falls back to left when there is no
                // player.
                if (TamaDousa == EN_TAMADOUSA.LINE || TamaDousa == EN_TAMADOUSA.WAIT)
                {
                    Speed_vec = Vector3.left;
                }
                else
                {
                    if (RunGameManager.Instance.CurrentPlayableCharacters != null)
                    {
                        Speed_vec = (RunGameManager.Instance.CurrentPlayableCharacters.transform.position - this.gameObject.transform.position).normalized;
                    }
                    else
                    {
                        Speed_vec = Vector3.left;
                    }

                }

                // Resetting to NON makes this release run only once. Unparenting stops the shot
                // from moving with its shooter.
                TamaDousa = EN_TAMADOUSA.NON;
                // 親オブジェクトとの関係を切る
                this.gameObject.transform.parent = null;

                if (GetComponent<MovingObject>() != null)
                {
                    GetComponent<MovingObject>().enabled = true;
                }
            }
        }


    }
    void FixedUpdate()
    {
        if (HoubutuFlg)
        {

            // The parabolic check comes first, so a shot with both flags ignores the zigzag
            // vectors.
            this.transform.position += Speed_vec * Speed * Time.deltaTime;
        }
        else if(GizaGizaFlg) 
        {
            if (UpFlg)
            {
                this.transform.position += Speed_vec * Speed * Time.deltaTime;
            }
            else
            {
                this.transform.position += Speed_DownVec * Speed * Time.deltaTime;
            }
        }
        else 
        {

            // 定速度
            this.transform.position += Speed_vec * Speed * Time.deltaTime;
        }
    }
}
