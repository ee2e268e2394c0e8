using UnityEngine;
using UnityEngine.Advertisements;
using CompleteProject;
using Tianti;

public class UserConfig : MonoBehaviour
{

    /// <summary>
    /// Distribution channel; its enum name is passed to the logger as the channel id.
    /// </summary>
    public enum QUDAO
    {
        Main, _4399, YingYongBao, _360, TapTap, IOS
    }
    


    /// <summary>
    /// 广告类型
    /// </summary>
    public AdsTest.ADTYPE curADType = AdsTest.ADTYPE.YOMOB;


    /// <summary>
    /// 支付类型
    /// </summary>
    public Purchaser.PurchaserType curPurchaserType = Purchaser.PurchaserType.ANYSDK;

    /// <summary>
    /// 是否是手机品牌
    /// </summary>
    public bool isBrand = true;

    /// <summary>
    /// 渠道类型
    /// </summary>
    public QUDAO curQudao = QUDAO._4399;

    public SettingManager.LanguageType languageType;

    static UserConfig inst;
    /// <summary>
    /// Returns the instance set in Awake; callers that run before that Awake get null.
    /// </summary>
    public static UserConfig GetInst()
    {
        return inst;
    }

    void Awake()
    {
        inst = this;
    }

    // Use this for initialization
    void Start()
    {
        AppLogger.init("YOUR_APP_KEY", curQudao.ToString());
    }

    // Update is called once per frame
    void Update()
    {

    }
}
