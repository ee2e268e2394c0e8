using UnityEngine;
using UnityEngine.UI;

public class LifeTip : MonoBehaviour
{
	// Use this for initialization
	void Start ()
            {
            }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
    /// <summary>
    /// 点击购买生命
    /// </summary>
    public void ClickBuyLife()
    {
        // Pushes the Store panel onto the UI stack and switches it to the life tab.
        DataInst<UIManagerData>.Inst.ShowUIPushStack("Store", true).GetComponent<Store>().SetStore(Store.StoreType.LIFE);
    }

    public void ClickCloseWindow()
    {
        // The string must match the name this panel was opened under.
        DataInst<UIManagerData>.Inst.CloseUI("LifeTip");
    }
}
