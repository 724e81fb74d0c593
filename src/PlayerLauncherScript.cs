/*
 * Moves the launcher shell right until it hits something, then explodes and removes itself.
 */
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

public class PlayerLauncherScript : MonoBehaviour
{
	public GameObject PreHitParticle;
	
	private bool DesWaitFlg;
	
	public GameObject LauncherImageObj;
	
	public LuncherHaniScript LHaniSc;
	
	private bool HitFlg;

	public SpriteRenderer TamaSprite;
	public Sprite GoldSprite;

	
	// Use this for initialization
	void Start ()
	{
		HitFlg = false;
		
		DesWaitFlg = false;
	}

	/// <summary>
	/// With gold_flg the sprite switches to GoldSprite. The damage goes to the blast script
	/// LHaniSc.
	/// </summary>
	public void SetDamage(double da, bool gold_flg)
	{
		if (gold_flg) {
			TamaSprite.sprite = GoldSprite;
		}
		LHaniSc.Damage = da;
	}
	
	void FixedUpdate ()
	{
		if(DesWaitFlg==false)
		{
			// In FixedUpdate, Time.deltaTime is the fixed step, so the shell moves 10 units per
			// second; at a 0.02 s step that is 0.2 units per step.
			transform.position += Vector3.right * 10.0f * Time.deltaTime;
		}
		
		// The shell is destroyed at x >= 8, even after a hit.
		if(transform.position.x >= 8.0f)
		{
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		// HitFlg limits the shell to one hit; later triggers are ignored.
		if(HitFlg)
		{
			return;
		}
		
		if(other.gameObject.CompareTag("TekiTag") || other.gameObject.CompareTag("TekiTamaAtkOkTag"))
		{
			LHaniSc.gameObject.SetActive(true);
			
			HitLauncher();
		}
		else if(other.gameObject.CompareTag("TamaDestroyTag"))
		{
			// TamaDestroyTag removes the shell at once, with no blast or explosion effect.
			Destroy(gameObject);
		}
		else
		{
			LHaniSc.gameObject.SetActive(true);
			HitLauncher();
		}
	}
	
	private void HitLauncher()
	{
		HitFlg = true;
		
		// The collider is disabled, the image hidden and the movement stopped. The object stays
		// for 1.2 s before it is destroyed.
		GetComponent<Collider2D>().enabled = false;
		
		//ヒットポップ
		GameObject InstanceObj = RunGameManager.Instance.PlayerPoolObj[(int)EN_POOL_OBJ.RL_BAKUHATU].GetInstance();
		InstanceObj.transform.position = gameObject.transform.position;
		
		LauncherImageObj.SetActive(false);
		
		DesWaitFlg = true;
		
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_RL_HIT, false);
		
		Destroy(gameObject,1.2f);
	}
}
