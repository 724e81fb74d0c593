/*
 * Plays the "Up" pop on a label. The object is reset to y StartY with alpha 0, then rises to local
 * y 50 over 0.5 seconds. It fades in during the first 0.1 seconds and out during the last 0.1,
 * after which PosEnd hides it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//UI吹き出し表記

public class LevelupScript : MonoBehaviour
{
	UILabel			LabelSc;
	public float	StartY;

	//アイテム強化したときは上にUpを表示して跳ね上がるようにしよう
	public void DrawPowerUpObj()
	{
		gameObject.SetActive(true);

		StartCoroutine(DrawPowerupStartCo());
	}

	IEnumerator DrawPowerupStartCo()
	{
		LabelSc = GetComponent<UILabel>();

		// Stops any running tween, so a repeated press restarts from StartY.
		iTween.Stop(gameObject);

		//開始位置調整
		Vector3		tv = new Vector3(0, StartY, 0);
		gameObject.transform.localPosition = tv;

		Color		tc = LabelSc.color;
		tc.a = 0.0f;
		LabelSc.color = tc;

		//移動後に出現するようにしたい・・順番が逆になる
		yield return null;
		//上に移動させる
		//上に移動させながらフェードアウトさせる
		iTween.MoveTo(gameObject, iTween.Hash(
				"y", 50.0f,
				"time", 0.5f,
				"oncomplete", "PosEnd",
				"easeType", iTween.EaseType.linear,
				"islocal", true
		));

		//フェードイン
		iTween.ValueTo(gameObject, iTween.Hash(
				 "from", 0.0f,
				 "to",   1.0f,
				 "time", 0.1f,
				 "onupdate", "ValueChange"
			));

		//フェードアウト
		iTween.ValueTo(gameObject, iTween.Hash(
				 "from", 1.0f,
				 "to",   0.0f,
				 "time", 0.1f,
				 "onupdate", "ValueChangeEnd",
				 "delay", 0.4f
			));
	}

	/// <summary>
	/// Both callbacks only set the label's alpha, one for the fade-in tween and one for the
	/// fade-out tween.
	/// </summary>
	void ValueChange(float val)
	{
		Color tc = LabelSc.color;
		tc.a = val;
		LabelSc.color = tc;
	}

	void ValueChangeEnd(float val)
	{
		Color tc = LabelSc.color;
		tc.a = val;
		LabelSc.color = tc;
	}

	void PosEnd()
	{
		iTween.Stop(gameObject);
		// Deactivates the object until the next DrawPowerUpObj.
		gameObject.SetActive(false);
	}
}
