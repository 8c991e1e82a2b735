/*
 * Pairs a rating with a card id and a deck entry, and sorts entries highest rating first.
 */
using UnityEngine;

public class EnemyCardChoiceData {

	public int RATING;
	public int ID;
	public int DECKNUM;

	public EnemyCardChoiceData(int rating, int id, int deckNum){
		RATING = rating;
		ID = id;
		DECKNUM = deckNum;
	}

	//評価の高い順
	public static int CompareRATINGDesc(EnemyCardChoiceData a, EnemyCardChoiceData b){
		return b.RATING - a.RATING;
	}
}
