/// <summary>
/// A creator VIP pack as the server sends it: evj its id, evl its name, evo its price and evu its
/// rewards.
/// </summary>
public class VipPack
{
    public int evj;
    public string evl;
    public int evo;
    public RewardItemData[] evu;
}
