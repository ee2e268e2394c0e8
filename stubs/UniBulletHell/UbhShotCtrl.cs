// Uni Bullet Hell replacement (small working replacement): fires the shots of its list in turn, forever.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UbhShotCtrl : UbhMonoBehaviour
{
    [Serializable]
    public class ShotInfo
    {
        public UbhBaseShot _ShotObj;
        public float _AfterDelay;
    }

    public List<ShotInfo> _ShotList = new List<ShotInfo>();
    Coroutine shotRoutine;
    bool started;

    /// <summary>(Re)starts firing from the top of _ShotList. The first shot goes on the next frame, so
    /// calling ReStart twice in one frame fires once. Stops while the object is deactivated (a pause
    /// deactivates the pool) and starts again from the top when it is switched on again.</summary>
    public void ReStart()
    {
        StopCoroutine(shotRoutine);
        started = true;
        shotRoutine = gameObject.activeInHierarchy ? StartCoroutine(ShotRoutine()) : null;
    }

    void OnEnable()
    {
        if (started) shotRoutine = StartCoroutine(ShotRoutine());
    }

    IEnumerator ShotRoutine()
    {
        yield return null;
        while (true)
        {
            if (_ShotList.Count == 0) { yield return null; continue; }
            for (int i = 0; i < _ShotList.Count; i++)
            {
                ShotInfo info = _ShotList[i];
                if (info != null && info._ShotObj != null) info._ShotObj.Shot();
                float delay = info == null ? 0f : info._AfterDelay;
                // At least one frame between shots, so an all-zero list cannot spin within a frame.
                yield return delay > 0f ? new WaitForSeconds(delay) : null;
            }
        }
    }
}
