// Stand-in for the SessionM SDK (Rakuten rewards): no achievements; the portal and actions are printed.
using UnityEngine;

public enum ServiceRegion { Japan }

public class SessionM : MonoBehaviour
{
	private static SessionM instance;

	// 見えない常駐オブジェクトに作る
	public static SessionM GetInstance () {
		if (instance == null) {
			GameObject go = new GameObject("SessionM");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<SessionM>();
		}
		return instance;
	}

	public static void SetServiceRegion (ServiceRegion region) { Debug.Log("SessionM: region " + region); }

	public int GetUnclaimedAchievementCount () { return 0; }

	public void ShowPortal () { Debug.Log("SessionM: ポータルを表示"); }

	public void LogAction (string action) { Debug.Log("SessionM: action " + action); }
}
