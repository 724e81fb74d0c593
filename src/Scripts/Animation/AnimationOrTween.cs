/*
 * Enums naming tween playback direction, and when an object is enabled before or disabled after
 * playing.
 */
namespace AnimationOrTween
{
	// 再生方向
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	// 再生終了後に無効化する条件
	public enum DisableCondition
	{
		/// <summary>
		/// Values -1 and 1 equal Direction.Reverse and Direction.Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	// 再生開始時に有効化する条件
	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay,
		IgnoreDisabledState,
	}
}
