/*
 * Row for one EnemyBornRound slot inside an EBR entry of a level round. Clicking the row switches
 * EditUI to ROUND mode and makes this row RoundWindow's current target. The next group button
 * clicked in EditUI then calls ChangeEnemyBorn, which writes the chosen group into the level
 * prefab and relabels the row.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 给EnemRorund页签设置的组件  包含的按钮修改队列 以及按钮修改延迟时间
/// </summary>
public class EnemyRoundEditUI : MonoBehaviour
{
    public EnemyBornRound enemyBornRound;

    public Text groupName;

    public InputField delayInputField;

    public int ebrCount;

    public int groupCount;

    public float detal;

    public Button seletButton;

    public GameObject roundObj; 
  
    void Start()
    {
        groupName.text = enemyBornRound.gameObject.name;
    }

    void Update()
    {

    }

    //点击选择
    public void ClickSeletGroup()
    {
        EditUI.GetInst().curEditType = EditUI.EditType.ROUND;
        RoundWindow.GetInst().enemyRoundEditUI = this;
        // The button turns yellow here; RoundWindow.Play sets the image stored in EditUI back to
        // white.
        seletButton.GetComponent<Image>().color = Color.yellow;
        EditUI.GetInst().roundSeletButton = seletButton.GetComponent<Image>();
    }

    
    //设置延迟
    public void SetDelay(string mDelay)
    {
    }

    //改变传入的对象
    public void ChangeEnemyBorn(EnemyBornRound mEnemyBornRound)
    {
        // ebrCount and groupCount, set by EBREditUI, locate this slot in the level's ebrs list.
        roundObj.GetComponent<EnemyLevelRound>().ebrs[ebrCount].enemyBornRound[groupCount] = mEnemyBornRound;
        groupName.text = mEnemyBornRound.gameObject.name;
    }


}
