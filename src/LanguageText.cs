/*
 * Puts the localized string for languageTextEnum into the Text on this object, on Start when
 * isInit is set and on every OnEnable.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageText : MonoBehaviour
{
    public bool isInit = true;
    public bool isFormat;
    public string[] formatStrs;
    public GetLanguage.LanguageTextEnum languageTextEnum;

	#region 单例
	/// <summary>
	/// Every instance overwrites this in Awake, so it holds whichever instance woke last.
	/// </summary>
	private static LanguageText inst;
	//对象访问器，类属性，也是单例实现要素
	public static LanguageText GetInst()
	{
		return inst;
	}
	private void Awake()
	{
		inst = this;//将当前对象，存入对象仓库
	}
	#endregion



    void Start()
    {
        if (isInit)
            SetLanguage(languageTextEnum);
    }

    void Update()
    {

    }
    void OnEnable()
    {
        SetLanguage(languageTextEnum);
    }

    /// <summary>
    /// Returns an empty string and leaves the enum unchanged until the config is loaded. With
    /// isFormat, formatStrs fill the placeholders, so "{0}/{1}" with 3 and 5 gives 3/5.
    /// </summary>
    public string SetLanguage(GetLanguage.LanguageTextEnum lang)
    {
        if (GetConfig.GetInst().languagesConfig == null)
        {
            return string.Empty;
        }
        languageTextEnum = lang;
        Text text = gameObject.GetComponent<Text>();
        string str = string.Empty;

        str = GetLanguage.GetInst().SetLanguage(lang);
        if (isFormat)
        {
            if (text != null)
            {
                text.text = str = string.Format(str, formatStrs);
            }
        }
        else
        {
            if (text != null)
            {
                text.text = str;
            }
        }
        return str;
    }
}
