/*
 * Drives a daily sign-in panel. It first fetches the current time from a remote time service. It
 * then reads the saved sign-in count and last sign-in date for the chosen mode from PlayerPrefs
 * and sets each child of signItemParent to signed, signable today or locked. ADD mode resets only
 * after every item is signed and a new day arrives, while CONTINUE mode also resets when a day is
 * skipped. Clicking the signable item saves the new count and date, adds its reward to the
 * player's coins and opens a coin tip. The sign-in button stays disabled until a time lookup
 * succeeds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Sign : MonoBehaviour {

	public Text testText;
	public List<Sprite> getSprites;
    /// <summary>
    /// Reward per item, indexed by the item's position under signItemParent. The list for the
    /// active mode must have at least as many entries as there are items (12 for ADD, 7 for
    /// CONTINUE), or the loop in SetSign indexes past its end.
    /// </summary>
    List<int> addRewards = new List<int>() { 500, 700, 1000, 1500, 3000, 4000, 5000, 6000, 7000, 8000, 9000, 10000};
    List<int> continueRewards = new List<int>() { 500, 700, 1000, 1500, 3000, 4000, 5000 };

    //签到类型
    public enum SignType {
		ADD,
		CONTINUE
	}
	//签到类型
	public SignType signType;

	//签到Item
	List<Button> signItems;
	//签到Item
	public Transform signItemParent;

	//今天时间
	DateTime today;

	//签到日期
	DateTime signData;

	/// <summary>
	/// Number of items already signed in the current cycle, which is also the index of the next
	/// item to sign.
	/// </summary>
	int signNum;

    /// <summary>
    /// The reply is read as text: its first two characters are skipped and the rest is taken as
    /// milliseconds since the Unix epoch.
    /// </summary>
    const string ntpUrl = "http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1";   //香港时间

	WWW www;

	void Start () {
		// It is shown again only when SetSign finds an item that can be signed today.
		transform.GetChild(1).gameObject.SetActive(false);   //关闭奖励说明页面
		//每次打开窗口都从服务器获取时间
		GetComponent<Button>().interactable = false;   //将当前的按钮关闭，从服务器获取时间之后再将按钮打开
		// On success the coroutine re-enables the button through SetSign(string).
		StartCoroutine(GetHKTime());
	}

	//设置今天时间
	IEnumerator GetHKTime()
	{
		WWW www = new WWW(ntpUrl);
		yield return www;
		// An HTML page in place of the time is a failed lookup, as in GetDate.
		if (string.IsNullOrEmpty(www.error) && !www.text.Contains("<html>"))
		{
			// Parsed here only for the log below; SetSign(string) parses the same text again and
			// keeps the result as today.
			string strData = www.text.Substring(2);
			DateTime localUTCTime = DateTime.MinValue;  
			localUTCTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddMilliseconds(Convert.ToDouble(strData));
			
			SetSign(www.text);
			Debug.Log(localUTCTime);            
		}
		else
		{
			// An error or an HTML reply leaves the panel locked, and nothing retries from here.
			GetComponent<Button>().interactable = false;
		}
	}
    
	//设置签到按钮状态
	void SetSign(string _txt){

        Debug.Log("SET");
        // Example: if the part after the first two characters is 86400000, the result is the epoch
        // plus one day, shifted to the device's local time zone.
        string strData = _txt.Substring(2);
        DateTime localUTCTime = DateTime.MinValue;
        localUTCTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddMilliseconds(Convert.ToDouble(strData));
        today = localUTCTime;
        // The button is enabled as soon as the time is known, before the item states are set.
        GetComponent<Button>().interactable = true;
        
		if (signType == SignType.ADD)
		{
			//获得签到次数
			signNum = PlayerPrefs.GetInt(UserInfo.AddSignNum, 0);

			//获得签到时间
			signData = DateTime.Parse(PlayerPrefs.GetString(UserInfo.AddSignData,DateTime.MinValue.ToString()));

			//过一个月的情况（签到记录重置）
			if(signNum == signItemParent.GetChildCount() && !IsOneDay(today , signData)){
            // Deleting the keys and reading them again yields the defaults, count 0 and
            // DateTime.MinValue, so the new cycle starts at item 0. Example: with 12 items all
            // signed and the last one signed yesterday, the record resets. If the last one was
            // signed today, every item stays shown as signed.
            PlayerPrefs.DeleteKey(UserInfo.AddSignNum);
            PlayerPrefs.DeleteKey(UserInfo.AddSignData);
				signNum = PlayerPrefs.GetInt(UserInfo.AddSignNum, 0);         
			    signData = DateTime.Parse(PlayerPrefs.GetString(UserInfo.AddSignData,DateTime.MinValue.ToString()));
			}
		}
		else if(signType == SignType.CONTINUE)
		{
			//获得签到次数
			signNum = PlayerPrefs.GetInt(UserInfo.ContinueSignNum, 0);
            
			//获得签到时间
			signData = DateTime.Parse(PlayerPrefs.GetString(UserInfo.ContinueSignData, DateTime.MinValue.ToString()));
			//是否重新计算
			if (!IsOneDay(today , signData) && (!IsOneDay(today.AddDays(-1), signData) || signNum == signItemParent.GetChildCount())) {
            // Resets when the last sign-in was neither today nor yesterday, or when yesterday's
            // sign-in finished the last item. Example: with 3 of 7 signed and the last one
            // yesterday, the record is kept and item 3 becomes signable. If the last one was two
            // days ago, it resets to item 0.
            PlayerPrefs.DeleteKey(UserInfo.ContinueSignNum);
            PlayerPrefs.DeleteKey(UserInfo.ContinueSignData);
				signNum = PlayerPrefs.GetInt(UserInfo.ContinueSignNum, 0);
			    signData = DateTime.Parse(PlayerPrefs.GetString(UserInfo.ContinueSignData,DateTime.MinValue.ToString()));
			}
		}
		//设置签到状态
		for (int i = 0; i < signItemParent.GetChildCount(); i++) {
			// Every item uses the same child layout: 0 and 5 show the signed state, 1 the signable
			// state and 2 the not-signable state. Child 4 holds the reward text that
			// OnClickGetSignButton later parses.
			Button signItem = signItemParent.GetChild(i).GetComponent<Button>();
            if (signType == SignType.ADD)
            {
                signItem.transform.GetChild(4).GetComponent<Text>().text =  addRewards[i].ToString();
            } else if (signType == SignType.CONTINUE) {
                signItem.transform.GetChild(4).GetComponent<Text>().text = continueRewards[i].ToString();
            }
            
			if(i < signNum ){
				signItem.transform.GetChild(0).gameObject.SetActive(true);
				signItem.transform.GetChild(1).gameObject.SetActive(false);
				signItem.transform.GetChild(2).gameObject.SetActive(false);
                signItem.transform.GetChild(5).gameObject.SetActive(true);
			}else if(i == signNum){      //设置下一次要签到的按钮
                signItem.transform.GetChild(5).gameObject.SetActive(false);
                // At most one item is signable: the one at signNum, and only if the stored last
                // sign-in is not on the same calendar day as today.
                if (!IsOneDay(today, signData))
                {
					signItem.transform.GetChild(0).gameObject.SetActive(false);
					signItem.transform.GetChild(1).gameObject.SetActive(true);
					signItem.transform.GetChild(2).gameObject.SetActive(false);
                    signItem.transform.GetChild(5).gameObject.SetActive(false);
                    signItem.enabled = true;
					// signItem is declared inside the loop body, so each lambda captures its own
					// item.
					signItem.onClick.AddListener(() => OnClickGetSignButton(signItem.gameObject));
					// The reward description is shown only when a sign-in is available.
					transform.GetChild (1).gameObject.SetActive (true);
				}else {
					signItem.transform.GetChild(0).gameObject.SetActive(false);
					signItem.transform.GetChild(1).gameObject.SetActive(false);
					signItem.transform.GetChild(2).gameObject.SetActive(true);
                    signItem.transform.GetChild(5).gameObject.SetActive(false);
                }                
			}else{      //设置不能签到的按钮
                signItem.transform.GetChild(5).gameObject.SetActive(false);
				signItem.transform.GetChild(0).gameObject.SetActive(false);
				signItem.transform.GetChild(1).gameObject.SetActive(false);
				signItem.transform.GetChild(2).gameObject.SetActive(true);
			}
		}
	}
    //设置签到按钮状态
    void SetSign()
    {
        
        Debug.Log("SET");
        // Same steps as SetSign(string), but the reply text comes from the www field filled by
        // GetDate.
        string strData = www.text.Substring(2);
        DateTime localUTCTime = DateTime.MinValue;
        localUTCTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddMilliseconds(Convert.ToDouble(strData));
        today = localUTCTime;

        GetComponent<Button>().interactable = true;

        if (signType == SignType.ADD)
        {
            //获得签到次数
            signNum = PlayerPrefs.GetInt(UserInfo.AddSignNum, 0);

            //获得签到时间
            signData = DateTime.Parse(PlayerPrefs.GetString(UserInfo.AddSignData, DateTime.MinValue.ToString()));

            //过一个月的情况（签到记录重置）
            if (signNum == signItemParent.GetChildCount() && !IsOneDay(today, signData))
            {
                PlayerPrefs.DeleteKey(UserInfo.AddSignNum);
                PlayerPrefs.DeleteKey(UserInfo.AddSignData);
                signNum = PlayerPrefs.GetInt(UserInfo.AddSignNum, 0);
                signData = DateTime.Parse(PlayerPrefs.GetString(UserInfo.AddSignData, DateTime.MinValue.ToString()));
            }
        }
        else if (signType == SignType.CONTINUE)
        {
            //获得签到次数
            signNum = PlayerPrefs.GetInt(UserInfo.ContinueSignNum, 0);

            //获得签到时间
            signData = DateTime.Parse(PlayerPrefs.GetString(UserInfo.ContinueSignData, DateTime.MinValue.ToString()));
            //是否重新计算
            if (!IsOneDay(today, signData) && (!IsOneDay(today.AddDays(-1), signData) || signNum == signItemParent.GetChildCount())) {
                // Same reset rule as the CONTINUE branch of SetSign(string).
                PlayerPrefs.DeleteKey(UserInfo.ContinueSignNum);
                PlayerPrefs.DeleteKey(UserInfo.ContinueSignData);
                signNum = PlayerPrefs.GetInt(UserInfo.ContinueSignNum, 0);
                signData = DateTime.Parse(PlayerPrefs.GetString(UserInfo.ContinueSignData, DateTime.MinValue.ToString()));
            }
        }
        //设置签到状态
        for (int i = 0; i < signItemParent.GetChildCount(); i++)
        {
            Button signItem = signItemParent.GetChild(i).GetComponent<Button>();
            if (signType == SignType.ADD)
            {
                signItem.transform.GetChild(4).GetComponent<Text>().text = addRewards[i].ToString();
            }
            else if (signType == SignType.CONTINUE)
            {
                signItem.transform.GetChild(4).GetComponent<Text>().text = continueRewards[i].ToString();
            }

            if (i < signNum)
            {
                signItem.transform.GetChild(0).gameObject.SetActive(true);
                signItem.transform.GetChild(1).gameObject.SetActive(false);
                signItem.transform.GetChild(2).gameObject.SetActive(false);
                signItem.transform.GetChild(5).gameObject.SetActive(true);
            }
            else if (i == signNum)
            {      //设置下一次要签到的按钮
                signItem.transform.GetChild(5).gameObject.SetActive(false);
                if (!IsOneDay(today, signData))
                {
                    signItem.transform.GetChild(0).gameObject.SetActive(false);
                    signItem.transform.GetChild(1).gameObject.SetActive(true);
                    signItem.transform.GetChild(2).gameObject.SetActive(false);
                    signItem.transform.GetChild(5).gameObject.SetActive(false);
                    signItem.enabled = true;
                    signItem.onClick.AddListener(() => OnClickGetSignButton(signItem.gameObject));
                    transform.GetChild(1).gameObject.SetActive(true);
                }
                else
                {
                    signItem.transform.GetChild(0).gameObject.SetActive(false);
                    signItem.transform.GetChild(1).gameObject.SetActive(false);
                    signItem.transform.GetChild(2).gameObject.SetActive(true);
                    signItem.transform.GetChild(5).gameObject.SetActive(false);
                }
            }
            else
            {      //设置不能签到的按钮
                signItem.transform.GetChild(5).gameObject.SetActive(false);
                signItem.transform.GetChild(0).gameObject.SetActive(false);
                signItem.transform.GetChild(1).gameObject.SetActive(false);
                signItem.transform.GetChild(2).gameObject.SetActive(true);
            }
        }

    }

    IEnumerator GetDate() {
        www = new WWW(ntpUrl);
        yield return www;
        Debug.Log(www.text);
        if (www.text.Contains("<html>"))
        {
            // The field is cleared before the retry, so SetSign() only reads a non-HTML reply.
            www = null;
            StartCoroutine(GetDate());
        }
        else {
            SetSign();
        }
    }

    void Update(){
	}

	/// <summary>
	/// Compares calendar dates only and ignores the time of day, so DateTime.MinValue never matches
	/// a real today and an empty record counts as not signed today.
	/// </summary>
	bool IsOneDay(DateTime t1,DateTime t2){
		if (t1.Year == t2.Year && t1.Month == t2.Month && t1.Day == t2.Day)
			return true;
		else
			return false;
	}

	//签到对应的点击方法
	void OnClickGetSignButton(GameObject obj){
		// signNum and signData change together and are saved under the active mode's keys, so the
		// next SetSign sees this item as signed today.
		signNum++;
		signData = today;
		if(signType == SignType.ADD){
			// Written with today.ToString() and read back with DateTime.Parse, both under the
			// current culture.
			PlayerPrefs.SetString (UserInfo.AddSignData, today.ToString());
			PlayerPrefs.SetInt (UserInfo.AddSignNum, signNum);
		}else if(signType == SignType.CONTINUE){
			PlayerPrefs.SetString (UserInfo.ContinueSignData, today.ToString());
			PlayerPrefs.SetInt (UserInfo.ContinueSignNum, signNum);
		}
		obj.transform.GetChild (0).gameObject.SetActive (true);
		obj.transform.GetChild (1).gameObject.SetActive (false);
		obj.transform.GetChild (2).gameObject.SetActive (false);
        obj.transform.GetChild(5).gameObject.SetActive(true);
        // Disabling the Button component blocks a second claim until SetSign runs again.
        obj.GetComponent<Button>().enabled = false;

        // The reward is taken from the item's text, so that text must stay a plain integer as
        // SetSign writes it.
        UserInfo.GetInst().myCoin += int.Parse(obj.transform.GetChild(4).GetComponent<Text>().text);

        DataInst<UIManagerData>.Inst.OpenUI("GetCoinTip").GetComponent<GetCoinTip>().coinCount = int.Parse(obj.transform.GetChild(4).GetComponent<Text>().text);

        // Hides the reward description again now that today's sign-in is used.
        transform.GetChild(1).gameObject.SetActive(false);
	}

	/// <summary>
	/// Hides whatever object is passed in and leaves this panel's sign-in state unchanged.
	/// </summary>
	public void CloseWindow(GameObject window){
		window.SetActive (false);
	}
}
