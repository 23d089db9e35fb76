/// <summary>
/// A creator VIP pack as the server sends it: its id, name, price and rewards.
/// </summary>
public class VipPack
{
    public int id;
    public string name;
    public int price;
    public RewardItemData[] rewards;
}
