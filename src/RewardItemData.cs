/// <summary>
/// One reward of a pack: its type (1 item, 2 card, 3 god), its id (0 for a random one), its count
/// and the kind of a random card or god.
/// </summary>
public class RewardItemData
{
    public int type;
    public int id;
    public int count;
    public int kind;
}
