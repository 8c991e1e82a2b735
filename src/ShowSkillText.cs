/*
 * Shows a skill-name popup for about one second. ShowSkillTextDo restarts the scale tween, places
 * the popup and its arrow by card slot and side, and fills the label. Update then counts time and
 * deactivates the object once showTime passes.
 */
using UnityEngine;

public class ShowSkillText : MonoBehaviour
{
	
	public UILabel text;
	public GameObject arrow;

	private bool ShowFlg;
	
	private float showTime = 1;//表示させる時間
	
	private float showAddTime = 0;
	
	public float[] Ypos;
	public float[] arrowXpos;

	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
		if (ShowFlg) {
						
			showAddTime += Time.deltaTime;
			
			// The comparison is strict, so with showTime 1 the popup hides on the first frame
			// after more than one second of accumulated deltaTime. Deactivating the object also
			// stops Update until the next show.
			if (showAddTime > showTime) {
				
				showAddTime = 0;
	
				gameObject.SetActive (false);
			}
		}	
	}
	
	public void ShowSkillTextDo (int skillID,int inPos,bool enemyCardFlg)
	{

		gameObject.GetComponent<TweenScale> ().ResetToBeginning ();
		gameObject.GetComponent<TweenScale> ().PlayForward ();
		showAddTime = 0;
		ShowFlg = true;
		// Ypos needs four entries: 0 and 1 for enemy cards, 2 and 3 for the player's. Slots below
		// 3 take the first of each pair, so player slot 4 uses Ypos[3].
		if (enemyCardFlg) {
						

			if (inPos < 3) {
				gameObject.transform.position = new Vector3 (0, Ypos[0], 0);
			} else {
				gameObject.transform.position = new Vector3 (0, Ypos[1], 0);
			}

		} else {
			 
			if (inPos < 3) {
				gameObject.transform.position = new Vector3 (0, Ypos[2], 0);
			} else {
				gameObject.transform.position = new Vector3 (0, Ypos[3], 0);
			}
		}
		
		arrow.transform.position = new Vector3 (arrowXpos[inPos], arrow.transform.position.y, arrow.transform.position.z);

		if (GlobalParam.langage == 0) {
			text.text = CardData.SkillNameJp [skillID];

		} else {
			text.text = CardData.SkillNameEn [skillID];
		}
		
	}
}
