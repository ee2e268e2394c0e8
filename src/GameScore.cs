/*
 * Maps a leaderboard row of the Bmob table named by TABLENAME onto properties. readFields copies
 * the stored columns in after the base fields, and write puts them out in the same way.
 */
using cn.bmob.io;
public class GameScore : BmobTable
{
    public const string TABLENAME = "Commander";
    public string playerName { get; set; }
    public BmobInt score { get; set; }
    public BmobInt useAirplane { get; set; }
    public string useTime { get; set; }

    public override void readFields(BmobInput input)
    {
        base.readFields(input);
        // The column key is the lowercase "playername", which differs from the property name.
        this.playerName = input.getString("playername");
        this.score = input.getInt("score");
        this.useTime = input.getString("useTime");
    }

    public override void write(BmobOutput output, bool all)
    {
        base.write(output, all);
        output.Put("playername", this.playerName);
        output.Put("score", this.score);
        output.Put("useTime", this.useTime);
    }
}
