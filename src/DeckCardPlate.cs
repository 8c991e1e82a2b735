/*
 * Fills one deck-list row from the static CardData tables for a given card and deck slot, with
 * Japanese or English text chosen by GlobalParam.langage. The change button hands the stored card
 * and slot back to DeckWindow, so InstancePlate must run first.
 */
using UnityEngine;

public class DeckCardPlate : MonoBehaviour {

    public UILabel typeText;
	public UILabel nameText;
	public UILabel atText;
	public UILabel LifeText;
	public UILabel SpeedText;
	public UILabel CostText;
	public UILabel SkillText;
	public UILabel DeckNumText;
	public CardView card;
	public UILabel SkillName;

	public UILabel reartyText;
	public Color[] reartyTextColor; 

	private int cardId;
	private int deckNum;

	public void InstancePlate(int _cardId, int _deckNum) {
		cardId = _cardId;
		deckNum = _deckNum;

		// Column 1 of a card's row picks the position label: 0 gives Vanguard, any other value
		// Rearguard.
		if(CardData.CardDatas[cardId,1] == 0)
        {
            if (GlobalParam.langage == 0) {
                typeText.text = "前衛";
            } else {
                typeText.text = "Vanguard";
            }
        }else{
            if (GlobalParam.langage == 0) {
                typeText.text = "後衛";
            } else {
                typeText.text = "Rearguard";
            }
        }
        
        if (GlobalParam.langage == 0) {
            nameText.text = CardData.CardNameJp[cardId];
			// Column 5 is an index into the skill tables, not a card id, so both name and text are
			// looked up through it.
			SkillText.text = CardData.SkillTextJp[CardData.CardDatas[cardId,5]];

			SkillName.text = CardData.SkillNameJp[CardData.CardDatas[cardId,5]];
        } else {
            nameText.text = CardData.CardNameEn[cardId];
			SkillText.text = CardData.SkillTextEn[CardData.CardDatas[cardId,5]];

			SkillName.text = CardData.SkillNameEn[CardData.CardDatas[cardId,5]];
        }

		// Slots are zero-based internally but shown from 1, so slot 0 displays as 1.
		int deckNumSet = _deckNum + 1;

		atText.text = CardData.CardDatas[cardId,2].ToString();
		LifeText.text = CardData.CardDatas[cardId,3].ToString();
		SpeedText.text = CardData.CardDatas[cardId,4].ToString();
		CostText.text = CardData.CardDatas[cardId,6].ToString();
		DeckNumText.text = deckNumSet.ToString();
		card.ShowCardInfo(cardId);

		// Column 0 selects the rarity, and each case reads its own top and bottom gradient pair,
		// so reartyTextColor needs at least eight entries. A value outside 0 to 3 leaves the label
		// as it was.
		switch (CardData.CardDatas[cardId,0]) {
		case 0:
			reartyText.text = "NORMAL";
			reartyText.gradientTop = reartyTextColor[0];
			reartyText.gradientBottom = reartyTextColor[1];
			break;
		case 1:
			reartyText.text = "RARE";
			reartyText.gradientTop = reartyTextColor[2];
			reartyText.gradientBottom = reartyTextColor[3];
			break;
		case 2:
			reartyText.text = "S RARE";
			reartyText.gradientTop = reartyTextColor[4];
			reartyText.gradientBottom = reartyTextColor[5];
			break;
		case 3:
			reartyText.text = "U RARE";
			reartyText.gradientTop = reartyTextColor[6];
			reartyText.gradientBottom = reartyTextColor[7];
			break;
		}
	}

	public void ChangeCardButton(){		
		// Looks the window up by tag on every press.
		GameObject.FindWithTag ("DeckWindow").GetComponent<DeckWindow> ().ChangeCard (cardId, deckNum);
	}
}
