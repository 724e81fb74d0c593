// Stand-in for NGUI's tweeners (UITweener, TweenAlpha, TweenScale, TweenRotation): play linearly after delay over duration, then run onFinished.
using System.Collections.Generic;
using UnityEngine;
using AnimationOrTween;

public abstract class UITweener : MonoBehaviour
{
	public float delay = 0f;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	Direction mDirection = Direction.Forward;
	float mFactor = 0f;
	float mStartTime = 0f;
	bool mStarted = false;

	/// <summary>
	/// Unlike NGUI's UITweener, this stub has no loop or ping-pong style, no easing curve and no
	/// ignoreTimeScale switch: each play runs linearly once, on unscaled time, then disables
	/// itself.
	/// </summary>
	void Update()
	{
		float time = Time.unscaledTime;	// 実時間で進む (timeScale 0 でもフェードする)
		if (!mStarted) { mStarted = true; mStartTime = time + delay; }
		if (time < mStartTime) return;
		float delta = Time.unscaledDeltaTime;
		mFactor += (duration > 0f ? delta / duration : 1000f) * (int)mDirection;
		if (duration > 0f && mFactor >= 0f && mFactor <= 1f) { OnUpdate(mFactor); return; }
		// 終わり: 端の値を当てて止まり、onFinished を一度呼ぶ
		mFactor = Mathf.Clamp01(mFactor);
		OnUpdate(mFactor);
		enabled = false;
		EventDelegate.Execute(onFinished);
	}

	void OnDisable() { mStarted = false; }

	public void PlayForward() { mDirection = Direction.Forward; enabled = true; }
	public void PlayReverse() { mDirection = Direction.Reverse; enabled = true; }

	protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	// 自分 (無ければ子) の UIWidget / UIPanel の alpha
	protected override void OnUpdate(float factor)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect == null) rect = GetComponentInChildren<UIRect>();
		if (rect != null) rect.alpha = Mathf.Lerp(from, to, factor);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

public class TweenRotation : UITweener
{
	public Vector3 from;	// オイラー角
	public Vector3 to;

	protected override void OnUpdate(float factor) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor)); }
}
