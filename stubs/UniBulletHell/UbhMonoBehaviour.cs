// Uni Bullet Hell replacement (small working replacement): the base class of the bullet and shot scripts.
using UnityEngine;

public abstract class UbhMonoBehaviour : MonoBehaviour { }
