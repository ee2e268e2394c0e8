using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds inspector references for the boss health bar. It has no behaviour of its own.
/// </summary>
public class BossBlood : MonoBehaviour
{
    public GameObject nameTip;
    public RectTransform blue;
    public RectTransform red;
    public Text nameText;
    public Slider bossSlider;
    public RectTransform s_blue;
    public RectTransform s_red;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
