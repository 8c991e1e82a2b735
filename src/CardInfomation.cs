/*
 * Fills the card information window from a card's CardData row, using Japanese text when langage
 * is 0 and English otherwise, and can put the card held in TargetObj back to scale 1.
 */
using UnityEngine;

public class CardInfomation : MonoBehaviour {

	public GameObject TargetObj;

	public UILabel nameText;
	public UILabel typeText;
	public UILabel atText;
	public UILabel lifeText;
	public UILabel speedText;
	public UILabel costText;
	public UILabel skillName;
	public UILabel skillText;

	public void CardInfo(int cardId){
		int skillId = CardData.CardDatas[cardId,5];

		if(GlobalParam.langage == 0){
			nameText.text = CardData.CardNameJp[cardId];
			skillName.text = CardData.SkillNameJp[skillId];
			skillText.text = CardData.SkillTextJp[skillId];
			// Column 1 is the row: 0 gives the vanguard label and any other value gives rearguard.
			if(CardData.CardDatas[cardId,1] == 0){
				typeText.text = "前衛";
			}else{
				typeText.text = "後衛";
			}
		}else{
			nameText.text = CardData.CardNameEn[cardId];
			skillName.text = CardData.SkillNameEn[skillId];
			skillText.text = CardData.SkillTextEn[skillId];
			if(CardData.CardDatas[cardId,1] == 0){
				typeText.text = "Vanguard";
			}else{
				typeText.text = "Rearguard";
			}
		}

		// These are the card's base values from CardData, not a field card's current attack or
		// life.
		atText.text = CardData.CardDatas[cardId,2].ToString();
		lifeText.text = CardData.CardDatas[cardId,3].ToString();
		speedText.text = CardData.CardDatas[cardId,4].ToString();
		costText.text = CardData.CardDatas[cardId,6].ToString();
	}

	//ChooseCardAnimationで大きくした場のカードを元に戻す
	public void ActiveCardRerese(){
		if(TargetObj != null){
			TargetObj.transform.localScale = new Vector3(1,1,1);
		}
	}
}
