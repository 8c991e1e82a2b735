/*
 * Displays one card on the field, in the hand or on a plate: ShowCardInfo writes a card's base
 * stats, its name and the sprite "card" + id, and the View methods overwrite single labels with
 * live values.
 */
using UnityEngine;

public class CardView : MonoBehaviour {

	public int cardID;
	public int deckNum;
	public bool OpenFlg;
	public bool ActiveFlg;

	public UILabel nameText;
	public UILabel atText;
	public UILabel lifeText;
	public UILabel timeText;
	public UILabel costText;
	public UISprite cardSprite;
	public GameObject face;
	public GameObject back;//場のカードの裏面 手札はなし

	public void ShowCardInfo(int id){
		cardID = id;

		if(GlobalParam.langage == 0){
			nameText.text = CardData.CardNameJp[id];
		}else{
			nameText.text = CardData.CardNameEn[id];
		}
		atText.text = CardData.CardDatas[id,2].ToString();
		lifeText.text = CardData.CardDatas[id,3].ToString();
		timeText.text = CardData.CardDatas[id,4].ToString();
		costText.text = CardData.CardDatas[id,6].ToString();
		cardSprite.spriteName = "card" + id;

		ShowFace();
	}

	//場のカードはオープンするまで裏面
	public void ShowFace(){
		// Without a back object nothing is toggled, so a hand card's face keeps whatever
		// visibility it already has.
		if(back != null){
			back.SetActive(!OpenFlg);
			face.SetActive(OpenFlg);
		}
	}

	public void ViewLife(int n){
		lifeText.text = n.ToString();
	}

	public void ViewAT(int n){
		atText.text = n.ToString();
	}

	public void ViewTime(int n){
		timeText.text = n.ToString();
	}
}
