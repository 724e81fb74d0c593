// Stand-in for the native tweet activity (Java class raltedex.twitter.TwShare): prints the tweet and answers "ON" to TwitterController.
using System.Collections;
using UnityEngine;

public class TwShare : MonoBehaviour
{
	public static void Register () {
		EngineHost.RegisterJavaClass("raltedex.twitter.TwShare", (method, args) => {
			if (method == "LaunchTwitterActivity") {
				Debug.Log("Tweet: " + args[0]);
				GameObject go = new GameObject("TwShare");
				go.AddComponent<TwShare>().StartCoroutine(Answer(go));
			}
		});
	}

	// ネイティブ側からの返事は次のフレーム以降
	private static IEnumerator Answer (GameObject go) {
		yield return null;
		Destroy(go);
		GameObject.Find("TwitterController").SendMessage("OnTwitterResult", "ON");
	}
}
