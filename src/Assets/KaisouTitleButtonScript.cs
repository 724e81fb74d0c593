/*
 * A list button in the review screen that stores a title number and a label text. On click it
 * calls KaisouScript.TitleButtonOn with that number when SetKaisouTitle was given a true story
 * flag, and otherwise treats the number as an EN_SHOU_KIND area.
 */
using UnityEngine;

public class KaisouTitleButtonScript : MonoBehaviour
{
		public UILabel TextLabel;
	
		[HideInInspector]
		//--------------------------------------------------------
		public int TitleNo;

		private KaisouScript KaisouSc;
		private bool StoryFlg;

		//--------------------------------------------------------
		public void SetKaisouTitle (GameObject kaisou_obj, int tno, string ltext, bool story_flg = false)
		{
				// SetKaisouTitle must run before ButtonClick, because KaisouSc is only set here.
				KaisouSc = kaisou_obj.GetComponent<KaisouScript> ();
				
				TitleNo = tno;
				TextLabel.text = ltext;
				StoryFlg = story_flg;
		}

		//--------------------------------------------------------
		public void ButtonClick ()
		{
				SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (EN_SE_SYSTEM.SE_PIKO_OK);
				if (StoryFlg) {
						KaisouSc.TitleButtonOn (TitleNo);
				} else {
						// The number is cast straight to the enum, so for area buttons it must
						// equal an EN_SHOU_KIND value.
						KaisouSc.SelectShou ((EN_SHOU_KIND)TitleNo);
				}
		}
}
