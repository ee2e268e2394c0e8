using UnityEngine;

public class ChangeNameTip : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ClickOK()
    {
        // Reopens the settings window before destroying itself. MainUIManager must exist at this
        // point.
        GameInst<MainUIManager>.GetInst().ClickSettingWindow();
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1f);
        Destroy(gameObject);
    }
}
