/*
 * Rebuilds the player's hand under CardChoose's BackPlate from each deck entry not yet used,
 * marking a card playable when its cost fits the current cost and its row has a free slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardGenerate : MonoBehaviour {

	public GameObject chooseCardObj;
	public float cardMargin;

	private List<GameObject> chooseCards = new List<GameObject>();

	//手札の表示
	public void ShowChooseCard(){
		foreach(GameObject card in chooseCards){
			Destroy(card);
		}
		chooseCards.Clear();

		GameObject backPlate = GetComponent<CardChoose>().BackPlate;

		for(int i = 0; i < GlobalParam.PlayerDecks.Length; i++){
			if(System.Array.IndexOf(GlobalParam.PlayerUseDeckCards, i) != -1){
				continue;
			}

			int cardId = GlobalParam.PlayerDecks[i];

			GameObject card = Instantiate(chooseCardObj) as GameObject;
			card.transform.parent = backPlate.transform;
			// Placing by the list's count closes gaps: with deck entries 0 and 2 used, entries 1,
			// 3 and 4 sit at x 0, cardMargin and 2·cardMargin.
			card.transform.localPosition = new Vector3(chooseCards.Count * cardMargin, 0, 0);
			card.transform.localScale = new Vector3(1,1,1);

			CardView view = card.GetComponent<CardView>();
			view.deckNum = i;
			view.ActiveFlg = CardData.CardDatas[cardId,6] <= GlobalParam.PlayerNowCost && FreePos(CardData.CardDatas[cardId,1]);
			view.ShowCardInfo(cardId);

			chooseCards.Add(card);
		}
	}

	//前衛(0)は0-2、後衛(1)は3-5に空きがあるか
	bool FreePos(int type){
		for(int i = type * 3; i < type * 3 + 3; i++){
			if(GlobalParam.PlayerCardPos[i] == null){
				return true;
			}
		}
		return false;
	}
}
