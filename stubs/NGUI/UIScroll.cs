// Stand-in for NGUI's UIScrollView, UIGrid, UICenterOnChild and TypewriterEffect.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ResetPosition does nothing in this stub, unlike NGUI, which moves the scroll view back to the
/// start of its content.
/// </summary>
public class UIScrollView : MonoBehaviour
{
	// ドラッグが無いので表示位置はいつも先頭のまま
	public void ResetPosition() { }
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	// 有効な子を横 (縦) 一列に並べる
	public void Reposition()
	{
		int i = 0;
		foreach (Transform t in transform)
		{
			if (!t.gameObject.activeSelf) continue;
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * i, 0f, z) : new Vector3(0f, -cellHeight * i, z);
			++i;
		}
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);
	public OnCenterCallback onCenter;
	public GameObject centeredObject { get; private set; }

	// パネルは動かさず、中心にした物を覚えて知らせる
	public void CenterOn(Transform target)
	{
		// This stub only records and reports the target; NGUI's UICenterOnChild also springs the
		// scroll view so that the target is centered.
		centeredObject = target != null ? target.gameObject : null;
		if (onCenter != null) onCenter(centeredObject);
	}
}

// 同じ物にある UILabel の文字を一文字ずつ出す (有効化 / ResetToBeginning の時のラベルの文字)
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	UILabel mLabel;
	string mFullText = "";
	float mTime = 0f;	// 出し始めてからの実時間
	bool mReset = true;
	bool mActive = false;

	public bool isActive { get { return mActive; } }

	void OnEnable() { mReset = true; mActive = true; }
	void OnDisable() { Finish(); }

	public void ResetToBeginning()
	{
		Finish();
		mReset = true;
		mActive = true;
		Update();
	}

	// 全部出して onFinished (動いていた時だけ)
	public void Finish()
	{
		if (!mActive) return;
		mActive = false;
		if (!mReset) mLabel.text = mFullText;
		EventDelegate.Execute(onFinished);
	}

	void Update()
	{
		if (!mActive) return;
		if (mReset)
		{
			mReset = false;
			mLabel = GetComponent<UILabel>();
			mFullText = mLabel.text ?? "";
			mTime = 0f;
		}
		else mTime += Time.unscaledDeltaTime;
		// 一文字目はすぐ、あとは 1/charsPerSecond 秒ごとに一文字
		int n = Mathf.Min(mFullText.Length, 1 + (int)(mTime * Mathf.Max(1, charsPerSecond)));
		mLabel.text = mFullText.Substring(0, n);
		if (n < mFullText.Length) return;
		mActive = false;
		EventDelegate.Execute(onFinished);
	}
}
