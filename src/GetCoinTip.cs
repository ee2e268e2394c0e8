using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Reward popup for coins or diamonds; curStoreType decides which UI name gets closed.
/// </summary>
public class GetCoinTip : GameInst<GetCoinTip>
{
    #region coin
    public List<Sprite> sprits;
    public Text getCoinCount;
    public int coinCount = 0;

    public Store.StoreType curStoreType = Store.StoreType.DIAMOND;
    #endregion
    // Use this for initialization
    void Start()
    {
        getCoinCount.text = coinCount.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        // The window is cached and reopened with a new amount, so the label follows it.
        getCoinCount.text = coinCount.ToString();


    }
    public void ClickCloseWiondow()
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1);
        // Any type other than COIN closes "GetDiamondTip".
        if (curStoreType == Store.StoreType.COIN)
            DataInst<UIManagerData>.Inst.CloseUI("GetCoinTip");
        else
            DataInst<UIManagerData>.Inst.CloseUI("GetDiamondTip");
    }
}
