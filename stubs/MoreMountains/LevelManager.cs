// Stand-in for the Infinite Runner Engine's LevelManager: scroll speeds and the death bounds.
using UnityEngine;

namespace MoreMountains.InfiniteRunnerEngine
{
	public class LevelManager : MonoBehaviour
	{
		public static LevelManager Instance { get; private set; }
		// 通常ステージのスクロール速度
		public float Speed { get; set; } = 10f;
		// 空・水ステージの背景速度
		public float TokuSpeed { get; set; } = 1f;
		// プレイヤーがこの範囲から出ると落下死
		public Bounds DeathBounds = new Bounds(Vector3.zero, new Vector3(6f, 16f, 0f));

		void Awake()
		{
			Instance = this;
		}

		public void InitTokuSpeed(float speed)
		{
			TokuSpeed = speed;
		}

		public bool CheckDeathCondition(Bounds playableCharacterBounds)
		{
			return !playableCharacterBounds.Intersects(DeathBounds);
		}
	}
}
