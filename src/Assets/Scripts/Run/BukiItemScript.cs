/*
 * Tags an item with its EN_BUKI_TYPE, AR by default.
 */
using UnityEngine;

public class BukiItemScript : MonoBehaviour {

	public EN_BUKI_TYPE BukiItemType = EN_BUKI_TYPE.AR;
}
