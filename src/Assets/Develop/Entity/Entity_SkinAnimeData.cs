using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// スキン毎のアニメ情報
/// </summary>
public class Entity_SkinAnimeData : ScriptableObject
{
    //スキン毎のアニメ情報リスト
    public List<Param> param = new List<Param>();

    /// <summary>
    /// Serializable so Unity saves each row inside the asset. ID keys the row by EN_SKIN_KIND.
    /// OnAnimeCell may hold hair parts, which use values 1000–1003.
    /// </summary>
    [System.Serializable]
    public class Param
    {
        /// <summary>
        /// スキンキー
        /// </summary>
        public EN_SKIN_KIND ID;
        /// <summary>
        /// リソースベースパス
        /// </summary>
        public string AnimeBase;
        /// <summary>
        /// テクスチャ名
        /// </summary>
        public string TextureName;
        /// <summary>
        /// 髪のタイプ
        /// </summary>
        public EN_HAIR_TYPE HairType;
        /// <summary>
        /// 追加部位毎のON・OFFを格納した配列
        /// </summary>
        public EN_ANIME_CELL_KIND[] OnAnimeCell;
    }
}
