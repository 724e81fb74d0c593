/*
 * Keeps a single persistent sound player that owns every AudioSource it uses. Awake builds a
 * looping BGM source, a one-shot intro BGM source, a looping SE source and a pool of six SE
 * sources. Later copies of the object destroy themselves. BGM plays looped, once, or as an intro
 * scheduled into a loop. Sound effects take the first idle pool source. Update applies volume
 * changes requested through public fields, and fades and then stops the looping SE after
 * StopSE_Loop.
 */
using UnityEngine;

public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
		//ループ用
		private AudioSource BGMLoopsource;

		//ループなし
		private AudioSource BGMIntrosource;

		//ループ確認用
		private AudioSource SELoopsource;

		public AudioClip[] BGM;
		public AudioClip[] SE_System;

		public SoundVolume volume = new SoundVolume ();

		/// <summary>
		/// Six pooled sources cap how many sound effects can overlap; AudioSEPlay drops a new
		/// effect when all six are busy.
		/// </summary>
		private AudioSource[] SEsources = new AudioSource[6];

		private int LastBGMNo = -1;

		//--------------------------------------------------------
		[HideInInspector]
		public float gOrgSEVol;
		[HideInInspector]
		public float gOrgBGMVol;
		/// <summary>
		/// Other scripts set these two volumes and then gboChgVolume; the next Update applies them
		/// and clears the flag.
		/// </summary>
		[HideInInspector]
		public float gChgSEVol;
		[HideInInspector]
		public float gChgBGMVol;
		[HideInInspector]
		public bool gboChgVolume;

		//--------------------------------------------------------
		private float  OriSEVol;

		//--------------------------------------------------------
		private bool DackingFadeOutFlg = false;
		private bool DackingFadeInFlg = false;
		private int DackingCt = 0;

		//--------------------------------------------------------
		private bool LoopAudioStopFlg = false;
		private int LoopAudioStopCt = 0;

		//--------------------------------------------------------
		void Awake ()
		{
				// Any copy other than the registered instance removes itself before adding
				// sources, so only one set of AudioSources exists.
				if (this != SingletonMonoBehaviour<SoundManager>.Instance) {
						Destroy (this.gameObject);
						return;
				}

				DontDestroyOnLoad (this);

				BGMLoopsource = gameObject.AddComponent<AudioSource> ();
				BGMLoopsource.loop = true;

				BGMIntrosource = gameObject.AddComponent<AudioSource> ();
				BGMIntrosource.loop = false;
				
				SELoopsource = gameObject.AddComponent<AudioSource> ();
				SELoopsource.loop = true;
				
				for (int i = 0; i < SEsources.Length; i++) {
						SEsources [i] = gameObject.AddComponent<AudioSource> ();
				}

				// Volumes are pushed to the sources only after all the sources exist, since both
				// methods write to them.
				BGMVolumeChange (volume.BGM);
				SEVolumeChange (volume.SE);

				//--------------------------------------------------------
				OriSEVol = volume.SE;

				gOrgSEVol = volume.SE;
				gOrgBGMVol = volume.BGM;

				//--------------------------------------------------------
				DackingFadeOutFlg = false;
				DackingFadeInFlg = false;
				DackingCt = 0;

				//--------------------------------------------------------
				LoopAudioStopFlg = false;
				LoopAudioStopCt = 0;
		}

		//--------------------------------------------------------
		void Update ()
		{
				//--------------------------------------------------------
				// BGMが止まっていた場合に自動再生する
				//--------------------------------------------------------
				if (!BGMLoopsource.isPlaying) {
						if (LastBGMNo != -1) {
								PlayBGM (LastBGMNo);
						}
				}
				
		//--------------------------------------------------------
		// ダッキング
		//--------------------------------------------------------
		if(DackingFadeOutFlg == true){
					BGMLoopsource.volume = BGMLoopsource.volume * 0.8f;
					BGMIntrosource.volume = BGMIntrosource.volume * 0.8f;
					if(DackingCt >= 2){
							DackingFadeOutFlg = false;
					}
					DackingCt ++;
			}
		if(DackingFadeInFlg == true){
					BGMLoopsource.volume = BGMLoopsource.volume * 1.25f;
					BGMIntrosource.volume = BGMIntrosource.volume * 1.25f;
					if(DackingCt >= 2){
							DackingFadeInFlg = false;
					}
					DackingCt ++;
			}

		//--------------------------------------------------------
		// ループ再生をとめる
		//--------------------------------------------------------
		if(LoopAudioStopFlg == true){
					// PlaySE_Loop restores volume.SE when it starts a clip, which undoes this
					// halving for the next loop.
					LoopAudioStopCt --;
					if(LoopAudioStopCt == 0){
								SELoopsource.Stop ();
								LoopAudioStopFlg = false;
					}else{
								SELoopsource.volume = SELoopsource.volume * 0.5f;
					}
			}

		//--------------------------------------------------------
		// 音量変更
		//--------------------------------------------------------
		if(gboChgVolume == true){
				gboChgVolume = false;
				BGMVolumeChange (gChgBGMVol);
				SEVolumeChange (gChgSEVol);
			}
    }

		//ミュートにするか
		public void SoundMute (bool bo)
		{
				// Mute is set on every source, pool included, so sounds started later stay muted
				// too.
				volume.Mute = bo;
				
				BGMIntrosource.mute = volume.Mute;
				BGMLoopsource.mute = volume.Mute;
				SELoopsource.mute = volume.Mute;
				foreach (AudioSource s in SEsources) {
						s.mute = volume.Mute;
				}
		}

		//BGMの音量調節
		public void BGMVolumeChange (float vol)
		{
				volume.BGM = vol;
				BGMLoopsource.volume = volume.BGM;
				BGMIntrosource.volume = volume.BGM;
		}

		//SEの音量調節
		public void SEVolumeChange (float vol)
		{
				volume.SE = vol;
				
				foreach (AudioSource s in SEsources) {
						s.volume = volume.SE;
				}
				SELoopsource.volume = volume.SE;
				
				// OriSEVol changes along with volume.SE, so effects started later use the new
				// level.
				OriSEVol = vol;
		}

		public void PlayBGM (EN_BGM_KIND bgm_no)
		{
				PlayBGM ((int)bgm_no);
		}

		public void PlayBGM (int index)
		{
				// Indexes outside BGM are ignored. Asking for the clip already on the loop source
				// does nothing, which avoids restarting the track.
				if (0 > index || BGM.Length <= index) {
						return;
				}

				if (BGMLoopsource.clip == BGM [index]) {
						//　曲が変わっていない場合は処理抜け
						return;
				}

				StopBGM ();

				BGMLoopsource.clip = BGM [index];
				BGMLoopsource.Play ();
		}
	
		public void PlayBGM_NON_LOOP (EN_BGM_KIND bgm_no)
		{
				PlayBGM_NON_LOOP ((int)bgm_no);
		}
	
		public void PlayBGM_NON_LOOP (int index)
		{
				if (0 > index || BGM.Length <= index) {
						return;
				}
		
				// The same clip is replayed only after it has finished; if it is still playing the
				// call is ignored.
				if (BGMIntrosource.clip == BGM [index] && BGMIntrosource.isPlaying) {
						//　曲が変わっていない場合は処理抜け (鳴り終わっていたらもう一度鳴らす)
						return;
				}
		
				StopBGM ();
		
				BGMIntrosource.clip = BGM [index];
				BGMIntrosource.Play ();
		}

		public void PlayBGMIntroLoop (int introPart, int loopPart)
		{
				// This has no range check, so both indexes must be valid in BGM.
				if ((BGMIntrosource.clip == BGM [introPart]) && (BGMLoopsource.clip == BGM [loopPart])) {
						//　曲が変わっていない場合は処理抜け
						return;
				}
		
				StopBGM ();
		
				BGMIntrosource.clip = BGM [introPart];
				BGMLoopsource.clip = BGM [loopPart];
		
				// The intro starts at the current DSP time, and the loop is scheduled for the
				// intro's length minus 0.007 s. For a 12.5 s intro, the loop begins 12.493 s
				// later, just before the intro ends.
				double prepareTime = AudioSettings.dspTime;
		
				BGMIntrosource.PlayScheduled (prepareTime);
				BGMLoopsource.PlayScheduled (prepareTime + BGM [introPart].length - 0.007f);
		}

		//BGMを止める
		public void StopBGM ()
		{
				// Only sources that are playing get their clip cleared. A paused source keeps its
				// clip, which UnPauseBGM relies on. Clearing lets PlayBGM start the same track
				// again.
				if (BGMLoopsource.isPlaying) {
						BGMLoopsource.Stop ();
						BGMLoopsource.clip = null;
				}
				if (BGMIntrosource.isPlaying) {
						BGMIntrosource.Stop ();
						BGMIntrosource.clip = null;
				}
		}

		//一時停止
		public void PauseBGM ()
		{
				if (BGMLoopsource.isPlaying) {
						BGMLoopsource.Pause ();
				}
				if (BGMIntrosource.isPlaying) {
						BGMIntrosource.Pause ();
				}
		}

		//一時停止解除
		public void UnPauseBGM ()
		{
				// Any source that still has a clip is unpaused, whether it was paused or not.
				if (BGMLoopsource.clip != null) {
						BGMLoopsource.UnPause ();
				}
				if (BGMIntrosource.clip != null) {
						BGMIntrosource.UnPause ();
				}
		}
	
		public void PlaySE_Loop (EN_SE_SYSTEM se_no)
		{
				// A call while the loop is still sounding, even during a fade-out, is ignored and
				// the fade carries on.
				if (!SELoopsource.isPlaying) {
						SELoopsource.volume = volume.SE;
						SELoopsource.clip = SE_System [(int)se_no];
						SELoopsource.Play ();
				}
		}

		//一覧SEループ
		public void StopSE_Loop ()
		{
				LoopAudioStopFlg = true;
				LoopAudioStopCt = 5;
		}

		//一覧SE再生　douji_non_flg（同時に鳴らさないか）
		private void AudioSEPlay (int index, bool douji_non_flg)
		{
				AudioClip[] se_ary;
				float vol;

      	se_ary = SE_System;
				
				// Indexes outside SE_System are ignored.
				if ((0 > index || se_ary.Length <= index)) {
						return;
				}
	
				//------------------------------------------------------------------------
				//　同時に鳴らさない場合
				//------------------------------------------------------------------------
				if (douji_non_flg) {
						// When asked not to overlap, a pool source already playing a clip with the
						// same name is restarted, and no second copy plays.
						for (int i = 0; i < SEsources.Length; i++) {
								if (SEsources [i].isPlaying) {
										if ((se_ary [index]).name.Equals ((SEsources [i].clip).name)) {
												SEsources [i].Stop ();
												SEsources [i].Play ();
												return;
										}
								}
						}
				}

				//------------------------------------------------------------------------
				//　音量調整
				//------------------------------------------------------------------------
						vol = 1.0f;
				// The multiplier of 1.0 leaves each effect at OriSEVol; the first idle source
				// wins, and nothing plays if all six are busy.
				for (int i = 0; i < SEsources.Length; i++) {
						if (!SEsources [i].isPlaying) {
								SEsources [i].clip = se_ary [index];
								SEsources [i].volume = OriSEVol * vol;
								SEsources [i].Play ();
								return;
						}
				}
		}
	
	
		//一覧SE再生　douji_non_flg（同時に鳴らさないか）
		public void PlaySE (EN_SE_SYSTEM se_kind, bool douji_non_flg = false)
		{
				// The enum value is used directly as the index into SE_System.
				AudioSEPlay ((int)se_kind, douji_non_flg);
		}
}
