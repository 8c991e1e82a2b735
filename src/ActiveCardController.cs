/*
 * Holds one field card's live attack, life and countdown, seeded from its CardData row by
 * InstanceReady and shown through the card's CardView; BattleController reads nowPos and
 * enemyCardFlg to find its slot and side, and lowers nowLife through HitDamage.
 */
using UnityEngine;

public class ActiveCardController : MonoBehaviour {

	public int nowPos;
	public bool ActiveOnFlg;
	public bool enemyCardFlg;

	public int nowAT;
	public int MaxLife;
	public int nowLife;
	public int nowAttackTime;

	//カードの生成直後に呼ばれる
	public void InstanceReady(int cardId){
		nowAT = CardData.CardDatas[cardId,2];
		MaxLife = CardData.CardDatas[cardId,3];
		nowLife = MaxLife;
		nowAttackTime = CardData.CardDatas[cardId,4];

		GetComponent<CardView>().ShowCardInfo(cardId);
	}

	//体力が0以下になったカードはBattleControllerが倒す
	public void HitDamage(int damage){
		nowLife -= damage;
		GetComponent<CardView>().ViewLife(nowLife);
		ShowDamageText(damage);
	}

	public void ShowDamageText(int n){
		GameObject.FindWithTag("BattleController").GetComponent<BattleUIController>().ShowLifeText(gameObject, -n);
	}

	//このカードに表示中のスキルテキストの数
	public int CheckTextObj(GameObject text){
		// Counts only direct children whose name equals text's name, since enumerating a Transform
		// does not descend into grandchildren.
		int count = 0;
		foreach(Transform child in transform){
			if(child.gameObject.name == text.name){
				count++;
			}
		}
		return count;
	}
}
