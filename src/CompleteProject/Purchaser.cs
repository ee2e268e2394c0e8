/*
 * Handles in-app purchase setup and the rewards granted after a payment. Awake stores the
 * component as a static instance returned by GetInst and, when the configured purchaser type is
 * BMOB, initializes the Android Java helper class. BuyCoinSuccess turns a package ID into a
 * diamond amount, credits UserInfo, shows the GetDiamondTip popup and saves today's date to
 * PlayerPrefs. The single-string OnPay_* and OnQuery_* methods have the shape of handlers that
 * Unity messages invoke by name. OnPay_OrderId forwards the order ID to the Java helper's query
 * call, and OnPay_Succeed credits coins according to androidPayID.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace CompleteProject
{
    public class Purchaser: MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so GetInst returns null until some Purchaser has awoken, and the most
        /// recently awoken one wins if several exist.
        /// </summary>
        private static Purchaser inst;

        /// <summary>
        /// Compared with UserConfig's curPurchaserType in Awake, where only BMOB leads to a native
        /// init call.
        /// </summary>
        public enum PurchaserType
        {
            NONE = 0,
            BMOB = 1,
            QUICK = 2,
            ANYSDK = 3,
            PCTEST = 4,
        } 
              

        /// <summary>
        /// Selects the coin reward in OnPay_Succeed: 1, 2 and 3 grant coins, while the default 0 or
        /// any other value grants nothing.
        /// </summary>
        public int androidPayID = 0;  //安卓支付ID
        public Text logText;      
        public int payID = 1;   //道具ID（iOS）

        /// <summary>
        /// Static, so these are shared by every Purchaser; all four start as empty strings here.
        /// </summary>
        public static string crystal10Product = "";
        public static string crystal150Product = "";
        public static string crystal500Product = "";
        public static string crystal2000Product = "";
        
        public static Purchaser GetInst()
        {
            return inst;
        }
        void Awake()
        {
            inst = this;

            if (UserConfig.GetInst().curPurchaserType == PurchaserType.BMOB)
            {
                AndroidJavaClass jo = new AndroidJavaClass("cn.bmob.pay.UnityHelper");
                jo.CallStatic("init", "YOUR_BMOB_APP_KEY");
            }
            else if (UserConfig.GetInst().curPurchaserType == PurchaserType.QUICK)
            {

            }
         
        }

        void Start()
        {
        }

        public void BuyLibao(int libaoID)
        {
            SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1);
            switch (libaoID)
            {
                case 1:
                break;
                case 2:
                break;
                case 3:
                break;
                case 4:
                break;
            }
        }

        /// <summary>
        /// Maps ID 1, 2, 3 and 4 to 10, 150, 500 and 2000 diamonds; for example, ID 3 adds 500 to
        /// myDiamond and shows 500 in the popup. Any other ID credits nothing and opens no popup,
        /// but the UI pop, the date save and the NoDiamondTip refresh below still run.
        /// </summary>
        public void BuyCoinSuccess(int ID)
        {
            int getCoinCount = 10;
            switch (ID)
            {
                case 1:
                    getCoinCount = 10;
                    UserInfo.GetInst().myDiamond += getCoinCount;
                    DataInst<UIManagerData>.Inst.OpenUI("GetDiamondTip").GetComponent<GetCoinTip>().coinCount = getCoinCount;
                    DataInst<UIManagerData>.Inst.OpenUI("GetDiamondTip").GetComponent<GetCoinTip>().getCoinCount.text = getCoinCount.ToString();
                    break;
                case 2:
                    getCoinCount = 150;
                    UserInfo.GetInst().myDiamond += getCoinCount;                    
                    DataInst<UIManagerData>.Inst.OpenUI("GetDiamondTip").GetComponent<GetCoinTip>().coinCount = getCoinCount;
                    DataInst<UIManagerData>.Inst.OpenUI("GetDiamondTip").GetComponent<GetCoinTip>().getCoinCount.text = getCoinCount.ToString();
                    break;
                case 3:
                    getCoinCount = 500;
                    UserInfo.GetInst().myDiamond += getCoinCount;                    
                    DataInst<UIManagerData>.Inst.OpenUI("GetDiamondTip").GetComponent<GetCoinTip>().coinCount = getCoinCount;
                    DataInst<UIManagerData>.Inst.OpenUI("GetDiamondTip").GetComponent<GetCoinTip>().getCoinCount.text = getCoinCount.ToString();
                    break;
                case 4:
                    getCoinCount = 2000;
                    UserInfo.GetInst().myDiamond += getCoinCount;
                    DataInst<UIManagerData>.Inst.OpenUI("GetDiamondTip").GetComponent<GetCoinTip>().coinCount = getCoinCount;
                    DataInst<UIManagerData>.Inst.OpenUI("GetDiamondTip").GetComponent<GetCoinTip>().getCoinCount.text = getCoinCount.ToString();
                    break;
            }
            // The top UI entry is popped only when a Store instance exists.
            if (Store.GetInst() != null)
            {
                DataInst<UIManagerData>.Inst.PopUI(string.Empty, false);
            }
            // Stores the local date of the purchase as three separate integers under UserInfo's
            // YEAR, MONTH and DAY keys.
            DateTime timeNow = System.DateTime.Now;
            PlayerPrefs.SetInt(UserInfo.YEAR, timeNow.Year);
            PlayerPrefs.SetInt(UserInfo.MONTH, timeNow.Month);
            PlayerPrefs.SetInt(UserInfo.DAY, timeNow.Day);


            // Re-runs Init on the NoDiamondTip instance when one exists, after the diamonds have
            // already been credited above.
            if (NoDiamondTip.GetInst() != null)
            {
                NoDiamondTip.GetInst().Init();
            }
        }

        private void OnPay_OrderId(string orderId)
        {
            print("OrderId = " + orderId);
            // Passes the order ID and the object name "Main Camera" to the helper's static query
            // method.
            AndroidJavaClass jo = new AndroidJavaClass("cn.bmob.pay.UnityHelper");
            jo.CallStatic("query", orderId, "Main Camera");
        }

        void OnPay_Succeed(string s)
        {
            print("Pay Succeed");
            // Credits myCoin, not myDiamond: ID 1 adds 5000, 2 adds 12000 and 3 adds 39990, while
            // other IDs add nothing.
            switch (androidPayID)
            {
                case 1:
                    UserInfo.GetInst().myCoin += 5000;
                    break;
                case 2:
                    UserInfo.GetInst().myCoin += 12000;
                    break;
                case 3:
                    UserInfo.GetInst().myCoin += 39990;
                    break;
            }
        }

        void OnPay_Fail(string reason)
        {
            print("Pay Fail, " + reason);
        }

        /// <summary>
        /// Only logs, so a successful query grants nothing by itself.
        /// </summary>
        void OnQuery_Succeed(string state)
        {
            print("Pay Succeed");
        }

        void OnQuery_Fail(string reason)
        {
            print("Pay Fail, " + reason);
        }        
    }
}
