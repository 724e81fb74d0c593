/*
 * Owns the per-stage data and drives stage visuals and the wave sequence. Start collects the
 * cameras, hides the child objects, and waits for the pooler's ground data and BEFORE_RUN status.
 * It then gathers the ground sprite components and reports GROUND_OK. SetStageNo applies the stage
 * at RGManager.LoopStageNo, and StartWave and NowWaveTekiZenmetu step through that stage's WaveObj
 * entries until RGManager.NextStage is called. The last wave also starts a camera zoom-out, which
 * ZoomModosuFunc undoes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MoreMountains.InfiniteRunnerEngine;

[System.Serializable]
public class StageDataClass
{
	public int Ground1ShuuCt;
	public int Ground2ShuuCt;
	public StageImageDataScript StageImageSc;
	public GameObject[] WaveObj;
	public GameObject[] GroundBase;
	[HideInInspector]
	public List<GameObject> GroundObj;
}
public class StageControllerScript : MonoBehaviour
{
	[HideInInspector]
	public int WaveNo;
	private Camera[] ViewCamera;
	private GameObject[] GroundTagObj;
	[HideInInspector]
	public GroundObjScript[] GroundObjSc;
	public StageDataClass[] StageDatas;
    [HideInInspector]
    public bool ZoomOutFlg;
	private RunGameManager RGManager;

	/// <summary>
	/// Each GroundObj list is created here so it exists before SetStageGround or MakeGoundObj use
	/// it.
	/// </summary>
	void Awake ()
	{
		for (int i = 0; i < this.StageDatas.Length; i++) {
			this.StageDatas [i].GroundObj = new List<GameObject> ();	
		}

		RGManager = RunGameManager.Instance;
	}

	// Use this for initialization
	void Start ()
	{
		ViewCamera = new Camera[3];

		ViewCamera [0] = GameObject.Find ("Main Camera").GetComponent<Camera> ();
		ViewCamera [1] = GameObject.Find ("AnimeCamera").GetComponent<Camera> ();
		ViewCamera [2] = GameObject.Find ("FrontCamera").GetComponent<Camera> ();

        ZoomOutFlg = false;

        for (int i = 0; i < this.gameObject.transform.childCount; i++){
			this.gameObject.transform.GetChild (i).gameObject.SetActive (false);
		}

		StartCoroutine (StartFuncCo());
	}

	private IEnumerator StartFuncCo()
	{
		while (!RGManager.MultiPooler.GroundDataOKFlg) {
			yield return null;
		}
		while (RGManager.Status != EN_GAME_STATUS.BEFORE_RUN) {
			yield return null;
		}
		// Pool objects are switched on briefly because FindGameObjectsWithTag returns only active
		// objects. They are switched off again before GROUND_OK is set.
		RGManager.MultiPooler.SetAllPoolObjectActive (true);

		yield return null;

		this.GroundTagObj = GameObject.FindGameObjectsWithTag ("GroundSpriteTag");
		this.GroundObjSc = new GroundObjScript[this.GroundTagObj.Length];
		for (int i = 0; i < this.GroundTagObj.Length; i++) {
			this.GroundObjSc [i] = GroundTagObj [i].GetComponent<GroundObjScript> ();
		}
		
		RGManager.MultiPooler.SetAllPoolObjectActive (false);
		yield return null;
		RGManager.SetStatus(EN_GAME_STATUS.GROUND_OK);
	}

	/// <summary>
	/// Adds go to every stage whose GroundBase has an entry named exactly grond_name, so a name
	/// shared by several stages registers go in each of them.
	/// </summary>
	public void SetStageGround(GameObject go, string grond_name)
	{
		for (int i = 0; i < this.StageDatas.Length; i++) {
			for (int j = 0; j < this.StageDatas[i].GroundBase.Length; j++) {
				if(grond_name==this.StageDatas[i].GroundBase[j].name){
					StageDatas[i].GroundObj.Add (go);
				}
			}
		}
	}

	/// <summary>
	/// ch_flg applies the new stage fully, resetting the wave to 0 and restarting the run
	/// animation. fflg alone only refreshes the images and the stage kind. Either way, SKY stages
	/// set special speed 1 and WATER stages set 2, while other kinds leave the speed unchanged.
	/// </summary>
	public void SetStageNo(bool ch_flg, bool fflg=false)
	{
		if (ch_flg) {
			this.SetStageImage ();
			this.SetBackGroundImage ();
			this.SetWaveNo (0);
			RGManager.NowStageKind = StageDatas [RGManager.LoopStageNo].StageImageSc.StageKind;
			if (RGManager.CurrentPlayableCharacters != null) {
				RGManager.CurrentPlayableCharacters.PlayerAnimeRun ();
			}
		} else if (fflg){
			this.SetStageImage ();
			this.SetBackGroundImage ();
			RGManager.NowStageKind = StageDatas [RGManager.LoopStageNo].StageImageSc.StageKind;
		}
		if (LevelManager.Instance != null) {
			if(StageDatas[RGManager.LoopStageNo].StageImageSc.StageKind==EN_STAGE_KIND.SKY){
				LevelManager.Instance.InitTokuSpeed(1f);
			}
			else if(StageDatas[RGManager.LoopStageNo].StageImageSc.StageKind==EN_STAGE_KIND.WATER){
				LevelManager.Instance.InitTokuSpeed(2f);
			}
		}
	}

	private void SetBackGroundImage()
	{
		RGManager.BGImageMSc.SetBackGround (0, StageDatas [RGManager.LoopStageNo].StageImageSc.BackMaterial);
		RGManager.BGImageMSc.SetBackGround (1, StageDatas [RGManager.LoopStageNo].StageImageSc.DecoMaterial);
		RGManager.BGImageMSc.SetBackParticle (StageDatas [RGManager.LoopStageNo].StageImageSc.BackParticle);
	}

	public void SetWaveNo(int wno)
	{
		this.WaveNo = wno;
	}

	public void StartWave (float wait_time,int shuukai, int stageno)
	{
		StartCoroutine (this.StartNextWaveCoroutine (wait_time,shuukai,stageno));
	}

	/// <summary>
	/// Waits wait_time, hides the previous wave, then waits until the current wave object is
	/// inactive before setting up its enemies. Example: with three waves, WaveNo 2 is the last, so
	/// it gets the last-wave flag and the zoom-out. It also starts the warning and boss music when
	/// StageClearNo is at most StageNo and not 46, with the music skipped when UrawazaFlg is set.
	/// Status becomes RUN 1.1 s after setup.
	/// </summary>
	private IEnumerator StartNextWaveCoroutine (float wait_time, int shuukai,int stageno)
	{
        yield return new WaitForSeconds(wait_time);
		this.NotActiveOldWaveObj ();
		WaveObjScript wsc = this.StageDatas [RGManager.LoopStageNo].WaveObj [WaveNo].GetComponent<WaveObjScript> ();
		while (wsc.gameObject.activeSelf) {
			yield return null;
		}
		if (this.WaveNo >= this.StageDatas [RGManager.LoopStageNo].WaveObj.Length - 1) {
			wsc.WaveTekiInit (shuukai, true, stageno);
			if(PlayerDataManagerScript.Instance.GameData.StageClearNo<=RGManager.StageNo && PlayerDataManagerScript.Instance.GameData.StageClearNo!=46){
				RGManager.WarrningStart();
				if(!PlayerDataManagerScript.Instance.UrawazaFlg){
					SoundManager.Instance.PlayBGM(EN_BGM_KIND.BGM_BOSS);
				}
			}
			this.ZoomOutFunc ();
		} else {
			wsc.WaveTekiInit (shuukai, false, stageno);
		}

        yield return new WaitForSeconds(1.1f);
		RGManager.SetStatus(EN_GAME_STATUS.RUN);
    }

    /// <summary>
    /// iTween feeds ValueChange values from 0 to 1 over 3 s. ZoomOutFlg stays true until
    /// ZoomModosuFunc runs.
    /// </summary>
    void ZoomOutFunc()
    {
        ZoomOutFlg = true;
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f,  "time", 3f, "onupdate", "ValueChange"));
    }

	/// <summary>
	/// Stops the zoom tween and restores the values ValueChange produces at 0.
	/// </summary>
	public void ZoomModosuFunc()
	{
		iTween.Stop (gameObject);
        ZoomOutFlg = false;
		Vector3 ve3 = LevelManager.Instance.DeathBounds.extents;
		ve3.x = 3f;
		ve3.y = 8f;
		LevelManager.Instance.DeathBounds.extents = ve3;

        for(int i = 0; i< ViewCamera.Length; i++)
        {
            ViewCamera[i].orthographicSize = 5f;
            ViewCamera[i].gameObject.transform.position = new Vector3(2f, -1, 0);
        }
    }

    /// <summary>
    /// Example: val 1 gives orthographic size 7.5, camera x 3.26, and death bounds extents of 3.2
    /// by 9.5. Val 0 gives 5, 2, and 3 by 8.
    /// </summary>
    void ValueChange(float val)
    {
        var size = 5f + (2.5f*val);
        var pos = new Vector3(2f + (1.26f*val), -1, 0);
        for(int i = 0; i < ViewCamera.Length; i++)
        {
            ViewCamera[i].orthographicSize = size;
            ViewCamera[i].gameObject.transform.position = pos;
        }

		Vector3 ve3 = LevelManager.Instance.DeathBounds.extents;
		ve3.x = 3f + (0.2f*val);
		ve3.y = 8f + (1.5f*val);
		LevelManager.Instance.DeathBounds.extents = ve3;
    }

	/// <summary>
	/// Wave 0 has no previous wave to switch off.
	/// </summary>
	public void NotActiveOldWaveObj ()
	{
		if (this.WaveNo != 0) {
			this.StageDatas [RGManager.LoopStageNo].WaveObj [this.WaveNo - 1].GetComponent<WaveObjScript> ().WaveOnOff (false);
		}
	}

	/// <summary>
	/// Advances the wave. Past the last wave the stage ends; otherwise the next wave starts after
	/// 0.5 s.
	/// </summary>
	public void NowWaveTekiZenmetu ()
	{
		this.WaveNo++;

		if (this.WaveNo >= this.StageDatas [RGManager.LoopStageNo].WaveObj.Length) {
			RGManager.NextStage ();
		} else {
			this.StartWave (0.5f, RGManager.ShuukaiNum, RGManager.LoopStageNo);
		}
	}

	/// <summary>
	/// Returns false without touching fx and fy when the stage or wave index is out of range or its
	/// entry is null. Otherwise the wave's ReqTekiPos fills them and decides the result.
	/// </summary>
	public bool NowStageTekiPos (ref float fx, ref float fy)
	{
		if (this.StageDatas.Length < RGManager.LoopStageNo+1) {
			return false;
		}
		if (this.StageDatas [RGManager.LoopStageNo] == null) {
			return false;
		}
		if (this.StageDatas [RGManager.LoopStageNo].WaveObj.Length < this.WaveNo + 1) {
			return false;
		}
		if (this.StageDatas [RGManager.LoopStageNo].WaveObj [this.WaveNo] == null) {
			return false;
		}
		WaveObjScript wsc = this.StageDatas [RGManager.LoopStageNo].WaveObj [this.WaveNo].GetComponent<WaveObjScript> ();
		return wsc.ReqTekiPos (ref fx, ref fy);
	}

	/// <summary>
	/// Needs GroundObjSc from the start coroutine. Each ground piece takes the sprite at the index
	/// of its GroundKind.
	/// </summary>
	public void SetStageImage ()
	{
		EN_GROUND_KIND GroundKind;
		for (int i = 0; i < this.GroundObjSc.Length; i++) {
			GroundKind = this.GroundObjSc [i].GroundKind;
			this.GroundObjSc [i].SetSprite (this.StageDatas [RGManager.LoopStageNo].StageImageSc.Ground_Sprite [(int)GroundKind]);
		}
	}

	/// <summary>
	/// Reorders each stage's GroundObj so the objects are grouped in GroundBase order, matching on
	/// the name text before the first '-'. Example: bases A and B with objects B-1, A-1, A-2 become
	/// A-1, A-2, B-1.
	/// </summary>
	public void MakeGoundObj ()
	{
		for (int i = 0; i < this.StageDatas.Length; i++) {
			List<GameObject> addresslist_go = new List<GameObject> ();
			string[] list_go_no_name=new string[this.StageDatas [i].GroundObj.Count];
			for (int j = 0; j < this.StageDatas [i].GroundObj.Count; j++) {
				string[] name = this.StageDatas [i].GroundObj [j].name.Split (new char[]{ '-' });
				if (!string.IsNullOrEmpty (name [0])) {
					list_go_no_name [j] = name [0];
				} else {
					list_go_no_name [j] = string.Empty;
				}
			}
			for (int j = 0; j < this.StageDatas [i].GroundBase.Length; j++) {
				for (int k = 0; k < this.StageDatas [i].GroundObj.Count; k++) {
					if (list_go_no_name [k].Equals (this.StageDatas [i].GroundBase [j].name)) {
						addresslist_go.Add (this.StageDatas [i].GroundObj [k]);
					}
				}
			}
			for (int j = 0; j < this.StageDatas [i].GroundObj.Count; j++) {
				this.StageDatas [i].GroundObj [j] = addresslist_go [j];
			}
		}
	}
}
