/*
 * Emits one particle from each system in ParticleSyss, either all at once or one system at a time.
 */
using UnityEngine;
using System.Collections;

public class PlayerParticleScript : MonoBehaviour
{
	public ParticleSystem[] ParticleSyss;
	
	public void StartParticle()
	{
		for(int ichi = 0; ichi < ParticleSyss.Length; ichi++)
		{
			ParticleSyss[ichi].Emit(1);
		}
	}
	
	/// <summary>
	/// キラキラ呼ぶコルーチン
	/// </summary>
	public void StartDelayParticle()
	{
		StartCoroutine(StartDelayParticleCoroutine());
	}
	
	/// <summary>
	/// The systems emit one after another, 0.3 s apart, so three systems fire at 0, 0.3 and 0.6 s.
	/// </summary>
	private IEnumerator StartDelayParticleCoroutine()
	{
		for(int ichi = 0; ichi < ParticleSyss.Length; ichi++)
		{
			ParticleSyss[ichi].Emit(1);
			yield return new WaitForSeconds(0.3f);
		}
	}
}
