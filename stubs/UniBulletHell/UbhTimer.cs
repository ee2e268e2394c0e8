// Uni Bullet Hell replacement (small working replacement): the bullets' clock, the engine's scaled frame time.
using UnityEngine;

public sealed class UbhTimer
{
    public static UbhTimer Instance { get; } = new UbhTimer();
    public float DeltaTime => Time.deltaTime;
}
