/*
 * Counts and shows each turn: Start increments trunNum, labels it, then plays an exit animation.
 * BattleController drops the text and CardGenerate shows card choices before the object destroys
 * itself.
 */
using UnityEngine;

public class TrunText : MonoBehaviour {
	// Use this for initialization
	void Start () {
		GlobalParam.trunNum++;
		GetComponent<UILabel> ().text = "TURN "+GlobalParam.trunNum.ToString();
		
		Invoke ("OutText", 1f); 
	}
	
	void OutText(){
		GetComponent<Animation>().Play("TrunOutAnimation");
		Invoke ("DestroyText", 0.35f);

	}
	
	void DestroyText(){
		GameObject.FindWithTag ("BattleController").GetComponent<BattleController> ().DellTrunText ();
		GameObject.FindWithTag ("BattleController").GetComponent<CardGenerate> ().ShowChooseCard ();

		Destroy (gameObject);
	}
}
