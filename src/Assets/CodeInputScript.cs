/*
 * Runs a code-entry popup: the starting text comes from SetCodeInput, the user edits it through
 * UserInputSc, and InputButton sends it to GameManagerScript.CodeInputOKButton along with this
 * popup's GameObject. The result arrives in CallBackCodeInput. SetCodeInput must be called before
 * any button is pressed, because the text and the parent object it sets are read by the other
 * methods. On success the parent is told to redraw and the popup destroys itself; on failure a
 * message panel stays up until ErrMessageOKButton destroys it.
 */
using UnityEngine;

public class CodeInputScript : MonoBehaviour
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
		/// Only Awake clears this flag, so after one request is sent every later press with text is
		/// ignored for the life of the popup.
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
     			// This hint label stays hidden until InputButton finds the text empty.
     			NonNameLblObj.SetActive (false);
		}

		/// <summary>
		/// o_obj is the object that gets ReDrawCodeInputButton on success, and pcode becomes the
		/// initial text shown and sent.
		/// </summary>
		public void SetCodeInput (GameObject o_obj, string pcode)
		{
				Oya_Obj = o_obj;
				mszInputText = pcode;
		}
		
		//--------------------------------------------------------
		//　Button
		public void InputButton ()
		{
				string ts = mszInputText;
				
				Debug.Log ("InputButton() ts=" + ts);
				
				// Empty text sends nothing: it only plays the sound and shows the hint, and the
				// button stays usable.
				if (ts == string.Empty) {
						//　入力がありません
						SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (EN_SE_SYSTEM.SE_PIKO_OK);
						NonNameLblObj.SetActive (true);
				} else {
						//　入力中は２度押させない
						if (mboInput == true) {
								return;
						}
						
						// The flag is set before the request is made, so a second tap while the
						// request is under way returns early.
						mboInput = true;

						//　登録させるため、通信中は操作を受け付けない
						SingletonMonoBehaviour<GameManagerScript>.Instance.CodeInputOKButton (ts, gameObject);

						// The input frame is hidden and the wait indicator shown;
						// CallBackCodeInput hides the indicator whatever the result.
						WakuObj.SetActive (false);
						WaitObj.SetActive (true);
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
		public void CallBackCodeInput (int kind)
		{
				WaitObj.SetActive (false);

				//　OK
				if (kind == 1) {
						// A kind of 1 is success: the parent refreshes its button and the popup
						// removes itself.
						Oya_Obj.SendMessage ("ReDrawCodeInputButton");
        	Destroy (gameObject);

        } else if (kind == -1) {

						//　自分のコードは入力できません。
						MessageLabel.text = "自分のコードは入力できません。";
						// A kind of -1 gets its own message; every other value except 1 falls to
						// the network message below.
						MessageObj.SetActive (true);
        	
        } else {
						//　エラー
						MessageLabel.text = "ネットワークに接続できません。通信状況を確認してください。";
						MessageObj.SetActive (true);
        }
		}

		//--------------------------------------------------------
		//　登録に失敗だった場合のOKボタン
		//--------------------------------------------------------
		public void ErrMessageOKButton ()
		{
				SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (EN_SE_SYSTEM.SE_PIKO_OK);
 			 	// This closes the popup without notifying Oya_Obj, so the parent is not redrawn
 			 	// after a failure.
 			 	Destroy (gameObject);
		}

		//--------------------------------------------------------
		//　Button
		public void WakuTap ()
		{
				SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (EN_SE_SYSTEM.SE_PIKO_OK);
				// The label and the keyboard both start from the stored text, so an edit continues
				// from the last submitted value.
				LabelEditName.text = mszInputText;
					UserInputSc.KeyBoardOn (mszInputText);
		}
	
		//--------------------------------------------------------
		public void OnSubmit ()
		{
				// A cancelled keyboard leaves the stored text as it was; otherwise the typed text
				// passes through InputRegulationString with the argument 8 before it is stored and
				// shown.
				if (UserInputSc.wasCanceled == false) {
						string ts = UserInputSc.text;
						Debug.Log ("NameInput() Submit: value=" + ts);

						mszInputText = SingletonMonoBehaviour<GameManagerScript>.Instance.InputRegulationString (ts, 8);
						LabelEditName.text = mszInputText;
				}
		}
}
