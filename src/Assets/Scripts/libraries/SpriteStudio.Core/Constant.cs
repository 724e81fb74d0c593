/// <summary>
/// Spritestudioの定数定義
/// </summary>
public static partial class Library_SpriteStudio
{
    /// <summary>
    /// PlaneMeshの構築時に定義する各頂点の0パターンによる種類
    /// </summary>
    public enum KindVertexNo
    {
        LU,
        RU,
        RD,
        LD,
        C,
        TERMINATOR4,
        /// <summary>
        /// TERMINATOR2 equals C (4), the count of the corner vertices. TERMINATOR4 (5) adds the
        /// centre.
        /// </summary>
        TERMINATOR2 = C
    }

    /// <summary>
    /// テクスチャのUVの系統による種類
    /// </summary>
    public enum KindWrapTexture
    {
        CLAMP,
        REPEAT,
        MIRROR
    }
}
