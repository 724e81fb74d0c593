/*
 * Closes the pause dialog on tap: plays a confirm sound, calls Pause(true) and destroys the
 * dialog.
 */
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

public class PauseDialogScript : MonoBehaviour
{
	public void TapEvent()
	{
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK, false);
		
		RunGameManager.Instance.Pause(true);
		
		Destroy(gameObject);
	}
}
