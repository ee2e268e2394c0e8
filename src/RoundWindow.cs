/*
 * Editor window for level rounds. Start adds a button for every prefab under Resources/EnemyBorn.
 * Clicking a button stores that prefab's EnemyLevelRound, highlights the button, replays the round
 * through QuickStart, and rebuilds the info panel with one EBREditUI per ebrs entry. A static
 * instance set in Awake lets EditUI and EnemyRoundEditUI reach the round row that is currently
 * selected. Another button shows or hides the group panel, and its label names the next action.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoundWindow : MonoBehaviour
{
    public Transform buttonsItemParent;
    public Transform infoItemsManager;
    private static RoundWindow inst;

    //编辑器修改队列组的脚本
    public EnemyRoundEditUI enemyRoundEditUI;
    //编辑器脚本
    public EnemyLevelRound enemyLevelRound;
    //当前选中的编辑组
    public Image seletButton;
    //编辑器刷新队列组的子面板
    public GameObject roundWindow;
    public InputField nameField;
    //记录是否显示队列编组
    private bool isShow = true;
    public static RoundWindow GetInst()
    {
        return inst;
    }

    private void Awake()
    {
        inst = this;
    }

    // Use this for initialization
    void Start()
    {
        // One button per level round prefab under EnemyBorn.
        foreach (GameObject mPrefab in Resources.LoadAll<GameObject>("EnemyBorn"))
        {
            Button button = Instantiate(Resources.Load<Button>("editButton"), buttonsItemParent, false);
            button.name = button.GetComponentInChildren<Text>().text = mPrefab.name;
            // Each lambda keeps the prefab and button from its own pass of the loop.
            button.onClick.AddListener(() => OnClickLevelButton(mPrefab, "EnemyBorn/" + mPrefab.name, button));
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    //点击修改对应的序列组
    private void OnClickLevelButton(GameObject mPrefab, string path, Button button)
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1);

        // This has to be set before Play, which calls QuickStart on it.
        enemyLevelRound = mPrefab.GetComponent<EnemyLevelRound>();
        //销毁掉原有界面
        for (var child = 0; child < infoItemsManager.childCount; child++)
        {
            // Destroy is deferred, so the loop sees a stable childCount and removes every old row.
            Destroy(infoItemsManager.GetChild(child).gameObject);
        }
        // Because Destroy is deferred, this logs the count from before the rows are removed.
        Debug.Log(infoItemsManager.childCount);

        //变更名称
        nameField.text = mPrefab.name;

        //按钮选中
        if (seletButton != null)
        {
            seletButton.color = Color.white;
        }
        seletButton = button.GetComponent<Image>();
        seletButton.color = Color.yellow;

        // EditGroup now holds the EnemyBornRound on this same prefab, so EditUI.SetName acts on
        // it.
        EditGroup.GetInst().enemyBornRound = mPrefab.GetComponent<EnemyBornRound>();

        //重播
        Play();

        // Each EBREditUI gets the entry, its index and the prefab, which its round rows later use
        // to write back into ebrs by index.
        for (int i = 0; i < mPrefab.GetComponent<EnemyLevelRound>().ebrs.Count; i++)
        {
            GameObject obj = Instantiate(Resources.Load("EBREdit")) as GameObject;
            obj.transform.SetParent(infoItemsManager, false);
            obj.GetComponent<EBREditUI>().ebr = mPrefab.GetComponent<EnemyLevelRound>().ebrs[i];
            obj.GetComponent<EBREditUI>().detal = enemyLevelRound.ebrs[i].detal;
            obj.GetComponent<EBREditUI>().roundObj = mPrefab;
            obj.GetComponent<EBREditUI>().ebrCount = i;
        }
    }

    //对队列预览窗口的显示
    public void ClickShowGroup(Text text)
    {
        isShow = !isShow;
        if (isShow)
        {
            text.text = "隐藏";
        }
        else
        {
            text.text = "显示";
        }
        roundWindow.SetActive(isShow);
    }

    /// <summary>
    /// 帧数页签中提供重播
    /// </summary>
    public void Play()
    {
        // QuickStart runs on the component of the loaded prefab, not on a copy in the scene.
        enemyLevelRound.QuickStart();

        //重置被选择物体的颜色
        if (EditUI.GetInst().roundSeletButton != null)
        {
            EditUI.GetInst().roundSeletButton.color = Color.white;
        }
    }
}
