/*
 * Holds the gun object placed on this ground piece.
 */
using UnityEngine;

public class BaseGroundScript : MonoBehaviour {

	public GameObject GunItemObj;		//地面上の銃
}
