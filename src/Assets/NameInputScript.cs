/*
 * Runs a name-entry popup: the starting name comes from SetNameInput, the user edits it through
 * UserInputSc, and InputButton sends it to GameManagerScript.ChangeName with this popup's
 * GameObject. The result arrives in CallBackChangeName. On success the name is written to the
 * player data, LobiNameInputOn is set, the data is saved, the ranking is shown, and the popup
 * destroys itself. On failure a message panel stays up until ErrMessageOKButton destroys the
 * popup.
 */
using UnityEngine;

public class NameInputScript : MonoBehaviour
{
		public GameObject NonNameLblObj;
		public UILabel LabelEditName;
		
		public UserInputScript UserInputSc;
		public UIButton ButtonNameInput;
		
		public GameObject WakuObj;
		public GameObject WaitObj;
		
		public GameObject MessageObj;
		public UILabel MessageLabel;

		[HideInInspector]
		public GameObject Oya_Obj;
		
		/// <summary>
		/// Only Awake clears this flag, so once a name is sent, every later press with a non-empty
		/// name returns early.
		/// </summary>
		private bool mboInput;
		
		private string mszInputText;
		
		// Use this for initialization
		void Awake ()
		{
				mboInput = false;
        // With no tween target, the button does not tint any object when pressed.
        ButtonNameInput.tweenTarget = null;
		}
	
		void Start ()
		{
     	NonNameLblObj.SetActive (false);
		}
		
		/// <summary>
		/// pname is the initial text; it is sent as is if the keyboard is never used.
		/// </summary>
		public void SetNameInput (GameObject o_obj, string pname)
		{
				Oya_Obj = o_obj;
				mszInputText = pname;
		}
		
		//--------------------------------------------------------
		//　Button
		public void InputButton ()
		{
				string ts = mszInputText;
				
				Debug.Log ("InputButton() ts=" + ts);
				
				// An empty name sends nothing; it only shows the hint label, and the button stays
				// usable.
				if (ts == string.Empty) {
						//　入力がありません
						SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (EN_SE_SYSTEM.SE_PIKO_OK);
						NonNameLblObj.SetActive (true);
				} else {
						//　入力中は２度押させない
						if (mboInput == true) {
								return;
						}
						
						mboInput = true;
						// The frame is hidden and the wait indicator shown before ChangeName is
						// called; CallBackChangeName always hides the indicator again.
						WakuObj.SetActive (false);
						WaitObj.SetActive (true);
						//　登録させるため、通信中は操作を受け付けない
						SingletonMonoBehaviour<GameManagerScript>.Instance.ChangeName (ts, gameObject);

						SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (EN_SE_SYSTEM.SE_PIKO_OK);
				}
		}
		
		//--------------------------------------------------------
		//　Button
		public void CancelButton ()
		{
				SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (EN_SE_SYSTEM.SE_PIKO_OK);
				
				Destroy (gameObject);
		}
		
		//--------------------------------------------------------
		//　登録終了コールバック
		//--------------------------------------------------------
		public void CallBackChangeName (int kind)
		{
				// Every result hides the wait indicator before the kind is checked.
				WaitObj.SetActive (false);

				//　OK
				if (kind == 1) {
						// mszInputText still holds the name that was sent, because the keyboard
						// frame was hidden while the request ran.
						SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.GameData.LobiName = mszInputText;
						SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.GameData.LobiNameInputOn = true;
						// Saving comes before ViewRank and before the popup is destroyed, so the
						// stored name is in place for what follows.
						SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.SaveData ();
						
						SingletonMonoBehaviour<GameManagerScript>.Instance.ViewRank ();

						Destroy (gameObject);
				}else if (kind == -1) {
					
				//　ユーザー名重複エラー
						MessageLabel.text = "同じ名前のユーザーが\n既にいます。\nお手数ですが、他の名前で\n登録してください。";
						// A kind of -1 is the duplicate-name case; every other value except 1
						// shows the general failure message below.
						MessageObj.SetActive (true);
        } else {
						//　エラーだった
						MessageLabel.text = "名前の設定に失敗しました。\nしばく待って再度\n設定してください。";
						MessageObj.SetActive (true);
        }
		}
		
		//--------------------------------------------------------
		//　登録に失敗だった場合のOKボタン
		//--------------------------------------------------------
		public void ErrMessageOKButton ()
		{
				SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (EN_SE_SYSTEM.SE_PIKO_OK);
				
				// This closes the popup without touching the player data, so the old name stays.
				Destroy (gameObject);
		}

		//--------------------------------------------------------
		//　Button
		public void WakuTap ()
		{
				SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (EN_SE_SYSTEM.SE_PIKO_OK);
				// The label and the keyboard both start from the stored name, so an edit continues
				// from the last submitted value.
				LabelEditName.text = mszInputText;
				UserInputSc.KeyBoardOn (mszInputText);
		}

		//--------------------------------------------------------
		public void OnSubmit ()
		{
				// A cancelled keyboard leaves the stored name as it was; otherwise the typed text
				// passes through InputRegulationString with the argument 8 before it is stored.
				if (UserInputSc.wasCanceled == false) {
						string ts = UserInputSc.text;
						Debug.Log ("NameInput() Submit: value=" + ts);

						mszInputText = SingletonMonoBehaviour<GameManagerScript>.Instance.InputRegulationString ( ts, 8);
				LabelEditName.text = mszInputText;
		}
		}
}
