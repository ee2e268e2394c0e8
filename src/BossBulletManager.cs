/*
 * Keeps a list of boss shot-pattern names and turns it into live patterns on this object's
 * UbhShotCtrl, which is added if missing. For each name it spawns one object from
 * UserInfo.myPoolManager and queues it with bulletTypeDelay as its after-delay. Start plays
 * whatever names were set in the Inspector. AddBossBullet swaps the list for a single name,
 * despawning the controller's current patterns first.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public class BossBulletManager : GameInst<BossBulletManager>
{
	public List<string> bulletTypeList = new List<string>();

	[Header("boss子弹类型")] public string bossBulletType;

	private SpawnPool _PoolManager;


	[Header("子弹类型间隔")] public int bulletTypeDelay = 5;

	public SpawnPool SpawnPoolManager
	{
		get
		{
			if (_PoolManager == null)
			{
				// Created on first access only, under the pool name "bossBullet"; later reads
				// return the same pool.
				_PoolManager = PoolManager.Pools.Create("bossBullet");
			}

			return _PoolManager;
		}
	}

	void Start()
	{
		PlayBulletTypeList();
	}

	void Update()
	{
	}

	public void AddBossBullet(string _type)
	{
		Debug.Log("boss 子弹类型:" + _type);
		if (!string.IsNullOrEmpty(_type))
		{
			// Clearing before adding means every non-empty call leaves exactly one name in the
			// list.
			bulletTypeList.Clear();
			var _ubh = gameObject.GetComponent<UbhShotCtrl>();
			if (_ubh == null)
			{
				_ubh = gameObject.AddComponent<UbhShotCtrl>();
				AddBulletType(_type);
				AddBBT(_ubh);
			}
			else
			{
				// Old patterns go back to the pool and their entries are dropped, so they are not
				// queued again beside the new one.
				_ubh._ShotList.ForEach(s => UserInfo.myPoolManager.Despawn(s._ShotObj.transform));
				_ubh._ShotList.Clear();
				AddBulletType(_type);
				AddBBT(_ubh);
			}
		}
	}

	public void AddBulletType(string _type)
	{
		if (!bulletTypeList.Contains(_type))
		{
			bulletTypeList.Add(_type);
		}
	}

	public void PlayBulletTypeList()
	{
		var _ubh = gameObject.GetComponent<UbhShotCtrl>();
		if (_ubh == null)
		{
			_ubh = gameObject.AddComponent<UbhShotCtrl>();
			AddBBT(_ubh);
		}
		else
		{
			_ubh._ShotList.Clear();
			AddBBT(_ubh);
		}

		_ubh.ReStart();
	}

	private void AddBBT(UbhShotCtrl _ubh)
	{
		bulletTypeList.ForEach(s =>
		{
			// Each name is both the pool key and the last path segment, e.g. "A" is registered
			// with the path "BossBullet/ShotPattern/A".
			DataInst<ThreeToOneManager>.Inst.AddGameObjectPool(UserInfo.myPoolManager, s,
				"BossBullet/ShotPattern/" + s, 1);
			GameObject _obj = UserInfo.myPoolManager.Spawn(s).gameObject;
			_obj.SetActive(true);
			// Parented at local zero so the pattern fires from the boss's own position and moves
			// with it.
			_obj.transform.parent = transform;
			_obj.transform.localPosition = Vector3.zero;
			_ubh._ShotList.Add(new UbhShotCtrl.ShotInfo
				{_ShotObj = _obj.GetComponent<UbhBaseShot>(), _AfterDelay = bulletTypeDelay}
			);
		});
		_ubh.ReStart();
	}
}
