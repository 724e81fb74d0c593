/*
 * Caches an instance of T found in the scene as Instance, and searches again whenever the cached
 * one is missing or destroyed.
 */
using UnityEngine;

// シングルトンの基底クラス。生きているインスタンスを探して持っておく（Awakeは派生クラス側）
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance {
		get {
			// 持っているものが破棄されたら探し直す
			if (instance == null) {
				instance = FindObjectOfType<T>();
			}
			return instance;
		}
	}
}
