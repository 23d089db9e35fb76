/// <summary>
/// One reward of a pack: esp its type (1 item, 2 card, 3 god), eso its id (0 for a random one),
/// esq its count and ess the kind of a random card or god.
/// </summary>
public class RewardItemData
{
    public int esp;
    public int eso;
    public int esq;
    public int ess;
}
