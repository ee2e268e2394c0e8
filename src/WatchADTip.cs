/*
 * Ad-offer popup: watching plays a rewarded ad and closes the popup only while GiftAddCounter has
 * gifts left, and closing plays a click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class WatchADTip : MonoBehaviour 
{
	void Start () 
	{
	
	}

	void Update () {
	
	}

    public void ClickWatchAD()
    {
        if (GiftAddCounter.GetInst().getGiftCount>0)
        {
            GameInst<AdsTest>.GetInst().ShowRewardedAd();
            Destroy(gameObject);
        }
    }

    public void ClickCloseWindow()
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1f);
        Destroy(gameObject);
    }
}
