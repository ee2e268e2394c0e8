// Uni Bullet Hell replacement (small working replacement): the base of shot patterns; hands out, fires and releases bullets.
// UbhBullet lives in src/ (the game's assembly) while this file may be built in the engine stand-in's
// assembly, so the bullet is reached by its type name: GetBullet answers dynamic (src assigns it to a
// UbhBullet variable) and ShotBullet takes any UbhMonoBehaviour and calls UbhBullet.Shot (14 arguments).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class UbhBaseShot : UbhMonoBehaviour
{
    static Type bulletType;

    public GameObject _BulletPrefab;
    public int _BulletNum = 10;
    public float _BulletSpeed = 2f;

    /// <summary>Every bullet this shot made; inactive ones are reused.</summary>
    readonly List<GameObject> bullets = new List<GameObject>();

    protected virtual void Awake() { }

    public abstract void Shot();

    Type BulletType => bulletType ??= GetType().Assembly.GetType("UbhBullet") ?? Loader.FindType("UbhBullet")
        ?? throw new InvalidOperationException("no UbhBullet class");

    /// <summary>A bullet at position/rotation, active, with its UbhBullet component (added if the prefab
    /// lacks one). Reuses one of this shot's released bullets unless forceInstantiate. Null if no prefab.</summary>
    protected dynamic GetBullet(Vector3 position, Quaternion rotation, bool forceInstantiate = false)
    {
        if (_BulletPrefab == null) { Debug.LogWarning("Cannot generate a bullet because BulletPrefab is not set."); return null; }
        bullets.RemoveAll(b => b == null);
        GameObject go = forceInstantiate ? null : bullets.Find(b => !b.activeSelf);
        if (go == null) bullets.Add(go = Instantiate(_BulletPrefab));
        // Placed after Instantiate: the stand-in's Instantiate(original, position, rotation) lets the
        // copied Transform fields overwrite the given position.
        go.transform.position = position;
        go.transform.rotation = rotation;
        Component bullet = go.GetComponent(BulletType) ?? go.AddComponent(BulletType);
        go.SetActive(true);
        return bullet;
    }

    /// <summary>Starts the bullet flying: no acceleration or turn, no pause, side view (X_AND_Y).</summary>
    protected void ShotBullet(UbhMonoBehaviour bullet, float speed, float angle, bool homing, Transform homingTarget,
        float homingAngleSpeed, bool wave, float waveSpeed, float waveRangeSize)
    {
        if (bullet == null) return;
        ((dynamic)bullet).Shot(speed, angle, 0f, 0f, homing, homingTarget, homingAngleSpeed, wave, waveSpeed, waveRangeSize,
            false, 0f, 0f, UbhUtil.AXIS.X_AND_Y);
    }

    /// <summary>Deactivates the bullet once it has left the main camera's view (before the game's own bullet
    /// script would hand it to a pool that never spawned it). The watch runs on the bullet itself, so it goes on
    /// if this shot is switched off; if this shot is gone, the bullet is destroyed.</summary>
    protected void AutoReleaseBulletGameObject(GameObject goBullet)
    {
        if (goBullet == null || !goBullet.activeInHierarchy) return;
        if (goBullet.GetComponent(BulletType) is MonoBehaviour host) host.StartCoroutine(ReleaseOutOfView(goBullet));
    }

    IEnumerator ReleaseOutOfView(GameObject goBullet)
    {
        while (InView(goBullet.transform.position)) yield return null;
        if (this == null) Destroy(goBullet); else goBullet.SetActive(false);
    }

    static bool InView(Vector3 p)
    {
        Camera cam = Camera.main;
        if (cam == null) return p.sqrMagnitude < 40f * 40f;
        Vector3 s = cam.WorldToScreenPoint(p);
        return s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height;
    }

    /// <summary>End of a volley. Nothing waits on it here.</summary>
    protected void FinishedShot() { }

    void OnDestroy()
    {
        foreach (var b in bullets) if (b != null && !b.activeSelf) Destroy(b);
    }
}
