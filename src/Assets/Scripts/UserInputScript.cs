/*
 * Wraps the touch screen keyboard for text entry. KeyBoardOn opens the keyboard and sets mboKeyOn,
 * and submission runs the onSubmit delegates, either from Update when the keyboard reports done or
 * from ProcessEvent on Return. Clearing mboKeyOn on submit keeps a finished keyboard from firing
 * again on later frames.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserInputScript : MonoBehaviour
{
	public string	value;
	public	List<EventDelegate> onSubmit = new List<EventDelegate>();
	private	TouchScreenKeyboard mKeyboard;
	protected bool 			mboKeyOn;

	void Awake() {
		mboKeyOn = false;
		mKeyboard = null;
	}
	// プレイヤーから「入力完了」
	void Update () {
		if (mKeyboard != null && mKeyboard.done && mboKeyOn) {
			mboKeyOn = false;
			EventDelegate.Execute(onSubmit);
		}
	}

	// 無効にされたら、キーボードは使えません
	void OnDisable () {
		// Disabling the component hides an open keyboard but leaves mboKeyOn unchanged.
		if (mKeyboard != null) mKeyboard.active = false;
	}
	// キーボードOFF
	public void KeyBoardOff(){
		if (mKeyboard != null) {
			mKeyboard.active = false;
			mboKeyOn = false;
		}
	}
	// キーボードON
	// キーボードを起動する
	// 引数値 text		初期値
	//		tskType		キーボードタイプ
	//		textPlaceholder	初期文字列
	public void KeyBoardOn(string text,TouchScreenKeyboardType tskType=TouchScreenKeyboardType.Default, string textPlaceholder=""){
		TouchScreenKeyboard.hideInput = false;																// キーボードを非表示にしない
		// Opened without autocorrection, multiline, secure or alert modes, with textPlaceholder
		// passed as the placeholder.
		mKeyboard = TouchScreenKeyboard.Open(text, tskType,false,false,false,false,textPlaceholder);	// キーボードを使って文字を打つと入力欄に出力できます
		mboKeyOn = true;
	}
	// 編集されている値、または基礎となるキーボードのテキスト（読み取り専用）を取得します。
	public string text {
		get { 
			return mKeyboard.text;
		}
	}
	// オンスクリーンキーボードが「キャンセル」ボタンがキャンセルされた状態で「非表示」であるかを判定
	// ですが、「次へ/完了」ボタンを押してキーボードを非表示にしなかった状態で force==true 、値が自動的にラベルに送信される
	public bool wasCanceled {
		get {
			return mKeyboard.wasCanceled;
		}
	}
	// このイベントハンドラ、エディタから呼び出されます。
	public virtual bool ProcessEvent (Event ev){
		if (mboKeyOn && ev.keyCode == KeyCode.Return) {
			mboKeyOn = false;
			EventDelegate.Execute (onSubmit);
			return true;
		}
		return false;
	}

}
