/*
 * Fires _BulletNum bullets at once from the shot's own position, spread evenly around a full
 * circle, all at _BulletSpeed with no homing or wave, then calls FinishedShot.
 */
using UnityEngine;

/// <summary>
/// 円を描いて撃つ
/// </summary>
[AddComponentMenu("UniBulletHell/Shot Pattern/Circle Shot")]
public class UbhCircleShot : UbhBaseShot {

    protected override void Awake() {
        // スーパークラスを呼ぶ
        base.Awake();
    }

    /// <summary>
    /// 撃つ
    /// </summary>
    public override void Shot() {
        // もし弾の数が0以下だったら
        if(_BulletNum <= 0 || _BulletSpeed <= 0f) {
            Debug.LogWarning("Cannot shot because BulletNum or BulletSpeed is not set.");
            return;
        }
        // 何度ずつ回って行くかを算出
        float addAngle = 360f / _BulletNum;

        for(int i = 0; i < _BulletNum; i++) {
            // 弾を取得 自分自身の位置をvector3に変換したものを入れる
            UbhBullet bullet = GetBullet(transform.position, transform.rotation, false);
            // 先に制御
            if (bullet == null) {break;}
            // angleを算出
            float angle = addAngle * i;
            ShotBullet(
                bullet, 
                _BulletSpeed, 
                angle, 
                false, 
                null, 
                0f, 
                false, 
                0f, 
                0f);
            // 自動で弾を非アクティブ化する際のコルーチンを起動する
            AutoReleaseBulletGameObject(bullet.gameObject);
        }
        // 発射終了
        FinishedShot();
    }

}
