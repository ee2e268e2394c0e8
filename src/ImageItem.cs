using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 当用户点击的时候通知父类做出响应
/// </summary>
public class ImageItem : MonoBehaviour
{
    public ImageItemsManager imageItemsManager;

    public GameObject enemy;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ClickEnemy()
    {
        // This sets the enemy prefab on whichever row last opened the picker.
        BornInfo.GetInst().enemyBornEditUI.enemyBorn.enemyPrefab = enemy;
        BornInfo.GetInst().enemyBornEditUI.enemyImage.sprite = enemy.GetComponent<SpriteRenderer>().sprite;
        // Hides the picker after a choice is made.
        imageItemsManager.gameObject.SetActive(false);
    }

    
}
