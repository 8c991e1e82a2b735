/*
 * Builds the deck list on start by loading the saved deck, spawning one DeckCardPlate per slot and
 * tallying card use in GlobalParam.UseCardCount. ChangeCard hands a slot to the organization
 * window, and RelodDeck refreshes the existing plates afterwards. The tally needs ClearUseCard,
 * then CheckUseCard per slot, then PickNotUseCards.
 */
using UnityEngine;

public class DeckWindow : MonoBehaviour {

	public GameObject StartChooseCard;
	public float lineMargin;
	public GameObject Grid;
	public GameObject deckCardPlate;
	public GameObject OrganaizationWindow;
	public int[] changeCardId;
	public GameObject playerStatePlate;
	public GetCardData getCardData;
	public SoundController soundController;
	public GameObject homeObj;

	// Use this for initialization
	void Start () {		
		if(Application.systemLanguage.ToString() !="Japanese"){
			GlobalParam.langage=1;
		}
		GetState.GetDeckData ();
		GlobalParam.Gold = PlayerPrefs.GetInt ("Gold");
		GenerateCardPlate ();
	}
	
	// Update is called once per frame
	void Update () {		
	}

	void GenerateCardPlate(){
		ClearUseCard ();

		for(int i = 0; i < GlobalParam.PlayerDecks.Length; i++){
			//list position
			Vector3 listPosition = new Vector3 (StartChooseCard.transform.position.x, StartChooseCard.transform.position.y - i * lineMargin, StartChooseCard.transform.position.z);

			//instantiate  plate
			GameObject plateSource = Instantiate(deckCardPlate) as GameObject;
			plateSource.transform.position = listPosition;
			plateSource.transform.parent = Grid.transform;
			plateSource.transform.localScale = new Vector3 (1, 1, 1);
			plateSource.GetComponent<DeckCardPlate>().InstancePlate (GlobalParam.PlayerDecks [i], i);

			//set pivot adjustment
			Grid.GetComponent<UIGrid>().cellHeight += lineMargin;

			//set used card data to use card manage function
			CheckUseCard (i);

		}

		PickNotUseCards ();
	}

	/// <summary>
	/// Marks a row -1 when the player owns no more copies than the deck uses, e.g. HAVENUM 2
	/// against a count of 2; only the first matching cardDataList entry is checked.
	/// </summary>
	void PickNotUseCards(){
		//set not use card
		for (int a = 0; a < GlobalParam.UseCardCount.GetLength (0); a++) {
			for (int b = 0; b < getCardData.cardDataList.Count; b++) {
				if (GlobalParam.UseCardCount[a,0] == getCardData.cardDataList[b].CARDID) {
					int haveNumBuff = getCardData.cardDataList [b].HAVENUM;
					if (haveNumBuff <= GlobalParam.UseCardCount [a, 1]) {
						//use card not enough
						
						GlobalParam.UseCardCount[a,2] = -1;
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Cleared rows hold id 0, so for deck {13,11,10,16,0,0,...} slots 0 to 3 find no match and
	/// fill rows 0 to 3, slot 4's card 0 matches row 4 and slot 5 raises that count to 2.
	/// </summary>
	void CheckUseCard(int i){
		
		bool inUseFlag = false;

		for (int j = 0; j < GlobalParam.UseCardCount.GetLength (0); j++) {
			GlobalParam.UseCardCount[j,2] = 0;//check flag
			if (GlobalParam.UseCardCount [j, 0] == GlobalParam.PlayerDecks [i]) {
				GlobalParam.UseCardCount [j, 1] += 1;
				inUseFlag = true;
				break;
			}
		}

		if (!inUseFlag) {
			GlobalParam.UseCardCount [i, 0] = GlobalParam.PlayerDecks [i];
			GlobalParam.UseCardCount [i, 1] += 1;
		}
	}

	void ClearUseCard(){
		for (int i = 0; i < GlobalParam.UseCardCount.GetLength (0); i++) {

			GlobalParam.UseCardCount [i, 0] = 0;
			GlobalParam.UseCardCount [i, 1] = 0;
			GlobalParam.UseCardCount [i, 1] = 0;
		}
	}

	/// <summary>
	/// changeCardId needs at least two entries, card then slot; cardChamgeFlg stays true until
	/// CloseWindow.
	/// </summary>
	public void ChangeCard(int cardId, int deckNum){		
		changeCardId [0] = cardId;
		changeCardId [1] = deckNum;

		RelodDeck ();
		this.gameObject.SetActive (false);
		OrganaizationWindow.SetActive (true);

		OrganaizationWindow.GetComponent<OrganaizationController> ().OpenWindow ();		
		GlobalParam.cardChamgeFlg = true;
	}

	public void RelodDeck(){
		DeckCardPlate[] cardPlate = Grid.GetComponentsInChildren<DeckCardPlate> ();
		ClearUseCard ();

		// Reuses the plates under Grid, indexed by slot, so there must be one for every deck slot.
		if (cardPlate.Length != 0) {
			for (int j = 0; j < GlobalParam.PlayerDecks.Length; j++) {
				cardPlate[j].GetComponent<DeckCardPlate> ().InstancePlate (GlobalParam.PlayerDecks [j], j);
				CheckUseCard (j);
			}
		}

		PickNotUseCards ();
	}

	public void CloseWindow(){
		soundController.SoundPlay (0);
		playerStatePlate.SetActive (true);

        homeObj.SetActive (true);
        homeObj.SendMessage("ShowAd");
		
		this.gameObject.SetActive (false);
		GlobalParam.cardChamgeFlg = false;
	}
}
