// Stand-in for SpriteStudio 5 Player's root, collider and data holders: plays the prefab's animation data at 60 frames a second.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Script_SpriteStudio_DataAnimation
{
	public Library_SpriteStudio.Data.Animation[] ListDataAnimation = new Library_SpriteStudio.Data.Animation[0];

	public Library_SpriteStudio.Data.Animation DataGetAnimation(int Index)
	{
		return (0 <= Index && Index < ListDataAnimation.Length) ? ListDataAnimation[Index] : null;
	}
}

[System.Serializable]
public class Script_SpriteStudio_DataCell
{
	public Library_SpriteStudio.Data.CellMap[] ListDataCellMap = new Library_SpriteStudio.Data.CellMap[0];

	public Library_SpriteStudio.Data.CellMap DataGetCellMap(int Index)
	{
		return (0 <= Index && Index < ListDataCellMap.Length) ? ListDataCellMap[Index] : null;
	}
}

public class Script_SpriteStudio_Root : MonoBehaviour
{
	public enum PlayStyle
	{
		NO_CHANGE = -1,
	}

	public delegate void FunctionCallBackAtariKaraUketa(Script_SpriteStudio_Root InstanceRoot, double damage, bool luncher_flg, bool katana_flg);

	//	プレハブのデータ
	public Script_SpriteStudio_DataAnimation DataAnimation = new Script_SpriteStudio_DataAnimation();
	public Script_SpriteStudio_DataCell DataCellMap = new Script_SpriteStudio_DataCell();
	public string[] NameParts = new string[0];	// 添字がパーツID
	public Material[] TableMaterial = new Material[2 * Library_SpriteStudio.Utility.TableMaterial.CountTextureBlock];
	public int AnimationNo = -1;	// 再生中のアニメ (プレハブで0以上ならStartで自動再生)
	public int TimesPlay = 0;		// インスペクタの再生回数 (0:無限ループ): PlayTimes -1 の再生が使う

	public Library_SpriteStudio.FunctionCallBackPlayEnd FunctionPlayEnd;
	public Library_SpriteStudio.FunctionCallBackUserData FunctionUserData;
	public FunctionCallBackAtariKaraUketa FunctionAtariKaraUketa;

	//	実行時の状態
	public readonly Dictionary<int, bool> TableHideForce = new Dictionary<int, bool>();	// パーツID(-1:全体) → 非表示
	public readonly Dictionary<int, (int IndexCellMap, int IndexCell)> TableCellChange = new Dictionary<int, (int, int)>();
	Library_SpriteStudio.Control.ColorBlendOverwrite ColorBlendOverwrite;
	bool FlagPlaying;
	float FrameNow;
	int FrameDecoded, CountRemain, CountPlay, TimesPlayNow;

	//	シーン組み立て用: アニメを1本足す (UserData は フレーム, 数値 の組)
	public void AnimationAdd(string Name, int CountFrame, params int[] UserData)
	{
		Library_SpriteStudio.Data.AttributeUserData[] ListUserData = new Library_SpriteStudio.Data.AttributeUserData[UserData.Length / 2];
		for (int i = 0; i < ListUserData.Length; i++)
		{
			ListUserData[i] = new Library_SpriteStudio.Data.AttributeUserData { Frame = UserData[i * 2], NumberInt = (uint)UserData[i * 2 + 1] };
		}
		List<Library_SpriteStudio.Data.Animation> List = new List<Library_SpriteStudio.Data.Animation>(DataAnimation.ListDataAnimation);
		List.Add(new Library_SpriteStudio.Data.Animation { Name = Name, CountFrame = CountFrame, ListUserData = ListUserData });
		DataAnimation.ListDataAnimation = List.ToArray();
	}

	void Start()
	{
		if (0 == CountPlay && 0 <= AnimationNo)
		{
			AnimationPlay();
		}
	}

	//	No は -1 で今のアニメ、PlayTimes は -1 でインスペクタの回数 (TimesPlay)、FrameInitial は -1 で先頭から
	public bool AnimationPlay(int No = -1, int PlayTimes = -1, int FrameInitial = -1, float RateSpeedTimeProgress = 0f, PlayStyle KindStylePlay = PlayStyle.NO_CHANGE,
		string LabelRangeStart = "", int FrameRangeOffsetStart = int.MinValue, string LabelRangeEnd = "", int FrameRangeOffsetEnd = int.MaxValue)
	{
		Library_SpriteStudio.Data.Animation Data = DataAnimation.DataGetAnimation((0 <= No) ? No : AnimationNo);
		if (null == Data)
		{
			return false;
		}
		AnimationNo = (0 <= No) ? No : AnimationNo;
		TimesPlayNow = (0 <= PlayTimes) ? PlayTimes : TimesPlay;
		CountRemain = TimesPlayNow;
		FrameNow = Mathf.Clamp(FrameInitial, 0, Mathf.Max(1, Data.CountFrame) - 1);
		FrameDecoded = (int)FrameNow - 1;
		FlagPlaying = true;
		CountPlay++;
		return true;
	}

	public void AnimationStop()
	{
		FlagPlaying = false;
	}

	//	フレームを進め、通ったユーザーデータと有限回再生の終わりを知らせる
	void Update()
	{
		if (false == FlagPlaying)
		{
			return;
		}
		Library_SpriteStudio.Data.Animation Data = DataAnimation.DataGetAnimation(AnimationNo);
		int CountFrame = Mathf.Max(1, Data.CountFrame);
		int Count = CountPlay;
		FrameNow += Time.deltaTime * 60f;
		for (; ; )
		{
			int FrameTo = Mathf.Min((int)FrameNow, CountFrame - 1);
			foreach (Library_SpriteStudio.Data.AttributeUserData Key in Data.ListUserData)
			{
				if (FrameDecoded < Key.Frame && Key.Frame <= FrameTo && null != FunctionUserData)
				{
					FunctionUserData(this, name, 0, AnimationNo, Key.Frame, Key.Frame, Key, false);
					if (Count != CountPlay || false == FlagPlaying)
					{
						return;	// コールバックの中で再生し直し・停止
					}
				}
			}
			FrameDecoded = FrameTo;
			if (FrameNow < CountFrame)
			{
				return;
			}
			if (0 < TimesPlayNow && 0 >= --CountRemain)
			{
				FlagPlaying = false;
				if (null != FunctionPlayEnd)
				{
					FunctionPlayEnd(this, gameObject);
				}
				return;
			}
			FrameNow -= CountFrame;
			FrameDecoded = -1;
		}
	}

	public int IndexGetAnimation(string Name)
	{
		return System.Array.FindIndex(DataAnimation.ListDataAnimation, Data => Data.Name == Name);
	}

	public int IDGetParts(string Name)
	{
		return System.Array.IndexOf(NameParts, Name);
	}

	//	FlagSwitch: true で隠す
	public bool HideSetForce(int IDParts, bool FlagSwitch = false, bool FlagSetChildren = false)
	{
		// This stub only records the flag and ignores FlagSetChildren; nothing is hidden on
		// screen, whereas the player hides the part's sprites.
		TableHideForce[IDParts] = FlagSwitch;
		return true;
	}

	public bool CellChange(int IDParts, int IndexCellMap, int IndexCell, bool FlagIgnoreAttributeCell = false)
	{
		if (0 > IDParts || NameParts.Length <= IDParts || 0 > IndexCell)
		{
			return false;
		}
		// Only recorded here; unlike the player, no sprite's cell is swapped and IndexCellMap goes
		// unchecked.
		TableCellChange[IDParts] = (IndexCellMap, IndexCell);
		return true;
	}

	public Library_SpriteStudio.Control.ColorBlendOverwrite DataGetColorBlendOverwrite()
	{
		if (null == ColorBlendOverwrite)
		{
			ColorBlendOverwrite = new Library_SpriteStudio.Control.ColorBlendOverwrite();
		}
		return ColorBlendOverwrite;
	}
}

public class Script_SpriteStudio_Collider : MonoBehaviour
{
	public Script_SpriteStudio_Root InstanceRoot;	// 空なら親をたどる

	public void AtariKaraUketaFunc(double damage, bool luncher_flg = false, bool katana_flg = false)
	{
		Script_SpriteStudio_Root Root = (null != InstanceRoot) ? InstanceRoot : GetComponentInParent<Script_SpriteStudio_Root>();
		if (null != Root && null != Root.FunctionAtariKaraUketa)
		{
			Root.FunctionAtariKaraUketa(Root, damage, luncher_flg, katana_flg);
		}
	}
}
