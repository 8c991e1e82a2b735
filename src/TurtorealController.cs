/*
 * Pages through tutorial images on a UISprite, with Next, Back and GameStart buttons shown by page
 * position. trutorealCount is the current page, and tyutorealShowCount selects which entry of
 * trutorealSize gives the page count. Each GameStart hands control to battleController and
 * advances the set. After the fourth GameStart, the PlayerPrefs key trutreal is saved, and from
 * then on the set index stays at 4 and page animations are skipped.
 */
using UnityEngine;

public class TurtorealController : MonoBehaviour
{

	public GameObject nextButton;
	public GameObject backButton;
	public GameObject texture;	

	public GameObject GameStartButton;
	public GameObject buttonObj;
	
	public GameObject howtoplatButton;
	
	public GameObject TtyutorealPanel;
	
	public UISprite sprite;

	public int[] trutorealSize;
	
	private int trutorealCount = 0;

	public UIButton stopButton;
	public GameObject BackSeet;

	public BattleController battleController;

	private int tyutorealShowCount = 0;
	// Use this for initialization

	void Start ()
	{
		// A saved trutreal key pins the set index at 4 from the start, so later sessions use
		// trutorealSize[4].
		if (PlayerPrefs.HasKey("trutreal")) {
			tyutorealShowCount = 4;
		}
	}

	public void NextPage ()
	{
		trutorealCount++;
		
		if (GlobalParam.langage == 0) {
			// Page sprites are named T or TE plus the page number, so page 2 is T2 when langage is
			// 0 and TE2 otherwise.
			texture.GetComponent<UISprite> ().spriteName = "T" + trutorealCount;
			Debug.Log (GlobalParam.langage);
			
		} else {
			texture.GetComponent<UISprite> ().spriteName = "TE" + trutorealCount;
		}

		if (!PlayerPrefs.HasKey ("trutreal")) {
						texture.GetComponent<Animation> ().Play ("NextAnimation");
				}
	
		ShowButton ();	
	}
	
	public void BackPage ()
	{
		trutorealCount--;


		if (GlobalParam.langage == 0) {
			texture.GetComponent<UISprite> ().spriteName = "T" + trutorealCount;
		} else {
			texture.GetComponent<UISprite> ().spriteName = "TE" + trutorealCount;
		}

		if (!PlayerPrefs.HasKey ("trutreal")) {
						texture.GetComponent<Animation> ().Play ("BackAnimation");
				}
		ShowButton ();
	}
	
	public void GameStart ()
	{


		tyutorealShowCount ++;
		battleController.TyutorealButton ();
		texture.SetActive (false);
		buttonObj.SetActive (false);

		// The key is written only when the fourth GameStart runs without it, marking the tutorial
		// as seen.
		if (!PlayerPrefs.HasKey ("trutreal")&& tyutorealShowCount == 4) {
			PlayerPrefs.SetString ("trutreal", "END");
			PlayerPrefs.Save ();
		}

		if (PlayerPrefs.HasKey("trutreal")) {
			tyutorealShowCount = 4;
			
		}
	}

	private void ShowButton ()
	{
		if (trutorealCount == 0) {
			backButton.SetActive (false);
		} else {
			backButton.SetActive (true);
		}
		
		// trutorealSize holds the page count for each set, so the last page is that size minus 1;
		// a size of 3 shows GameStart on page 2. Index 4 must exist because a saved key forces
		// that index.
		if (trutorealCount == trutorealSize[tyutorealShowCount] - 1) {
			nextButton.SetActive (false);
			GameStartButton.SetActive (true);
		} else {
			nextButton.SetActive (true);
			GameStartButton.SetActive (false);
		}	
	}

	public void ShowTexture (int num)
	{
		texture.SetActive (true);
		buttonObj.SetActive (true);

		trutorealCount = num;
	
		if (GlobalParam.langage == 0) {
			texture.GetComponent<UISprite> ().spriteName = "T"+trutorealCount;
		} else {
			texture.GetComponent<UISprite> ().spriteName = "TE"+trutorealCount;
		}
		
		ShowButton ();
	}

	
}
