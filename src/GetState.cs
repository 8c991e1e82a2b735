/*
 * Moves deck and player data between PlayerPrefs and GlobalParam, and loads the current mission's
 * enemy setup from EnemyData tables. Every method returns true; results arrive through static
 * fields.
 */
using UnityEngine;

public class GetState : MonoBehaviour {

	public static bool GetDeckData(){

		bool rt = true;

		// Without the PlayerDecks marker, the built-in default deck is written out slot by slot
		// and the marker saved.
		if (PlayerPrefs.HasKey ("PlayerDecks")) {
			for (int i = 0; i < GlobalParam.PlayerDecks.GetLength (0); i++) {
				GlobalParam.PlayerDecks [i] = PlayerPrefs.GetInt ("PlayerDeck" + i);
			}

		} else {
			for (int i = 0; i < GlobalParam.PlayerDecks.GetLength (0); i++) {

				SetDeckData (GlobalParam.PlayerDecks [i], i);

				PlayerPrefs.SetString ("PlayerDecks","True");
				PlayerPrefs.Save ();
			}
		}

		return rt;
	}

	public static bool GetEnemyData(){
		bool rt = true;

		//get missiondata
		int enemyLB = EnemyData.MissionData [GlobalParam.MissionID, 0];
		int deckid = EnemyData.MissionData [GlobalParam.MissionID, 1];

		for (int i = 0; i < EnemyData.EnemyDecks.Length; i++) {
			EnemyData.EnemyDecks [i] = EnemyData.EnemyDackData [deckid, i];
		}

		GlobalParam.EnemyMaxLife = EnemyData.EnemyState [enemyLB , 0];
		GlobalParam.EnemyNowLife = GlobalParam.EnemyMaxLife;
		GlobalParam.EnemyMaxCost = EnemyData.EnemyState [enemyLB , 1];

		return rt;
	}

	public static bool GetPlayerState(){
		bool rt = true;

		//player exp get
		if (PlayerPrefs.HasKey ("PlayerLevel")) {
			GlobalParam.PlayerLevel = PlayerPrefs.GetInt ("PlayerLevel");
		} else {
			GlobalParam.PlayerLevel = 1;
		}

		// GetInt yields 0 for a missing key, so a new player has no experience; a missing stamina
		// keeps its current value.
		GlobalParam.PlayerExp = PlayerPrefs.GetInt ("PlayerExp");

		if (PlayerPrefs.HasKey ("PlayerStamina")) {
			GlobalParam.PlayerStamina = PlayerPrefs.GetInt ("PlayerStamina");
		}

		// The row is the level itself: level 1 reads row 1, giving max life 6 and max cost 20.
		GlobalParam.PlayerMaxLife = GlobalParam.PlayerStats[GlobalParam.PlayerLevel,0];
		GlobalParam.PlayerNowLife = GlobalParam.PlayerMaxLife;
		GlobalParam.PlayerMaxCost = GlobalParam.PlayerStats[GlobalParam.PlayerLevel,1];
		return rt;
	}

	public static bool SetPlayerState(){
		bool rt = true;

		PlayerPrefs.Save ();

		return rt;
	}

	public static bool SetDeckData(int cardId, int dataPos){
		
		bool rt = true;

		GlobalParam.PlayerDecks [dataPos] = cardId;

		// Only stages the value; it reaches disk when PlayerPrefs.Save runs, as in GetDeckData.
		PlayerPrefs.SetInt ("PlayerDeck" + dataPos, cardId);

		return rt;
	}
}
