/*
 * Runs the ending scene. Start hides the AdMob banner and, for a non-Japanese system, switches the
 * label to EnText and sets langage to 1. EndText starts the timed reveal. Button returns home at
 * the title step.
 */
using UnityEngine;

public class EndingController : MonoBehaviour {

	public GameObject window;
	public GameObject gladText;
	public UILabel text;
	public string EnText;

	private bool endTextFlg=false;
	// Use this for initialization
	void Start () {

		gameObject.GetComponent<AdMobBanner> ().HideBanner ();

			if(Application.systemLanguage.ToString() !="Japanese"){
			text.text=EnText;
			GlobalParam.langage=1;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Once SHOW has set endTextFlg, holding a press opens the window before its 3.5 s timer
		// does.
		if(Input.GetMouseButton(0)&&endTextFlg){
			window.SetActive (true);

		}
	}

	public void EndText(){
		Invoke ("SHOW", 5f);
		
	}
	
	void SHOW(){
		endTextFlg=true;
		gladText.SetActive (true);
		Invoke ("WindowShow", 3.5f);
		
	}
	
	void WindowShow(){
		window.SetActive (true);
	}
	
	public void Button(){
		Application.LoadLevel ("Home");
		GlobalParam.nextStep = GlobalParam.STEP.TITLE;
	}
}
