using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 管理者显示的图片资源
/// </summary>
public class ImageItemsManager : MonoBehaviour
{
    /// <summary>
    /// The order of these values tells which kind of resource a picker shows.
    /// </summary>
    public enum ImageType
    {
        ENEMY,
        PATH,
        BULLET
    }
    /// <summary>
    /// This is the kind of resource this picker shows.
    /// </summary>
    public ImageType imageType;

    public Transform imageItemsParent;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
