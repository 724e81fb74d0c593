// Stand-in for the Infinite Runner Engine's MultipleObjectPooler as the game changed it: pools every stage's ground patterns.
using UnityEngine;
using System.Collections.Generic;

namespace MoreMountains.InfiniteRunnerEngine
{
	public class MultipleObjectPooler : MonoBehaviour
	{
		public static MultipleObjectPooler Instance { get; private set; }
		[HideInInspector]
		public bool GroundDataOKFlg;
		List<GameObject> PoolObj = new List<GameObject>();

		void Awake()
		{
			Instance = this;
		}

		// 各ステージの足場パターンを Ground1ShuuCt 個(GroundBase[0]) / Ground2ShuuCt 個(それ以外) ずつ複製
		public void FillObjectPool(StageControllerScript sc)
		{
			foreach (StageDataClass sd in sc.StageDatas)
			{
				for (int j = 0; j < sd.GroundBase.Length; j++)
				{
					GameObject pre = sd.GroundBase[j];
					int ct = (j == 0) ? sd.Ground1ShuuCt : sd.Ground2ShuuCt;
					for (int n = 0; n < ct; n++)
					{
						GameObject go = Instantiate(pre);
						go.name = pre.name + "-" + n;
						go.SetActive(false);
						go.transform.SetParent(transform);
						PoolObj.Add(go);
						sc.SetStageGround(go, pre.name);
					}
				}
			}
			sc.MakeGoundObj();
			GroundDataOKFlg = true;
		}

		public void SetAllPoolObjectActive(bool flg)
		{
			foreach (GameObject go in PoolObj)
			{
				go.SetActive(flg);
			}
		}

		public void AllPoolObject_NotActive()
		{
			SetAllPoolObjectActive(false);
		}

		public void AllPoolObject_MoveStop()
		{
			foreach (GameObject go in PoolObj)
			{
				MovingObject mo = go.GetComponent<MovingObject>();
				if (mo != null)
				{
					mo.enabled = false;
				}
			}
		}
	}
}
