/*
 * Drives the battle scene through GlobalParam.nextStep. Another script requests a step by setting
 * nextStep, and the next Update runs that step's work once, records it in nowStep and clears the
 * request. GAMESTANDBY resets all battle state and loads decks and stats. GAME starts a turn, and
 * GAMEEND stops play and shows the result board after a delay.
 */
using UnityEngine;

public class StateController : MonoBehaviour {


	public GameObject gameTextObj;
	public GameObject UIPanel;
	public GameObject StartTextObj;
	public GameObject resultBoard;

	public SoundController soundController;
	public int finishAudio;

	// Use this for initialization
	void Start () {

		Application.targetFrameRate=60;

		// langage is 0 for a Japanese system and 1 for any other.
		if(Application.systemLanguage.ToString()=="Japanese"){
			GlobalParam.langage=0;
		}else{
			GlobalParam.langage=1;
		}
			
		// Requesting GAMESTANDBY here makes the first Update reset the battle.
		GlobalParam.nextStep=GlobalParam.STEP.GAMESTANDBY;
	
	}

	// Update is called once per frame
	void Update () {
		
	// nextStep is a one-shot request, handled on the next frame and then cleared, so GAME calls
	// TrunStart once per request.
	if(GlobalParam.nextStep!=GlobalParam.STEP.NONE){


			switch(GlobalParam.nextStep){

				case GlobalParam.STEP.TITLE:
					break;

				case GlobalParam.STEP.TURTREAL:
				
					
					break;

				case GlobalParam.STEP.GAMESTANDBY:
	

					//--パラメータの初期化-----------------
					GlobalParam.Score=0;
					GlobalParam.difficulty=0;

			
					// Each board gets six empty slots, and -1 marks an empty entry in each
					// ten-card deck.
					GlobalParam.PlayerCardPos=new GameObject[6];
					GlobalParam.EnemyCardPos=new GameObject[6];

			
				GlobalParam.PlayerUseDeckCards=new int[10]{-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};
				GlobalParam.EnemyUseDeckCards =new int[10]{-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};
					GlobalParam.PlayerMaxCost=0;
					// Both sides start with the cost from column 2 of the current mission's
					// MissionData row; max cost and both life values start at 0.
					GlobalParam.PlayerNowCost=EnemyData.MissionData[GlobalParam.MissionID,2];
					GlobalParam.EnemyMaxCost=0;
					GlobalParam.EnemyNowCost=EnemyData.MissionData[GlobalParam.MissionID,2];
					GlobalParam.PlayerMaxLife=0;
					GlobalParam.PlayerNowLife=0;
					GlobalParam.EnemyMaxLife=0;
					GlobalParam.EnemyNowLife=0;
					GlobalParam.gameTime=0;
					GlobalParam.trunNum=0;
					GameObject.FindWithTag("BattleController").GetComponent<BattleUIController>().ShowCost("Player");
					GameObject.FindWithTag("BattleController").GetComponent<BattleUIController>().ShowCost("Enemy");


				//-----------------------------------
					StartTextObj.SetActive(true);
					
					GetState.GetDeckData();
					GetState.GetPlayerState();
					GetState.GetEnemyData();		
					break;

				case GlobalParam.STEP.GAME:
					GameObject.FindWithTag("BattleController").GetComponent<BattleController>().TrunStart();
						
					break;

				case GlobalParam.STEP.GAMEOVER:
			
					break;
				case GlobalParam.STEP.GAMEEND:
			
						soundController.SoundPlay(finishAudio);
						soundController.BGMPlayer(false);
						GlobalParam.PlayableFlg=false;

						Vector3 initpos = new Vector3
							(0.0f,0.15f,0f);
						// The end text is spawned under UIPanel at scale 1, and ShowResult opens
						// the result board 2.5 s later.
						GameObject FX = Instantiate( gameTextObj,initpos,gameTextObj.transform.rotation)as GameObject;
						FX.transform.localScale=new Vector3(1f,1f,1f);
						FX.transform.parent=this.UIPanel.transform;

						Invoke("ShowResult",2.5f);
					break;
				}
			
			// nowStep keeps the handled step after the request is cleared.
			GlobalParam.nowStep=GlobalParam.nextStep;
			GlobalParam.nextStep=GlobalParam.STEP.NONE;

		}

	}
	void ShowResult(){
		resultBoard.SetActive(true);

	}

}
