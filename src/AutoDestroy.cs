using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Button handler: plays the click sound, then destroys this whole object.
    /// </summary>
    public void ClickDestroy()
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1f);
        Destroy(gameObject);
    }
}
