/*
 * Keeps one pool per prefab in a static dictionary. GetObjectPool returns the existing pool or
 * makes a new holder object with prepareCount inactive copies. GetInstance hands out the first
 * inactive copy, adds a new one while under MaxCount, or returns null. Copies go back by being
 * deactivated.
 */
using UnityEngine;
using System.Collections.Generic;

//プレハブ1つ分のオブジェクトプール　使い終わったオブジェクトは自分で非アクティブになって戻る
public class PoolScript : MonoBehaviour
{
	static Dictionary<GameObject, PoolScript> PoolList = new Dictionary<GameObject, PoolScript>();
	GameObject PreObj;
	int MaxCount;
	List<GameObject> PoolObj = new List<GameObject>();

	/// <summary>
	/// プレハブのプールを作成(既にあればそれを返す)　prepareCount個を非アクティブで用意しておく
	/// </summary>
	public static PoolScript GetObjectPool(GameObject obj, int maxCount, int prepareCount, int interval)
	{
		PoolScript pool;
		// A destroyed pool compares equal to null, so it is replaced rather than returned.
		if (PoolList.TryGetValue(obj, out pool) && pool != null)
		{
			return pool;
		}
		pool = new GameObject("Pool_" + obj.name).AddComponent<PoolScript>();
		pool.PreObj = obj;
		pool.MaxCount = maxCount;
		for (int i = 0; i < prepareCount; i++)
		{
			pool.Add().SetActive(false);
		}
		PoolList[obj] = pool;
		return pool;
	}

	GameObject Add()
	{
		GameObject go = (GameObject)Instantiate(PreObj, transform);
		PoolObj.Add(go);
		return go;
	}

	public GameObject GetInstance()
	{
		return GetInstance(transform);
	}

	/// <summary>
	/// 空いているオブジェクトをparentの下でアクティブにして返す　全部使用中ならnull
	/// </summary>
	public GameObject GetInstance(Transform parent)
	{
		PoolObj.RemoveAll(go => go == null);
		GameObject ret = PoolObj.Find(go => !go.activeSelf);
		if (ret == null)
		{
			if (PoolObj.Count >= MaxCount)
			{
				return null;
			}
			ret = Add();
		}
		ret.transform.SetParent(parent);
		ret.SetActive(true);
		return ret;
	}
}
