/*
 * Treasure icon that plays a drop sound and waits half a second. It then spawns a particle child,
 * slides to a slot on one row while shrinking, and plays a chime on arrival.
 */
using UnityEngine;
using System.Collections;
using MoreMountains.InfiniteRunnerEngine;

public class TakaraScript : MonoBehaviour
{
	private int TakaraCt;
	public GameObject PreTakaraParticle;
	/// <summary>
	/// Local x for each slot, spaced 48 units apart. TakaraCt picks the slot, so SetTakara must be
	/// called within the first 0.5 s with a value from 0 to 4; for example, 2 gives -184.
	/// </summary>
	private float[] TakaraPos={-280f,-232f,-184f,-136f,-88f};

	void Awake()
	{
		this.TakaraCt = 0;
	}

	// Use this for initialization
	void Start ()
	{
	    SoundManager.Instance.PlaySE (EN_SE_SYSTEM.SE_TAKARA_DROP, false);
		StartCoroutine (TakaraStartCoroutine ());
	}

	public void SetTakara(int tct)
	{
		this.TakaraCt = tct;
	}

	private IEnumerator TakaraStartCoroutine()
	{
        yield return new WaitForSeconds(0.5f);
		
		NGUITools.AddChild(this.gameObject,this.PreTakaraParticle);
		Hashtable ht= iTween.Hash (
			"x", TakaraPos[this.TakaraCt],
			"y", 425f,
			"time", 0.3f,
			"oncomplete", "MoveEnd",
			"islocal", true
		);
		iTween.MoveTo (this.gameObject, ht);

		Hashtable ht2= iTween.Hash (
			"x", 0.8f,
			"y", 0.8f,
			"z", 0.8f,
			"time", 0.3f
		);
		iTween.ScaleTo (this.gameObject, ht2);
		yield return null;
	}

	private void MoveEnd()
    {
		SoundManager.Instance.PlaySE (EN_SE_SYSTEM.SE_CHIRIN, false);
		StartCoroutine (WaitMoveEnd ());
	}

	private IEnumerator WaitMoveEnd()
	{
        yield return new WaitForSeconds(0.3f);
	}
}
