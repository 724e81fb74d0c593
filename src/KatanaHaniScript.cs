/*
 * Handles the katana's hit area, a CircleCollider2D that is off by default and switched on only
 * briefly per swing. While it is on, objects tagged TekiTag take Damage through TekiScript or
 * Script_SpriteStudio_Collider. Objects tagged TekiTamaAtkOkTag get a particle spawned at their
 * position and are then removed.
 */
using UnityEngine;
using System.Collections;
using MoreMountains.InfiniteRunnerEngine;

public class KatanaHaniScript : MonoBehaviour
{
	[HideInInspector]
	public double Damage;
	
	private CircleCollider2D Col2d;
	
	// Use this for initialization
	void Start () 
	{
		// Start disables the collider, so the hit area stays inactive until HaniOn is called.
		Col2d = GetComponent<CircleCollider2D>();
		
		// Any Damage value assigned before Start runs is reset to 0 here.
		Damage = 0;
		
		HaniOff();
	}
	
	public void HaniOn()
	{
		// Each call starts its own timed window, so overlapping calls can re-enable the collider
		// while an earlier window is still running.
		StartCoroutine(WaitHaniOn());
	}
	
	private IEnumerator WaitHaniOn()
	{
		// The collider turns on after 0.05 s and stays on for 0.1 s, so a swing can hit from about
		// 0.05 s to 0.15 s after HaniOn.
		yield return new WaitForSeconds(0.05f);
		
		Col2d.enabled = true;
		
		yield return new WaitForSeconds(0.1f);
		
		HaniOff();
	}
	
	private void HaniOff()
	{
		Col2d.enabled = false;
	}
	
	
	void OnTriggerEnter2D(Collider2D other)
	{
			if(other.gameObject.CompareTag("TekiTag"))
			{
				TekiScript tsc = other.GetComponent<TekiScript>();
				
				if(tsc != null)
				{
					// The katana passes the flags (false, true); the launcher passes (true, false)
					// and the player tama passes (false, false).
					tsc.AtariTama(Damage, false, true);
				}
				else
				{
					//スプライトアニメボスとかキャラクター
					Script_SpriteStudio_Collider col
						= other.GetComponent<Script_SpriteStudio_Collider>();
					
					if(col != null)
					{
						col.AtariKaraUketaFunc(Damage, false, true);
					}
				}
			}
			else if(other.CompareTag("TekiTamaAtkOkTag"))	// 攻撃判定
			{
				Instantiate(RunGameManager.Instance.PreTekiEndParticleObj,other.gameObject.transform.position,Quaternion.identity);
				
				TekiAtkOkTamaScript del_sc = other.gameObject.GetComponent<TekiAtkOkTamaScript>();
				
				if(del_sc != null)
				{
					// A TekiAtkOkTamaScript removes itself after a 0.05 s delay; without it, the
					// object is destroyed at once.
					del_sc.DestroyObje(0.05f);
				}
				else
				{
					Destroy(other.gameObject);
				}
			}
	}
}
