/*
 * Lazy singletons: GameInst<T> finds a loaded active component of type T with FindObjectOfType and
 * caches it. DataInst<T> builds a plain T with new T() on first use. Each closed generic type
 * keeps its own static field.
 */
using UnityEngine;

/// <summary>
/// 挂载到GameObject的GameInst
/// use: Beetle.Inst.Method()
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class GameInst<T> : MonoBehaviour where T : MonoBehaviour, new()
{
    static T _inst;
    public static T Inst
    {
        get
        {
            if (_inst == null)
            {
                // Stays null if no such object exists, so each later access searches the scene
                // again.
                _inst = FindObjectOfType(typeof(T)) as T;
            }
            return _inst;
        }
    }
    public static T GetInst()
    {
        if (_inst == null)
        {
            _inst = FindObjectOfType(typeof(T)) as T;
        }
        return _inst;
    }
}

/// <summary>
/// 挂载到Data的GameInst
/// use: Beetle.Inst.Method()
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class DataInst<T> where T : new()
{
    static T _inst;
    public static T Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new T();
            }
            return _inst;
        }
    }
}
