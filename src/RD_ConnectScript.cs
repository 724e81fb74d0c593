/*
 * Passes this object's trigger contacts to PlayerTamaScript.OnTrigger2D together with its own
 * collider, which that method disables on a hit.
 */
using UnityEngine;

public class RD_ConnectScript : MonoBehaviour
{
	public PlayerTamaScript PTSc;
	
	void OnTriggerEnter2D(Collider2D other)
	{
		PTSc.OnTrigger2D(other,this.GetComponent<Collider2D>());
	}
	
}
