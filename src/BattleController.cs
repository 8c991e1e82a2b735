/*
 * Runs each battle turn: TrunStart shows the banner, DellTrunText wakes the enemy AI and gives
 * play to the player or a tutorial round, and TrunEnd, behind the Next button, opens new cards,
 * resolves attacks and skills, refills cost and schedules the next turn while both summoners live.
 * Board, lives, costs and the PlayableFlg input gate all sit in GlobalParam.
 */
using UnityEngine;

public class BattleController : MonoBehaviour {

	//ターン終了時に増えるコスト
	public int PlayerTimeSpeed = 1;
	public int EnemyTimeSpeed = 1;

	public GameObject trunTextObj;
	public GameObject UIPanel;
	public GameObject nextButton;
	public EnemyController enemyController;
	public TurtorealController tyutorealPanel;

	private BattleUIController battleUIController;
	private int tyutorealCount;

	// Use this for initialization
	void Start () {
		battleUIController = GetComponent<BattleUIController>();

		//チュートリアル未実施ならチュートリアルバトル
		GlobalParam.TyutorealFlg = !PlayerPrefs.HasKey("trutreal");
	}

	//ターン開始
	public void TrunStart(){
		GameObject trunText = Instantiate(trunTextObj) as GameObject;
		trunText.transform.parent = UIPanel.transform;
		trunText.transform.localScale = new Vector3(1,1,1);
	}

	public void DellTrunText(){
		ShowNextButton();
		enemyController.CallAI();

		//チュートリアル 1ターン目はラウンド0、2ターン目はラウンド2
		if(GlobalParam.TyutorealFlg && (GlobalParam.trunNum == 1 || GlobalParam.trunNum == 2)){
			// Turn 1 shows round 1*2-2 = 0 and turn 2 shows round 2; round 1 comes from
			// ShowNextButton in between, and round 3 from CheckResultCard.
			ShowTyutoreal(GlobalParam.trunNum * 2 - 2);
		}else{
			GlobalParam.PlayableFlg = true;
		}
	}

	public void ShowNextButton(){
		//チュートリアルでは最初の召喚までNextボタンを出さない
		if(GlobalParam.TyutorealFlg && tyutorealCount < 2){
			// On turn 1 this runs before round 0 is shown, with the count still 0, so the button
			// stays hidden; the next call, at count 1, shows round 1 and then the button.
			if(tyutorealCount == 0){
				return;
			}
			ShowTyutoreal(1);
		}
		nextButton.SetActive(true);
	}

	public void CheckResultCard(){
		ShowTyutoreal(3);
	}

	void ShowTyutoreal(int round){
		tyutorealCount = round + 1;
		GlobalParam.PlayableFlg = false;
		GlobalParam.ShowTyutorealFlg = true;

		int page = 0;
		// Round r opens at the page where round r-1 ends, trutorealSize[r-1]; with sizes
		// {3,5,7,9,9}, round 2 opens page 5.
		if(round > 0){
			page = tyutorealPanel.trutorealSize[round - 1];
		}
		tyutorealPanel.ShowTexture(page);
	}

	//チュートリアルのラウンド後だけプレイを戻す（ヘルプはオプションを閉じた時）
	public void TyutorealButton(){
		if(GlobalParam.ShowTyutorealFlg && GlobalParam.nowStep == GlobalParam.STEP.GAME){
			GlobalParam.PlayableFlg = true;
		}
		GlobalParam.ShowTyutorealFlg = false;
	}

	//Nextボタン ターン終了
	public void TrunEnd(){
		// Also guards against a second press while the turn resolves; play comes back through
		// DellTrunText or TyutorealButton.
		if(!GlobalParam.PlayableFlg){
			return;
		}
		GlobalParam.PlayableFlg = false;
		nextButton.SetActive(false);
		GetComponent<CardChoose>().tutorealNextButtonHand.SetActive(false);

		//召喚されたカードのオープン
		for(int i = 0; i < 12; i++){
			ActiveCardController card = SlotCard(i);
			if(card != null && !card.GetComponent<CardView>().OpenFlg){
				card.GetComponent<CardView>().OpenFlg = true;
				card.GetComponent<CardView>().ShowFace();
				SkillCheck(card, 0);
			}
		}

		//攻撃
		for(int i = 0; i < 12; i++){
			ActiveCardController card = SlotCard(i);
			if(card != null){
				card.nowAttackTime--;
				if(card.nowAttackTime <= 0){
					card.nowAttackTime = CardData.CardDatas[card.GetComponent<CardView>().cardID,4];
					Attack(card);
					SkillCheck(card, 1);
				}
				card.GetComponent<CardView>().ViewTime(card.nowAttackTime);
			}
		}

		//コスト回復
		GlobalParam.PlayerNowCost = Mathf.Min(GlobalParam.PlayerNowCost + PlayerTimeSpeed, GlobalParam.PlayerMaxCost);
		GlobalParam.EnemyNowCost = Mathf.Min(GlobalParam.EnemyNowCost + EnemyTimeSpeed, GlobalParam.EnemyMaxCost);
		battleUIController.ShowCost("Player");
		battleUIController.ShowCost("Enemy");

		if(GlobalParam.PlayerNowLife > 0 && GlobalParam.EnemyNowLife > 0){
			Invoke("TrunStart", 1f);
		}
	}

	//0-5はプレイヤー、6-11は敵のカード
	ActiveCardController SlotCard(int i){
		GameObject card;
		if(i < 6){
			card = GlobalParam.PlayerCardPos[i];
		}else{
			card = GlobalParam.EnemyCardPos[i - 6];
		}
		if(card == null){
			return null;
		}
		return card.GetComponent<ActiveCardController>();
	}

	//同じラインの前衛、いなければ後衛、いなければ召喚士を攻撃
	void Attack(ActiveCardController card){
		GameObject[] otherCardPos = GlobalParam.EnemyCardPos;
		string otherSide = "Enemy";
		if(card.enemyCardFlg){
			otherCardPos = GlobalParam.PlayerCardPos;
			otherSide = "Player";
		}

		int cardId = card.GetComponent<CardView>().cardID;
		int skillId = CardData.CardDatas[cardId,5];
		int damage = card.nowAT;

		//クリティカル
		if(CardData.SkillDatas[skillId,3] == 11 && Random.Range(0,1000) < CardData.SkillDatas[skillId,4] * 10){
			damage *= CardData.SkillDatas[skillId,6];
			battleUIController.ShowSkillText(card.gameObject, skillId);
		}

		// The attacker's line is nowPos % 3: slot 4 strikes the foe's slot 1, or the foe's slot 4
		// when slot 1 is empty.
		int targetPos = card.nowPos % 3;
		if(otherCardPos[targetPos] == null){
			targetPos += 3;
		}

		if(otherCardPos[targetPos] != null){
			ActiveCardController target = otherCardPos[targetPos].GetComponent<ActiveCardController>();
			int targetSkillId = CardData.CardDatas[target.GetComponent<CardView>().cardID,5];

			//ブロック
			if(CardData.SkillDatas[targetSkillId,3] == 10 && Random.Range(0,1000) < CardData.SkillDatas[targetSkillId,4] * 10){
				damage = damage * CardData.SkillDatas[targetSkillId,6] / 100;
				battleUIController.ShowSkillText(target.gameObject, targetSkillId);
			}

			battleUIController.ShowEffect(otherSide, targetPos, CardData.CardDatas[cardId,7]);
			target.HitDamage(damage);
			CheckDead();
		}else{
			if(card.enemyCardFlg){
				GlobalParam.PlayerNowLife -= damage;
			}else{
				GlobalParam.EnemyNowLife -= damage;
			}
			battleUIController.ShakeMasterInfo(otherSide);
			battleUIController.ShowPlayerLifeText(otherSide, -damage);
			battleUIController.ShowEffect(otherSide, 6, CardData.CardDatas[cardId,7]);
		}
	}

	//timing 0:オープン時 1:行動時 3:死亡時
	void SkillCheck(ActiveCardController card, int timing){
		int skillId = CardData.CardDatas[card.GetComponent<CardView>().cardID,5];
		if(CardData.SkillDatas[skillId,2] != timing){
			return;
		}

		//スキルの陣営 0:自分 1:相手
		string side = "Player";
		// Column 1 is relative to the caster and this makes it absolute: own-side skills of enemy
		// cards and opponent skills of player cards target "Enemy", the other two cases "Player".
		if(card.enemyCardFlg == (CardData.SkillDatas[skillId,1] == 0)){
			side = "Enemy";
		}
		SkillMaster.DoSkill(skillId, card.nowPos, side, card.enemyCardFlg);
		CheckDead();
	}

	//体力が0以下のカードを倒す
	void CheckDead(){
		for(int i = 0; i < 12; i++){
			ActiveCardController card = SlotCard(i);
			if(card != null && card.nowLife <= 0){
				string side = "Player";
				if(card.enemyCardFlg){
					// The slot is emptied before the death skill runs, because that skill calls
					// CheckDead again, and a nested pass would otherwise find this card and repeat
					// its death skill.
					GlobalParam.EnemyCardPos[card.nowPos] = null;
					side = "Enemy";
				}else{
					GlobalParam.PlayerCardPos[card.nowPos] = null;
				}
				SkillCheck(card, 3);
				battleUIController.DeadEffect(side, card.nowPos);
				Destroy(card.gameObject);
			}
		}
	}
}
