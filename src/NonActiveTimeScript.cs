/*
 * Deactivates its GameObject when the first particle system stops playing, or stops all systems
 * once the object moves left of x = -2.
 */
using UnityEngine;

public class NonActiveTimeScript : MonoBehaviour
{
	public ParticleSystem[] ParticleSys;
	
	// Update is called once per frame
	void Update () {
		if(gameObject.activeSelf)
		{
			// Only ParticleSys[0] decides the end of playback; the other systems are not checked.
			if(!ParticleSys[0].isPlaying)
			{
				gameObject.SetActive(false);
			}
			
			if(gameObject.transform.position.x < -2.0f)
			{
				for(int ichi = 0; ichi < ParticleSys.Length; ichi++)
				{
					ParticleSys[ichi].Stop();
				}
				gameObject.SetActive(false);
			}
		}
	}
}
