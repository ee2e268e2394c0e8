/*
 * Shows the mission-complete tip and swaps in the Chinese sprites when the saved language is
 * Chinese. A left click or touch then moves the game to the summary mode.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 显示任务完成的界面
/// </summary>
public class CompleteTip : MonoBehaviour
{

    public Sprite missionCNSprite;

    public Sprite completeCNSprite;

    public Image missionImage;

    public Image completeImage;

    // Use this for initialization
    void Start()
    {
        string lang = PlayerPrefs.GetString(UserInfo.LANGUAGE);
        if (lang == UserInfo.CHINESE)
        {
            missionImage.sprite = missionCNSprite;
            completeImage.sprite = completeCNSprite;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // GetMouseButtonDown is true only on the frame the button goes down, so one click makes
        // one mode change.
        if (Input.GetMouseButtonDown(0))
        {
            GameInst<GameManager>.GetInst().SetGameMode(GameMode.SUMMARY);
        }
    }
}
