using UnityEngine;

public class BattleController : MonoBehaviour {

	public int PlayerTimeSpeed = 1;
	public int EnemyTimeSpeed = 1;

	public void ShowNextButton(){
	}

	public void CheckResultCard(){
	}

	public void DellTrunText(){
	}

	public void TyutorealButton(){
	}
}
