using UnityEngine;

//! NGUIで３D画層を管理できるようにするクラス
internal class SortingLayerAttribute : PropertyAttribute
{}
