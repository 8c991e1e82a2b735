using UnityEngine;
using System.Collections.Generic;

public class GetCardData : MonoBehaviour {
	public List<CardHaveData> cardDataList = new List<CardHaveData>();
}

public class CardHaveData {
	public int CARDID;
	public int HAVENUM;
}
