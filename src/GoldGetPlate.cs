/*
 * 1.5 seconds after Start, plays the plate's animation. In tutorial mode it also has the battle
 * controller check the result card and sets the tutorial display flag.
 */
using UnityEngine;

public class GoldGetPlate : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Invoke("HidePlate", 1.5f);
    }

    void HidePlate()
    {
        GetComponent<Animation>().Play();
        if (GlobalParam.TyutorealFlg)
        {
            GameObject.FindWithTag("BattleController").GetComponent<BattleController>().CheckResultCard();
            GlobalParam.ShowTyutorealFlg = true;
        }
    }
}
