/*
 * Keeps a single persistent object for each GameObject name across scene loads. The first object
 * with a given name is registered and kept alive, and any later copy with the same name is
 * destroyed in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 特俗游戏物体 即使切场景也冲不回收
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour
{
    /// <summary>
    /// 提高从名字查类型的效率
    /// </summary>
    public static Dictionary<string, GameObject> s_instances =
    new Dictionary<string, GameObject>();

    void Awake()
    {
        if (s_instances.ContainsKey(gameObject.name))
        {
            DestroyImmediate(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        s_instances[gameObject.name] = gameObject;
    }

}
