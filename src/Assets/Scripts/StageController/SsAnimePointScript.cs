/*
 * Holds inspector references to the body and arm SpriteStudio roots and their attack point
 * objects, with no logic.
 */
using UnityEngine;

public class SsAnimePointScript : MonoBehaviour {
	public Script_SpriteStudio_Root SSRoot_Hontai;
	public Script_SpriteStudio_Root SSRoot_ArmRight;
	public Script_SpriteStudio_Root SSRoot_ArmLeft;
	public GameObject AtkPoint_Obj;
	public GameObject AtkPoint_RightObj;
	public GameObject AtkPoint_LeftObj;
}
