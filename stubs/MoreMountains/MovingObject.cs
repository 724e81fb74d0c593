// Stand-in for the Infinite Runner Engine's MovingObject: moves its object left at the level speed while enabled.
using UnityEngine;

namespace MoreMountains.InfiniteRunnerEngine
{
	public class MovingObject : MonoBehaviour
	{
		void Update()
		{
			if (LevelManager.Instance != null)
			{
				transform.position += Vector3.left * (LevelManager.Instance.Speed * Time.deltaTime);
			}
		}
	}
}
