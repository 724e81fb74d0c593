/*
 * A closable dialog that reports its close to an optional parent callback with the value 0 and
 * then destroys itself; the parent is only told if SetButtonCallBack was called first.
 */
using UnityEngine;

public class SetumeiDialogScript : MonoBehaviour {

	private	System.Action<int>				ParentCallBack;

	public		void SetButtonCallBack( System.Action<int> callBack ){
		ParentCallBack = callBack;
	}
	/// <summary>
	/// 閉じるボタン
	/// </summary>
	public void BackButton(){
		SoundManager.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK );
		if (ParentCallBack!=null) {
			ParentCallBack(0);
		}
		Destroy(gameObject);
	} 
}
