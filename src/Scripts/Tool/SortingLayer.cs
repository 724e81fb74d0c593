/*
 * Applies a sorting layer name and an order in layer to every Renderer on the GameObject. Awake
 * and OnValidate both push the serialized values through the property setters, so inspector edits
 * take effect in edit mode too. Assigning either property later also updates the field and all
 * renderers.
 */
using UnityEngine;

//! UI,3DModel共通画層管理クラス
[RequireComponent(typeof(Renderer))]
[ExecuteInEditMode]
public class SortingLayer : MonoBehaviour
{
	//! 画層番号保管
    [SerializeField]
    private int orderInLayer;
    
    //! レンダラー保存
    private Renderer _renderer;
    
    //! 画層名ストレージ
    [SerializeField, SortingLayer]
    private string layerName = "Default";

	//! Awake処理
    void Awake()
    {
        LayerName = layerName;
        OrderInLayer = orderInLayer;
    }

	//! 確認処理
    void OnValidate()
    {
        LayerName = layerName;
        OrderInLayer = orderInLayer;
    }

	//! 画層名アクセサ
    public string LayerName
    {
        get { return layerName; }
        set
        {
            layerName = value;
            
            // Every Renderer on the object is updated, not just one, so all of them share this
            // layer.
            foreach( var renderer in gameObject.GetComponents<Renderer>() )
            {
                renderer.sortingLayerName = layerName;
            }
        }
    }
    
	//! 画層番号アクセサ
    public int OrderInLayer
    {
        get { return orderInLayer; }
        set
        {
            orderInLayer = value;
            
            foreach(var renderer in gameObject.GetComponents<Renderer>() )
            {
                renderer.sortingOrder = orderInLayer;
            }
        }
    }
}
