using UnityEngine;

/// <summary>
/// 关卡界面 - UP22 - 地面星光粒子
/// </summary>
public class LevelGroundMove : MonoBehaviour
{
    public float moveSpeed;
    public RectTransform levelTrans;
    private RectTransform rectTrans;

	// Use this for initialization
	void Start ()
    {
        rectTrans = GetComponent<RectTransform>();
	}
	
	// 根据上方关卡滑动距离和自己的移动系数，重新设置Y值
	void Update ()
    {
        // Follows the level list's vertical scroll scaled by moveSpeed, e.g. list y -200 with 0.5
        // gives -100; x is always 0.
        rectTrans.anchoredPosition = new Vector2(0f, levelTrans.anchoredPosition.y * moveSpeed);
	}
}
