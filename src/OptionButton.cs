/*
 * Slides an option panel in and out from an icon during the GAME step and handles its help, sound
 * and quit buttons. Opening needs GlobalParam.PlayableFlg and clears it, so play is blocked while
 * the panel is open. Closing reverses the tween, and HideWindow restores the flag 0.5 seconds
 * later.
 */
using UnityEngine;

public class OptionButton : MonoBehaviour
{
    public GameObject mainWindow;
    public GameObject icon;

    //アイコンを押した時に出てくるボタン
    public GameObject helpButton;
    public GameObject soundButton;
    public GameObject endButton;
    public GameObject tyutorealPanel;
    public SoundController soundController;


    private bool openFlg;
    private bool notActiveFlg;

    // Use this for initialization
    void Start()
    {
       //チュートリアル未実装だったら非表示
        if (!PlayerPrefs.HasKey("trutreal"))
        {
            // With no "trutreal" key in PlayerPrefs, the whole button is hidden.
            this.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OpenCloseWindow()
    {
       
        // notActiveFlg is set while the close tween runs, so clicks in that 0.5 seconds are
        // ignored until HideWindow clears it.
        if (GlobalParam.nowStep == GlobalParam.STEP.GAME && !notActiveFlg)
        {
            
            if (!openFlg)
            {
                if (GlobalParam.PlayableFlg)
                {
                    mainWindow.SetActive(true);
                    GetComponent<TweenPosition>().PlayForward();
                    GetComponent<TweenPosition>().enabled = true;
                    openFlg = true;
                    helpButton.SetActive(true);
                    soundButton.SetActive(true);
                    endButton.SetActive(true);
                    icon.GetComponent<UISprite>().flip = UISprite.Flip.Horizontally;
                    //サウンドのONOFFを表示
                    if (PlayerPrefs.GetString("Sound") == "On")
                    {
                        soundButton.GetComponentInChildren<UILabel>().text = "Sound: ON";
                    }
                    else
                    {
                        soundButton.GetComponentInChildren<UILabel>().text = "Sound: OFF";
                    }
                    GlobalParam.PlayableFlg = false;
                }
            }
            else
            {
                Invoke("HideWindow", 0.5f);
                icon.GetComponent<UISprite>().flip = UISprite.Flip.Nothing;
                GetComponent<TweenPosition>().PlayReverse();
                GetComponent<TweenPosition>().enabled = true;
                notActiveFlg = true;
            }



        }
    }

    void HideWindow()
    {
        mainWindow.SetActive(false);
        openFlg = false;
        notActiveFlg = false;
        GlobalParam.PlayableFlg = true;

    }

    public void GameEnd()
    {
        Application.LoadLevel("Home");
    }

    public void HelpButton()
    {
        tyutorealPanel.SetActive(true);
        tyutorealPanel.GetComponent<TurtorealController>().ShowTexture(0);
    }

    public void SoundButton()
    {
        // An unset value counts as off, so the first press turns sound on. PlayerPrefs.Save writes
        // the choice out at once.
        if (PlayerPrefs.GetString("Sound") == "On")
        {
            soundController.BGMPlayer(false);
            PlayerPrefs.SetString("Sound", "Off");
            soundButton.GetComponentInChildren<UILabel>().text = "Sound: OFF";
        }
        else
        {
            PlayerPrefs.SetString("Sound", "On");
            soundButton.GetComponentInChildren<UILabel>().text = "Sound: ON";
            soundController.BGMPlayer(true);
        }
        PlayerPrefs.Save();
    }
}
