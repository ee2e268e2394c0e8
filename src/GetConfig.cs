/*
 * Loads the game's configuration tables from JSON text assets under the Resources "Configs" folder
 * and parses each one with LitJson into a typed object held on one shared instance. GetInst
 * creates that instance on first use. Each Get method builds an asset path, loads the text, parses
 * it and replaces its field. Only the scenes table loads itself, on first read through its
 * property; every other field stays null until its own Get method has been called.
 */
using LitJson;
using UnityEngine;


public class GetConfig
{
    /// <summary>
    /// The single shared instance, created by GetInst the first time it is requested.
    /// </summary>
    static GetConfig inst;
    /// <summary>
    /// Scratch path that every loader overwrites before loading, so it only holds the last asset
    /// path requested.
    /// </summary>
    private string JsonAssetPath;

    //场景的数据
    private ScenesConfig _scenesConfig;

    //武器的数据
    public GunsConfig gunsConfig;

    //炮台的数据
    public CannonsConfig cannonsConfig;

    //直升机数据
    public HelicoptersConfig helicoptersConfig;

    //关卡的数据
    public GunsConfig levelsConfig;

    //礼包数据
    public LibaosConfig libaosConfig;
    
    //语言
    public LanguagesConfig languagesConfig;
    
    //英雄库
    public HerosConfig herosConfig;
    
    //成就
    public AchievementsConfig achievementsConfig;

    public AchievementsDaysConfig achievementDaysConfig;
    
    /// <summary>
    /// The five upgrade tables share one type, and each is filled from its own file by its own
    /// loader.
    /// </summary>
    public UpgradesConfig MAINGUNSUpgradesConfig;
    public UpgradesConfig LIFESUpgradesConfig;
    public UpgradesConfig MAGNETSUpgradesConfig;
    public UpgradesConfig SUBGUNSUpgradesConfig;
    public UpgradesConfig SKILLSUpgradesConfig;

    /// <summary>
    /// Constructing the instance loads nothing, so callers still have to run the Get methods they
    /// need before reading those fields.
    /// </summary>
    public  static GetConfig GetInst()
    {
        if (inst == null)
        {
            inst = new GetConfig();
        }

        return inst;
    }
    
    /// <summary>
    /// The first read calls GetScenes and later reads return the cached object; calling GetScenes
    /// directly reloads the file and replaces it.
    /// </summary>
    public ScenesConfig scenesConfig
    {
        get
        {
            if(_scenesConfig == null)
            {
                GetScenes();
            }
            return _scenesConfig;
        }
    }


    public void GetScenes()
    {
        string name = "scenes";
        JsonAssetPath = "Configs/" + name;
        // Resources.Load returns null for a missing asset, so the cast gives null and asset.text
        // throws, leaving the field unchanged.
        TextAsset asset = Resources.Load(JsonAssetPath) as TextAsset;
        _scenesConfig = JsonMapper.ToObject<ScenesConfig>(asset.text);
    }

    public void GetGuns()
    {
        string name = "guns";
        JsonAssetPath = "Configs/" + name;
        TextAsset asset = Resources.Load(JsonAssetPath) as TextAsset;
        // Replaces any earlier guns data on each call, so a reload parses the file again.
        gunsConfig = JsonMapper.ToObject<GunsConfig>(asset.text);
    }

    public void GetCannons()
    {
        string name = "cannons";
        JsonAssetPath = "Configs/" + name;
        TextAsset asset = Resources.Load(JsonAssetPath) as TextAsset;
        cannonsConfig = JsonMapper.ToObject<CannonsConfig>(asset.text);
    }

    public void GetHelicopters()
    {
        string name = "helicopter";
        JsonAssetPath = "Configs/" + name;
        TextAsset asset = Resources.Load(JsonAssetPath) as TextAsset;
        helicoptersConfig = JsonMapper.ToObject<HelicoptersConfig>(asset.text);
    }

    public void GetLevels()
    {
        string name = "levels";
        JsonAssetPath = "Configs/" + name;
        TextAsset asset = Resources.Load(JsonAssetPath) as TextAsset;
        // Loads "levels" into a field of its own, so the guns data that GetGuns stored stays; it
        // keeps the guns table's shape, the only one the code gives it.
        levelsConfig = JsonMapper.ToObject<GunsConfig>(asset.text);
    }


    public void GetLibaos()
    {
        string name = "libao";
        JsonAssetPath = "Configs/"+name;
        TextAsset asset = Resources.Load(JsonAssetPath) as TextAsset;
        libaosConfig = JsonMapper.ToObject<LibaosConfig>(asset.text);
    }

    public void GetLanguages()
    {
        // This value stays the file name when the saved language matches none of the three checks
        // below.
        string name = UserInfo.ENGLISH;
        // With no saved preference, the Chinese table is chosen.
        string language = PlayerPrefs.GetString(UserInfo.LANGUAGE, UserInfo.CHINESE);
        if (language == UserInfo.CHINESE)
        {
            name = "chinese";
        }
        else if (language == UserInfo.ENGLISH)
        {
            name = "english";
        }
        else if (language == UserInfo.KOREA)
        {
            name = "korea";
        }
        // For example, a saved Korean preference loads "Configs/Language/korea".
        JsonAssetPath = "Configs/Language/" + name;
        TextAsset asset = Resources.Load(JsonAssetPath) as TextAsset;
        // The language table is read once here, so a later change to the saved preference takes
        // effect only when GetLanguages is called again.
        languagesConfig = JsonMapper.ToObject<LanguagesConfig>(asset.text);
    }

    public void GetHeros()
    {
        string name = "heros";
        JsonAssetPath = "Configs/" + name;
        TextAsset asset = Resources.Load(JsonAssetPath) as TextAsset;
        herosConfig = JsonMapper.ToObject<HerosConfig>(asset.text);
    }

    public void GetAchievement()
    {
        string name = "achievements";
        JsonAssetPath = "Configs/" + name;
        TextAsset asset = Resources.Load(JsonAssetPath) as TextAsset;
        achievementsConfig = JsonMapper.ToObject<AchievementsConfig>(asset.text);
    }
    
    public void GetAchievementDay()
    {
        string name = "achievementsDay";
        JsonAssetPath = "Configs/" + name;
        TextAsset asset = Resources.Load(JsonAssetPath) as TextAsset;
        // Day-based achievements get a separate table and type from the regular achievements
        // loaded just above.
        achievementDaysConfig = JsonMapper.ToObject<AchievementsDaysConfig>(asset.text);
    }

    public void GetMainGunUpgrade()
    {
        string name = "mainGunUpgrade";
        JsonAssetPath = "Configs/" + name;
        TextAsset asset = Resources.Load(JsonAssetPath) as TextAsset;
        // Like the other upgrade loaders, this reads one file into one field and leaves the other
        // upgrade tables alone.
        MAINGUNSUpgradesConfig = JsonMapper.ToObject<UpgradesConfig>(asset.text);
    }
    
    public void GetLifeUpgrade()
    {
        string name = "lifeUpgrade";
        JsonAssetPath = "Configs/" + name;
        TextAsset asset = Resources.Load(JsonAssetPath) as TextAsset;
        LIFESUpgradesConfig = JsonMapper.ToObject<UpgradesConfig>(asset.text);
    }
    
    public void GetmagnetUpgrade()
    {
        string name = "magnetUpgrade";
        JsonAssetPath = "Configs/" + name;
        TextAsset asset = Resources.Load(JsonAssetPath) as TextAsset;
        MAGNETSUpgradesConfig = JsonMapper.ToObject<UpgradesConfig>(asset.text);
    }
    
    public void GetSubGunUpgrade()
    {
        string name = "subGunUpgrade";
        JsonAssetPath = "Configs/" + name;
        TextAsset asset = Resources.Load(JsonAssetPath) as TextAsset;
        SUBGUNSUpgradesConfig = JsonMapper.ToObject<UpgradesConfig>(asset.text);
    }
    
    /// <summary>
    /// The last of the five upgrade loaders, following the same load-and-replace steps as the
    /// others.
    /// </summary>
    public void GetSkillUpgrade()
    {
        string name = "skillUpgrade";
        JsonAssetPath = "Configs/" + name;
        TextAsset asset = Resources.Load(JsonAssetPath) as TextAsset;
        SKILLSUpgradesConfig = JsonMapper.ToObject<UpgradesConfig>(asset.text);
    }
    


}
