/*
 * Turns mouse presses into card actions while GlobalParam.PlayableFlg is set. Pressing a
 * "ChooseCard" enlarges it, lifts its draw depth and opens the info window, and dragging then
 * slides BackPlate sideways between MaxLeftPos and MaxLightPos. Releasing that card tries to
 * summon it. Pressing an opened "ActiveCard" only shows its info, and releasing closes it once the
 * target has been cleared. A summon takes the first free slot in GlobalParam.PlayerCardPos (0–2
 * for type 0 cards, 3–5 otherwise), spends cost, spawns the card and switches it active 0.35 s
 * later. activeFlg, notMoveFlg and targetGameObject carry one press across frames.
 */
using UnityEngine;

public class CardChoose : MonoBehaviour {

	private RaycastHit hit;
	public Camera cam;
	/// <summary>
	/// Set once a press lands on a usable card; while set, no new raycasts are made until release
	/// handling clears it.
	/// </summary>
	private bool activeFlg;
	public GameObject BackPlate;
	private GameObject targetGameObject;
	private Vector3 defoltCardBackPlatePos;
	private Vector3 defaltWindowPos;
	public float MaxLeftPos;
	public float MaxLightPos;
	public GameObject CardPanel;
	public GameObject CaedWindow;
	/// <summary>
	/// Set for ActiveCard presses so that CardDrag is skipped for them.
	/// </summary>
	private bool notMoveFlg;
	public GameObject LightArrow;
	public GameObject LeftArrow;
	/// <summary>
	/// Keeps the tutorial hand to a single spawn per drag; it is cleared when CardRerese destroys
	/// the hand.
	/// </summary>
	private bool tyutorealHandInstanceFlg;
	/// <summary>
	/// Counts tutorial summons; only the change from 0 to 1 triggers anything.
	/// </summary>
	private int tyutorealSamonNum;
	public SoundController soundController;

	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject cardTmplate;
	public GameObject[] cardPos;
	private Vector3 instancePos;
	private int samonCardPos;
	private GameObject smonCardObj;
	public int samonAudio;
	public GameObject tutorealNextButtonHand;
	public GameObject hand;
	private GameObject tyutorealHand;
	private float speed = 0.01f;

	/// <summary>
	/// Depth added on pick-up and removed on release; both loops use this value so the depths
	/// return to their start.
	/// </summary>
	private int AddDespNum = 20;

	// Use this for initialization
	void Start () {
		// Rest positions captured once; drags pin BackPlate's y to this value and the window is
		// returned here.
		defoltCardBackPlatePos = BackPlate.transform.position;
		defaltWindowPos = CaedWindow.transform.position;
	}

	// Update is called once per frame
	void Update () {

		if(GlobalParam.PlayableFlg)
		{
			if(Input.GetMouseButton(0))
			{
				if(!activeFlg)
				{
					Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			
					// Any hit object is handed to CardInfomation before its tag is checked;
					// untagged hits are then dropped.
					if(Physics.Raycast(ray , out hit ,1000))
					{
						targetGameObject = hit.collider.gameObject;
						
						CaedWindow.GetComponent<CardInfomation>().TargetObj = targetGameObject;
						
						if(targetGameObject.tag == "ChooseCard"){
							activeFlg = true;
							CardClick();
						}else if(targetGameObject.tag == "ActiveCard"){
							if(targetGameObject.GetComponent<CardView>().OpenFlg)
							{
								activeFlg = true;
								notMoveFlg = true;
								CheckCard();
							}
						}else{
							targetGameObject = null;
						}
					}
				}
			}else{
				if(activeFlg)
				{
				
					// ActiveCardRerese runs only when targetGameObject is null at release; a
					// non-null target without the ChooseCard tag leaves the state unchanged.
					if(targetGameObject != null)
					{
						if(targetGameObject.tag == "ChooseCard")
						{
							CheckSamon();
							CardRerese();
							activeFlg = false;
							targetGameObject = null;
						}
					}else{
						ActiveCardRerese();
					}

				}
			}
			
			if(activeFlg && !notMoveFlg)
			{
				CardDrag();
			}
		}

		
	}

	private void CardClick()
	{
		screenPoint = cam.WorldToScreenPoint(transform.position);

		// The offset keeps the plate's grab point under the cursor, so the plate does not jump to
		// the mouse when dragging starts.
		offset = BackPlate.transform.position - cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

		UISprite[] AllSprite = targetGameObject.GetComponentsInChildren<UISprite>();
		
		for(int i = 0; i < AllSprite.Length;i++)
		{
			AllSprite[i].depth += AddDespNum;
		}
		
		UILabel[] AllLabel = targetGameObject.GetComponentsInChildren<UILabel>();
		
		for(int i = 0; i < AllLabel.Length;i++)
		{
			AllLabel[i].depth += AddDespNum;
		}
		
		// The release path sets the scale straight back to 1, so this relies on the card starting
		// at unit scale.
		targetGameObject.transform.localScale *=1.5f;
		
		CaedWindow.SetActive(true);
		
		CaedWindow.transform.position = defaltWindowPos;
		
		CaedWindow.SendMessage("CardInfo",targetGameObject.GetComponent<CardView>().cardID);
		
	}

	private void CardRerese()
	{
		targetGameObject.transform.localScale = new Vector3(1,1,1);
		
		UISprite[] AllSprite = targetGameObject.GetComponentsInChildren<UISprite>();
		
		for(int i = 0; i < AllSprite.Length;i++)
		{
			AllSprite[i].depth -=AddDespNum;
		}

		UILabel[] AllLabel = targetGameObject.GetComponentsInChildren<UILabel>();
		
		for(int i = 0; i < AllLabel.Length;i++)
		{
			AllLabel[i].depth -=AddDespNum;
		}

		CaedWindow.SetActive(false);

		LeftArrow.SetActive(false);

		LightArrow.SetActive(false);

		if(tyutorealHand)
		{
			Destroy(tyutorealHand);
			
			tyutorealHandInstanceFlg = false;
		}
	}

	private void CheckCard()
	{
		// Board cards open the window at a fixed spot; ActiveCardRerese moves it back to the
		// stored default.
		CaedWindow.transform.position =new Vector3(0,0.15f,0);
		
		CaedWindow.SetActive(true);
		
		CaedWindow.SendMessage("CardInfo",targetGameObject.GetComponent<CardView>().cardID);

		targetGameObject.GetComponent<Animation>().Play("ChooseCardAnimation");

	}

	public void ActiveCardRerese()
	{
		CaedWindow.SetActive(false);
		
		CaedWindow.transform.position = defaltWindowPos;
	
		CaedWindow.GetComponent<CardInfomation>().ActiveCardRerese();

		activeFlg = false;
		targetGameObject = null;
		notMoveFlg = false;
	}

	private void CardDrag()
	{
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = cam.ScreenToWorldPoint(curScreenPoint) + offset;

		BackPlate.transform.position = curPosition;

		// Clamp on x with y pinned and z set to 0; for example MaxLeftPos -2 and a cursor x of
		// -2.5 gives x = -2.
		if(MaxLeftPos > BackPlate.transform.position.x)
		{
			BackPlate.transform.position = new Vector3(MaxLeftPos , defoltCardBackPlatePos.y , 0);
		}else if(MaxLightPos < BackPlate.transform.position.x)
		{
			BackPlate.transform.position = new Vector3(MaxLightPos , defoltCardBackPlatePos.y , 0);
		}else{
			BackPlate.transform.position = new Vector3(BackPlate.transform.position.x , defoltCardBackPlatePos.y , 0);
		}

		// Each arrow is re-shown every frame and hidden only at its limit: LeftArrow at the right
		// edge, LightArrow at the left edge.
		if(!LeftArrow.activeSelf)
		{
			LeftArrow.SetActive(true);
		}

		if(MaxLightPos <= BackPlate.transform.position.x)
		{
			LeftArrow.SetActive(false);
		}

		if(!LightArrow.activeSelf)
		{
			LightArrow.SetActive(true);
		}

		if(MaxLeftPos >= BackPlate.transform.position.x)
		{
			LightArrow.SetActive(false);
		}

		// During the tutorial the guide hand appears on the first drag, before any card has been
		// summoned.
		if(GlobalParam.TyutorealFlg && !tyutorealHandInstanceFlg && tyutorealSamonNum == 0)
		{
			instanceTyutorealHand();
			tyutorealHandInstanceFlg = true;
		}
	}

	private void CheckSamon()
	{
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = cam.ScreenToWorldPoint(curScreenPoint) + offset;

		// Summon needs all three: card cost (column 6) no higher than current cost, the card's
		// ActiveFlg, and a release point above y = -0.35. For example, a cost of 3 with 5
		// available passes the first check.
		if(CardData.CardDatas[targetGameObject.GetComponent<CardView>().cardID,6] <= GlobalParam.PlayerNowCost && targetGameObject.GetComponent<CardView>().ActiveFlg && curPosition.y >-0.35f)
		{
			SamonCard(targetGameObject.GetComponent<CardView>().cardID);
		}
	}

	private void SamonCard(int cardId)
	{

		int type = CardData.CardDatas[cardId,1];
		
		//前の召喚カードを0.35秒待たずに有効にしてから入れ替える
		if(smonCardObj != null)
		{
			InsartCardObj();
		}
		smonCardObj = null;
		samonCardPos = -1;
		
		// Takes the first empty index in the range; if all three slots are filled, samonCardPos
		// stays -1.
		if(type == 0)
		{
			for(int i = 0; i < 3;i++)
			{
				if(GlobalParam.PlayerCardPos[i] == null)
				{
					samonCardPos = i;
					break;
				}
			}
		}else{
			for(int i = 3; i < 6;i++)
			{
				if(GlobalParam.PlayerCardPos[i] == null)
				{
					samonCardPos = i;
					break;
				}
			}
		}
		
		// With no free slot, nothing is spent, spawned or recorded.
		if(samonCardPos != -1)
		{
			soundController.SoundPlay(samonAudio);
			
			smonCardObj = Instantiate(cardTmplate , cardPos[samonCardPos].transform.position ,cardTmplate.transform.rotation) as GameObject;

			smonCardObj.transform.parent = CardPanel.transform;

			smonCardObj.transform.localScale = new Vector3(1,1,1);

			smonCardObj.SendMessage("InstanceReady",cardId);
			
			smonCardObj.GetComponent<ActiveCardController>().nowPos = samonCardPos;
			
			GlobalParam.PlayerNowCost -= CardData.CardDatas[cardId,6];
			
			GameObject.FindWithTag("BattleController").GetComponent<BattleUIController>().ShowCost("Player");
			
			// The slot is registered right away, so a second summon within 0.35 s already sees it
			// as occupied.
			GlobalParam.PlayerCardPos[samonCardPos] = smonCardObj;
		
			// Delays activation; the delayed call acts on whatever smonCardObj holds when it
			// fires.
			Invoke("InsartCardObj",0.35f);
			
			// Stores the source card's deck index in the first -1 entry and copies it to the
			// spawned card; if no entry is -1, it is not recorded.
			for(int i = 0; i < GlobalParam.PlayerUseDeckCards.Length;i++)
			{
				if(GlobalParam.PlayerUseDeckCards[i] == -1)
				{
					GlobalParam.PlayerUseDeckCards[i] = targetGameObject.GetComponent<CardView>().deckNum;
					smonCardObj.GetComponent<CardView>().deckNum = GlobalParam.PlayerUseDeckCards[i];
					break;
				}
			}
			
			// Refreshes the hand after the summoned card is used.
			GetComponent<CardGenerate>().ShowChooseCard();

			// The first tutorial summon reveals the next-button hint and its button.
			if(GlobalParam.TyutorealFlg && tyutorealSamonNum == 0)
			{
				tyutorealSamonNum++;
				tutorealNextButtonHand.SetActive(true);
				gameObject.GetComponent<BattleController>().ShowNextButton();
			}
		}
	}
	
	private void InsartCardObj()
	{	
		smonCardObj.GetComponent<ActiveCardController>().ActiveOnFlg = true;
	}

	private void instanceTyutorealHand()
	{
		tyutorealHand = Instantiate(hand)as GameObject;
			
		// The hand is attached at the centre of the card being dragged and is destroyed on release
		// by CardRerese.
		tyutorealHand.transform.parent = targetGameObject.transform;
			
		tyutorealHand.transform.localScale = new Vector3(1,1,1);
			
		tyutorealHand.transform.localPosition = Vector3.zero;
	}
}
