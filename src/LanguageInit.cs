/*
 * Each language button saves its choice under UserInfo.LANGUAGE and calls SetLanguage. SetLanguage
 * sets the chushihua flag, reloads the language config and reapplies every LanguageText under the
 * in-game UI, or under the main UI when there is no game UI. It then destroys the picker.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageInit : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ClickChinese()
    {
        PlayerPrefs.SetString(UserInfo.LANGUAGE, UserInfo.CHINESE);
        SetLanguage();
    }

    public void ClickEnglish()
    {
        PlayerPrefs.SetString(UserInfo.LANGUAGE, UserInfo.ENGLISH);
        SetLanguage();
    }
    public void ClickKorean()
    {
        PlayerPrefs.SetString(UserInfo.LANGUAGE, UserInfo.KOREA);
        SetLanguage();
    }


    public void SetLanguage()
    {
        PlayerPrefs.SetInt("chushihua", 1);


        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1);
        GetConfig.GetInst().GetLanguages();
        if (GameInst<GameUIManager>.GetInst() != null)
        {
            // GetComponentsInChildren skips inactive objects; those refresh in
            // LanguageText.OnEnable when they are shown.
            LanguageText[] texts = GameInst<GameUIManager>.GetInst().gameObject.GetComponentsInChildren<LanguageText>();
            foreach (LanguageText lang in texts)
            {
                lang.SetLanguage(lang.languageTextEnum);
            }
        }
        else
        {
            LanguageText[] texts = GameInst<MainUIManager>.GetInst().gameObject.GetComponentsInChildren<LanguageText>();
            foreach (LanguageText lang in texts)
            {
                lang.SetLanguage(lang.languageTextEnum);
            }
        }

        Destroy(gameObject);
    }
}
