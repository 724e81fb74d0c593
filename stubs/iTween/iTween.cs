// Stand-in for iTween: MoveTo/ScaleTo/ValueTo run linearly on a component added to the target, then call back by message.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each call adds a component to the target that waits out "delay", takes its start value on its
/// first running frame, lerps to the goal over "time", then destroys itself and sends "oncomplete".
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { easeInBack, easeInOutBack, easeOutBack, linear }	// 補間はどれも直線

	enum Kind { MOVE, SCALE, VALUE }

	Kind KindTween;
	Hashtable Args;
	float Delay, TimeTween, TimeRunning;
	bool FlagLocal, FlagRealTime, FlagStarted;
	Vector3 From, To;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable Table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			Table[args[i].ToString().ToLower()] = args[i + 1];
		}
		return Table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.MOVE); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.SCALE); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.VALUE); }

	//	対象のiTweenを完了させずに止める
	public static void Stop(GameObject target)
	{
		foreach (iTween Tween in target.GetComponents<iTween>())
		{
			Tween.Dispose();
		}
	}

	static void Launch(GameObject target, Hashtable args, Kind KindTween)
	{
		if (Kind.VALUE != KindTween)
		{
			foreach (iTween Old in target.GetComponents<iTween>())
			{
				if (Old.KindTween == KindTween) { Old.Dispose(); }	// 同じ種類の動きは新しい方が勝つ
			}
		}
		iTween Tween = target.AddComponent<iTween>();
		Tween.KindTween = KindTween;
		Tween.Args = args;
		Tween.Delay = Number(args, "delay", 0f);
		Tween.TimeTween = Number(args, "time", 1f);
		Tween.FlagLocal = args.Contains("islocal") && (bool)args["islocal"];
		Tween.FlagRealTime = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
	}

	static float Number(Hashtable args, string Key, float Default)
	{
		return args.Contains(Key) ? Convert.ToSingle(args[Key]) : Default;
	}

	void Dispose()
	{
		enabled = false;
		Destroy(this);
	}

	void Update()
	{
		float TimeDelta = FlagRealTime ? Time.unscaledDeltaTime : Time.deltaTime;
		if (0f < Delay)
		{
			Delay -= TimeDelta;
			return;
		}
		if (false == FlagStarted)
		{
			//	開始時の値から (指定のない軸はそのまま)
			FlagStarted = true;
			if (Kind.VALUE == KindTween)
			{
				From = new Vector3(Number(Args, "from", 0f), 0f, 0f);
				To = new Vector3(Number(Args, "to", 0f), 0f, 0f);
			}
			else
			{
				From = (Kind.SCALE == KindTween) ? transform.localScale : (FlagLocal ? transform.localPosition : transform.position);
				To = new Vector3(Number(Args, "x", From.x), Number(Args, "y", From.y), Number(Args, "z", From.z));
			}
		}
		TimeRunning += TimeDelta;
		// Unlike iTween, "easetype", "speed" and "looptype" are ignored, so progress is only
		// elapsed time over "time".
		float Rate = (0f < TimeTween) ? Mathf.Clamp01(TimeRunning / TimeTween) : 1f;
		Vector3 Now = Vector3.Lerp(From, To, Rate);
		switch (KindTween)
		{
			case Kind.MOVE:
				if (FlagLocal) { transform.localPosition = Now; } else { transform.position = Now; }
				break;
			case Kind.SCALE:
				transform.localScale = Now;
				break;
			default:
				Send("onupdate", Now.x);
				break;
		}
		if (1f <= Rate)
		{
			Dispose();
			Send("oncomplete", Args["oncompleteparams"]);
		}
	}

	//	コールバック名へメッセージ ("～target" があればそちらへ)
	void Send(string Key, object Value)
	{
		if (false == Args.Contains(Key)) { return; }
		GameObject Target = Args[Key + "target"] as GameObject;
		if (null == Target) { Target = gameObject; }
		Target.SendMessage((string)Args[Key], Value, SendMessageOptions.DontRequireReceiver);
	}
}
