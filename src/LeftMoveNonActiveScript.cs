/*
 * Deactivates its GameObject once it moves left of x = -2.
 */
using UnityEngine;

public class LeftMoveNonActiveScript : MonoBehaviour
{
	void Update () 
	{
		if(gameObject.transform.position.x < -2.0f)
		{
			gameObject.SetActive(false);
		}
		
		//無効化
		if(!gameObject.activeInHierarchy)
		{
			gameObject.SetActive(false);
		}
	}
	
	void OnDisable()
	{
		if(gameObject.activeSelf)
		{
			gameObject.SetActive(false);
		}
	}
}
