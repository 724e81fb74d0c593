// Stand-in for the Infinite Runner Engine's DistanceSpawner: lays the current stage's pooled ground patterns end to end.
using UnityEngine;
using System.Collections.Generic;

namespace MoreMountains.InfiniteRunnerEngine
{
	public class DistanceSpawner : MonoBehaviour
	{
		// 前のパターンとの隙間 (x: 横の隙間, y: 高さの差)
		public Vector3 MinimumGap;
		public Vector3 MaximumGap;
		public float MinimumYClamp;
		public float MaximumYClamp;
		// 右端がこれより左に行ったパターンはプールに戻す
		public float RecycleX = -12f;
		GameObject LastObj;
		float NextGap;

		void LateUpdate()
		{
			RunGameManager rgm = RunGameManager.Instance;
			// 画面がスクロールしている間だけ (足場が動いた後に並べる)
			if (rgm == null || !rgm.CheckHaikeiMove())
			{
				return;
			}
			// Patterns come from the current stage's list here, not from an object pooler as in
			// the engine.
			List<GameObject> list = rgm.StageCtlSc.StageDatas[rgm.LoopStageNo].GroundObj;
			foreach (GameObject g in list)
			{
				if (g.activeSelf && Edge(g, true) < RecycleX)
				{
					g.SetActive(false);
				}
			}
			bool first = LastObj == null || !LastObj.activeInHierarchy;
			float x = first ? transform.position.x : Edge(LastObj, true) + NextGap;
			if (x > transform.position.x)
			{
				return;
			}
			List<GameObject> aki = list.FindAll(g => !g.activeSelf);
			if (aki.Count == 0)
			{
				return;
			}
			GameObject go = aki[Random.Range(0, aki.Count)];
			float y = first ? transform.position.y : LastObj.transform.position.y + Random.Range(MinimumGap.y, MaximumGap.y);
			go.SetActive(true);
			Vector3 pos = go.transform.position;
			pos.x += x - Edge(go, false);
			pos.y = Mathf.Clamp(y, MinimumYClamp, MaximumYClamp);
			go.transform.position = pos;
			go.GetComponent<GroundPatternScript>().SetItem();
			LastObj = go;
			NextGap = Random.Range(MinimumGap.x, MaximumGap.x);
		}

		// パターンの足場(トリガー以外の当たり判定)の右端(migi)か左端
		static float Edge(GameObject go, bool migi)
		{
			float x = migi ? float.MinValue : float.MaxValue;
			foreach (Collider2D c in go.GetComponentsInChildren<Collider2D>())
			{
				if (!c.isTrigger)
				{
					x = migi ? Mathf.Max(x, c.bounds.max.x) : Mathf.Min(x, c.bounds.min.x);
				}
			}
			return (x == float.MinValue || x == float.MaxValue) ? go.transform.position.x : x;
		}
	}
}
