/*
 * Deactivates its GameObject NAcTime seconds after activation, re-arming each time it becomes
 * active.
 */
using UnityEngine;

public class NonAcTime : MonoBehaviour
{
	private float AcCt;
	
	private bool ActiveStartFlg;
	
	public float NAcTime = 3.0f;
	
	// Update is called once per frame
	void Update ()
	{
		if(gameObject.activeSelf)
		{
			// The first Update after activation only loads the countdown. Time is subtracted from
			// the next frame on, so 3.0 ends about 3 s plus one frame later.
			if(!ActiveStartFlg)
			{
				AcCt = NAcTime;
				ActiveStartFlg = true;
			}
			else
			{
				AcCt -= Time.deltaTime;
				
				if(AcCt <= 0)
				{
					gameObject.SetActive(false);
					// Clearing the flag makes the next activation start a fresh countdown.
					ActiveStartFlg = false;
				}
			}
		}
	}
}
