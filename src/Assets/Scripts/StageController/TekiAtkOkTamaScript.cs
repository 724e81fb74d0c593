/*
 * Object whose SpriteStudio animation stops at any user-data key. It can be destroyed after a
 * delay, optionally hiding its parts first.
 */
using UnityEngine;
using System.Collections;

public class TekiAtkOkTamaScript : MonoBehaviour {
	public Script_SpriteStudio_Root SSRoot;
	public bool AnimeFlg;

	void Start()
	{
		SSRoot.FunctionUserData = AnimeUserFunc;
	}

	public void DestroyObje(float tf)
	{
		StartCoroutine (DestroyCoroutine(tf));
	}

	/// <summary>
	/// Waits one frame after hiding before scheduling Destroy for tf seconds later.
	/// </summary>
	private IEnumerator DestroyCoroutine(float tf)
	{
		if (this.AnimeFlg) {
			SSRoot.HideSetForce (-1, true, false);
		}
		yield return null;
		Destroy (this.gameObject, tf);
	}

	public void AnimeUserFunc(
		Script_SpriteStudio_Root InstanceRoot,
		string PartsName,
		int PartsID,
		int AnimationNo,
		int FrameNoDecode,
		int FrameNoKeyData,
		Library_SpriteStudio.Data.AttributeUserData Data,
		bool FlagWayBack
	)
	{
		InstanceRoot.AnimationStop ();
	}
}
