/*
 * Stores item level-up rows as a Unity asset; each row pairs an EN_ITEM_LVP pattern, the type
 * Entity_ItemData.UseItemNumPattern holds, with required item counts.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// アイテムレベルアップのテーブル
/// </summary>
public class Entity_ItemLvPData : ScriptableObject
{
    //アイテムレベルアップ時のデータ一覧
    public List<Param> param = new List<Param>();

    [System.Serializable]
    public class Param
    {
        //アイテムレベルアップのパターン
        public EN_ITEM_LVP ItemLvPatarn;
        //レベルが上がるために必要なアイテム一覧
        public long[] ItemLvupUse;
    }
}
