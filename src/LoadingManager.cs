/*
 * Sets up the game's startup scene as a singleton component. On Awake it has GetConfig load the
 * scene, language, upgrade and achievement tables. Start then reads scene config id 1, and when
 * the "chushihua" PlayerPrefs flag reads 0 it shows the language object and writes default
 * settings and progress. The other public methods are handlers that wipe, unlock or max out saved
 * data, or force a win.
 */
using UnityEngine;

public class LoadingManager : MonoBehaviour
{
    public static  LoadingManager inst;
    public int mainUIIndex = 1;
    public SceneConfig sceneConfig;
    public GameObject loadingImage;
    public int diffcultInt;
    public GameObject languageInitObj;
    public UserInfo.LanguageType languageType;
    public static LoadingManager GetInst ()
    {
      return inst;
    }

    void Awake () {
        // Only the first instance is kept in inst, but every instance still runs the loads below.
        if (inst == null) {
            inst = this;
        }
        // These loads run in Awake so the GetIDCfg(1) lookup in Start finds scene data already
        // loaded.
        GetConfig.GetInst().GetScenes();
        GetConfig.GetInst().GetLanguages();
        GetConfig.GetInst().GetMainGunUpgrade();
        GetConfig.GetInst().GetLifeUpgrade();
        GetConfig.GetInst().GetmagnetUpgrade();
        GetConfig.GetInst().GetSubGunUpgrade();
        GetConfig.GetInst().GetSkillUpgrade();
        GetConfig.GetInst().GetAchievement();
        GetConfig.GetInst().GetAchievementDay();
    }
    // Start is called before the first frame update
    void Start()
    {
        sceneConfig = GetConfig.GetInst().scenesConfig.GetIDCfg(1);


        if (PlayerPrefs.GetInt("chushihua")==0)
        {
            languageInitObj.SetActive(true);
            // If languageType matches none of the three values, no language key is written.
            if (LoadingManager.GetInst().languageType == UserInfo.LanguageType.ENGLISH)
                PlayerPrefs.SetString(UserInfo.LANGUAGE, UserInfo.ENGLISH);
            else if (LoadingManager.GetInst().languageType == UserInfo.LanguageType.CHINESE)
                PlayerPrefs.SetString(UserInfo.LANGUAGE, UserInfo.CHINESE);
            else if (LoadingManager.GetInst().languageType == UserInfo.LanguageType.KOREA)
                PlayerPrefs.SetString(UserInfo.LANGUAGE, UserInfo.KOREA);
            PlayerPrefs.SetFloat(UserInfo.SOUND, 0.5f);
            PlayerPrefs.SetFloat(UserInfo.MUSIC, 1.0f);
            PlayerPrefs.SetInt(UserInfo.CHAPTER, 1);
            UserInfo.GetInst().myCoin = 500;
            PlayerPrefs.SetInt(UserInfo.AIRPLANE, 1);
            PlayerPrefs.SetInt(UserInfo.MISSILLECOUNT,3);
            PlayerPrefs.SetInt(UserInfo.GETGIFTCOUNT, 5);
            // Level keys are LEVEL joined with the 1-based level number, so level one's key is
            // LEVEL + "1".
            PlayerPrefs.SetInt(UserInfo.LEVEL + 1, 1);
        }

        else
        {
            languageInitObj.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void ClickChongzhi()
    {
        // This also clears "chushihua", so the next Start reads 0 and writes the defaults again.
        PlayerPrefs.DeleteAll();

    }

    public void ClickJiesuo()
    {

        // This writes 2 under the keys LEVEL + "1" through LEVEL + "24".
        for (int i= 0;i<24;i++)
        { 
         PlayerPrefs.SetInt(UserInfo.LEVEL + (i+1), 2);
        }
    }
    public void ShowLoading(bool isShow = true)
    {
        if (loadingImage!=null)
            loadingImage.SetActive(isShow);
       
    }

    public void ClickCompleta()
    {
        // This forces the success mode with a score of 9000000.
        GameInst<GameManager>.GetInst().SetGameMode(GameMode.SCUSSECE);
        GameInst<GameUIManager>.GetInst().score = 9000000;
    }
    public void ClickMax() {
        // Each upgrade key joins the current airplane id with the upgrade type name, and all five
        // are set to 30.
        PlayerPrefs.SetInt(MainUIManager.airPlaneID + UserInfo.UpgradeType.LIFE.ToString(), 30);
        PlayerPrefs.SetInt(MainUIManager.airPlaneID+ UserInfo.UpgradeType.MAGNET.ToString(), 30);
        PlayerPrefs.SetInt(MainUIManager.airPlaneID+ UserInfo.UpgradeType.MAINGUN.ToString(), 30);
        PlayerPrefs.SetInt(MainUIManager.airPlaneID+ UserInfo.UpgradeType.SUBGUN.ToString(), 30);
        PlayerPrefs.SetInt(MainUIManager.airPlaneID+ UserInfo.UpgradeType.SKILL.ToString(), 30);
        Debug.Log("==="+ MainUIManager.airPlaneID + UserInfo.UpgradeType.SKILL.ToString());
    }
}
