/*
 * Drives the battle HUD by easing the player and enemy life bars, once per frame, toward the life
 * values held in GlobalParam. When a side's drawn life has drained and its real life is at or
 * below zero, it requests the GAMEEND step. Other scripts call its public methods to spawn effects
 * and floating numbers at target anchors or under cards and panels, to refresh cost labels and to
 * shake a MasterInfo. Each side is chosen by comparing a string with "Player", and any other
 * string means the enemy side.
 */
using UnityEngine;

public class BattleUIController : MonoBehaviour {

	public UISlider EnemyLife;
	public UISlider PlayerLife;

	public GameObject[] EnemyTarget;
	public GameObject[] PlayerTarget;

	public GameObject[] attackEffect;

	/// <summary>
	/// Makes sure the drawn values are seeded from GlobalParam only once, on the first frame that
	/// passes the step check; after that they trail the real life values.
	/// </summary>
	private bool alredyFlg;

	public MasterInfo playerMasterInfo;
	public MasterInfo enemyMasterInfo;

	public GameObject SkillTextLabel;
	public GameObject LifeTextLabel;
	public GameObject PlayerLifeTextLabel;
	public UILabel playerLifeText;
	public UILabel EnemyLifeText;
	public UILabel PlayerCostText;
	public UILabel EnemyCostText;

	public Color[] HealColor;
	public Color[] UpColor;
	public Color[] DownColor;
	public Color[] skillColor;

	public GameObject PlayerPanel;
	public GameObject EnemyPanel;

	public GameObject DeadEffectObj;

	public GameObject SkillText;


	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Life value currently drawn on each bar; it moves 0.1 per frame toward GlobalParam's real
	/// life, so the bar lags behind the number.
	/// </summary>
	private float PlayerTmpScore;
	private float EnemyTmpScore;

	// Update is called once per frame
	void Update () {
		// Bars animate only while the game has not ended and no standby step is queued.
		if (GlobalParam.nowStep != GlobalParam.STEP.GAMEEND && GlobalParam.nextStep != GlobalParam.STEP.GAMESTANDBY)
		{
			if(!alredyFlg)
			{
				PlayerTmpScore = GlobalParam.PlayerNowLife;
				EnemyTmpScore = GlobalParam.EnemyNowLife;
				alredyFlg = true;
			}
		
			// Exact float comparison, so the bar method runs on every frame in which the drawn and
			// real values differ at all.
			if(PlayerTmpScore != GlobalParam.PlayerNowLife)
			{
				PlayerLifeBar();
			}
		
			if(EnemyTmpScore != GlobalParam.EnemyNowLife)
			{
				EnemyLifeBar();
			}
		}

		// In standby the labels are reset; the player label shows max life while the enemy label
		// shows its current life.
		if (GlobalParam.nowStep == GlobalParam.STEP.GAMESTANDBY)
		{
			playerLifeText.text = GlobalParam.PlayerMaxLife.ToString();
			EnemyLifeText.text = GlobalParam.EnemyNowLife.ToString();
		}
	}

	private void PlayerLifeBar()
	{
		// Falling: drawn 10 and real 7 take about 30 frames of -0.1. Rising stops inside a 0.5
		// band: drawn 5 and real 8 step up to about 7.5, then hold there.
		if(PlayerTmpScore > GlobalParam.PlayerNowLife)
		{
			PlayerTmpScore -=0.1f;
		}else if(PlayerTmpScore + 0.5f < GlobalParam.PlayerNowLife){
			PlayerTmpScore +=0.1f;
		}

		// Fill fraction is drawn life over max life, e.g. 7.5 / 20 = 0.375.
		PlayerLife.value = PlayerTmpScore / GlobalParam.PlayerMaxLife;

		// The label shows the real value at once, while the bar keeps catching up.
		playerLifeText.text = GlobalParam.PlayerNowLife.ToString();

		// The end is requested only after the bar has visibly drained below 0.1 and real life is
		// zero or less; the bar then snaps to exactly zero.
		if(PlayerTmpScore < 0.1f && GlobalParam.PlayerNowLife <= 0)
		{
			PlayerTmpScore = 0;
			PlayerLife.value = 0;
			GlobalParam.nextStep = GlobalParam.STEP.GAMEEND;
		}
	}

	/// <summary>
	/// Same easing, label and end-of-game rule as PlayerLifeBar, applied to the enemy values and
	/// widgets.
	/// </summary>
	private void EnemyLifeBar()
	{
		if(EnemyTmpScore > GlobalParam.EnemyNowLife)
		{
			EnemyTmpScore -=0.1f;
		}else if(EnemyTmpScore + 0.5f < GlobalParam.EnemyNowLife){
			EnemyTmpScore +=0.1f;
		}
		
		EnemyLife.value = EnemyTmpScore / GlobalParam.EnemyMaxLife;

		EnemyLifeText.text = GlobalParam.EnemyNowLife.ToString();

		if(EnemyTmpScore < 0.1f && GlobalParam.EnemyNowLife <= 0)
		{
			EnemyTmpScore = 0;
			EnemyLife.value = 0;
			GlobalParam.nextStep = GlobalParam.STEP.GAMEEND;
		}
	}

	/// <summary>
	/// Picks the anchor at index num from PlayerTarget for "Player" and from EnemyTarget otherwise;
	/// num must be a valid index into that array.
	/// </summary>
	public Vector3 GetTargetPos(string str, int num)
	{
		Vector3 TargetPos = Vector3.zero;

		if(str == "Player")
		{
			TargetPos = PlayerTarget[num].transform.position;
		}else{
			TargetPos = EnemyTarget[num].transform.position;
		}

		return TargetPos;
	}

	public void ShowEffect(string str, int num, int effectID)
	{
		Vector3 TargetPos = GetTargetPos(str, num);

		// The prefab keeps its own rotation; only the position comes from the anchor.
		Instantiate(attackEffect[effectID], TargetPos, attackEffect[effectID].transform.rotation);
	}

	public void DeadEffect(string str, int num)
	{
		Vector3 TargetPos = GetTargetPos(str, num);
		
		Instantiate(DeadEffectObj, TargetPos, DeadEffectObj.transform.rotation);
	}

	public void ShowLifeText(GameObject parent, int point)
	{
		GameObject LifeText = Instantiate(LifeTextLabel, parent.transform.position,LifeTextLabel.transform.rotation) as GameObject;

		// Reparenting keeps the world scale, so the local scale is reset to 1 on the next line to
		// match the parent.
		LifeText.transform.parent = parent.transform;

		LifeText.transform.localScale = new Vector3(1,1,1);

		// Zero or negative points play the damage animation and show the number as is (-3 → "-3",
		// 0 → "0"); positive points get the heal gradient and a "+" prefix (4 → "+4").
		if(point <= 0)
		{
			LifeText.GetComponent<Animation>().Play("AddDamageAnimation");
			
			LifeText.GetComponent<UILabel>().text = point.ToString();

		}else{
			LifeText.GetComponent<Animation>().Play("LifeAddAnimation");

			LifeText.GetComponent<UILabel>().gradientBottom=HealColor[0];

			LifeText.GetComponent<UILabel>().gradientTop=HealColor[1];
			
			LifeText.GetComponent<UILabel>().text = "+" + point.ToString();
		}
	}

	/// <summary>
	/// Panel-level variant: it plays no animation, treats 0 as the heal case and never adds a "+"
	/// sign.
	/// </summary>
	public void ShowPlayerLifeText(string side,int point)
	{
		GameObject PlayerLifeText = null;

		if(side == "Player") {
			PlayerLifeText = Instantiate(PlayerLifeTextLabel) as GameObject;
			PlayerLifeText.transform.parent = PlayerPanel.transform;
			PlayerLifeText.transform.position = PlayerPanel.gameObject.transform.position;
		}else{
			PlayerLifeText = Instantiate(PlayerLifeTextLabel)as GameObject;
			PlayerLifeText.transform.parent = EnemyPanel.transform;
			PlayerLifeText.transform.position = EnemyPanel.gameObject.transform.position;
		}
	
		
		PlayerLifeText.transform.localScale = new Vector3(1,1,1);
		
		if(point < 0)
		{			
			PlayerLifeText.GetComponent<UILabel>().text = point.ToString();
			
		}else{

			
			PlayerLifeText.GetComponent<UILabel>().gradientBottom=HealColor[0];
			
			PlayerLifeText.GetComponent<UILabel>().gradientTop=HealColor[1];

			PlayerLifeText.GetComponent<UILabel>().text = point.ToString();
		}
	}

	public void ShowATText(GameObject parent, int point)
	{
		GameObject LifeText = Instantiate(LifeTextLabel, parent.transform.position,LifeTextLabel.transform.rotation) as GameObject;
		
		LifeText.transform.parent = parent.transform;
		
		LifeText.transform.localScale = new Vector3(1,1,1);
		
		// Negative values play the decrease animation with UpColor; zero or positive values play
		// the increase animation with DownColor and a "+" prefix.
		if(point < 0)
		{
			LifeText.GetComponent<Animation>().Play("DellATAnimation");
			
			LifeText.GetComponent<UILabel>().text = point.ToString();
			
			LifeText.GetComponent<UILabel>().gradientBottom=UpColor[0];
			
			LifeText.GetComponent<UILabel>().gradientTop=UpColor[1];
			
		}else{
			
			LifeText.GetComponent<Animation>().Play("AddATAnimation");

			LifeText.GetComponent<UILabel>().gradientBottom=DownColor[0];
			
			LifeText.GetComponent<UILabel>().gradientTop=DownColor[1];
			
			LifeText.GetComponent<UILabel>().text = "+" + point.ToString();
		}
	}

	public void ShakeMasterInfo(string side)
	{
		if(side == "Player")
		{
			playerMasterInfo.ShakeStart();
		}else{
			enemyMasterInfo.ShakeStart();
		}
	}

	public void ShowCost(string side)
	{
		if(side == "Player")
		{
			PlayerCostText.text = GlobalParam.PlayerNowCost.ToString();
			// Plays the label's default animation after each refresh.
			PlayerCostText.gameObject.GetComponent<Animation>().Play();
		}else{
			EnemyCostText.text = GlobalParam.EnemyNowCost.ToString();
			EnemyCostText.gameObject.GetComponent<Animation>().Play();
		}
	}

	public void ShowSkillText(GameObject cardObj, int skillID)
	{

		GameObject SkillTextObj = Instantiate(SkillTextLabel) as GameObject;

		// The number returned by the card is used to stack labels upward: each step adds 0.07
		// above a 0.02 base, so a value of 2 places the label 0.16 above the card.
		float TexuNumber = cardObj.GetComponent<ActiveCardController>().CheckTextObj(SkillTextObj);

		Vector3 Pos = new Vector3(cardObj.transform.position.x,cardObj.transform.position.y + 0.02f + (0.07f * TexuNumber),cardObj.transform.position.z);

		SkillTextObj.transform.parent = cardObj.transform;

		SkillTextObj.transform.position = Pos;

		SkillTextObj.transform.localScale = new Vector3(1,1,1);

		string str = "NoText";
		
		// Column 2 equal to 0 marks a summon skill; otherwise column 3 picks the label. Codes
		// other than 10, 11 and 13 keep "NoText" and the prefab's colour.
		if(CardData.SkillDatas[skillID , 2] == 0)
		{
			str = "Summon\nSkill";
			SkillTextObj.GetComponent<UILabel>().color = skillColor[0];
		}else{
			switch(CardData.SkillDatas[skillID , 3])
			{
			case 10:
				str = "Block";
				SkillTextObj.GetComponent<UILabel>().color = skillColor[1];
				break;			                
			case 11:
				str = "Clitical";
				SkillTextObj.GetComponent<UILabel>().color = skillColor[2];
				break;	
			case 13:
				str = "Stun";
				SkillTextObj.GetComponent<UILabel>().color = skillColor[3];
				break;	
			}
		}
		
		SkillTextObj.GetComponent<UILabel>().text = str;

	}

	public void SkillTextView(int skillID, int inPos, bool enemyCardFlg)
	{
		// The shared SkillText object is switched on before its component is asked to show the
		// skill.
		SkillText.SetActive(true);

		SkillText.GetComponent<ShowSkillText>().ShowSkillTextDo(skillID,inPos,enemyCardFlg);
	}

}
