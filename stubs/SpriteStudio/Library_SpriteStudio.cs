// Stand-in for SpriteStudio 5 Player's Library_SpriteStudio: callbacks, animation/cell-map data, material table, color blend.
using UnityEngine;

public static partial class Library_SpriteStudio
{
	public delegate bool FunctionCallBackPlayEnd(Script_SpriteStudio_Root InstanceRoot, GameObject ObjectControl);
	public delegate void FunctionCallBackUserData(Script_SpriteStudio_Root InstanceRoot, string PartsName, int PartsID, int AnimationNo, int FrameNoDecode, int FrameNoKeyData, Data.AttributeUserData Data, bool FlagWayBack);

	public enum KindColorOperation
	{
		NON = 0,
		MIX,
	}

	public static class KeyFrame
	{
	}

	public static class Data
	{
		//	アニメーション1本 (名前・フレーム数・ユーザーデータのキー)
		[System.Serializable]
		public class Animation
		{
			public string Name;
			public int CountFrame;
			public AttributeUserData[] ListUserData = new AttributeUserData[0];

			//	ラベルは予約のSTART(0x10000000)とEND(0x10000001)だけ
			public int FrameNoGetLabel(int Index)
			{
				return (0x10000000 == Index) ? 0 : CountFrame - 1;
			}
		}

		//	ユーザーデータのキー (数値だけ)
		[System.Serializable]
		public class AttributeUserData
		{
			public int Frame;
			public uint NumberInt;
			public bool IsNumber { get { return true; } }
			public uint Number { get { return NumberInt; } }
		}

		[System.Serializable]
		public class CellMap
		{
			public string[] NameCell = new string[0];

			public int IndexGetCell(string NameCell)
			{
				return System.Array.IndexOf(this.NameCell, NameCell);
			}
		}
	}

	public static class Utility
	{
		//	テクスチャ1枚につきブレンド種類(MIX/ADD/SUB/MUL)分のマテリアル
		public static class TableMaterial
		{
			public static readonly int CountTextureBlock = 4;

			public static Material[] Create(Texture2D[] TableDataTexture)
			{
				Material[] Table = new Material[TableDataTexture.Length * CountTextureBlock];
				for (int i = 0; i < Table.Length; i++)
				{
					Table[i] = new Material { mainTexture = TableDataTexture[i / CountTextureBlock] };
				}
				return Table;
			}

			public static int IndexGetMaterial(int IndexTexture)
			{
				return IndexTexture * CountTextureBlock;
			}
		}
	}

	public static class Control
	{
		public class ColorBlendOverwrite
		{
			public KindColorOperation KindOperation;
			public Color DataColor;

			public void SetOverall(KindColorOperation KindOperation, ref Color DataColor)
			{
				this.KindOperation = KindOperation;
				this.DataColor = DataColor;
			}
		}
	}
}
