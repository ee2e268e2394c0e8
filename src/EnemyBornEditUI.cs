/*
 * Editor row for one EnemyBorn spawn entry. SetInit copies every field of the entry into the row's
 * inputs, toggles and dropdowns. Each Set method handles one control and writes the converted
 * value straight back into the same entry. The three Click…Button methods store this row in
 * BornInfo.enemyBornEditUI and open a picker panel. The picker then updates this row through that
 * shared reference, as ImageItem.ClickEnemy does with the chosen prefab and sprite.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 编辑出敌人出生EnemyBorn的类
/// </summary>
public class EnemyBornEditUI : MonoBehaviour
{
    /// <summary>
    /// EditUI sets this right after instantiating the row. Start runs later, so the entry is in
    /// place before SetInit reads it.
    /// </summary>
    [HideInInspector]
    public EnemyBorn enemyBorn;

    public InputField bornName; //名称

    public Image enemyImage;                       

    public Toggle isTurnToggle;         //是否转向

    public InputField enemySpeed;       //飞行速度

    public InputField enemyRotSpeed;       //旋转速度

    public InputField enemybornDis;     //出生方位距离

    public InputField enemybornDelay;   //出生后延迟时间

    public InputField enemybornLine;    //出生队列每行个数

    public InputField enemybornHorizontalSpacing;    //出生队列水平间距

    public InputField enemybornVerticalSpacing;    //出生队列垂直间距

    public InputField enemybornCount;   //出生数量

    public InputField targetX;          //击中时需要进入x偏移点

    public InputField targetY;          //击中时需要进入y偏移点

    public Toggle isShootToggle;        //是否能射击

    public InputField bulletDelay;      //子弹射击延迟

    public Dropdown enemyTypeDropDown;

    public Dropdown enemyBornDirectDropDown;

    public Dropdown enemyBornTypeDropDown;

    public Dropdown enemyFlyDirectTypeDropDown;

    public GameObject enemyImageManager;

    public GameObject bulletImageManager;

    public GameObject wayImageManager;

    void Start()
    {
        // SetInit runs before the pickers are found below, and it needs enemyBorn to be set first.
        SetInit();

        // The pickers are found by name under BornInfo, hidden or not.
        enemyImageManager = BornInfo.GetInst().transform.Find("EnemyImages").gameObject;

        bulletImageManager = BornInfo.GetInst().transform.Find("BulletImages").gameObject;

        wayImageManager = BornInfo.GetInst().transform.Find("PathImages").gameObject;

    }

    /// <summary>
    /// 在点击的时候对信息进行初始化
    /// </summary>
    public void SetInit()
    {
        bornName.text = enemyBorn.name;

        // The enemy prefab needs a SpriteRenderer, whose sprite is shown in the row.
        enemyImage.sprite = enemyBorn.enemyPrefab.GetComponent<SpriteRenderer>().sprite;

        isTurnToggle.isOn = enemyBorn.isTurn;

        enemySpeed.text = enemyBorn.enemySpeed.ToString();

        enemyRotSpeed.text = enemyBorn.rotSpeed.ToString();

        enemybornDis.text = enemyBorn.bornDis.ToString();

        enemybornDelay.text = enemyBorn.bornDelay.ToString();

        enemybornLine.text = enemyBorn.bornLine.ToString();

        enemybornHorizontalSpacing.text = enemyBorn.horizontalSpacing.ToString();

        enemybornVerticalSpacing.text = enemyBorn.verticalSpacing.ToString();

        enemybornCount.text = enemyBorn.count.ToString();

        targetX.text = enemyBorn.targetX.ToString();

        targetY.text = enemyBorn.targetY.ToString();

        isShootToggle.isOn =enemyBorn.isShoot;

        bulletDelay.text = enemyBorn.shootDelay.ToString();

        // Dropdown indexes map to enum members by numeric value, so each dropdown's options must
        // follow the order of its enum; option 2 is the member with value 2.
        enemyTypeDropDown.value = (int)enemyBorn.enemyType;

        enemyBornDirectDropDown.value = (int)enemyBorn.bornDirect;

        enemyBornTypeDropDown.value = (int)enemyBorn.bornType;

        enemyFlyDirectTypeDropDown.value = (int)enemyBorn.flyDirType;
    }



    void Update()
    {

    }

    //设置名字
    public void SetName(string newName)
    {
        enemyBorn.name = newName;
    }

    //修改游戏物体
    public void ClickChangeEnemyButton()
    {
        // Pickers read BornInfo.enemyBornEditUI to find the row to change, so this has to be set
        // before the panel opens; the most recently clicked row is the one updated.
        BornInfo.GetInst().enemyBornEditUI = this;
        enemyImageManager.SetActive(true);
    }

    //修改子弹
    public void ClickChangeBulletButton()
    {
        BornInfo.GetInst().enemyBornEditUI = this;
        bulletImageManager.SetActive(true);
    }

    //修改路径
    public void ClickChangePathButton()
    {
        BornInfo.GetInst().enemyBornEditUI = this;
        wayImageManager.SetActive(true);
    }

    //对所有选项的设置
    public void SetEnemyType()
    {
        // The dropdown index is cast directly to the enum, the reverse of the mapping in SetInit.
        enemyBorn.enemyType = (EnemyBorn.EnemyType)enemyTypeDropDown.value;
    }

    public void SetIsTurn(bool isturn)
    {
        enemyBorn.isTurn = isturn;
    }

    public void SetEnemySpeed(string speed)
    {
        // float.Parse throws FormatException on empty or non-numeric text and uses the current
        // culture, so the decimal separator follows the device locale; this applies to every
        // string setter below.
        enemyBorn.enemySpeed = float.Parse(speed);
    }
    public void SetRotSpeed(string speed)
    {
        enemyBorn.rotSpeed = float.Parse(speed);
    }

    public void SetEnemyBornDirect()
    {
        enemyBorn.bornDirect = (EnemyBorn.BornDirect)enemyBornDirectDropDown.value;

    }

    /// <summary>
    /// The float overload serves controls that pass a number; the string overload below parses
    /// text.
    /// </summary>
    public void SetOffset(float offset)
    {
        enemyBorn.bornDis = offset;
    }

    public void SetOffset(string offset)
    {
        enemyBorn.bornDis = float.Parse(offset);
    }

    public void SetEnemyBornType()
    {
        enemyBorn.bornType = (EnemyBorn.BornType)enemyBornTypeDropDown.value;
    }
    public void SetEnemyBornDelay(string delay)
    {
        enemyBorn.bornDelay = float.Parse(delay);
    }

    public void SetEnemyBornLine(string line)
    {
        // int.Parse rejects text with a fraction, so 3.5 throws instead of rounding.
        enemyBorn.bornLine = int.Parse(line);
    }

    public void SetEnemyHorizontalSpacing(string dis)
    {
        enemyBorn.horizontalSpacing = float.Parse(dis);
    }

    public void SetEnemyVerticalSpacing(string dis)
    {
        enemyBorn.verticalSpacing = float.Parse(dis);
    }

    public void SetCount(float count)
    {
        // The cast truncates toward zero, so 3.9 becomes 3.
        enemyBorn.count = (int)count;
    }

    public void SetCount(string count)
    {
        enemyBorn.count = int.Parse(count);
    }

    public void SetEnemyFlyDirect()
    {
        enemyBorn.flyDirType = (EnemyBorn.FlyDirType)enemyFlyDirectTypeDropDown.value;
    }

    public void SetTargetX(string dis)
    {
        enemyBorn.targetX = float.Parse(dis);
    }

    public void SetTargetY(string dis)
    {
        enemyBorn.targetY = float.Parse(dis);
    }

    public void SetIsShoot(bool isShoot)
    {
        enemyBorn.isShoot = isShoot;
    }

    public void SetBulletDelay(string delay)
    {
        enemyBorn.shootDelay = float.Parse(delay);
    }


}
