using UnityEngine;

public class LangageLabel : MonoBehaviour {

	/// <summary>
	/// Replacement text, shown only when the language is not 0.
	/// </summary>
	public string text;

	// Use this for initialization
	void Start () {
		//変換
		if(GlobalParam.langage != 0){
			// Needs a UILabel on this object; set only once, at Start.
			gameObject.GetComponent<UILabel>().text = text;
		}
	}
}
