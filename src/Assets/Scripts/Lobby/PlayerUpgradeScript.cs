/*
 * Drives one row of the upgrade list. For its upgrade kind it reads the current level and that
 * level's cost from the shared player data, fills in the level and cost labels, the kind icon and
 * the text, dims the row when the upgrade is maxed or unaffordable, and for some kinds shows
 * OsusumeObj. SetUpgradeObj has to be called first: it stores the kind and the owning
 * UpgradeGamenScript and does the first draw. A press goes through UpgradeButtonOn, which forwards
 * to UpgradeGamenScript and then redraws, and RedrawPowerUp lets the owner refresh the row.
 */
using UnityEngine;

/// <summary>
/// アップグレードNGUI管理コンポーネント.
/// </summary>
public class PlayerUpgradeScript : MonoBehaviour {
    public UILabel LvLabel;
    public UILabel LvNumLabel;
    public UISprite PointSprite;
    public UILabel PointNumLabel;
    public UISprite RightSprite;
    public UISprite KindIconSprite;
    public UILabel SetumeiLabel;
    public GameObject OsusumeObj;
    [SerializeField] public LevelupScript LevelupSc;
    [SerializeField] public UISprite LvMaxSprite;
    /// <summary>
    /// Set by SetUpgradeObj and reused by RedrawPowerUp and UpgradeButtonOn, so both redraw and
    /// upgrade the same kind.
    /// </summary>
    private EN_UPGRADE_KIND UpKind;
    private PlayerDataManagerScript PDataMSc;
    private UpgradeGamenScript UpgradeGSc;
    /// <summary>
    /// Mirrors the last SetEnable call; UpgradeButtonOn does nothing while it is false, so a dimmed
    /// row ignores presses.
    /// </summary>
    private bool ButtonEnable = false;
    /// <summary>
    /// SetPowerUpLabels indexes this with the integer value of EN_UPGRADE_KIND, so the entry order
    /// has to follow the enum order.
    /// </summary>
    private string[] IconName = {
        "icon_ATK",
        "icon_DEF",
        "icon_JUMP",
        "icon_HP",
        "icon_LUCK",
        "icon_HG",
        "icon_AR",
        "icon_FD",
        "icon_HG2",
        "icon_RD",
        "icon_SW",
        "icon_RL"
    };

    /// <summary>
    /// Description text per kind, indexed the same way as IconName.
    /// </summary>
    private string[] Setumei = {
        "攻撃力が上がる",
        "防御力が上がる",
        "空中で更にジャンプできるようになる",
        "体力の上限が上がる",
        "体力回復アイテムの出現率が上がる",
        "ハンドガンの性能が上がる",
        "アサルトライフルの性能が上がる",
        "デザートの効果が上がる",
        "魔法銃の性能が上がる",
        "ロッドの性能が上がる",
        "刀の性能が上がる",
        "ロケットランチャーの性能が上がる"
    };


    /// <summary>
    /// Awake.
    /// </summary>
    private void Awake() {
        // The player data singleton is fetched here because SetPowerUpLabels reads levels, costs
        // and the point total from it, so SetUpgradeObj relies on Awake having already run.
        PDataMSc = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance;
    }


    /// <summary>
    /// buttonsの管理をしているUpgradeGamenScriptをセットして欲しい.
    /// </summary>
    /// <param name="up_kind">Up kind.</param>
    /// <param name="upgrade_obj">Upgrade object.</param>
    public void SetUpgradeObj(EN_UPGRADE_KIND up_kind, GameObject upgrade_obj) {
        UpKind = up_kind;
        // UpgradeGSc is only used on a button press; the labels are drawn right away from UpKind.
        UpgradeGSc = upgrade_obj.GetComponent<UpgradeGamenScript>();
        SetPowerUpLabels(UpKind);
    }


    /// <summary>
    /// おすすめobjを表示するかどうか.
    /// </summary>
    /// <param name="tb">If set to <c>true</c> tb.</param>
    private void SetOsusume(bool tb) {
        if (OsusumeObj != null) {
            OsusumeObj.SetActive(tb);
        }
    }


    /// <summary>
    /// Lvのラベルをセット.
    /// </summary>
    /// <param name="ts">Ts.</param>
    private void SetLv(string ts) {
        // "Max" is the value SetPowerUpLabels passes when the cost table holds -1; it swaps the
        // level number, cost icon and right sprite for LvMaxSprite.
        if (ts.Equals("Max")) {
            LvLabel.gameObject.SetActive(false);
            LvMaxSprite.gameObject.SetActive(true);
            LvNumLabel.gameObject.SetActive(false);
            PointSprite.gameObject.SetActive(false);
            RightSprite.gameObject.SetActive(false);
        } else {
            LvMaxSprite.gameObject.SetActive(false);
            // Any other string is shown as the level number, for example "3" when the stored level
            // index is 2.
            LvNumLabel.text = ts;
        }
    }


    /// <summary>
    /// ポイントのラベルをセット.
    /// </summary>
    /// <param name="ts">Ts.</param>
    private void SetPoint(string ts) {
        // An empty string hides the cost number, as happens for a maxed upgrade.
        if (string.IsNullOrEmpty(ts)) {
            PointNumLabel.gameObject.SetActive(false);
        } else {
            PointNumLabel.gameObject.SetActive(true);
            PointNumLabel.text = ts;
        }
    }


    /// <summary>
    /// 有効か無効か.
    /// 半透明になるとかそういう処理したい.
    /// </summary>
    /// <param name="tb">If set to <c>true</c> tb.</param>
    private void SetEnable(bool tb) {
        Color cl1;
        Color cl2;
        if (tb) {
            cl1 = Color.black;
            cl2 = Color.white;
        } else {
            // Disabled rows keep the same black and white colours at alpha 0.3, so text and
            // sprites look faded.
            cl1 = new Color(0, 0, 0, 0.3f);
            cl2 = new Color(1, 1, 1, 0.3f);
        }
        LvLabel.color = cl1;
        LvNumLabel.color = cl1;
        PointSprite.color = cl2;
        PointNumLabel.color = cl1;
        RightSprite.color = cl1;
        KindIconSprite.color = cl2;
        SetumeiLabel.color = cl1;
        LvMaxSprite.color = cl2;
        ButtonEnable = tb;
    }


    /// <summary>
    /// ラベルを再描画したいときに使います.
    /// </summary>
    public void RedrawPowerUp() {
        SetPowerUpLabels(UpKind);
    }


    /// <summary>
    /// パワーアップラベル系を設定.
    /// </summary>
    /// <param name="upkind">Upkind.</param>
    private void SetPowerUpLabels(EN_UPGRADE_KIND upkind) {
        // A kind not matched below leaves level index 0 and cost 0.
        long point = 0;
        int lvNo = 0;
        if (upkind == EN_UPGRADE_KIND.ATK) {
            lvNo = PDataMSc.GameData.AtkLv;
            point = PDataMSc.ExPlayerStatusData.param[lvNo].AtkPoint;
            // For ATK and DEF the marker shows only below level index 10 and when the cost is
            // affordable: with AtkLv 3, cost 500 and 800 points it shows, with a cost of 900 it
            // hides.
            if (lvNo < 10) {
                if (point > PDataMSc.GameData.Point || point == -1) {
                    SetOsusume(false);
                } else {
                    SetOsusume(true);
                }
            } else {
                SetOsusume(false);
            }
        } else if (upkind == EN_UPGRADE_KIND.DEF) {
            lvNo = PDataMSc.GameData.DefLv;
            point = PDataMSc.ExPlayerStatusData.param[lvNo].DefPoint;
            if (lvNo < 10) {
                if (point > PDataMSc.GameData.Point || point == -1) {
                    SetOsusume(false);
                } else {
                    SetOsusume(true);
                }
            } else {
                SetOsusume(false);
            }
        } else if (upkind == EN_UPGRADE_KIND.HP) {
            lvNo = PDataMSc.GameData.HpLv;
            point = PDataMSc.ExPlayerStatusData.param[lvNo].HpNumPoint;
            // HP and JUMP use the same rule with a level limit of 2.
            if (lvNo < 2) {
                if (point > PDataMSc.GameData.Point || point == -1) {
                    SetOsusume(false);
                } else {
                    SetOsusume(true);
                }
            } else {
                SetOsusume(false);
            }
        } else if (upkind == EN_UPGRADE_KIND.JUMP) {
            lvNo = PDataMSc.GameData.JumpLv;
            point = PDataMSc.ExPlayerStatusData.param[lvNo].JumpNumPoint;
            if (lvNo < 2) {
                if (point > PDataMSc.GameData.Point || point == -1) {
                    SetOsusume(false);
                } else {
                    SetOsusume(true);
                }
            } else {
                SetOsusume(false);
            }
        } else if (upkind == EN_UPGRADE_KIND.LUCK) {
            // The remaining kinds never show the marker; they only look up level and cost.
            SetOsusume(false);
            lvNo = PDataMSc.GameData.LuckLv;
            point = PDataMSc.ExPlayerStatusData.param[lvNo].LuckPoint;
        } else if (upkind == EN_UPGRADE_KIND.HG) {
            SetOsusume(false);
            lvNo = PDataMSc.GameData.HGLv;
            point = PDataMSc.ExPlayerStatusData.param[lvNo].HGPoint;
        } else if (upkind == EN_UPGRADE_KIND.AR) {
            SetOsusume(false);
            lvNo = PDataMSc.GameData.ARLv;
            point = PDataMSc.ExPlayerStatusData.param[lvNo].ARPoint;
        } else if (upkind == EN_UPGRADE_KIND.RL) {
            SetOsusume(false);
            lvNo = PDataMSc.GameData.RLLv;
            point = PDataMSc.ExPlayerStatusData.param[lvNo].RLPoint;
        } else if (upkind == EN_UPGRADE_KIND.RS) {
            SetOsusume(false);
            lvNo = PDataMSc.GameData.RSLv;
            point = PDataMSc.ExPlayerStatusData.param[lvNo].RSPoint;
        } else if (upkind == EN_UPGRADE_KIND.RD) {
            SetOsusume(false);
            lvNo = PDataMSc.GameData.RDLv;
            point = PDataMSc.ExPlayerStatusData.param[lvNo].RDPoint;
        } else if (upkind == EN_UPGRADE_KIND.SW) {
            SetOsusume(false);
            lvNo = PDataMSc.GameData.SWLv;
            point = PDataMSc.ExPlayerStatusData.param[lvNo].SWPoint;
        } else if (upkind == EN_UPGRADE_KIND.OY) {
            SetOsusume(false);
            lvNo = PDataMSc.GameData.OYLv;
            point = PDataMSc.ExPlayerStatusData.param[lvNo].OYPoint;
        }

        // A cost of -1 in the table marks the level as maxed, so no number is shown.
        if (point == -1) {
            SetLv("Max");
            SetPoint(string.Empty);
        } else {
            SetLv(string.Empty + (lvNo + 1));
            // Level index 0 displays as "1", and a cost of 1500 formats as "1,500".
            SetPoint(string.Format("{0:#,##0}", point));
        }

        KindIconSprite.spriteName = IconName[(int)upkind];
        SetumeiLabel.text = Setumei[(int)upkind];

        // The row is active only when the player's Point total covers the cost; a maxed row is
        // always dimmed.
        if (point > PDataMSc.GameData.Point || point == -1) {
            SetEnable(false);
        } else {
            SetEnable(true);
        }
    }


    /// <summary>
    /// アップグレードボタンを押した時の処理.
    /// </summary>
    public void UpgradeButtonOn() {
        if (ButtonEnable) {
            // Order: play the level-up effect, hand UpKind to UpgradeGamenScript, play the sound,
            // then redraw so the new level, cost and enable state appear.
            LevelupSc.DrawPowerUpObj();
            UpgradeGSc.UpgradeButtonOn(UpKind);
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_POWERUP, false);
            SetPowerUpLabels(UpKind);
        }
    }
}
