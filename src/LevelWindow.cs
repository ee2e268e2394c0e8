using UnityEngine;
using UnityEngine.UI;

public class LevelWindow : MonoBehaviour
{
    public Text nameText;
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {

    }


    /// <summary>
    /// 点击关闭
    /// </summary>
    public void ClickClose()
    {
        // Only deactivates the window, so the object and its state stay for the next time it
        // opens.
        this.gameObject.SetActive(false);
    }
}
