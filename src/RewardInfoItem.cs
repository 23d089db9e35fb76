/*
 * Each setter turns a reward kind and id into a sprite name and passes it, with the count, to
 * show, which sets the icon and the count text. For example, setCard(12, 3) shows the sprite
 * card_12 with the text 3.
 */
using UnityEngine;

/// <summary>
/// One reward in the pack info popup: an icon sprite named for what it is, and the count.
/// </summary>
public class RewardInfoItem : MonoBehaviour
{
    public tk2dSprite icon;
    public tk2dTextMesh count;

    public void setGold(int count)
    {
        this.show("gold", count);
    }

    public void setSilver(int count)
    {
        this.show("silver", count);
    }

    public void setExp(int count)
    {
        this.show("exp", count);
    }

    public void setInfo(int itemId, int count)
    {
        this.show("item_" + itemId, count);
    }

    public void setCard(int cardId, int count)
    {
        this.show("card_" + cardId, count);
    }

    public void setCardRandom(int kind, int count)
    {
        this.show("card_random_" + kind, count);
    }

    public void setGod(int godId, int count)
    {
        this.show("god_" + godId, count);
    }

    public void setGodRandom(int kind, int count)
    {
        this.show("god_random_" + kind, count);
    }

    private void show(string sprite, int count)
    {
        this.icon.SetSprite(sprite);
        // Concatenating with the empty string turns the number into its decimal text, so 0 shows
        // as 0 and -5 as -5.
        this.count.text = string.Empty + count;
    }
}
