/*
 * Applies one card skill during battle. DoSkill reads the skill's row in CardData.SkillDatas and
 * asks TargetPos which of the six board slots are hit. It then passes those cards and the row's
 * strength to one effect method, chosen by column 3. Effect methods change ActiveCardController
 * stats, a side's life total, cost or cost speed, refresh CardView and ask BattleUIController for
 * effects and floating text. The id, side and slot of the current cast sit in static fields that
 * DoSkill sets first and the effect methods read, so each effect sees only the latest call's
 * values.
 */
using UnityEngine;

/*----------スキル発動システム(2015/11/22)------------------------
 *スキルデータベースから数値を取得(攻撃力+、体力回復、カード1枚に対)
 *引数で自分の陣営と、カードのプレファブを適応
 *後は各スキルの基本性に近い能力を追加していく
 *-------------------------------------------------------*/

public class SkillMaster: MonoBehaviour {
		/// <summary>
		/// Set by InstanceCode; only the cost-speed methods read it.
		/// </summary>
		static BattleController battleController;

		/// <summary>
		/// skillID, side and inPos describe the cast in progress. DoSkill sets all three, and the
		/// public cost methods overwrite side with their own argument.
		/// </summary>
		static int skillID;
		static string side;
		static int inPos;

		/// <summary>
		/// Used by AttackSkill to play the sound whose id matches the effect id.
		/// </summary>
		static SoundController soundController;
		/// <summary>
		/// Fetches BattleUIController and BattleController from the object tagged BattleController,
		/// and the SoundController by its own tag. Both tagged objects must exist when the first
		/// skill fires, or GetComponent is called on null.
		/// </summary>
		static void InstanceCode(){
				GameObject master = GameObject.FindWithTag ("BattleController");
				battleUIController = master.GetComponent<BattleUIController> ();
				battleController = master.GetComponent<BattleController>();

				soundController =GameObject.FindWithTag("SoundController").GetComponent<SoundController>();

		}
		//--スキルの決定----------------------
		static BattleUIController battleUIController = null;
		/// <summary>
		/// Casts skill _skillID for the card at slot _inPos on _side; enemyCardFlg is only passed
		/// on to SkillTextView. Returns true when the chosen effect changed something. For example,
		/// a heal whose TargetPos result is all null returns false and shows no text.
		/// </summary>
		public static bool DoSkill(int _skillID,int _inPos,string _side,bool enemyCardFlg){
		
				// battleUIController doubles as the lazy-init flag, so InstanceCode runs on the
				// first call and whenever that reference reads null.
				if(battleUIController==null)InstanceCode();
				skillID = _skillID;
				side = _side;
				inPos = _inPos;

				// Each case sets effectFlg from its effect method's result.
				bool effectFlg = false;//この変数がTrueんならスキルの発動を表示する

				// The target list is built before the kind is known, so cost kinds build one too
				// and ignore it.
				GameObject[] effectCards = TargetPos (skillID, inPos, side);

				// Column 4 is the strength for most kinds. For kinds 12 and 13 it is the percent
				// chance, which the effect uses again.
				int point = CardData.SkillDatas [skillID, 4]; //共通スキルの能力はここから適応させる
		
				// Column 3 picks the effect kind. A kind with no case here, such as 10 or 11,
				// leaves effectFlg false, so nothing is shown and false is returned.
				switch (CardData.SkillDatas [skillID, 3]) {
				//--スキル0　回復-------------------------
				case 0:
						if (HealSkill (effectCards, point))
								effectFlg = true;
						break;
				//--スキル1　攻撃------------------------
				case 1:
						if (AttackSkill (effectCards, point))
								effectFlg = true;
						break;
				//--スキル2　攻撃力アップ------------------------
				case 2:
						if (AttackPowerUp (effectCards, point))
								effectFlg = true;
						break;
				//--スキル3　攻撃力低下-------------------
				case 3:
						if (AttackPowerDown (effectCards, point))
								effectFlg = true;
						break;
				//--スキル4　カード強化------------------
				case 4:
						if (LifePowerUp (effectCards, point))
								effectFlg = true;
						break;
				//--スキル5　カード弱化------------------
				case 5:
						if (LifePowerDown (effectCards, point))
								effectFlg = true;
						break;
				//--スキル6　攻撃速度アップ-------------
				case 6:
						if (AttackSpeedUp (effectCards, point))
								effectFlg = true;
						break;
				//--スキル7　攻撃速度低下------------
				case 7:
						if (AttackSpeedDown (effectCards, point))
								effectFlg = true;
						break;

		
				//--スキル8　コスト生成速度向上-----
				case 8:
						// Cost-speed and cost kinds act on the side's totals rather than on cards,
						// and their methods always return true.
						if (CostSpeedUp (point,side))
								effectFlg = true;
						break;
				//--スキル9　コスト生成速度低下------
				case 9:
						if (CostSpeedDown (point,side))
								effectFlg = true;
						break;


				//--攻撃スキル12  クリティカル-------
				case 12:
						if (CriticalAttack (effectCards, point))
								effectFlg = true;
						break;

				//--スキル13　スタン----
				case 13:
						// For stun, point is replaced by column 6, the time added to
						// nowAttackTime. Stan still reads its chance from column 4 itself.
						point = CardData.SkillDatas [skillID, 6];
						if (Stan (effectCards, point))
								effectFlg = true;
						break;

				//--スキル14　コスト追加---
				case 14:
						if (CostUp (point,side))
								effectFlg = true;
						break;

				//--スキル15　コスト削除---
				case 15:
						if (CostDown (point,side))
								effectFlg = true;
						break;

			
				}
				// The skill text appears only after an effect reported a change.
				if(effectFlg==true){
						battleUIController.SkillTextView(skillID,inPos,enemyCardFlg);
				}
				return effectFlg;
		
		}
		//--狙う対象を決定----------------------
		public static GameObject[] TargetPos (int skillID ,int inPos,string side){

				// Column 0 of the skill row selects the target pattern handled by the switch
				// below.
				int targetType = CardData.SkillDatas [skillID, 0]; //効果の範囲タイプ
				// Any side string other than exactly "Player" counts as the enemy here.
				int sideNo = 0;//所属の陣営 0=Player 1=Enemy
				if (side != "Player") {
						sideNo = 1;
				}

				// The result mirrors the six board slots: chosen slots hold the card and the rest
				// stay null for the effect loops to skip. Every case reads the caster's own side
				// array, and most take a card only if the slot is filled and ActiveOnFlg is set.
				GameObject[] effectCards=new GameObject[6];
			

				switch (targetType) {
				//--攻撃側のプレイヤー自身が対象-----------
				case 0:
						// Takes the slot three below inPos; inPos 4 gives slot 1.
						if (sideNo == 0) {
								if (GlobalParam.PlayerCardPos [inPos-3] != null
										&& GlobalParam.PlayerCardPos [inPos-3].GetComponent<ActiveCardController> ().ActiveOnFlg) {
										effectCards [inPos-3] = GlobalParam.PlayerCardPos [inPos-3]; 
								}
						} else {
								if (GlobalParam.EnemyCardPos [inPos-3] != null
										&& GlobalParam.EnemyCardPos [inPos-3].GetComponent<ActiveCardController> ().ActiveOnFlg) {
										effectCards [inPos-3] = GlobalParam.EnemyCardPos [inPos-3]; 
								}
						}
						break;
						//--相手の場所が対象----------------------
				case 1:
			
						// Takes the slot three above inPos; inPos 1 gives slot 4.
						if (sideNo == 0) {
								if (GlobalParam.PlayerCardPos [inPos+3] != null
										&& GlobalParam.PlayerCardPos [inPos+3].GetComponent<ActiveCardController> ().ActiveOnFlg) {
										effectCards [inPos+3] = GlobalParam.PlayerCardPos [inPos+3]; 
								}
						} else {
								if (GlobalParam.EnemyCardPos [inPos+3] != null
										&& GlobalParam.EnemyCardPos [inPos+3].GetComponent<ActiveCardController> ().ActiveOnFlg) {
										effectCards [inPos+3] = GlobalParam.EnemyCardPos [inPos+3]; 
								}
						}
						break;
						//--横一列対象----------------------------
				case 2:

						int targetPos=0;
						// Maps inPos onto slots 0–2: inPos 5 gives 2, while inPos 1 stays 1.
						if(inPos<3){
								targetPos=inPos;
						}else{
								targetPos=inPos-3;
						}
					     	
						if (sideNo == 0) {
								if (GlobalParam.PlayerCardPos [targetPos] != null
										&& GlobalParam.PlayerCardPos [targetPos].GetComponent<ActiveCardController> ().ActiveOnFlg) {
										effectCards [targetPos] = GlobalParam.PlayerCardPos [targetPos]; 
								}
						} else {
								if (GlobalParam.EnemyCardPos [targetPos] != null
										&& GlobalParam.EnemyCardPos [targetPos].GetComponent<ActiveCardController> ().ActiveOnFlg) {
										effectCards [targetPos] = GlobalParam.EnemyCardPos [targetPos]; 
								}
						}
					
						break;
						//--相手の横一列が対象---------------------
				case 3:
						int enemyPos=0;
						// Maps inPos onto slots 3–5: inPos 1 gives 4, while inPos 4 stays 4.
						if(inPos<3){
								enemyPos=inPos+3;
						}else{
								enemyPos=inPos;
						}

						if (sideNo == 0) {
								if (GlobalParam.PlayerCardPos [enemyPos] != null
										&& GlobalParam.PlayerCardPos [enemyPos].GetComponent<ActiveCardController> ().ActiveOnFlg) {
										effectCards [enemyPos] = GlobalParam.PlayerCardPos [enemyPos]; 
								}
						} else {
								if (GlobalParam.EnemyCardPos [enemyPos] != null
										&& GlobalParam.EnemyCardPos [enemyPos].GetComponent<ActiveCardController> ().ActiveOnFlg) {
										effectCards [enemyPos] = GlobalParam.EnemyCardPos [enemyPos]; 
								}
						}
						break;

						//--PLAYER全体対象-------------------------
				case 4:
			
						if (sideNo == 0) {
								// Only slots 0–2 are scanned.
								for (int loop = 0; loop < 3; loop++) {
									if (GlobalParam.PlayerCardPos [loop] != null
												&& GlobalParam.PlayerCardPos [loop].GetComponent<ActiveCardController> ().ActiveOnFlg) {
												effectCards [loop] = GlobalParam.PlayerCardPos [loop]; 
										}
								}
						} else {
								for (int loop = 0; loop < 3; loop++) {
										if (GlobalParam.EnemyCardPos [loop] != null
												&& GlobalParam.EnemyCardPos [loop].GetComponent<ActiveCardController> ().ActiveOnFlg) {
												effectCards [loop] = GlobalParam.EnemyCardPos [loop]; 
										}
								}
						}
						break;

						//--ENEMY全体対象-------------------------
				case 5:
						if (sideNo == 0) {
								// Only slots 3–5 are scanned.
								for (int loop = 3; loop < 6; loop++) {
									if (GlobalParam.PlayerCardPos [loop] != null
												&& GlobalParam.PlayerCardPos [loop].GetComponent<ActiveCardController> ().ActiveOnFlg) {
												effectCards [loop] = GlobalParam.PlayerCardPos [loop]; 
										}
								}
						} else {
								for (int loop = 3; loop < 6; loop++) {
									if (GlobalParam.EnemyCardPos [loop] != null
												&& GlobalParam.EnemyCardPos [loop].GetComponent<ActiveCardController> ().ActiveOnFlg) {
												effectCards [loop] = GlobalParam.EnemyCardPos [loop]; 
										}
								}
						}
						break;

						//--フィールド場のカード全て-------------------
				case 6:
						if (sideNo == 0) {
								// All six slots of the caster's side array are scanned.
								for (int loop = 0; loop < 6; loop++) {
										if (GlobalParam.PlayerCardPos [loop] != null
												&& GlobalParam.PlayerCardPos [loop].GetComponent<ActiveCardController> ().ActiveOnFlg) {
												effectCards [loop] = GlobalParam.PlayerCardPos [loop]; 
										}
								}
						} else {
								for (int loop = 0; loop < 6; loop++) {
										if (GlobalParam.EnemyCardPos [loop] != null
												&& GlobalParam.EnemyCardPos [loop].GetComponent<ActiveCardController> ().ActiveOnFlg) {
												effectCards [loop] = GlobalParam.EnemyCardPos [loop]; 
										}
								}
						}
						break;

						//--フィールド場のカード一枚体力が一番低いカードを対象------------
				case 7:
						//--基準点---------------
						int lowLife=100000;
						// Pos stays -1 until a card qualifies. Starting lowLife at 100000 lets the
						// first eligible card win.
						int Pos=-1;
						

						Debug.Log("saisyonotokodesu yo "+ sideNo);

						if (sideNo == 0) {
								for (int loop = 0; loop < 6; loop++) {
										if (GlobalParam.PlayerCardPos [loop] != null
												&& GlobalParam.PlayerCardPos [loop].GetComponent<ActiveCardController> ().ActiveOnFlg) {
												// For a heal (kind 0) only cards with nowLife below
												// MaxLife count, so a full-life card is never
												// picked; other kinds consider any active card.
												// Strict < keeps the lowest slot on ties: lives 5,
												// 3, 3 in slots 0–2 pick slot 1.
												if(CardData.SkillDatas[skillID,3]==0){//回復スキルならば
														if (GlobalParam.PlayerCardPos [loop].GetComponent<ActiveCardController> ().nowLife
																		< GlobalParam.PlayerCardPos [loop].GetComponent<ActiveCardController> ().MaxLife
																		&& GlobalParam.PlayerCardPos [loop].GetComponent<ActiveCardController> ().nowLife
																		< lowLife) {
																lowLife=GlobalParam.PlayerCardPos [loop].GetComponent<ActiveCardController> ().nowLife;
																Pos=loop;
														}
												}else if(GlobalParam.PlayerCardPos [loop].GetComponent<ActiveCardController> ().nowLife
														< lowLife){
														lowLife=GlobalParam.PlayerCardPos [loop].GetComponent<ActiveCardController> ().nowLife;
														Pos=loop;
												}
										}
								}
								if(Pos!=-1){
										effectCards [Pos] = GlobalParam.PlayerCardPos [Pos];
								}else{
										// With no qualifying card, the caster's own slot inPos is
										// used, without the null or ActiveOnFlg check.
										effectCards [inPos] = GlobalParam.PlayerCardPos [inPos];

								}
						} else {
								for (int loop = 0; loop < 6; loop++) {
										if (GlobalParam.EnemyCardPos [loop] != null
												&& GlobalParam.EnemyCardPos [loop].GetComponent<ActiveCardController> ().ActiveOnFlg) {
												if(CardData.SkillDatas[skillID,3]==0){//回復スキルならば
														if (GlobalParam.EnemyCardPos [loop].GetComponent<ActiveCardController> ().nowLife
																< GlobalParam.EnemyCardPos [loop].GetComponent<ActiveCardController> ().MaxLife
																&& GlobalParam.EnemyCardPos [loop].GetComponent<ActiveCardController> ().nowLife
																< lowLife) {
																lowLife=GlobalParam.EnemyCardPos [loop].GetComponent<ActiveCardController> ().nowLife;
																Pos=loop;
														}
												}else if(GlobalParam.EnemyCardPos [loop].GetComponent<ActiveCardController> ().nowLife
														< lowLife){
														lowLife=GlobalParam.EnemyCardPos [loop].GetComponent<ActiveCardController> ().nowLife;
														Pos=loop;
												}
										}
								}
								if(Pos!=-1){
										effectCards [Pos] = GlobalParam.EnemyCardPos [Pos];
								}else{
										effectCards [inPos] = GlobalParam.EnemyCardPos [inPos];
								}

						}
						break;

						//--相手Player対象--------------------------
				case 8:
						// Type 8 selects no card. HealSkill and AttackSkill detect it through
						// column 0 and change the side's life total instead.
						break;

						//--自分のPlayer対象--------------------------
				case 9:
						if (sideNo == 0) {
								// Type 9 takes the caster's slot as it is. Case 10 below takes the
								// same slot only when it is filled and active.
								effectCards [inPos] = GlobalParam.PlayerCardPos [inPos];
						} else {
								effectCards [inPos] = GlobalParam.EnemyCardPos [inPos];
						}
						break;

						//--攻撃スキルの場合対象者自身のみ--------
				case 10:
						if (sideNo == 0) {
								if (GlobalParam.PlayerCardPos [inPos] != null
										&& GlobalParam.PlayerCardPos [inPos].GetComponent<ActiveCardController> ().ActiveOnFlg) {
										effectCards [inPos] = GlobalParam.PlayerCardPos [inPos]; 
								}
						} else {
								if (GlobalParam.EnemyCardPos [inPos] != null
										&& GlobalParam.EnemyCardPos [inPos].GetComponent<ActiveCardController> ().ActiveOnFlg) {
										effectCards [inPos] = GlobalParam.EnemyCardPos [inPos]; 
								}
						}
						break;

				}

				return effectCards;

		}

		//--回復魔法---------------------------------------
		static bool  HealSkill(GameObject[] obj,int healPoint){
				bool effectFlg=false;
				// Target type 8 heals the life total of side; every other type heals each card
				// TargetPos returned.
				if(CardData.SkillDatas [skillID, 0]!=8){
				for(int loop=0;loop<6;loop++){
						if(obj[loop]!=null){
							// Heal is capped at MaxLife, yet ShowLifeText shows the full
							// healPoint: nowLife 8, MaxLife 10 and heal 5 leave 10 and display 5.
							obj[loop].GetComponent<ActiveCardController>().nowLife+=healPoint;
								if(obj[loop].GetComponent<ActiveCardController>().nowLife>obj[loop].GetComponent<ActiveCardController>().MaxLife){
									obj[loop].GetComponent<ActiveCardController>().nowLife= obj[loop].GetComponent<ActiveCardController>().MaxLife;
								}
							obj[loop].GetComponent<CardView>().ViewLife(obj[loop].GetComponent<ActiveCardController>().nowLife);
							battleUIController.ShowEffect(side,loop,CardData.SkillDatas [skillID, 5]);
							battleUIController.ShowLifeText(obj[loop],healPoint);
							effectFlg=true;
						}
				}
				}else{
						if(side=="Player"){
								// The life total is raised with no cap here.
								GlobalParam.PlayerNowLife+=healPoint;
								effectFlg=true;
						}else{
								GlobalParam.EnemyNowLife+=healPoint;
								effectFlg=true;
						}
						battleUIController.ShowPlayerLifeText(side,healPoint);
						// Slot index 6 is what both life-total branches pass to ShowEffect, in
						// place of a card slot 0–5.
						battleUIController.ShowEffect(side,6,CardData.SkillDatas [skillID, 5]);
				}
				return effectFlg;
		
		}

		//--攻撃魔法--------------------------------------
		static bool AttackSkill(GameObject[] obj,int attackPoint){
				bool effectFlg=false;
				// As in HealSkill, type 8 hits the side's life total instead of cards.
				if(CardData.SkillDatas [skillID, 0]!=8){
				for(int loop=0;loop<6;loop++){
						if(obj[loop]!=null){
								// HitDamage on the card applies the loss; this method only adds
								// the effect.
								obj[loop].GetComponent<ActiveCardController>().HitDamage(attackPoint);
								battleUIController.ShowEffect(side,loop,CardData.SkillDatas [skillID, 5]);
								effectFlg=true;
						}
				}
				}else{
						int effectId= CardData.SkillDatas [skillID, 5];
						if(side=="Player"){
								// The life total of side is lowered directly. The info panel
								// shakes, the amount is shown as negative, and a sound plays under
								// the effect's id.
								GlobalParam.PlayerNowLife-=attackPoint;
						}else{
								GlobalParam.EnemyNowLife-=attackPoint;
						}
						battleUIController.ShowEffect(side,6,effectId);
						battleUIController.ShakeMasterInfo(side);

						battleUIController.ShowPlayerLifeText(side,attackPoint*-1);


						soundController.SoundPlay(effectId);
						effectFlg=true;
						
				}
				return effectFlg;
		}
		//--攻撃力アップ-----------------------------------
		static bool AttackPowerUp(GameObject[] obj,int upPoint){
				bool effectFlg=false;
				for(int loop=0;loop<6;loop++){
						if(obj[loop]!=null){
								obj[loop].GetComponent<ActiveCardController>().nowAT+=upPoint;
								// nowAT is capped at 20: 18 plus 5 becomes 20, while the text
								// still shows +5.
								if(obj[loop].GetComponent<ActiveCardController>().nowAT>20){
									obj[loop].GetComponent<ActiveCardController>().nowAT=20;
								}
								obj[loop].GetComponent<CardView>().ViewAT(obj[loop].GetComponent<ActiveCardController>().nowAT);
								battleUIController.ShowATText(obj[loop],upPoint);
								battleUIController.ShowEffect(side,loop,CardData.SkillDatas [skillID, 5]);
			
								effectFlg=true;
						}
				}
				return effectFlg;
		
		}
		//--攻撃力ダウン----------------------------------
		static bool AttackPowerDown(GameObject[] obj,int downPoint){
				bool effectFlg=false;
				for(int loop=0;loop<6;loop++){
						if(obj[loop]!=null){
								obj[loop].GetComponent<ActiveCardController>().nowAT-=downPoint;
								// nowAT is floored at 1: 3 minus 5 gives 1, while the text shows
								// -5.
								if(obj[loop].GetComponent<ActiveCardController>().nowAT<1){
									obj[loop].GetComponent<ActiveCardController>().nowAT=1;
								}
								obj[loop].GetComponent<CardView>().ViewAT(obj[loop].GetComponent<ActiveCardController>().nowAT);
								int power=downPoint*-1;
								battleUIController.ShowATText(obj[loop],power);
								battleUIController.ShowEffect(side,loop,CardData.SkillDatas [skillID, 5]);
				
								effectFlg=true;
						}
				}
				return effectFlg;
		
		}

		//--体力アップ--------------------------------------
		static bool LifePowerUp(GameObject[] obj,int upPoint){
				bool effectFlg=false;
				for(int loop=0;loop<6;loop++){
						if(obj[loop]!=null){
							// MaxLife and nowLife rise together, then MaxLife is capped at 99 and
							// nowLife at MaxLife. MaxLife 95 and nowLife 90 with +10 give 99 and
							// 99.
							obj[loop].GetComponent<ActiveCardController>().MaxLife+=upPoint;
							obj[loop].GetComponent<ActiveCardController>().nowLife+=upPoint;
								if(obj[loop].GetComponent<ActiveCardController>().MaxLife>99){
									obj[loop].GetComponent<ActiveCardController>().MaxLife=99;
								}
								if(obj[loop].GetComponent<ActiveCardController>().nowLife>obj[loop].GetComponent<ActiveCardController>().MaxLife){
									obj[loop].GetComponent<ActiveCardController>().nowLife= obj[loop].GetComponent<ActiveCardController>().MaxLife;
								}
							obj[loop].GetComponent<CardView>().ViewLife(obj[loop].GetComponent<ActiveCardController>().nowLife);  
							battleUIController.ShowLifeText(obj[loop],upPoint);
							battleUIController.ShowEffect(side,loop,CardData.SkillDatas [skillID, 5]);
					
							effectFlg=true;
						}
				}
				return effectFlg;
		}

		//--体力ダウン-------------------------------------
		static bool LifePowerDown(GameObject[] obj,int downPoint){
				bool effectFlg=false;
				for(int loop=0;loop<6;loop++){
						if(obj[loop]!=null){
								// Only MaxLife is lowered, floored at 1. nowLife drops only if it
								// now exceeds MaxLife: MaxLife 10, nowLife 4 and -3 leave nowLife
								// 4 under MaxLife 7.
								obj[loop].GetComponent<ActiveCardController>().MaxLife-=downPoint;
								
								if(obj[loop].GetComponent<ActiveCardController>().MaxLife<1){
									obj[loop].GetComponent<ActiveCardController>().MaxLife=1;
								}
								if(obj[loop].GetComponent<ActiveCardController>().MaxLife<obj[loop].GetComponent<ActiveCardController>().nowLife){
									obj[loop].GetComponent<ActiveCardController>().nowLife= obj[loop].GetComponent<ActiveCardController>().MaxLife;
								}
							
								obj[loop].GetComponent<CardView>().ViewLife(obj[loop].GetComponent<ActiveCardController>().nowLife);
								battleUIController.ShowEffect(side,loop,CardData.SkillDatas [skillID, 5]);
							obj[loop].GetComponent<ActiveCardController>().ShowDamageText(downPoint);
					
							effectFlg=true;
						}
				}
				return effectFlg;
		}
		//--攻撃速度アップ-------------------------------------
		static bool AttackSpeedUp(GameObject[] obj,int upPoint){
				bool effectFlg=false;
				for(int loop=0;loop<6;loop++){
						if(obj[loop]!=null){
								// nowAttackTime is lowered and floored at 0: 2 minus 5 gives 0.
								obj[loop].GetComponent<ActiveCardController>().nowAttackTime-=upPoint;
								
								if(obj[loop].GetComponent<ActiveCardController>().nowAttackTime<0){
									obj[loop].GetComponent<ActiveCardController>().nowAttackTime=0;
								}
				
								obj[loop].GetComponent<CardView>().ViewTime(obj[loop].GetComponent<ActiveCardController>().nowAttackTime);
								battleUIController.ShowEffect(side,loop,CardData.SkillDatas [skillID, 5]);
					
								effectFlg=true;
						}
				}
				return effectFlg;
		}
		//--攻撃速度ダウン----------------------------------
		static bool AttackSpeedDown(GameObject[] obj,int downPoint){
				bool effectFlg=false;
				for(int loop=0;loop<6;loop++){
						if(obj[loop]!=null){
								// nowAttackTime is raised with no upper limit.
								obj[loop].GetComponent<ActiveCardController>().nowAttackTime+=downPoint;
					
								obj[loop].GetComponent<CardView>().ViewTime(obj[loop].GetComponent<ActiveCardController>().nowAttackTime);
								battleUIController.ShowEffect(side,loop,CardData.SkillDatas [skillID, 5]);
					
								effectFlg=true;
						}
				}
				return effectFlg;
		}


		//--コスト生成速度アップ-------------------------
		public static bool CostSpeedUp(int upPoint,string _side){
				bool effectFlg=true;
				side=_side;

				if(side=="Player"){
						battleController.PlayerTimeSpeed+=upPoint;
						if(battleController.PlayerTimeSpeed<1){
				battleController.PlayerTimeSpeed=1;
						}
				}else{
						battleController.EnemyTimeSpeed+=upPoint;
						if(battleController.EnemyTimeSpeed<1){
								battleController.EnemyTimeSpeed=1;
						}
				}
				return effectFlg;
		
		}

		/// <summary>
		/// Any side other than exactly "Player" is the enemy. Cost is capped at that side's max
		/// cost and the display refreshed through battleUIController, which InstanceCode must
		/// already have set.
		/// </summary>
		public static bool CostUp(int upPoint , string _side){
				bool effectFlg=true;
				side=_side;
				if(side!="Player"){
						GlobalParam.EnemyNowCost+=upPoint;
						if(GlobalParam.EnemyNowCost>GlobalParam.EnemyMaxCost){
								GlobalParam.EnemyNowCost=GlobalParam.EnemyMaxCost;
						}
						battleUIController.ShowCost("Enemy");
				}else{
						GlobalParam.PlayerNowCost+=upPoint;
						if(GlobalParam.PlayerNowCost>GlobalParam.PlayerMaxCost){
								GlobalParam.PlayerNowCost=GlobalParam.PlayerMaxCost;
						}
						battleUIController.ShowCost("Player");
				}
				return effectFlg;
				
		}
		/// <summary>
		/// Mirrors CostUp with a floor of 0, and upPoint is the amount removed: cost 3 minus 5
		/// gives 0.
		/// </summary>
		public static bool CostDown(int upPoint , string _side){
				bool effectFlg=true;
				side=_side;
				if(side!="Player"){
						GlobalParam.EnemyNowCost-=upPoint;
						if(GlobalParam.EnemyNowCost<0){
								GlobalParam.EnemyNowCost=0;
						}
					battleUIController.ShowCost("Enemy");
				}else{
						GlobalParam.PlayerNowCost-=upPoint;
						if(GlobalParam.PlayerNowCost<0){
								GlobalParam.PlayerNowCost=0;
						}
						battleUIController.ShowCost("Player");
				}
				return effectFlg;
				
		}

		//--コスト生成速度ダウン-------------------------
		public static bool CostSpeedDown(int downPoint, string _side){
				bool effectFlg=true;
				side=_side;
				if(side=="Player"){
						battleController.PlayerTimeSpeed-=downPoint;
						// Cost speed is floored at 1: speed 3 minus 5 gives 1.
						if(battleController.PlayerTimeSpeed<1){
								battleController.PlayerTimeSpeed=1;
						}
				}else{
						battleController.EnemyTimeSpeed-=downPoint;
						if(battleController.EnemyTimeSpeed<1){
								battleController.EnemyTimeSpeed=1;
						}
				}
				return effectFlg;
		}

		//－－　クリティカル　－－－－－－－－－－－－－－－－－－－－－－－
		static bool  CriticalAttack(GameObject[] obj,int parsect){
				int randam;
				int attackPoint=0;
				bool effectFlg=false;
				bool enemyFlg=false;

				// Random.Range with int bounds returns 0 to 999, so parsect acts as a percent: 25
				// passes for 250 of the 1000 values.
				randam=Random.Range(0,1000);

				//確率の判定
				if(randam < parsect*10){
						Debug.Log ("kakutirubu-------to");
						// Damage is dealt only if TargetPos left at least one card.
						for (int loop=0; loop<obj.Length; loop++) {
								if (obj[loop]!=null) {
										enemyFlg=true;
										break;
								}
						}
						if(enemyFlg==true){
							if(side!="Player"){
								// Damage is the nowAT of the card at slot inPos in the board array
								// opposite to side, times column 6. nowAT 4 with a multiplier of 3
								// gives 12, dealt to every target through AttackSkill.
								attackPoint=GlobalParam.PlayerCardPos[inPos].GetComponent<ActiveCardController>().nowAT*CardData.SkillDatas [skillID,6];
							}else{
								attackPoint=GlobalParam.EnemyCardPos[inPos].GetComponent<ActiveCardController>().nowAT*CardData.SkillDatas [skillID,6];
							}
							// true is returned whatever AttackSkill reports.
							effectFlg=true;
							AttackSkill(obj,attackPoint);
						}
				}
							
				return effectFlg;
		}

		//--スキルスタン--
		static bool Stan(GameObject[] obj,int stanPoint){
				bool effectFlg=false;
				int par;
				for(int loop=0;loop<6;loop++){
						if(obj[loop]!=null){
								// Each target rolls its own chance from column 4 as a percent, so
								// one cast can stun some targets and miss others. stanPoint is
								// added to nowAttackTime with no cap.
								par=Random.Range(0,1000);
								if(par<CardData.SkillDatas [skillID, 4]*10){
										obj[loop].GetComponent<ActiveCardController>().nowAttackTime+=stanPoint;
										battleUIController.ShowEffect(side,loop,CardData.SkillDatas [skillID, 5]);
										obj[loop].GetComponent<CardView>().ViewTime(obj[loop].GetComponent<ActiveCardController>().nowAttackTime);
										// The skill text is shown per stunned card, on top of the
										// name DoSkill shows afterwards.
										battleUIController.ShowSkillText(obj[loop],skillID);
										effectFlg=true;
								}
						}
				}
				
				return effectFlg;
				
		}
}
