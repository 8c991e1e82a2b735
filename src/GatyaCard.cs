/*
 * Reveals a card's stats one by one: speed at 0.5 seconds, attack 0.35 seconds later and life
 * after another 0.35, with count advancing each stage.
 */
using UnityEngine;

public class GatyaCard : MonoBehaviour {

	public GameObject AtObj;
	public GameObject LifeObj;
	public GameObject SpeedObj;

	int count;

	// Use this for initialization
	void Start () {		
		Invoke("ShowParam", 0.5f);
	}
	
	// Update is called once per frame
	void Update () {		
	}

	void ShowParam(){
		
			switch (count) {
			case 0:
				SpeedObj.SetActive (true);
				Invoke("ShowParam", 0.35f);
				break;
			case 1:
				AtObj.SetActive (true);
				Invoke("ShowParam", 0.35f);
				break;
			case 2:
				LifeObj.SetActive (true);
                break;
            }

		count++;        
    }
}
