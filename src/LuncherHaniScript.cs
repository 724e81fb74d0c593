/*
 * Handles the launcher's blast area: on trigger contact it damages TekiTag objects and removes
 * TekiTamaAtkOkTag objects. HaniOn schedules the blast object to be destroyed.
 */
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

public class LuncherHaniScript : MonoBehaviour
{
	[HideInInspector]
	public double Damage;
	
	public void HaniOn()
	{
		// The blast lasts 0.1 s after HaniOn, then the object is destroyed.
		Destroy(gameObject,0.1f);
	}
	
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.CompareTag("TekiTag"))
		{
			TekiScript tsc = other.GetComponent<TekiScript>();
			
			if(tsc != null)
			{
				// The launcher blast passes (true, false) to the hit functions.
				tsc.AtariTama(Damage, true, false);
			}
			else
			{
				//スプライトアニメボスとかキャラクター
				Script_SpriteStudio_Collider col
					= other.GetComponent<Script_SpriteStudio_Collider>();
				
				if(col != null)
				{
					col.AtariKaraUketaFunc(Damage, true, false);
				}
			}
		}
		else if(other.gameObject.CompareTag("TekiTamaAtkOkTag"))
		{
			Instantiate(RunGameManager.Instance.PreTekiEndParticleObj,other.gameObject.transform.position,Quaternion.identity);
			
			TekiAtkOkTamaScript del_sc = other.GetComponent<TekiAtkOkTamaScript>();
			
			if(del_sc != null)
			{
				// The hit object removes itself after 0.05 s if it has a TekiAtkOkTamaScript;
				// otherwise it is destroyed at once.
				del_sc.DestroyObje(0.05f);
			}
			else
			{
				Destroy(other.gameObject);
			}
		}
	}
}
