// Stand-in for the ranking and sign-in servers (GameCenter / Lobi): signs the local player in, keeps names and scores in memory.
using System.Linq;
using UnityEngine;

public static class RankingService
{
	// 自分の招待コード
	public const string MyCode = "SG3-7Q4K";

	// 他のプレイヤー（名前、スコア、今日のプレイ回数）
	private static readonly (string Name, long Score, long Day)[] Others = {
		("ハル", 152000, 24), ("kuro", 81500, 9), ("みけねこ", 40200, 15), ("Sora", 12000, 3), ("ゆき", 2500, 1),
	};

	private static string MyName;
	private static long MyScore, MyDay;

	public static bool SignIn () {
		Debug.Log("Ranking: ローカルプレイヤーでサインイン");
		return true;
	}

	// 1:登録 -1:他の人の名前
	public static int ChangeName (string name) {
		if (Others.Any(o => o.Name == name)) {
			return -1;
		}
		MyName = name;
		return 1;
	}

	// 1:OK -1:自分のコード
	public static int InputCode (string code) {
		return code == MyCode ? -1 : 1;
	}

	// スコアの順位（他のプレイヤーの中で）
	public static long SendScore (long score) {
		MyScore = System.Math.Max(MyScore, score);
		return 1 + Others.Count(o => o.Score > score);
	}

	public static void SendDayScore (long num) {
		MyDay = num;
	}

	public static void ShowRanking () {
		var list = Others.Append((Name: (MyName ?? "名無し") + " (自分)", Score: MyScore, Day: MyDay)).OrderByDescending(o => o.Score).ToList();
		for (int i = 0; i < list.Count; i++) {
			Debug.Log(string.Format("Ranking {0}. {1} {2} (今日 {3}回)", i + 1, list[i].Name, list[i].Score, list[i].Day));
		}
	}
}
