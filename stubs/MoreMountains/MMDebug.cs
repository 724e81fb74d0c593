// Stand-in for the Infinite Runner Engine's MMDebug: the raycasts without the debug drawing.
using UnityEngine;

namespace MoreMountains.Tools
{
	public static class MMDebug
	{
		public static RaycastHit2D RayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color, bool drawGizmo = false)
		{
			return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
		}

		// 3Dの物理は無いので何にも当たらない
		public static RaycastHit Raycast3D(Vector3 rayOriginPoint, Vector3 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color, bool drawGizmo = false)
		{
			return new RaycastHit();
		}
	}
}
