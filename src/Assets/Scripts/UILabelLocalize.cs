using UnityEngine;

public class UILabelLocalize : MonoBehaviour {
	[Multiline]
	public string  	JP_Text;	// LanguageType.Japanese
	[Multiline]
	public string  	EN_Text;	// For any other language

	// Use this for initialization
	void Start () {
		// Without a UILabel nothing is set. The text is chosen once, at Start.
		if (GetComponent<UILabel>()){
			if (Application.systemLanguage == SystemLanguage.Japanese) {
				GetComponent<UILabel>().text=JP_Text;
			}
			else {
				GetComponent<UILabel>().text=EN_Text;
			}
		}
	}
}
