// Stand-in for GodTouches' GodTouch: the touch position is the host's.
using UnityEngine;

namespace GodTouches
{
	public static class GodTouch
	{
		public static Vector3 GetPosition()
		{
			return EngineHost.TouchPosition;
		}
	}
}
