/// <summary>
/// One row of the war ranking: the hero's camp, name, level and points.
/// </summary>
public class RankEntry
{
    public int camp;
    public string HeroName;
    public int level;
    public int point;
}
