/*
 * Marks a coin item with its EN_COIN_KIND.
 */
using UnityEngine;

public class CoinItemScript : MonoBehaviour {

	public	EN_COIN_KIND	CoinKind;
}
