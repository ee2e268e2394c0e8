/*
 * Maps a row of the Duihuanma Bmob table, which holds a code string, a coin count and a flag.
 * readFields fills the properties from a Bmob input, and write puts them back under the same three
 * keys.
 */
using UnityEngine;

/// <summary>
/// 保存兑换码
/// </summary>
public class Duihuanma : cn.bmob.io.BmobTable
{
    public const string TABLENAME = "Duihuanma";

    //兑换码
    public string duihuanma {
        get;
        set;
    }

    public cn.bmob.io.BmobInt coinCount {
        get;
        set;
    }

    public cn.bmob.io.BmobBoolean isGet {
        get;
        set;
    }

    public override void readFields(cn.bmob.io.BmobInput input)
    {
         duihuanma = input.getString ("duihuanma");
         coinCount = input.getInt ("coinCount");
         isGet = input.getBoolean ("isGet");
    }

    /// <summary>
    /// The all flag is not consulted, so every call writes all three fields.
    /// </summary>
    public override void write(cn.bmob.io.BmobOutput output, bool all)
    {
        output.Put("duihuanma", this.duihuanma);
        output.Put("coinCount", this.coinCount);
        output.Put("isGet", this.isGet);
    }

}
