/*
 * Builds the owned-card list at start from the saved "HaveCard" + id counts, falling back to one
 * copy per deck entry, with AddCard merging repeated ids into one entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetCardData : MonoBehaviour {

	public List<HaveCardData> cardDataList = new List<HaveCardData>();

	// Use this for initialization
	void Start () {
		//保存された所持枚数
		for (int i = 0; i < CardData.CardDatas.GetLength (0); i++) {
			if (PlayerPrefs.GetInt ("HaveCard" + i) > 0) {
				AddCard (i, PlayerPrefs.GetInt ("HaveCard" + i));
			}
		}

		//保存が無ければデッキのカード
		if (cardDataList.Count == 0) {
			for (int i = 0; i < GlobalParam.PlayerDecks.Length; i++) {
				// A deck that holds the same id twice yields one entry with HAVENUM 2.
				AddCard (GlobalParam.PlayerDecks [i], 1);
			}
		}
	}

	void AddCard(int cardId, int num){
		for (int i = 0; i < cardDataList.Count; i++) {
			if (cardDataList [i].CARDID == cardId) {
				cardDataList [i].HAVENUM += num;
				return;
			}
		}

		HaveCardData data = new HaveCardData ();
		data.CARDID = cardId;
		data.HAVENUM = num;
		cardDataList.Add (data);
	}
}
