/*
 * Level picker built on PopupScript: SetChallengeButton records how many levels are open and dims
 * the rest to alpha 0.3, presses on a closed level are ignored, and the callback gets 0 to 2 for a
 * level or 3 for cancel.
 */
using UnityEngine;

//強敵選択ダイアログのプレハブにつける
public class ChallengeDialogScript : PopupScript
{
	public UISprite[]			ChallengeSprites;		//Lv1〜3ボタン(開放していないのは半透明)

	int							OpenCount;

	//open_ct個目までのボタンを押せるようにする
	public void SetChallengeButton(int open_ct, int area_no)
	{
		OpenCount = open_ct;

		for (int i = 0; i < 3; i++)
		{
			if (i < OpenCount)
			{
				ChallengeSprites[i].color = Color.white;
			}
			else
			{
				ChallengeSprites[i].color = new Color(1.0f, 1.0f, 1.0f, 0.3f);
			}
		}
	}

	public void Challenge1ButtonOn()
	{
		ChallengeButtonOn(0);
	}

	public void Challenge2ButtonOn()
	{
		ChallengeButtonOn(1);
	}

	public void Challenge3ButtonOn()
	{
		ChallengeButtonOn(2);
	}

	//キャンセルは3
	public void CancelButtonOn()
	{
		ButtonOn(3);
	}

	void ChallengeButtonOn(int no)
	{
		//開放していなければはじく
		if (no >= OpenCount)
		{
			return;
		}

		ButtonOn(no);
	}
}
