/*
 * Extension helpers: a string.Format shorthand, float-to-int truncation toward zero (2.9 → 2, -2.9
 * → -2), and null checks that run callbacks.
 */
using System;
using UnityEngine;
public static class TTOFormatHelper
{
    public static string TTOFormat( this string _str, params object[] values)
    {
        return string.Format(_str, values);
    }

    public static int ToInt(this float _float)
    {
        return (int)_float;
    }

    /// <summary>
    /// 判断传入的对象是不是null
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="_obj"></param>
    /// <param name="_failAction"></param>
    public static void IsNull<T>(this T _obj,Action _failAction) where T: class
    {
       
        // The generic version compares references, not Unity's overloaded equality. It needs a
        // non-null _failAction when _obj is null.
        if (_obj==null)
        {
            Debug.Log("传入的引用类型为null");
            _failAction();
        }
        else
            Debug.Log("传入的引用类型为nonull");
    }
    public static void IsNull( this GameObject _obj,Action _SuccAction,Action _failAction)
    {
        // This uses UnityEngine.Object's overloaded !=, so a destroyed GameObject counts as null.
        // Null callbacks are skipped.
        if (_obj != null)
        {
            if (_SuccAction!=null)
            {
                _SuccAction();
            }
        }
        else
        {
            if (_failAction!=null)
            {
                _failAction();
            }
        }
    }

}
