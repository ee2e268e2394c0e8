using System;
using UnityEngine;

namespace InitScriptName
{
    /// <summary>
    /// Holds the stamina (lives) on the menu's persistent object. Lifes is saved under the key
    /// "Lifes", the same key Store writes when stamina is bought.
    /// </summary>
    public class InitScript : MonoBehaviour
    {
        public static InitScript Instance;
        public static int Lifes;
        public static int CapOfLife = 5;
        public static DateTime DateOfExit;
        public static float RestGiftTimer;
        public static string timeForReps = "";

        void Awake()
        {
            Instance = this;
            Lifes = PlayerPrefs.GetInt("Lifes", CapOfLife);
        }

        /// <summary>
        /// Takes count lives and returns true when enough are held; otherwise opens the stamina
        /// tip and returns false.
        /// </summary>
        public bool SpendLife(int count)
        {
            if (Lifes >= count)
            {
                Lifes -= count;
                PlayerPrefs.SetInt("Lifes", Lifes);
                return true;
            }
            DataInst<UIManagerData>.Inst.OpenUI("LifeTip");
            return false;
        }
    }
}
