// Stand-in for the Infinite Runner Engine's RigidbodyInterface: fronts the Rigidbody2D beside it.
using UnityEngine;

namespace MoreMountains.InfiniteRunnerEngine
{
	public class RigidbodyInterface : MonoBehaviour
	{
		Rigidbody2D _rigidbody2D;
		Rigidbody2D Body { get { if (_rigidbody2D == null) { _rigidbody2D = GetComponent<Rigidbody2D>(); } return _rigidbody2D; } }

		public Vector3 Velocity
		{
			get { return Body.velocity; }
			set { Body.velocity = value; }
		}
		public bool Is2D { get { return true; } }
		public bool Is3D { get { return false; } }

		public void AddForce(Vector3 force)
		{
			Body.AddForce(force, ForceMode2D.Impulse);
		}
	}
}
