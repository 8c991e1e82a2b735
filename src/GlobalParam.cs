/*
 * Holds static state read and written by the other scripts: language, deck, player progress,
 * battle counters and board positions. GetState copies the persisted values to and from
 * PlayerPrefs.
 */
using UnityEngine;




public class GlobalParam : MonoBehaviour {

	public enum STEP {
		NONE = -1,
		NOACTIVE = 0,
		TITLE = 1,
		GAMESTANDBY = 2,
		GAME = 3,
		GAMEOVER = 4,
		GAMEEND = 5,
		ENEMYDEFET = 6,
		TURTREAL= 7,
		ENDING = 8,//仮
		NUM = 9		//テスト用メニューステップ数
	}
	public static STEP nowStep;
	public static STEP nextStep;

	/// <summary>
	/// Ten card ids, one per deck slot; also the default deck written out on first run.
	/// </summary>
	public static int[] PlayerDecks = {13,11,10,16,0,0,15,4,14,14}; 

	public static int langage = 0;//0.Jp 1.Eng

	public static bool audioFlg = false;

	public static bool PlayableFlg = false;

	public static int Gold = 0;

	public static bool ListWindowShowFlg = false;
	public static bool cardChamgeFlg = false;

	//player
	public static int PlayerExp = 0; //経験値
	public static int PlayerLevel = 1;

	/// <summary>
	/// One row per level, indexed directly by PlayerLevel; GetPlayerState reads column 0 as max
	/// life and column 1 as max cost.
	/// </summary>
	public static int[,] PlayerStats = {
		{ 5 ,20, 6000 },
		{ 6 ,20, 9000 },
		{ 7 ,20, 10000 },
		{ 8 ,20, 11500 },
		{ 9 ,20, 13000 },		
		{ 10 ,20, 15000 },
		{ 11 ,20, 17000 },
		{ 12 ,20, 19000 },
		{ 13 ,20, 21000 },
		{ 14 ,20, 24000 },
		{ 15 ,20, 27000 },
		{ 16 ,20, 31000 },
		{ 17 ,20, 34000 },
		{ 18 ,20, 37000 },
		{ 19 ,20, 41000 },
		{ 20 ,20, 44000 },
		{ 21 ,20, 48000 },
		{ 22 ,20, 52000 },
		{ 23 ,20, 56000 },
		{ 24 ,20, 64000 },
		{ 25 ,20, -1 },
	};

	public static bool TyutorealFlg = false;
	public static bool ShowTyutorealFlg = false;

	//ステージ処理
	public static int Score = 0;
	public static int BattleLebel = 1;
	public static int difficulty = 0;



	//バトル用
	public static int[] PlayerUseDeckCards;
	/// <summary>
	/// One row per distinct deck card: column 0 card id, 1 copies used, 2 a flag that becomes -1
	/// when no spare copies are owned.
	/// </summary>
	public static int[,] UseCardCount = new int[10,3];
	public static int[] EnemyUseDeckCards;

	public static int PlayerMaxCost = 0;
	public static int PlayerNowCost = 0; 

	public static int EnemyMaxCost = 0;
	public static int EnemyNowCost = 0; 

	public static float PlayerMaxLife = 0; //体力 
	public static float PlayerNowLife = 0;
	
	public static float EnemyMaxLife = 0;
	public static float EnemyNowLife = 0;

	public static int PlayerStamina = 6;


	public static int MissionID;
	public static float gameTime;
	public static int trunNum;

	public static GameObject[] PlayerCardPos = new GameObject[6];
	public static GameObject[] EnemyCardPos = new GameObject[6];
}
