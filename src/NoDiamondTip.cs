using UnityEngine;

public class NoDiamondTip : GameInst<NoDiamondTip>
{
	public GiftAddCounter giftAddCount;
	/// <summary>
	/// The static GetInst below returns this field, which is set by the most recent Awake.
	/// </summary>
	private static NoDiamondTip inst;
	public int needCoin;
	public UnityEngine.UI.Text haveCoinText;
	public GameObject buyCoinButton;
    public Store.StoreType curStoreType = Store.StoreType.DIAMOND;
	private Transform UIManager;

	public static NoDiamondTip GetInst()
	{
		return inst;
	}

	void Awake()
	{
		inst = this;
	}

	// Use this for initialization
	void Start ( )
    {
        Init();
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// 点击确认
    /// </summary>
    public void ClickOK()
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1);

        // An already open Store is reused and switched to curStoreType's page. Otherwise a new
        // Store opens on curStoreType. The open tip is closed under its own name.
        DestroyWindow();
        if (DataInst<UIManagerData>.Inst.IsOpen("Store"))
        {
            DataInst<UIManagerData>.Inst.GetOpenWin("Store").GetComponent<Store>().SetStore(curStoreType);

        }
        else
        {
            DataInst<UIManagerData>.Inst.ShowUIPushStack("Store", true).GetComponent<Store>().SetStore(curStoreType);
        }
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void Init()
    {
		if (curStoreType == Store.StoreType.COIN) {

			// Shows the shortfall. needCoin 500 with 320 held shows 180; it goes negative if
			// enough is already held.
			haveCoinText.text = (needCoin - UserInfo.GetInst().myCoin).ToString();

		} else if (curStoreType == Store.StoreType.DIAMOND) {

			haveCoinText.text = (needCoin - UserInfo.GetInst().myDiamond).ToString();
		}
			

		// Uses MainUIManager in the menu and GameUIManager otherwise.
		if (GameInst<MainUIManager>.GetInst () != null) {
			UIManager = GameInst<MainUIManager>.GetInst().transform;
		} else {
			UIManager = GameInst<GameUIManager>.GetInst().transform;
		}

        if (!UserInfo.GetInst().IsBuyCoin() && buyCoinButton!=null)
        {
			buyCoinButton.SetActive (false);
        }
    }
    
    /// <summary>
    /// 销毁窗口
    /// </summary>
    public void DestroyWindow()
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1);
		// The coin variant is closed under the name "NoCoinTip", so this script also serves that
		// window.
		if (this.curStoreType == Store.StoreType.COIN) {

			DataInst<UIManagerData>.Inst.CloseUI("NoCoinTip");

		} else {

			DataInst<UIManagerData>.Inst.CloseUI("NoDiamondTip");
		}
    }
}
