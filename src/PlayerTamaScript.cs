/*
 * Moves the player shot, which waits a delay, aims at a target found by RunGameManager or flies
 * right, then moves each fixed step. Collisions come in through OnTrigger2D from RD_ConnectScript
 * with the child collider that touched something. The first hit spawns a pooled effect,
 * deactivates the shot and destroys it 0.3 s later.
 */
using UnityEngine;
using System.Collections;
using MoreMountains.InfiniteRunnerEngine;

public class PlayerTamaScript : MonoBehaviour
{
	public float               Speed = 2.0f;
	
	private Vector3 Speed_vec;
	
	private bool MoveFlg;
	
	private bool HitFlg;
	
	private double Damage;

	public GameObject PreHitFireParticle;
	
	// Use this for initialization
	void Awake ()
	{
		HitFlg = false;
		MoveFlg = false;
	}
	
	
	/// <summary>
	/// Movement starts only after the coroutine launched here runs, so until then the shot stays
	/// where its parent places it.
	/// </summary>
	public void SetPlayerTamaData(double da, float delay)
	{
		Damage = da;

		StartCoroutine(PlayerTamaCoroutine(delay));
	}

	private IEnumerator PlayerTamaCoroutine(float delay)
	{
		yield return new WaitForSeconds(delay);

		// Only in RUN status does NowStageTekiPos supply a target. Otherwise, or when it finds
		// nothing, the shot flies straight right.
		if (RunGameManager.Instance.Status == EN_GAME_STATUS.RUN)
		{
			float wx = 0f;
			float wy = 0f;
			//ステージ上のtekiをサーチするRunGameManager内
			bool search_flg = RunGameManager.Instance.NowStageTekiPos(ref wx,ref wy);

			if(search_flg)
			{
				Vector3 teki_vec = new Vector3(wx,wy,0);
				
				// The direction is normalized. A target 3 right and 4 up gives (0.6, 0.8), which
				// at Speed 2 means (1.2, 1.6) units per second.
				Speed_vec = (teki_vec - gameObject.transform.position).normalized;
				
			}
			else
			{
				Speed_vec = Vector3.right;
			}
			
			// The shot is detached from its parent so it no longer follows the parent's movement.
			gameObject.transform.parent = null;

			MoveFlg = true;
			
		}
		else
		{
			gameObject.transform.parent = null;

			Speed_vec = Vector3.right;

			MoveFlg = true;
		}
	}
	
	/// <summary>
	/// moto_col is the collider that reported the contact; it is disabled after a hit so it reports
	/// no more.
	/// </summary>
	public void OnTrigger2D(Collider2D other,Collider2D moto_col)
	{
		
		if(HitFlg)
		{
			return;
		}
		
		// A TekiTag object with neither TekiScript nor Script_SpriteStudio_Collider does not stop
		// the shot.
		if(other.gameObject.CompareTag("TekiTag"))
		{
			TekiScript tsc = other.GetComponent<TekiScript>();
			
			if(tsc != null)
			{
				tsc.AtariTama(Damage, false, false);
				
				HitLauncher();
				
				moto_col.enabled = false;
			}
			else
			{
				//スプライトアニメボスとかキャラクター
				Script_SpriteStudio_Collider col
					= other.GetComponent<Script_SpriteStudio_Collider>();
				
				if(col != null)
				{
					col.AtariKaraUketaFunc(Damage, false, false);
					
					HitLauncher();
					
					moto_col.enabled = false;
				}
			}
		}
		else if(other.gameObject.CompareTag("TekiTamaAtkOkTag"))
		{
			Instantiate(RunGameManager.Instance.PreTekiEndParticleObj,other.gameObject.transform.position,Quaternion.identity);
			
			TekiAtkOkTamaScript del_sc = other.GetComponent<TekiAtkOkTamaScript>();
			
			if(del_sc != null)
			{
				del_sc.DestroyObje(0.05f);
			}
			else
			{
				Destroy(other.gameObject);
			}
			
			HitLauncher();
			
			moto_col.enabled = false;
		}
		else
		{
			HitLauncher();
			
			moto_col.enabled = false;
		}
		
	}
	
	/// <summary>
	/// ランチャー爆発
	/// </summary>
	private void HitLauncher()
	{
		HitFlg = true;
		
		MoveFlg = false;
		
		//ヒットポップ
		GameObject InstanceObj = RunGameManager.Instance.PlayerPoolObj[(int)EN_POOL_OBJ.RD_HIT].GetInstance();
		InstanceObj.transform.position = gameObject.transform.position;
		
		// The shot is deactivated at once and destroyed 0.3 s later; the hit effect keeps running
		// from its pooled object.
		gameObject.SetActive(false);
		
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_HIT_RD, false);
		
		Destroy(gameObject,0.3f);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(RunGameManager.Instance!= null)
		{
			// Shots are destroyed during STAGE_CHANGE and when past x = 8.
			if(RunGameManager.Instance.Status == EN_GAME_STATUS.STAGE_CHANGE)
			{
				Destroy(gameObject);
			}
		}
		
		if(transform.position.x >= 8.0f)
		{
			Destroy(gameObject);
		}
	}
	
	void FixedUpdate ()
	{
		// MoveFlg is false until the coroutine picks a direction, and false again after a hit.
		if(MoveFlg)
		{
			transform.position += Speed_vec * Speed * Time.deltaTime;
		}
	}
}
