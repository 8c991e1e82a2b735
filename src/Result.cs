/*
 * Drives the post-battle result screen: it shows win or lose, then reveals turns, life used, score
 * and stars on timed Invoke calls, and saves best score, stars, gold, mission unlocks, level and
 * experience to PlayerPrefs. Start sets the win flag first, because the displays, the scoring and
 * the reward path all branch on it. Update then drains the score into experience a step per frame
 * until AddEXP sets AddExpEndFlg. The win path reaches GetGoldShow through RankShow and the lose
 * path through ShowScore, and only after that do the Home and more-games buttons respond.
 */
using UnityEngine;

public class Result : MonoBehaviour
{
	bool PlayerWinFlg;
	public UILabel resultText;
	public UILabel timeText;
	public UILabel lifeText;
	public UILabel scoreText;
	public GameObject[] stars;
	public int[] rankScore;
	public Color loseColor;
	string reviewURL = "https://play.google.com/store/apps/developer?id=Example.Studio";
	bool buttonActiveFlg;
	public GameObject goldGetPlate;
	public GameObject newLabel;
	public UISlider expBar;
	public UILabel expText;
	public GameObject levelUpObj;
	public GameObject subButton;
	public GameObject DetelWindow;
	int tmpScore;
	//SOUND
	public SoundController soundController;
	float hideAddTime;
	bool AddExpEndFlg;
	int NowExp;
	public int levelUpAudio;
	public int addEXPAudio;
	public int winAudio;
	public int loseAudio;
	bool windowOpenFlg;
	public int showResultIncedentAudio;
	int getGold;
	bool endingFlg;
	public int goldGetAudio;
	//STAR
	int starShowCount;
	public int showStarAudio;
	float Score;

	void Start () {
		if (GlobalParam.PlayerNowLife>0){
			PlayerWinFlg=true;
		}
		GetResultData();
		// Also fills the Score field, which AddEXP uses to size its steps.
		tmpScore = ScoreCheck();
		NowExp = GlobalParam.PlayerExp;
	}
	void Update(){
		if (!AddExpEndFlg){
		AddEXP();
		}
	}
	/// <summary>
	/// Moves part of tmpScore into NowExp on each frame. The step is 1.2% of Score while at least a
	/// tenth remains and 1% below that; it is 5 when that step would be 1 or less or would leave 10
	/// or fewer; it is 1 under 20. For example, Score 4000 gives steps of 48 and then 40.
	/// </summary>
	void AddEXP(){
		int expMAX = GlobalParam.PlayerStats[GlobalParam.PlayerLevel,2];
		// An expMAX of zero or less is taken as the top level: experience stops and the bar shows
		// MAX.
		if (expMAX>0){
		if(tmpScore<1){
			AddExpEndFlg=true;
			GlobalParam.PlayerExp = NowExp;
			DataSave();
			subButton.SetActive(true);
		}else if(tmpScore<20){
			tmpScore--;
			NowExp ++;
		}else if(tmpScore < (Score*0.1f)){
				if(tmpScore-(int)(Score*0.01f)>10 && (int)(Score*0.01f)>1){
					tmpScore-=(int)(Score*0.01f);
					NowExp +=(int)(Score*0.01f);
				}else{
					tmpScore-=5;
					NowExp+=5;
				}
		}else if(tmpScore >= (Score*0.1f)){
				if(tmpScore-(int)(Score*0.012f)>10 && (int)(Score*0.012f)>1){
					tmpScore-=(int)(Score*0.012f);
					NowExp +=(int)(Score*0.012f);
				}else{
					tmpScore-=5;
					NowExp+=5;
				}
		}
			soundController.SoundPlay(addEXPAudio);
			expText.text = NowExp + " / " + expMAX;
			expBar.value = (float)NowExp/(float)expMAX;
			// The overflow carries into the next level. For example, 105 against a max of 100
			// leaves 5 after the level-up.
			if (NowExp >= expMAX){
				NowExp = NowExp - expMAX;
				GlobalParam.PlayerLevel ++;
				levelUpObj.SetActive(true);
				Destroy(levelUpObj, 1.5f);
				hideAddTime = 0f;
				soundController.SoundPlay(levelUpAudio);
				PlayerPrefs.SetInt("PlayerStamina",6);
				DataSave();
			}
		}else{
			AddExpEndFlg=true;
			expText.text="MAX";
			GlobalParam.PlayerExp = NowExp;
			DataSave();
			subButton.SetActive(true);
		}
	}
	void DataSave(){
		PlayerPrefs.SetInt("PlayerLevel", GlobalParam.PlayerLevel);
		PlayerPrefs.SetInt("PlayerExp",GlobalParam.PlayerExp);
	}
	void GetResultData(){
		if (PlayerWinFlg){
			//WIN
			resultText.text="You win";
			resultText.gameObject.GetComponent<TweenScale>().enabled  =true;
			soundController.SoundPlay(winAudio);
		}else{
			//LOSE
			resultText.text="You lose";
			resultText.color = loseColor;
			soundController.SoundPlay(loseAudio);
		}
		// Reveals are staggered at 0.4 s intervals. Stars follow the score only on a win.
		Invoke("ShowTime",0.4f);
		Invoke("ShowLife",0.8f);
		Invoke("ShowScore",1.2f);
		if (PlayerWinFlg){
			Invoke("RankShow",1.6f);
		}
	}
	/// <summary>
	/// Adds getGold to the stored total and saves it. The button delay of 2.8 s lets the gold plate
	/// appear first, at 1 s.
	/// </summary>
	void GetGoldShow(){
		int gold = PlayerPrefs.GetInt("Gold");
		gold += getGold;
		PlayerPrefs.SetInt("Gold",gold);
		PlayerPrefs.Save();
		Invoke("ShowGoldGetPlate",1f);
		Invoke("ButtonActive",2.8f);
	}
	void ButtonActive(){
		if (windowOpenFlg){
			DetelWindow.SetActive(true);
		}
		buttonActiveFlg = true;
	}
	void ShowTime(){
		soundController.SoundPlay(showResultIncedentAudio);
		timeText.text=GlobalParam.trunNum.ToString();
	}
	void ShowLife(){
		float useLife = GlobalParam.PlayerMaxLife-GlobalParam.PlayerNowLife;
		soundController.SoundPlay(showResultIncedentAudio);
		lifeText.text=useLife.ToString();
	}
	void ShowScore(){
		soundController.SoundPlay(showResultIncedentAudio);
		int oldscore = ScoreCheck();
		scoreText.text=oldscore.ToString();
		int missionNum = GlobalParam.MissionID;
		// This local holds the stored best for the mission. It is separate from the field that
		// AddEXP drains.
		int tmpScore = PlayerPrefs.GetInt("MissionScore"+missionNum);
		if (tmpScore<oldscore){
			newLabel.SetActive(true);
			PlayerPrefs.SetInt("MissionScore"+missionNum,oldscore);
		}
		if (!PlayerWinFlg){
			getGold = 1;
			GetGoldShow();
		}
	}
	void RankShow(){
		int starCount = RankCheck(ScoreCheck());
		int loopCount=0;
		int tmpScore=0;
		// Schedules one ShowStar for each star, 0.15 s apart. ShowStar fills the stars array in
		// order through starShowCount.
		while(starCount-loopCount>0){
			loopCount ++;
			Invoke("ShowStar",loopCount*0.15f);
		}
		int MissionNum=GlobalParam.MissionID;
		int tmpNum = MissionNum+1;
		if (PlayerPrefs.HasKey("MissonCler"+MissionNum)){
			tmpScore = PlayerPrefs.GetInt("MissonCler"+MissionNum);
		}
		if (tmpNum>EnemyData.MissionData.GetLength(0)){
			tmpNum=EnemyData.MissionData.GetLength(0);
		}
		getGold = 2;
		// Bonus gold only comes from beating the stored star record. The base is 2, and each newly
		// reached second or third star adds 1 or 2. Going from 1 to 3 stars gives 2+1+2=5.
		if (tmpScore<starCount){
			do{
				tmpScore ++;
				switch(tmpScore){
				case 1:
					getGold = getGold;
					break;
				case 2:
					getGold += 1;
					break;
				case 3:
					getGold += 2;
					break;
				}
			}while(tmpScore<starCount);
			PlayerPrefs.SetInt("MissonCler"+MissionNum,starCount);
			if (!PlayerPrefs.HasKey("MissonCler"+tmpNum)){
				// Missions are grouped in threes. When (index/3)+1 changes, for example from
				// CarrentMisson 2 to tmpNum 3, windowOpenFlg is set so ButtonActive opens
				// DetelWindow.
				float mbefore = (PlayerPrefs.GetInt("CarrentMisson")/3)+1;
				PlayerPrefs.SetInt("MissonCler"+tmpNum,0);
				PlayerPrefs.SetInt("CarrentMisson",tmpNum);
				float mafter = (tmpNum/3)+1;
				if((int)mbefore!=(int)mafter){
					windowOpenFlg = true;
				}
			}
			if (MissionNum>=EnemyData.MissionData.GetLength(0)-1 && !PlayerPrefs.HasKey("GameClear")){
				endingFlg=true;
				PlayerPrefs.SetString("GameClear","true");
			}
		}
		GetGoldShow();
	}
	void ShowGoldGetPlate(){
		goldGetPlate.SetActive(true);
		goldGetPlate.GetComponentInChildren<UILabel>().text=" X "+getGold.ToString()+" GET!";
		soundController.SoundPlay(goldGetAudio);
	}
	void ShowStar(){
		stars[starShowCount].SetActive(true);
		starShowCount ++;
		soundController.SoundPlay(showStarAudio);
	}
	/// <summary>
	/// Returns the index of the first threshold at or above the score, or 3 if none is. With
	/// thresholds {1000,2500,4000}, a score of 3000 gives 2 and a score of 5000 gives 3.
	/// </summary>
	int RankCheck(int score){
		int starCount = 3;
		for ( int i = 0; i < rankScore.Length; ++i ){
			if (rankScore[i]>=score){
				starCount = i;
				Debug.Log(rankScore[i]+" + "+score);
				break;
			}
		} 
		return starCount;
	}
	int ScoreCheck(){
		int cleareTime = 30;
		int trunTime = cleareTime-GlobalParam.trunNum;
		if (trunTime<1){
			trunTime = 1;
		}
		Score = 0;
		// With full life, lifeParsent is 1. After 10 turns on a win, the score is (30-10)*100 +
		// 2000 = 4000. A loss after 25 turns scores 20*115 = 2300, because turns are capped at 20.
		float lifeParsent = 1-((GlobalParam.PlayerMaxLife-GlobalParam.PlayerNowLife)/GlobalParam.PlayerMaxLife);
		if (PlayerWinFlg){
			Score = (trunTime*100)+(lifeParsent*2000);
		}else{
			int tmp = GlobalParam.trunNum;
			if (tmp>20){
				tmp = 20;
			}
			Score = tmp*115;
		}
		return (int)Score;
	}
	//HOME
	public void HomeButton(){
		// Ignored until ButtonActive runs and while the tutorial flag is set. A first full clear
		// routes to the ending scene.
		if (buttonActiveFlg && !GlobalParam.ShowTyutorealFlg){
			if (endingFlg){
				Application.LoadLevel("ENDING");
				GlobalParam.nextStep = GlobalParam.STEP.ENDING;
			}else{
				Application.LoadLevel("Home");
				GlobalParam.nextStep = GlobalParam.STEP.TITLE;
			}
			soundController.SoundPlay(0);
		}
	}
	//SUB BUTTON
	public void CloseDetelWindow(){
		DetelWindow.SetActive(false);
	}
	public void MoreGame(){
		if (buttonActiveFlg && !GlobalParam.ShowTyutorealFlg){
			Application.OpenURL(reviewURL);
		}
	}
}
