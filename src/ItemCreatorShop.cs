using UnityEngine;

/// <summary>
/// One pack's row in the shop list. Its buy and info buttons hand the slot back to the shop.
/// </summary>
public class ItemCreatorShop : MonoBehaviour
{
    public tk2dTextMesh nameLabel;
    public tk2dTextMesh priceLabel;
    public GameObject buttonBuy;
    private int slot;
    private int packId;

    public void setPackCreator(int slot, int packId, string name, string price)
    {
        this.slot = slot;
        this.packId = packId;
        this.nameLabel.text = name;
        this.priceLabel.text = price;
    }

    public void setCanBuy(bool canBuy)
    {
        this.buttonBuy.SetActive(canBuy);
    }

    private void Buy()
    {
        GroupCreatorShop.Instance.BuyShopCreator(this.slot);
    }

    private void Info()
    {
        GroupCreatorShop.Instance.showInfoCreatorShop(this.slot, this.buttonBuy.activeSelf);
    }
}
