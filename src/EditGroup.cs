using UnityEngine;

//用于编辑组的类
public class EditGroup : MonoBehaviour
{
	public EnemyBornRound enemyBornRound;

	private static EditGroup inst;

	private float times = 0;

	//艘飞机出场的延迟
	public float delay = 1f;

	/// <summary>
	/// Returns the last instance that ran Awake; the editor windows use it to choose which group
	/// plays.
	/// </summary>
	public static EditGroup GetInst ()
	{
		return inst;
	}

	private void Awake ()
	{
		inst = this;
	}

	// Use this for initialization
	private void Start ()
	{
		// EditUI's instance has to exist before this Start runs.
		EditUI.GetInst ().nameField.text = enemyBornRound.gameObject.name;

	}

	// Update is called once per frame
	private void Update ()
	{

	}


}
