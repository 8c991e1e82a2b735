using UnityEngine;

//所持カード 1枚分
public class HaveCardData {
	public int CARDID;
	public int HAVENUM;
}
