/*
 * Drives the enemy's card summoning. Start loads the mission's AI level and deck, and the level
 * sets the weighted pick odds. During standby, empty deck slots are marked as used. Each CallAI in
 * the GAME step reads both boards and checks that some affordable card fits a free row. It then
 * scores each unused deck card in PickUpCards, picks one of the top three by weighted chance and
 * summons it. A successful summon makes Update call CallAI again 0.15 seconds later, until a call
 * summons nothing. Slots 0-2 of EnemyCardPos and PlayerCardPos are the front row and 3-5 the back
 * row.
 */
using UnityEngine;
using System.Collections.Generic;


public class EnemyController : MonoBehaviour
{
    public GameObject cardTmplate;
    public GameObject[] cardPos;
    public GameObject CardPanel;


    private Vector3 instancePos;

    private int oldCost;
    private int AItype;
    private int AILebel;
    private bool SamonnFlg;
    private int oldtrun;

    private int[] ATStyle = new int[3];
    /// <summary>
    /// Copy of the enemy deck made in GetEnemyState, indexed by deck slot. A value of -1 marks an
    /// empty slot, and the slot index is what EnemyUseDeckCards records once a card is played.
    /// </summary>
    private int[] CheckCards = new int[10];
    /// <summary>
    /// One row per candidate card: column 0 is the card id, 1 its running rating and 2 its deck
    /// slot. BeseRatingCheck resets every cell to -1, so rows left unfilled keep id -1 and rating
    /// -1.
    /// </summary>
    private int[,] PickUpCards = new int[10, 3];


    private int myFrontNum;
    private int myBackNum;
    private int otherFrontNum;
    private int otherBackNum;

    /// <summary>
    /// Average life lost per card on each row of each side, refreshed by GetNowCardState; it counts
    /// only positive MaxLife minus nowLife gaps.
    /// </summary>
    private float MyFrontLifeLate;
    private float MyBackLifeLate;
    private float otherFrontLifeLate;
    private float otherBackLifeLate;

    /// <summary>
    /// Delay in seconds between a successful summon and the next CallAI.
    /// </summary>
    private float callAITime = 0.15f;
    private float callAIAddTime;

    private List<EnemyCardChoiceData> DataList = new List<EnemyCardChoiceData>();
    /// <summary>
    /// Percent weights for taking the first, second or third ranked candidate in CardPickUp. This
    /// table and every table GetEnemyState may swap in sum to 100.
    /// </summary>
    private int[] RandJugeRate = new int[]
    {   
            50,
            25,
            25
    };
    [HideInInspector]
    #region 効果音・音楽関数
    public SoundController soundController;
    public int cardOpenAudio;
    #endregion

    #region チェックフラグ
    private bool deckDataInstanceFlg;
    private bool callAIFlg;
    private bool frontFlg;
    private bool backFlg;
    #endregion


    private int PosType;
    private int skillId;
    private int cost;
    private int UseCardCount;


    private GameObject smonCardObj;


    // Use this for initialization
    void Start()
    {
        GetEnemyState();

    }

    // Update is called once per frame
    void Update()
    {
        // SamonCard sets this flag after a summon. Frame time accumulates until it passes
        // callAITime, and the flag is cleared before CallAI, so only another successful summon
        // re-arms the chain.
        if (SamonnFlg)
        {
            callAIAddTime = callAIAddTime + Time.deltaTime;
            if (callAIAddTime > callAITime)
            {
                SamonnFlg = false;
                CallAI();
                callAIAddTime = 0;
            }

        }

        //カード使用リスト
        if (!deckDataInstanceFlg)
        {
            // Runs once, during standby. Each empty deck slot i writes i into
            // EnemyUseDeckCards[i], so BeseRatingCheck treats it as used and CardPickUp counts it
            // toward UseCardCount.
            if (GlobalParam.nowStep == GlobalParam.STEP.GAMESTANDBY)
            {
                for (int i = 0; i < EnemyData.EnemyDecks.Length; i++)
                {
                    if (EnemyData.EnemyDecks[i] == -1)
                    {
                        GlobalParam.EnemyUseDeckCards[i] = i;
                    }
                }
                deckDataInstanceFlg = true;
            }



        }

    }

    /// <summary>
    /// Makes one enemy decision and does nothing outside the GAME step. The order matters:
    /// GetNowCardState fills the counts CheckCost reads, CheckCost sets the frontFlg and backFlg
    /// that BeseRatingCheck filters on, and the skill pass adjusts the rows BeseRatingCheck just
    /// filled.
    /// </summary>
    public void CallAI()
    {
        if (GlobalParam.nowStep == GlobalParam.STEP.GAME)
        {
            GetNowCardState();
            if (CheckCost())
            {
                BeseRatingCheck();
                CheckSkillRating();
                CardPickUp();
                
            }
            callAIFlg = false;
        }
        
    }

    /// <summary>
    /// Adds skill-based points to each filled PickUpCards row, dispatching on column 3 of the
    /// card's skill. Categories 1 and 5 share one scorer, and a category with no case leaves the
    /// rating unchanged. The local skillId hides the field of the same name.
    /// </summary>
    void CheckSkillRating()
    {
        for (int i = 0; i < PickUpCards.GetLength(0); i++)
        {
            if (PickUpCards[i, 0] != -1)
            {
                int skillId = CardData.CardDatas[PickUpCards[i, 0], 5];
                switch (CardData.SkillDatas[skillId, 3])
                {
                    case 0:
                        HealSkillRating(skillId, i);
                        break;
                    case 1:
                        AttackSkillRating(skillId, i);
                        break;
                    case 2:
                        ATUPRating(skillId, i);
                        break;
                    case 3:
                        ATDownSkillRating(skillId, i);
                        break;
                    case 4:
                        MAXHPUPRationg(skillId, i);
                        break;
                    case 5:
                        AttackSkillRating(skillId, i);
                        break;
                    case 6:
                        SpeedUpSkillRating(skillId, i);
                        break;
                    case 7:
                        SpeedDownSkillRating(skillId, i);
                        break;
                    case 8:
                        CostChageUpSkillRating(skillId, i);
                        break;
                    case 9:
                        CostChageDownSkillRating(skillId, i);
                        break;
                    case 14:
                        CostAddSkill(skillId, i);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Scores a skill by how crowded its target area is: the player's board when otherFlg is true,
    /// the enemy's own otherwise. Skill column 0 picks the area: 4 the front row, 5 the back row, 6
    /// both rows summed; other values add nothing. A full row of 3 gives +2, 0 or 1 cards give -1
    /// and 2 cards give 0. For both rows together, 5 or 6 cards give +2, 2 or fewer give -1, and 3
    /// or 4 add nothing.
    /// </summary>
    void TargetPosRating(int skillId, int pickUpCardPos, bool otherFlg)
    {
        if (otherFlg)
        {
            if (CardData.SkillDatas[skillId, 0] == 4)
            {
                if (otherFrontNum == 3)
                {
                    PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] + 2;
                }
                if (otherFrontNum <= 1)
                {
                    PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] - 1;
                }
            }
            if (CardData.SkillDatas[skillId, 0] == 5)
            {
                if (otherBackNum == 3)
                {
                    PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] + 2;
                }
                if (otherBackNum <= 1)
                {
                    PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] - 1;
                }
            }
            if (CardData.SkillDatas[skillId, 0] == 6)
            {
                int encNum = otherFrontNum + otherBackNum;
                if (encNum >= 5)
                {
                    PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] + 2;
                }
                if (encNum <= 2)
                {
                    PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] - 1;
                }
            }
        }
        else
        {
            if (CardData.SkillDatas[skillId, 0] == 4)
            {
                if (myFrontNum == 3)
                {
                    PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] + 2;
                }
                if (myFrontNum <= 1)
                {
                    PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] - 1;
                }
            }
            if (CardData.SkillDatas[skillId, 0] == 5)
            {
                if (myBackNum == 3)
                {
                    PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] + 2;
                }
                if (myBackNum <= 1)
                {
                    PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] - 1;
                }
            }
            if (CardData.SkillDatas[skillId, 0] == 6)
            {
                int encNum = myFrontNum + myBackNum;
                if (encNum >= 5)
                {
                    PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] + 2;
                }
                if (encNum <= 2)
                {
                    PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] - 1;
                }
            }
        }
    }

#region カードスキル発動
    //回復系
    void HealSkillRating(int skillId, int pickUpCardPos)
    {
        // Column 2 value 1 finds the first empty own back slot and adds 2 only if the front slot
        // in the same column (index minus 3) is occupied. For example, an empty back slot 4 with
        // front slot 1 filled gives +2. Later empty back slots are not examined.
        if (CardData.SkillDatas[skillId, 2] == 1)
        {
            int rebirthPos = -1;
            for (int i = 3; i < 6; i++)
            {
                if (GlobalParam.EnemyCardPos[i] == null)
                {
                    rebirthPos = i;
                    break;
                }
            }
            if (rebirthPos != -1 && GlobalParam.EnemyCardPos[rebirthPos - 3] != null)
            {
                PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] + 2;
            }
        }
        else if (CardData.SkillDatas[skillId, 2] == 0)
        {

            // Column 2 value 0 adds 2 when the targeted own row has lost more than 1 life per card
            // on average.
            if (CardData.SkillDatas[skillId, 0] == 4)
            {
                if (MyFrontLifeLate > 1.0f)
                {
                    PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] + 2;
                }
            }
            if (CardData.SkillDatas[skillId, 0] == 5)
            {
                if (MyBackLifeLate > 1.0f)
                {
                    PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] + 2;
                }
            }
            if (CardData.SkillDatas[skillId, 0] == 6)
            {
                // The two row averages count equally whatever their card counts: a front average
                // of 3 and an empty back row at 0 give 1.5, which passes.
                float averageLate = (MyBackLifeLate + MyFrontLifeLate) / 2;
                if (averageLate > 1.0f)
                {
                    PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] + 2;
                }

            }
        }
        else if (CardData.SkillDatas[skillId, 2] == 3)
        {
            // Column 2 value 3 always earns +2.
            PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] + 2;
        }

    }

    /// <summary>
    /// Only the crowding of the enemy's own target area counts for this category.
    /// </summary>
    void MAXHPUPRationg(int skillId, int pickUpCardPos)
    {
        bool otherFlg = false;
        TargetPosRating(skillId, pickUpCardPos, otherFlg);
    }

    /// <summary>
    /// Scores by the crowding of the player's target area, and only when column 2 is 0. Any other
    /// column 2 value leaves the rating as it is.
    /// </summary>
    void AttackSkillRating(int skillId, int pickUpCardPos)
    {
        bool otherFlg = true;
        if (CardData.SkillDatas[skillId, 2] == 0)
        {
            TargetPosRating(skillId, pickUpCardPos, otherFlg);
        }

    }

    /// <summary>
    /// Column 0 value 0 gives +2 when the first empty own back slot has an occupied own front slot
    /// in the same column. Value 1 mirrors this for the first empty front slot and the back slot
    /// behind it.
    /// </summary>
    void ATUPRating(int skillId, int pickUpCardPos)
    {
        if (CardData.SkillDatas[skillId, 0] == 0)
        {
            int rebirthPos = -1;
            for (int i = 3; i < 6; i++)
            {
                if (GlobalParam.EnemyCardPos[i] == null)
                {
                    rebirthPos = i;
                    break;
                }
            }
            if (rebirthPos != -1 && GlobalParam.EnemyCardPos[rebirthPos - 3] != null)
            {
                PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] + 2;
            }
        }
        else if (CardData.SkillDatas[skillId, 0] == 1)
        {
            int rebirthPos = -1;
            for (int i = 0; i < 3; i++)
            {
                if (GlobalParam.EnemyCardPos[i] == null)
                {
                    rebirthPos = i;
                    break;
                }
            }
            if (rebirthPos != -1 && GlobalParam.EnemyCardPos[rebirthPos + 3] != null)
            {
                PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] + 2;
            }
        }
        // TargetPosRating reacts only to column 0 values 4, 5 and 6, so for values 0 and 1 it adds
        // nothing.
        bool otherFlg = false;
        TargetPosRating(skillId, pickUpCardPos, otherFlg);
    }

    /// <summary>
    /// Scores by the card's own row (CardDatas column 1, 0 for front) and the slot it would land
    /// in. Column 0 value 2 gives +2 when the player's front slot in that column is occupied; value
    /// 3 does the same for the player's back slot. BeseRatingCheck only admits a card whose row has
    /// fewer than 3 cards, so the searched row always has an empty slot here.
    /// </summary>
    void ATDownSkillRating(int skillId, int pickUpCardPos)
    {
        if (CardData.SkillDatas[skillId, 0] == 2)
        {
            int rebirthPos = 0;
            if (CardData.CardDatas[PickUpCards[pickUpCardPos, 0], 1] == 0)//前
            {
                for (int i = 0; i < 3; i++)
                {
                    if (GlobalParam.EnemyCardPos[i] == null)
                    {
                        rebirthPos = i;
                        break;
                    }
                }
                if (GlobalParam.PlayerCardPos[rebirthPos] != null)
                {
                    PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] + 2;
                }
            }
            else//バック
            {
                for (int i = 3; i < 6; i++)
                {
                    if (GlobalParam.EnemyCardPos[i] == null)
                    {
                        rebirthPos = i;
                        break;
                    }
                }
                if (GlobalParam.PlayerCardPos[rebirthPos - 3] != null)
                {
                    PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] + 2;
                }
            }
        }
        else if (CardData.SkillDatas[skillId, 0] == 3)
        {
            int rebirthPos = 0;
            if (CardData.CardDatas[PickUpCards[pickUpCardPos, 0], 1] == 0)//前
            {
                for (int i = 0; i < 3; i++)
                {
                    if (GlobalParam.EnemyCardPos[i] == null)
                    {
                        rebirthPos = i;
                        break;
                    }
                }
                if (GlobalParam.PlayerCardPos[rebirthPos + 3] != null)
                {
                    PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] + 2;
                }
            }
            else//バック
            {
                for (int i = 3; i < 6; i++)
                {
                    if (GlobalParam.EnemyCardPos[i] == null)
                    {
                        rebirthPos = i;
                        break;
                    }
                }
                if (GlobalParam.PlayerCardPos[rebirthPos] != null)
                {
                    PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] + 2;
                }
            }
        }
        bool otherFlg = true;
        TargetPosRating(skillId, pickUpCardPos, otherFlg);
    }

    /// <summary>
    /// Column 0 value 0 earns +1 when the enemy has more front cards than back cards, such as 2
    /// front and 1 back.
    /// </summary>
    void SpeedUpSkillRating(int skillId, int pickUpCardPos)
    {
        if (CardData.SkillDatas[skillId, 0] == 0)
        {
            if (myFrontNum - myBackNum > 0)
            {
                PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] + 1;
            }
        }
        bool otherFlg = false;
        TargetPosRating(skillId, pickUpCardPos, otherFlg);
    }

    void SpeedDownSkillRating(int skillId, int pickUpCardPos)
    {
        bool otherFlg = true;
        TargetPosRating(skillId, pickUpCardPos, otherFlg);
    }

    /// <summary>
    /// Gives +1 while the enemy's cost is below 6 or the turn number is below 3.
    /// </summary>
    void CostChageUpSkillRating(int skillId, int pickUpCardPos)
    {
        if (GlobalParam.EnemyNowCost < 6 || GlobalParam.trunNum < 3)
        {
            PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] + 1;
        }
    }

    /// <summary>
    /// Gives +1, once at most, when any card on the player's board has a category 8 skill, the
    /// category CostChageUpSkillRating scores. The break stops the search after the first match.
    /// </summary>
    void CostChageDownSkillRating(int skillId, int pickUpCardPos)
    {
        for (int i = 0; i < GlobalParam.PlayerCardPos.Length; i++)
        {
            if (GlobalParam.PlayerCardPos[i] != null)
            {
                int cardId = GlobalParam.PlayerCardPos[i].GetComponent<CardView>().cardID;
                if (CardData.SkillDatas[CardData.CardDatas[cardId, 5], 3] == 8)
                {
                    PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] + 1;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Gives +2 while the enemy's cost is below 5 or the turn number is below 3.
    /// </summary>
    void CostAddSkill(int skillId, int pickUpCardPos)
    {
        if (GlobalParam.EnemyNowCost < 5 || GlobalParam.trunNum < 3)
        {
            PickUpCards[pickUpCardPos, 1] = PickUpCards[pickUpCardPos, 1] + 2;
            Debug.Log("saaddddddddddddddddd");
        }
    }
    #endregion


    /// <summary>
    /// Returns true when some deck card is affordable now and its row has a free slot; CardDatas
    /// column 6 is the cost and column 1 the row (0 front, 1 back). It also sets frontFlg and
    /// backFlg, so it must run before BeseRatingCheck. A card whose row value is neither 0 nor 1
    /// never qualifies.
    /// </summary>
    bool CheckCost()
    {
        bool canSamonn = false;
        frontFlg = false;
        backFlg = false;
        if (myFrontNum != 3)
        {
            frontFlg = true;
        }

        if (myBackNum != 3)
        {
            backFlg = true;
        }
        //残りDP内の使えるカードがあるか調べる
        for (int i = 0; i < EnemyData.EnemyDecks.Length; i++)
        {
            int cardId = EnemyData.EnemyDecks[i];
            if (cardId != -1)
            {
                if (GlobalParam.EnemyNowCost >= CardData.CardDatas[cardId, 6])
                {
                    if ((CardData.CardDatas[cardId, 1] == 0 && frontFlg) || (CardData.CardDatas[cardId, 1] == 1 && backFlg))
                    {
                        canSamonn = true;
                        break;
                    }

                }
            }
        }
        return canSamonn;
    }

    /// <summary>
    /// Rebuilds PickUpCards from scratch. Each deck slot whose card fits a row with room, and whose
    /// index is not in EnemyUseDeckCards, takes the next free row and starts from its base rating
    /// in CardDatas column 8. Cost is not a filter here: SamonCard later refuses a card the enemy
    /// cannot pay for. CheckCards and PickUpCards both hold 10 entries, so every admitted card
    /// finds a row.
    /// </summary>
    void BeseRatingCheck()
    {
        //配列リセット
        for (int i = 0; i < PickUpCards.GetLength(0); i++)
        {
            PickUpCards[i, 0] = -1;
            PickUpCards[i, 1] = -1;
            PickUpCards[i, 2] = -1;
        }

        for (int i = 0; i < CheckCards.Length; i++)
        {
            int cardId = CheckCards[i];
            if (cardId != -1)
            {
                //フィールド数を見て召喚可能ポジションをチェック
                if ((CardData.CardDatas[cardId, 1] == 0 && frontFlg) || (CardData.CardDatas[cardId, 1] == 1 && backFlg))
                {
                    bool UsedCardFlg = false;
                    for (int m = 0; m < GlobalParam.EnemyUseDeckCards.Length; m++)
                    {
                        // Matching is by deck slot index, not card id, so copies of one card in
                        // different slots are tracked separately.
                        if (GlobalParam.EnemyUseDeckCards[m] == i)
                        {
                            UsedCardFlg = true;
                            break;
                        }
                    }
                    //しようしてなかったら
                    if (!UsedCardFlg)
                    {
                        //使えるカード群に格納
                        for (int j = 0; j < PickUpCards.GetLength(0); j++)
                        {
                            if (PickUpCards[j, 0] == -1)
                            {
                                PickUpCards[j, 0] = cardId;
                                PickUpCards[j, 1] = CardData.CardDatas[cardId, 8];
                                PickUpCards[j, 2] = i;
                                CheckBeseAddPoint(j, cardId);
                                break;
                            }
                        }
                    }

                }
            }
        }



    }


    /// <summary>
    /// Caches the card's row type, skill and cost in fields, then applies the cost and row bonuses.
    /// PosTypeRationg reads the cached PosType, so the assignment must come first.
    /// </summary>
    void CheckBeseAddPoint(int dataPos, int cardID)
    {
        PosType = CardData.CardDatas[cardID, 1];
        skillId = CardData.CardDatas[cardID, 5];
        cost = CardData.CardDatas[cardID, 6];
        //必要コストが手持ちのコストの1/1.5越えて居たら
        CheckNeedCost(dataPos, cardID);
        PosTypeRationg(dataPos);
    }
    /// <summary>
    /// Gives +1 if the enemy can pay now and another +1 if its cost is at least 1.5 times the
    /// card's. For a card costing 4, a cost of 6 gives +2, 5 gives +1 and 3 gives 0.
    /// </summary>
    void CheckNeedCost(int datapos,int cardID)
    {
        if (GlobalParam.EnemyNowCost >= CardData.CardDatas[cardID,6])
        {
            PickUpCards[datapos, 1] = PickUpCards[datapos, 1] + 1;
        }
        if (GlobalParam.EnemyNowCost >= CardData.CardDatas[cardID, 6] * 1.5f)
        {
            PickUpCards[datapos, 1] = PickUpCards[datapos, 1] + 1;
        }
    }

    void PosTypeRationg(int dataPos)
    {

        if (PosType == 0)
        {
            // Front cards only get here when the front row has fewer than 3 cards, so this +1
            // always applies. A second +1 comes when the player has at least as many front cards.
            if (myFrontNum != 3)
            {
                PickUpCards[dataPos, 1] = PickUpCards[dataPos, 1] + 1;
            }
            if (otherFrontNum >= myFrontNum)
            {
                PickUpCards[dataPos, 1] = PickUpCards[dataPos, 1] + 1;
            }

        }
        else
        {
            if (myFrontNum > 0)
            {
                // A back card checks front slot index (front count minus 1). That is the last
                // occupied slot only when front slots fill from 0 upward, as SamonCard fills them;
                // with slots 0 and 2 filled it checks the empty slot 1 and gives no bonus. The +1
                // also needs fewer back cards than front cards and that front card's life above 4.
                // With no front cards, a back card loses 1.
                int frontPos = myFrontNum - 1;
                if ((GlobalParam.EnemyCardPos[frontPos] != null)
                    && ((myBackNum < myFrontNum))
                    && ((GlobalParam.EnemyCardPos[frontPos].GetComponent<ActiveCardController>().nowLife) > 4))
                {
                    PickUpCards[dataPos, 1] = PickUpCards[dataPos, 1] + 1;
                }
            }
            else
            {
                //バックに置けるか
                PickUpCards[dataPos, 1] = PickUpCards[dataPos, 1] - 1;
            }
        }
    }

    /// <summary>
    /// Recounts both boards and works out each row's average lost life. For example, own front
    /// cards at 7 of 10 and 8 of 8 life lose 3 and 0, so MyFrontLifeLate is 3 / 2 = 1.5. Dividing
    /// by Mathf.Max(count, 1) leaves an empty row at 0.
    /// </summary>
    void GetNowCardState()
    {
        myFrontNum = 0;
        myBackNum = 0;
        otherFrontNum = 0;
        otherBackNum = 0;
        MyFrontLifeLate = 0;
        MyBackLifeLate = 0;
        otherFrontLifeLate = 0;
        otherBackLifeLate = 0;
        for (int i = 0; i < 3; i++)
        {

            if (GlobalParam.EnemyCardPos[i] != null)
            {
                myFrontNum++;
                int lateLife = (GlobalParam.EnemyCardPos[i].GetComponent<ActiveCardController>().MaxLife
                    - GlobalParam.EnemyCardPos[i].GetComponent<ActiveCardController>().nowLife);
                if (lateLife > 0)
                {
                    MyFrontLifeLate = MyFrontLifeLate + lateLife;
                }
            }
            if (GlobalParam.PlayerCardPos[i] != null)
            {
                otherFrontNum++;
                int otherLateLife = (GlobalParam.PlayerCardPos[i].GetComponent<ActiveCardController>().MaxLife
                    - GlobalParam.PlayerCardPos[i].GetComponent<ActiveCardController>().nowLife);
                if (otherLateLife > 0)
                {
                    otherFrontLifeLate = otherFrontLifeLate + otherLateLife;
                }
            }

        }
        MyFrontLifeLate = MyFrontLifeLate / Mathf.Max(myFrontNum, 1);
        otherFrontLifeLate = otherFrontLifeLate / Mathf.Max(otherFrontNum, 1);

        for (int i = 3; i < 6; i++)
        {

            if (GlobalParam.EnemyCardPos[i] != null)
            {
                myBackNum++;
                int lateLife = (GlobalParam.EnemyCardPos[i].GetComponent<ActiveCardController>().MaxLife
                    - GlobalParam.EnemyCardPos[i].GetComponent<ActiveCardController>().nowLife);
                if (lateLife > 0)
                {
                    MyBackLifeLate = MyBackLifeLate + lateLife;
                }
            }
            if (GlobalParam.PlayerCardPos[i] != null)
            {
                otherBackNum++;
                int otherLateLife = (GlobalParam.PlayerCardPos[i].GetComponent<ActiveCardController>().MaxLife
                    - GlobalParam.PlayerCardPos[i].GetComponent<ActiveCardController>().nowLife);
                if (otherLateLife > 0)
                {
                    otherBackLifeLate = otherBackLifeLate + otherLateLife;
                }
            }
        }
        MyBackLifeLate = MyBackLifeLate / Mathf.Max(myBackNum, 1);
        otherBackLifeLate = otherBackLifeLate / Mathf.Max(otherBackNum, 1);


    }
    //絞り込んだカードからランダムに一枚ピックアップ
    void CardPickUp()
    {
        int cardId = -1;
        int deckNum = -1;
        // All 10 rows go in, including unfilled ones with id -1 and rating -1, so indexes 0-2
        // always exist.
        DataList.Clear();
        for (int i = 0; i < PickUpCards.GetLength(0); i++)
        {
            DataList.Add(new EnemyCardChoiceData(PickUpCards[i, 1], PickUpCards[i, 0], PickUpCards[i, 2]));
        }


        DataList.Sort(EnemyCardChoiceData.CompareRATINGDesc);
        // The int overload of Random.Range excludes the upper bound, so ran is 0-99.
        int ran = Random.Range(0, 100);
        int addRange = 0;
        // UseCardCount is a field reset only at the end of this method. It counts every filled
        // EnemyUseDeckCards entry, including the empty deck slots marked in Update.
        for (int i = 0; i < GlobalParam.EnemyUseDeckCards.Length; i++)
        {
            if (GlobalParam.EnemyUseDeckCards[i] != -1)
            {
                UseCardCount++;
            }
        }

        // Walks the cumulative weights. With 50, 25, 25, a ran of 0-49 picks index 0, 50-74 index
        // 1 and 75-99 index 2. Each table sums to 100, so an index is always chosen.
        if (UseCardCount < 8)
        {
            for (int i = 0; i < RandJugeRate.Length; i++)
            {

                addRange = addRange + RandJugeRate[i];
                if (addRange > ran)
                {
                    cardId = DataList[i].ID;
                    deckNum = DataList[i].DECKNUM;
                    break;
                }
            }
        }
        else if (UseCardCount == 8)
        {
            for (int i = 0; i < RandJugeRate.Length; i++)
            {

                addRange = addRange + RandJugeRate[i];
                if (addRange > ran)
                {
                    // With 8 slots used, a roll that lands on the third choice falls back to the
                    // first, so only the top two ranks are drawn.
                    int optionNum = i;
                    if (i > 1)
                    {
                        optionNum = 0;
                    }
                    cardId = DataList[optionNum].ID;
                    deckNum = DataList[optionNum].DECKNUM;
                    break;
                }
            }
           
        }
        else if (UseCardCount == 9)
        {
            // With 9 used, the top entry is taken outright. With more than 9, no case matches and
            // cardId stays -1.
            cardId = DataList[0].ID;
            deckNum = DataList[0].DECKNUM;
            
        }
        // cardId is -1 when the chosen row was unfilled. Then nothing is summoned and SamonnFlg
        // stays clear, which ends the chain of calls.
        if (cardId != -1)
        {
            SamonCard(cardId, deckNum);
        }
        UseCardCount = 0;


    }

    #region 召喚システム
    /// <summary>
    /// Places the card in the first empty slot of its row (0-2 front, 3-5 back) and returns true.
    /// It returns false with no change when the enemy cannot pay or the row is full.
    /// </summary>
    bool SamonCard(int cardId, int deckNum)
    {
        bool retturnFlg = false;
        if (GlobalParam.EnemyNowCost >= CardData.CardDatas[cardId, 6])
        {
            int selectCardType = CardData.CardDatas[cardId, 1];
            int InsPos = -1;
            if (selectCardType == 0)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (GlobalParam.EnemyCardPos[i] == null)
                    {
                        InsPos = i;
                        break;
                    }

                }
            }
            else
            {
                for (int i = 3; i < 6; i++)
                {
                    if (GlobalParam.EnemyCardPos[i] == null)
                    {
                        InsPos = i;
                        break;
                    }

                }
            }
            if (InsPos != -1)
            {
                GameObject instanceCopy = Instantiate(cardTmplate, cardPos[InsPos].transform.position, cardTmplate.transform.rotation) as GameObject;
                // Assigning transform.parent keeps the world position set by Instantiate; the
                // scale is then reset to 1 under the panel.
                instanceCopy.transform.parent = CardPanel.transform;
                instanceCopy.transform.localScale = new Vector3(1, 1, 1);
                instanceCopy.SendMessage("InstanceReady", cardId);
                instanceCopy.GetComponent<ActiveCardController>().enemyCardFlg = true;
                instanceCopy.GetComponent<ActiveCardController>().nowPos = InsPos;
                // The cost is paid here, and ShowCost refreshes the enemy cost display.
                GlobalParam.EnemyNowCost = GlobalParam.EnemyNowCost - CardData.CardDatas[cardId, 6];
                GameObject.FindWithTag("BattleController").GetComponent<BattleUIController>().ShowCost("Enemy");
                GlobalParam.EnemyCardPos[InsPos] = instanceCopy;
                smonCardObj = instanceCopy;
                smonCardObj.GetComponent<ActiveCardController>().ActiveOnFlg = true;
                // Records the deck slot in the first free EnemyUseDeckCards entry so
                // BeseRatingCheck skips it from now on, and stores the same slot on the card's
                // CardView.
                for (int i = 0; i < GlobalParam.EnemyUseDeckCards.Length; i++)
                {
                    if (GlobalParam.EnemyUseDeckCards[i] == -1)
                    {
                        GlobalParam.EnemyUseDeckCards[i] = deckNum;
                        smonCardObj.GetComponent<CardView>().deckNum = GlobalParam.EnemyUseDeckCards[i];
                        break;
                    }

                }
                soundController.SoundPlay(cardOpenAudio);
                retturnFlg = true;
                SamonnFlg = true;


            }
        }
        return retturnFlg;
    }

    /// <summary>
    /// Acts on the object from the latest SamonCard call; smonCardObj is unset until the first
    /// summon.
    /// </summary>
    void InsartCardObj()
    {
        smonCardObj.GetComponent<ActiveCardController>().ActiveOnFlg = true;
    }

    #endregion


    /// <summary>
    /// Reads the mission's enemy entry (column 0) and deck number (column 1), then the AI type and
    /// level. The level picks the RandJugeRate table; a level outside 1-6 keeps the initial 50, 25,
    /// 25.
    /// </summary>
    void GetEnemyState()
    {
        int enemyLB = EnemyData.MissionData[GlobalParam.MissionID, 0];
        int deckNum = EnemyData.MissionData[GlobalParam.MissionID, 1];
        AItype = EnemyData.EnemyState[enemyLB, 2];
        AILebel = EnemyData.AIState[AItype, 0];
        int sample = 0;

        switch (AILebel)
        {
            case 1:
                RandJugeRate = new int[]
            {   
                    50,
                    25,
                    25
            };
                break;
            case 2:
                RandJugeRate = new int[]
            {   
                    60,
                    25,
                    15
            };
                break;
            case 3:
                RandJugeRate = new int[]
            {   
                    70,
                    25,
                  5
            };
                break;
            case 4:
                RandJugeRate = new int[]
            {   
                    80,
                    15,
                    5
            };
                break;
            case 5:
                RandJugeRate = new int[]
            {   
                    90,
                    6,
                    4
            };
                break;
            case 6:
                RandJugeRate = new int[]
            {   
                    95,
                    4,
                    1
            };
                break;

        }

        for (int i = 3; i < 6; i++)
        {
            if (EnemyData.AIState[AItype, i] != 0)
            {
                ATStyle[sample] = EnemyData.AIState[AItype, i];
            }
            sample++;
        }


        // Overwrites the shared EnemyData.EnemyDecks with this mission's deck row and mirrors it
        // into CheckCards, so deck slot indexes line up between the two.
        for (int i = 0; i < EnemyData.EnemyDecks.Length; i++)
        {
            EnemyData.EnemyDecks[i] = EnemyData.EnemyDackData[deckNum, i];
            CheckCards[i] = EnemyData.EnemyDecks[i];
        }
    }

}
