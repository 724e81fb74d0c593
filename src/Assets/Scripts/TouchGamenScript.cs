/*
 * Forwards a press (true) or release (false) on this object to RunGameManager.OnPressGamen.
 */
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

public class TouchGamenScript : MonoBehaviour
{
    void OnPress(bool isDown)
    {
        //タッチ時
        RunGameManager.Instance.OnPressGamen(isDown);

    }
}
