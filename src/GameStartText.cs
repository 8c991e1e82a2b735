/*
 * Shows "Battle", or "Finish" at game end, and branches on the step 0.55 seconds later. In standby
 * it shows "Start" after 1.25 seconds, reverses the scale tween, then after 0.5 seconds removes
 * itself and requests the GAME step. At game end it only removes itself, after 1.5 seconds.
 */
using UnityEngine;

public class GameStartText : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        GetComponent<UILabel>().text = "Battle";
        if (GlobalParam.nowStep == GlobalParam.STEP.GAMEEND)
        {
            GetComponent<UILabel>().text = "Finish";
        }
        Invoke("StartText", 0.55f);
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void StartText()
    {
        if (GlobalParam.nowStep == GlobalParam.STEP.GAMESTANDBY)
        {
            Invoke("ShowText", 1.25f);
        }
        else if (GlobalParam.nowStep == GlobalParam.STEP.GAMEEND)
        {
            Invoke("DellEnd", 1.5f);
        }
    }

    void ShowText()
    {
        GetComponent<UILabel>().text = "Start";
        GetComponent<TweenScale>().PlayReverse();
        Invoke("Dell", 0.5f);
    }

    void Dell()
    {
        Destroy(this.gameObject);
        // Destroy takes effect at the end of the frame, so this line still runs.
        GlobalParam.nextStep = GlobalParam.STEP.GAME;
    }

    void DellEnd()
    {
        Destroy(this.gameObject);
    }
}
