using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 保存临时的出生信息
/// </summary>
public class BornInfo : MonoBehaviour
{

    /// <summary>
    /// This holds the row whose enemy, bullet or path picker is open, so the picker knows which row
    /// to update.
    /// </summary>
    public EnemyBornEditUI enemyBornEditUI;

    private static BornInfo inst;

    /// <summary>
    /// Returns the last instance that ran Awake, or null before any has.
    /// </summary>
    public static BornInfo GetInst()
    {
        return inst;
    }

    private void Awake()
    {
        inst = this;
    }

    // Use this for initialization
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {

    }

}
