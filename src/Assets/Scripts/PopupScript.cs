/*
 * Dialog component whose labels are set through the setters and whose buttons report a code to one
 * optional callback before the dialog destroys itself.
 */
using UnityEngine;

//OK・はい/いいえ/あとで のダイアログのプレハブにつける
public class PopupScript : MonoBehaviour
{
	public UILabel				SetumeiLabel;
	public UILabel				Setumei2Label;
	public UILabel				PointLabel;

	System.Action<int>			ParentCallBack;

	public void SetButtonCallBack(System.Action<int> callBack)
	{
		ParentCallBack = callBack;
	}

	public void SetSetumei(string ts)
	{
		SetumeiLabel.text = ts;
	}

	public void SetSetumei2(string ts)
	{
		Setumei2Label.text = ts;
	}

	public void SetPointLabel(string ts)
	{
		PointLabel.text = ts;
	}

	//0:OK・はい・再生 1:いいえ・もう表示しない 2:あとで
	public void OKButtonOn()
	{
		ButtonOn(0);
	}

	public void NoButtonOn()
	{
		ButtonOn(1);
	}

	public void LaterButtonOn()
	{
		ButtonOn(2);
	}

	/// <summary>
	/// Protected so subclasses can report their own codes; the dialog is destroyed even when no
	/// callback was set.
	/// </summary>
	protected void ButtonOn(int kind)
	{
		if (ParentCallBack != null)
		{
			ParentCallBack(kind);
		}
		Destroy(this.gameObject);
	}
}
