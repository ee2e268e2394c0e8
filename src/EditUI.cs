/*
 * Main editor window for enemy groups. Start adds a button for every group prefab. What a click
 * does depends on curEditType: in GROUP mode the prefab goes to EditGroup, it is replayed, and the
 * info panel is rebuilt with one EnemyBornEditUI row per spawn entry. In ROUND mode the prefab
 * goes to the round row selected in RoundWindow. A static instance set in Awake lets the other
 * editor scripts reach this window. The window also shows and hides its panels and offers a test
 * action that switches the hero to the sixth gun.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EditUI : MonoBehaviour
{

    /// <summary>
    /// The Assets/Resources/ prefix is cut off before Resources.LoadAll, so only the folder name
    /// reaches it; the full string goes into the path argument of the click handler.
    /// </summary>
    public static string effectPrefabPath = "Assets/Resources/EnemyGroup";

    private List<GameObject> prefabs = new List<GameObject>();

    public Transform infoItemsManager;

    public Transform buttonsItemParent;

    private static EditUI inst;

    /// <summary>
    /// Defaults to GROUP, the first enum member; ClickRound and EnemyRoundEditUI.ClickSeletGroup
    /// switch it to ROUND.
    /// </summary>
    public EditType curEditType;

    public GameObject groupWindow;

    public GameObject InfoWindow;

    public InputField nameField;

    //按钮选中
    public Image seletButton;
    public Image roundSeletButton;

    //判断是否显示还是隐藏列表组
    private bool isShow = true;

    //判断是否显示还是隐藏信息面板
    private bool isShowInfo = true;


    public enum EditType {
        GROUP,
        ROUND,
        SCENE
    };

    // Use this for initialization
    private void Start()
    {
        // One button per group prefab in the folder that effectPrefabPath names.
        foreach (GameObject mPrefab in Resources.LoadAll<GameObject>(effectPrefabPath.Substring("Assets/Resources/".Length)))
        {
            prefabs.Add(mPrefab);
            Button button = Instantiate(Resources.Load<Button>("editButton"), buttonsItemParent, false);
            // The button's name and its label both become the prefab name.
            button.name = button.GetComponentInChildren<Text>().text = mPrefab.name;
            // In C# 5 and later, foreach creates a new variable on each pass, so each lambda keeps
            // its own prefab and button.
            button.onClick.AddListener(() => OnClickLevelButton(mPrefab, effectPrefabPath + "/" + mPrefab.name, button));
        }
    }

    // Update is called once per frame
    private void Update()
    {

    }

    public static EditUI GetInst()
    {
        return inst;
    }

    private void Awake()
    {
        inst = this;
    }


    //修改组的名称
    public void SetName(string newName)
    {
        // Renames the GameObject of the group that EditGroup currently holds, which is the prefab
        // chosen by the last GROUP click.
        EditGroup.GetInst().enemyBornRound.gameObject.name = newName;
    }

    private void OnClickLevelButton(GameObject mPrefab, string path, Button button)
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1);
        // SCENE has no case, so in that mode a click only plays the sound.
        switch (curEditType)
        {
            case EditType.GROUP:
                //销毁掉原有界面
                for (var child = 0; child < infoItemsManager.childCount; child++)
                {
                    // Destroy is deferred to the end of the frame, so childCount stays the same
                    // while this loop runs and every old row is removed.
                    Destroy(infoItemsManager.GetChild(child).gameObject);
                }

                //变更名称
                nameField.text = mPrefab.name;

                //按钮选中
                if (seletButton != null)
                {
                    // Only one group button is yellow at a time, because the previous one is set
                    // back to white first.
                    seletButton.color = Color.white;
                }
                seletButton = button.GetComponent<Image>();
                seletButton.color = Color.yellow;

                // EditGroup must point at the new prefab before Play, which resets and starts that
                // group.
                EditGroup.GetInst().enemyBornRound = mPrefab.GetComponent<EnemyBornRound>();
                //重播
                Play();

                //编辑进入的信息渲染
                for (int i = 0; i < mPrefab.GetComponent<EnemyBornRound>().borns.Count; i++)
                {
                    GameObject obj = Instantiate(Resources.Load("enemyBornEdit")) as GameObject;
                    obj.transform.SetParent(infoItemsManager, false);
                    // Each row gets the entry from borns at the same index; EnemyBornEditUI.Start
                    // later fills its controls from it.
                    obj.GetComponent<EnemyBornEditUI>().enemyBorn = mPrefab.GetComponent<EnemyBornRound>().borns[i];
                }
                break;

            case EditType.ROUND:
                // The target row is RoundWindow.enemyRoundEditUI, which
                // EnemyRoundEditUI.ClickSeletGroup sets when a round row is clicked.
                RoundWindow.GetInst().enemyRoundEditUI.ChangeEnemyBorn(mPrefab.GetComponent<EnemyBornRound>());

                break;
        }
    }

    public void Play()
    {

        // Runs on each GROUP click after EditGroup has been updated, so it replays the newly
        // chosen group.
        EditGroup.GetInst().enemyBornRound.detal = 0;
        EditGroup.GetInst().enemyBornRound.SetStart();
    }

    public void Stop()
    {
        UserInfo.myPoolManager.DespawnAll();
    }


    public void SetInfo()
    {

    }

    //控制当前选项的列表面板的显示隐藏
    public void ClickShowGroup(Text text)
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1);
        // The label names the next action: it reads 隐藏 while the panel is visible and 显示 while it
        // is hidden.
        isShow = !isShow;
        if (isShow)
        {
            text.text = "隐藏";
        }
        else
        {
            text.text = "显示";
        }
        groupWindow.SetActive(isShow);
    }

    //控制当前选项的信息面板的显示隐藏
    public void ClickShowInfo(Text text)
    {
        // Same toggle as ClickShowGroup, applied to the info panel, but it plays no click sound.
        isShowInfo = !isShowInfo;
        if (isShowInfo)
        {
            text.text = "隐藏";
        }
        else
        {
            text.text = "显示";
        }
        InfoWindow.SetActive(isShowInfo);
    }


    public void ClickRound()
    {
        curEditType = EditType.ROUND;
    }


    //用于测试 直接升到最高级
    public void Max()
    {
        // Indexes 0 and 5 are used, so guns needs at least six entries.
        HeroCollider.GetInst().gunLv = 6;
        HeroCollider.GetInst().guns[5].GetComponent<FireParent>().createBulletTime = 0.3f;
        if (HeroCollider.GetInst().guns[5].GetComponent<FireParent>().createBulletTime <= 0.1f)
        {
            HeroCollider.GetInst().guns[5].GetComponent<FireParent>().createBulletTime = 0.1f;
        }
        HeroCollider.GetInst().guns[0].SetActive(false);
        HeroCollider.GetInst().guns[5].SetActive(true);
    }

}
