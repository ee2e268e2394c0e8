/*
 * Runs the in-game pause panel, which shows an ad banner when it opens and hides it on each exit
 * path. It offers a return to the main scene, a restart of scene "02", a settings panel, a resume
 * and a vibration toggle saved in PlayerPrefs.
 */
using UnityEngine;

public class Pause : GameInst<Pause>
{       
    public UnityEngine.UI.Toggle vibrateToggle;

    void Start ()
    {
        GameInst<AdsTest>.GetInst().ShowBanner();
        if(vibrateToggle != null)
        {
            // The stored ISVIBRATE value is inverted: 0 means vibration on, and any other value
            // means off.
            vibrateToggle.isOn = PlayerPrefs.GetInt(UserInfo.ISVIBRATE) == 0 ? true : false;
            vibrateToggle.onValueChanged.AddListener(SetVibrateEnable);
        }
	}	
	void Update ()
    {
       
	}

    //回到主界面
    public void SetHome()
    {
        GameInst<AdsTest>.GetInst().HideBanner();
        Application.LoadLevel("Main");
        LoadingManager.GetInst().mainUIIndex = 1;
    }

    //设置界面
    public void SetOptions()
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1);

        GameObject go = Instantiate(Resources.Load("UI/Setting")) as GameObject;
        go.transform.SetParent(transform.parent, false);
    }

     //重开游戏
    public void SetRestart()
    {
        GameInst<AdsTest>.GetInst().HideBanner();
        LoadingManager.GetInst().ShowLoading(true);

        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1);
        if (DataInst<GameManagerData>.Inst.IsFinityWar)
        {
            // Endless mode runs FinityWarInit before the scene reload, while other modes reload
            // directly.
            DataInst<GameManagerData>.Inst.FinityWarInit();
        }
        Application.LoadLevel("02");
    }
    
    //继续游戏
    public void ClickCloseWindow()
    {
        GameInst<AdsTest>.GetInst().HideBanner();
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1);
        Destroy(gameObject);

        DataInst<GameManagerData>.Inst.ReBackGame();
    }

    //设置震动
    public void SetVibrateEnable(bool isEnable)
    {
        // The click sound is skipped only when vibration was already off and stays off.
        if(PlayerPrefs.GetInt(UserInfo.ISVIBRATE) == 0 || isEnable == true)
        {
            SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1);
        }
        PlayerPrefs.SetInt(UserInfo.ISVIBRATE, isEnable ? 0 : 1);
        // Pushes the new setting into the hero's collider at once when one exists in the scene.
        if (HeroCollider.GetInst() != null)
        {
            HeroCollider.GetInst().isVibrate = PlayerPrefs.GetInt(UserInfo.ISVIBRATE) == 0 ? true : false;
        }
    }
}
