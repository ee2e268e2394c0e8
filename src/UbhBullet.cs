/*
 * Moves one bullet each frame from a coroutine that Shot starts, timed by UbhTimer's delta time.
 * The bullet first faces angle. Each frame it then either homes toward a target, weaves on a sine
 * wave, or turns steadily by accelTurn. After that its speed grows by accelSpeed and it advances
 * along forward in XZ or up in XY. In XZ the angle is applied negated to Euler Y, and in XY it
 * goes unchanged to Z. _Shooting stops a second coroutine from starting, and OnDisable resets the
 * flag and the transform.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 弹幕
/// </summary>
public class UbhBullet : UbhMonoBehaviour {
    /// <summary>
    /// 射击中か
    /// </summary>
    public bool _Shooting { get; private set; }

    /// <summary>
    /// 更新
    /// </summary>
    void Update() {
    }

    /// <summary>
    /// OnDisable is the only shown place that clears _Shooting, so after one Shot the bullet
    /// ignores further Shot calls until it has been disabled.
    /// </summary>
    void OnDisable() {
        StopAllCoroutines();
        // トランスフォーム初期化
        transform.ResetPosition();
        transform.ResetRotation();
        // フラグを戻しておく
        _Shooting = false;
    }

    /// <summary>
    /// 動き開始
    /// </summary>
    /// <param name="speed">速度</param>
    /// <param name="angle">angle</param>
    /// <param name="accelSpeed">加速速度</param>
    /// <param name="accelTurn">accel turn angle</param>
    /// <param name="homing">誘導するか</param>
    /// <param name="homingTarget">誘導ターゲット</param>
    /// <param name="homingAngleSpeed">誘導の角度速度</param>
    /// <param name="wave">wave moving</param>
    /// <param name="waveSpeed">wave speed</param>
    /// <param name="waveRangeSize">wave range size</param>
    /// <param name="pauseAndResume">一時停止するか</param>
    /// <param name="pauseTime">移動開始から何秒後に一時停止するか</param>
    /// <param name="resumeTime">移動開始から何秒後に再開するか</param>
    /// <param name="axisMove">XZ or XY</param>
    public void Shot(
        float speed,
        float angle,
        float accelSpeed,
        float accelTurn,
        bool homing,
        Transform homingTarget,
        float homingAngleSpeed,
        bool wave,
        float waveSpeed,
        float waveRangeSize,
        bool pauseAndResume,
        float pauseTime,
        float resumeTime,
        UbhUtil.AXIS axisMove) {
        // すでにMoveCoroutine()が実行されている場合は何もしない
        if(_Shooting) return;
        _Shooting = true;
        StartCoroutine(MoveCoroutine(
            speed,
            angle,
            accelSpeed,
            accelTurn,
            homing,
            homingTarget,
            homingAngleSpeed,
            wave,
            waveSpeed,
            waveRangeSize,
            pauseAndResume,
            pauseTime,
            resumeTime,
            axisMove));
    }

    /// <summary>
    /// 移動
    /// </summary>
    /// <param name="speed">速度</param>
    /// <param name="angle">angle</param>
    /// <param name="accelSpeed">加速速度</param>
    /// <param name="accelTurn">accel turn angle</param>
    /// <param name="homing">誘導するか</param>
    /// <param name="homingTarget">誘導ターゲット</param>
    /// <param name="homingAngleSpeed">誘導の角度速度</param>
    /// <param name="wave">wave moving</param>
    /// <param name="waveSpeed">wave speed</param>
    /// <param name="waveRangeSize">wave range size</param>
    /// <param name="pauseAndResume">一時停止するか</param>
    /// <param name="pauseTime">移動開始から何秒後に一時停止するか</param>
    /// <param name="resumeTime">移動開始から何秒後に再開するか</param>
    /// <param name="axisMove">XZ or XY</param>
    IEnumerator MoveCoroutine(
        float speed,
        float angle,
        float accelSpeed,
        float accelTurn,
        bool homing,
        Transform homingTarget,
        float homingAngleSpeed,
        bool wave,
        float waveSpeed,
        float waveRangeSize,
        bool pauseAndResume,
        float pauseTime,
        float resumeTime,
        UbhUtil.AXIS axisMove) {
        // XZ:TopView
        if(axisMove == UbhUtil.AXIS.X_AND_Z) {
            transform.SetEulerAnglesY(-angle);
        }
        // XY:SideView
        else {
            transform.SetEulerAnglesZ(angle);
        }

        // 毎フレームごとに+1していく変数(無限に足していくと最終的に値がオーバーフローで0になった時、Time.timeのように値が飛ぶ為不採用)
        float selfFrameCnt = 0f;
        // 自分で計算していくタイムカウンター
        float selfTimeCount = 0f;
        // The loop never exits by itself; it ends through StopAllCoroutines in OnDisable or when
        // the object is deactivated or destroyed.
        while(true) {
            // 誘導する場合
            if(homing) {
                // 誘導ターゲットがいる場合
                if(homingTarget != null && 0f < homingAngleSpeed) {
                    // targetに向く為の角度を取得
                    float targetAngle = UbhUtil.GetAngleFromTwoPosition(transform, homingTarget, axisMove);
                    // 現在の角度を取得
                    float currentAngle = 0.0f;
                    if(axisMove == UbhUtil.AXIS.X_AND_Z) {
                        currentAngle = -transform.eulerAngles.y;
                    }else {
                        currentAngle = transform.eulerAngles.z;
                    }
                    // 現在の角度からターゲットの角度へhomingAngleSpeedの分だけ近づいた角度を求める
                    float nextAngle = Mathf.MoveTowardsAngle(currentAngle, targetAngle, UbhTimer.Instance.DeltaTime * homingAngleSpeed);
                    // 角度をセット
                    if(axisMove == UbhUtil.AXIS.X_AND_Z) {
                        transform.SetEulerAnglesY(-nextAngle);
                    } else {
                        transform.SetEulerAnglesZ(nextAngle);
                    }
                }
            }
            // wave
            else if(wave) {
                // カーブを書くように曲がる
                angle += accelTurn * UbhTimer.Instance.DeltaTime;
                // 角度を更新して往復するように
                if(0f < waveSpeed && 0f < waveRangeSize) {
                    // The sine swings ±waveRangeSize/2 around the drifting base angle; with
                    // waveSpeed 10 the phase grows 0.1 per frame, so one cycle takes about 63
                    // frames regardless of frame time.
                    float nextAngle = (angle) + (waveRangeSize / 2f) * Mathf.Sin(selfFrameCnt * waveSpeed / 100f);
                    // 角度をセット
                    if(axisMove == UbhUtil.AXIS.X_AND_Z) {
                        transform.SetEulerAnglesY(-nextAngle);
                    } else {
                        transform.SetEulerAnglesZ(nextAngle);
                    }
                }
                // フレームカウンターを進める
                selfFrameCnt += 1;
            }
            // 誘導しない場合は指定方向にaccelTurn度ずつ曲がる
            else {
                // This turn adds to the current rotation every frame, e.g. accelTurn 90 bends the
                // path a quarter circle per second.
                float addAngle = accelTurn * UbhTimer.Instance.DeltaTime;
                if(axisMove == UbhUtil.AXIS.X_AND_Z) {
                    transform.AddEulerAnglesY(-addAngle);
                } else {
                    transform.AddEulerAnglesZ(addAngle);
                }
            }

            // 速度演算
            speed = speed + accelSpeed * UbhTimer.Instance.DeltaTime;

            if(axisMove == UbhUtil.AXIS.X_AND_Z) {
                transform.position += transform.forward.normalized * speed * UbhTimer.Instance.DeltaTime;
            } else {
                transform.position += transform.up.normalized * speed * UbhTimer.Instance.DeltaTime;
            }
            yield return 0;

            // 経過時間を進める
            selfTimeCount += UbhTimer.Instance.DeltaTime;

            // ポーズを行うかどうか
            if(pauseAndResume && 0 <= pauseTime && pauseTime < resumeTime) {
                // 一時停止する時間の場合は止まるのを保証するために一時停止する時間が来るまで一旦待つ
                while(pauseTime <= selfTimeCount && selfTimeCount < resumeTime) {
                    yield return 0;
                    selfTimeCount += UbhTimer.Instance.DeltaTime;
                }
            }
        }
    }

}
