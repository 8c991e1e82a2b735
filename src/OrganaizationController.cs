/*
 * Lists each owned card as a plate, one row per lineMargin downward, showing its count. A click on
 * an active plate during a card change passes the chosen id and the deck window's changeCardId[1]
 * to GetState.SetDeckData, saves, and returns to the reloaded deck window.
 */
using UnityEngine;
using System.Collections.Generic;

public class OrganaizationController : MonoBehaviour {

	public GameObject cardPlate;
	public float lineMargin;
	public DeckWindow deckWindow;

	private List<GameObject> plates = new List<GameObject>();

	//所持カードの一覧
	public void OpenWindow(){
		foreach (GameObject plate in plates) {
			Destroy (plate);
		}
		plates.Clear ();

		List<HaveCardData> cards = deckWindow.getCardData.cardDataList;

		for (int i = 0; i < cards.Count; i++) {
			GameObject plate = Instantiate (cardPlate) as GameObject;
			plate.transform.parent = this.transform;
			plate.transform.localPosition = new Vector3 (0, -i * lineMargin, 0);
			plate.GetComponent<UILabel> ().text = "x" + cards [i].HAVENUM;

			//全部デッキに入っているカードは選べない
			CardView view = plate.GetComponent<CardView> ();
			view.ActiveFlg = true;
			for (int a = 0; a < GlobalParam.UseCardCount.GetLength (0); a++) {
				// A card is greyed out when any UseCardCount row for its id has -1 in column 2.
				if (GlobalParam.UseCardCount [a, 0] == cards [i].CARDID && GlobalParam.UseCardCount [a, 2] == -1) {
					view.ActiveFlg = false;
				}
			}
			view.ShowCardInfo (cards [i].CARDID);

			plates.Add (plate);
		}
	}

	//カードの決定
	public void ChooseCard(){
		CardView view = UIButton.current.GetComponent<CardView> ();

		// Clicks made outside a card change, or on an inactive plate, do nothing.
		if (GlobalParam.cardChamgeFlg && view.ActiveFlg) {
			GetState.SetDeckData (view.cardID, deckWindow.changeCardId [1]);
			PlayerPrefs.Save ();

			this.gameObject.SetActive (false);
			deckWindow.gameObject.SetActive (true);
			deckWindow.RelodDeck ();
		}
	}
}
