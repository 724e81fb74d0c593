/*
 * Stores the mute flag and the BGM and SE volumes. Init resets them to 0.5, unmuted.
 */
using UnityEngine;

//! 音量保管クラス
[System.Serializable]
public class SoundVolume
{
	public bool		Mute = false;
	public float	BGM = 0.5f;
	public float	SE = 0.5f;
	
	/**
	 *  初期化処理
	**/
	public void Init()
	{
		BGM = 0.5f;
		SE = 0.5f;
		Mute = false;
	}
}
