/*
 * Plays SeKind once through SoundManager when the object starts, after a delay of StartTime
 * seconds if it is non-zero, and only if SoundOnFlg is still true at that point.
 */
using UnityEngine;
using System.Collections;
	
public class SoundManagerPlay : MonoBehaviour
{
		public float StartTime;
		public EN_SE_SYSTEM SeKind;
		public bool SoundOnFlg = true;
	
		void Start ()
		{
				StartCoroutine (PlaySound ());
		}
	
		IEnumerator PlaySound ()
		{
				if (StartTime != 0f) {
						yield return new WaitForSeconds (StartTime);
				}
				
				if (SoundOnFlg) {
						SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (SeKind);
        }

		}
}
