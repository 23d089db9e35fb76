/*
 * Builds a scrollable shop of VIP packs and a reward popup, and tracks which packs the player has
 * already bought. setVipPack parses a comma-separated list of bought pack ids. It then creates one
 * row per pack, which can be bought unless its id is in that list. Rows carry a 1-based index:
 * showInfoCreatorShop and BuyShopCreator store it in index, and BuyShopCreatorPopup and
 * buyCreatorSuccess reuse the stored value, so one of the first two must run before them.
 * setVipInfo fills the popup with reward slots laid out two per row under two optional titles.
 */
using System.Collections.Generic;
using UnityEngine;
using App;

public partial class GroupCreatorShop : MonoBehaviour
{
	/// <summary>
	/// Holds the last instance to run Awake.
	/// </summary>
	private static GroupCreatorShop ins;
    public static bool buyCreator;
    /// <summary>
    /// The selected pack's 1-based position, read as vipPacks[index - 1]; -1 after a successful
    /// purchase.
    /// </summary>
    public int index = -1;
    public tk2dUILayout ItemCreatorPrefab;
    public tk2dUIScrollableArea listCreator;
    private VipPack[] vipPacks;
	private string boughtCreatorList;
	/// <summary>
	/// Stays null until a non-empty bought list is parsed, and checkCreatorBuyedById treats null as
	/// nothing bought.
	/// </summary>
	private int[] boughtCreatorIds;
	private ItemCreatorShop[] creatorItems;
    public PopupReward popupReward;
    public GameObject buttonReceive;
    public tk2dTextMesh textHeader;
    public static bool buying = false;
    public tk2dUILayout vipItemRow;
    public tk2dUIScrollableArea list;
    public tk2dUILayout title1;
    public tk2dUILayout title2;
    

    public static GroupCreatorShop Instance
    {
        get
        {
			return ins;
        }
    }

    private void Awake()
    {
		// A newer instance destroys the older one's GameObject, so at most one shop stays
		// registered.
		if (ins != null)
		{
			Destroy(ins.gameObject);
		}
		ins = this;
    }

    public void setVipPack(VipPack[] vipPacks, string listCreatorBuy)
    {
		this.vipPacks = vipPacks;
		this.boughtCreatorList = listCreatorBuy;
		Debug.Log(string.Empty + this.boughtCreatorList);
		// Each entry must parse as an integer, e.g. "3,7" gives [3, 7]; an empty string skips
		// parsing.
		if (this.boughtCreatorList.Length > 0)
		{
			string[] ids = this.boughtCreatorList.Split(',');
			if (ids.Length > 0)
			{
				this.boughtCreatorIds = new int[ids.Length];
				for (int i = 0; i < this.boughtCreatorIds.Length; i++)
				{
					this.boughtCreatorIds[i] = int.Parse(ids[i]);
				}
			}
		}
		this.ClearListShop();
		this.creatorItems = new ItemCreatorShop[vipPacks.Length];
		for (int j = 0; j < vipPacks.Length; j++)
		{
			tk2dUILayout row = UnityEngine.Object.Instantiate(this.ItemCreatorPrefab) as tk2dUILayout;
			ItemCreatorShop item = row.GetComponent<ItemCreatorShop>();
			Vector3 position = item.transform.position;
			// Copies the list's z onto the row so the row sits at the list's depth.
			position.z = this.listCreator.transform.position.z;
			item.transform.position = position;
			// Passes j + 1 so the row reports a 1-based index, matching the index - 1 lookups
			// elsewhere.
			item.setPackCreator(j + 1, this.vipPacks[j].id, this.vipPacks[j].name, string.Empty + this.vipPacks[j].price);
			// The check returns true for packs not yet bought, so this value means "can buy".
			item.setCanBuy(this.checkCreatorBuyedById(this.vipPacks[j].id));
			this.listCreator.ContentLayoutContainer.AddLayoutAtIndex(row, tk2dUILayoutItem.FixedSizeLayoutItem(), this.listCreator.ContentLayoutContainer.ItemCount);
			row.gameObject.SetActive(true);
			this.creatorItems[j] = item;
		}
    }
    
    /// <summary>
    /// Returns false as soon as id matches a bought id and true otherwise, including when no list
    /// was parsed; with bought [3, 7], id 7 gives false and id 4 gives true.
    /// </summary>
    public bool checkCreatorBuyedById(int id)
    {
		if (this.boughtCreatorIds != null)
		{
			for (int i = 0; i < this.boughtCreatorIds.Length; i++)
			{
				if (id == this.boughtCreatorIds[i])
				{
					return false;
				}
			}
		}
		return true;
    }
    
 
	private void Start()
	{
	}
    
	private void Update()
	{
	}

    public void BuyShopCreator(int index)
    {
        this.index = index;
        LockScene.Instance.gameObject.SetActive(true);
		// index must be between 1 and vipPacks.Length for this lookup.
		AdPlaceholder.BuyVipPack(this.vipPacks[index - 1].id);
		GroupCreatorShop.buying = true;
		this.popupReward.gameObject.SetActive(false);
    }
    //buy from popup
    public void BuyShopCreatorPopup()
    {
        LockScene.Instance.gameObject.SetActive(true);
		// Uses the index stored by the last showInfoCreatorShop or BuyShopCreator call.
		AdPlaceholder.BuyVipPack(this.vipPacks[this.index - 1].id);
		GroupCreatorShop.buying = true;
		this.popupReward.gameObject.SetActive(false);
    }
    public void showInfoCreatorShop(int index,bool isCanBuy)
    {
		this.index = index;
		this.showVipPackRewardInfo(this.vipPacks[index - 1].name, this.vipPacks[index - 1].rewards, isCanBuy);
    }
    
	public void Close()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

    public void showVipPackRewardInfo(string nameVp, RewardItemData[] listItem, bool canBuy)
    {
        this.setVipInfo(nameVp, listItem, canBuy);
		this.popupReward.gameObject.SetActive(true);
    }
    
    public void setVipInfo(string name, RewardItemData[] listItem, bool canBuy)
    {
		// The receive button shows only while the pack can still be bought.
		this.buttonReceive.SetActive(canBuy);
		this.textHeader.text = LanguageManager.GetText("shopItemTextVipPack") + " " + name;
		this.clear();
		List<RewardItemData> firstGroup = new List<RewardItemData>();
		List<RewardItemData> secondGroup = new List<RewardItemData>();
		// Rewards whose count is -1 go to the first group under title1, and all others go to the
		// second group under title2.
		for (int i = 0; i < listItem.Length; i++)
		{
			if (listItem[i].count == -1)
			{
				firstGroup.Add(listItem[i]);
			}
			else
			{
				secondGroup.Add(listItem[i]);
			}
		}
		if (firstGroup.Count > 0)
		{
			// Moves the template itself before cloning it, so the clone inherits the list's z.
			Vector3 position = this.title1.transform.position;
			position.z = this.list.ContentLayoutContainer.transform.position.z;
			this.title1.transform.position = position;
			tk2dUILayout title = UnityEngine.Object.Instantiate(this.title1) as tk2dUILayout;
			this.list.ContentLayoutContainer.AddLayoutAtIndex(title, tk2dUILayoutItem.FixedSizeLayoutItem(), this.list.ContentLayoutContainer.ItemCount);
			title.gameObject.SetActive(true);
		}
		// Runs Count / 2 + 1 passes and the guard skips the extra one: 5 rewards give rows (0,1),
		// (2,3) and (4) with the second slot hidden, and for 4 rewards the third pass is skipped
		// because 4 is not less than 4.
		for (int j = 0; j < firstGroup.Count / 2 + 1; j++)
		{
			if (j * 2 < firstGroup.Count)
			{
				Vector3 position = this.vipItemRow.transform.position;
				position.z = this.list.ContentLayoutContainer.transform.position.z;
				this.vipItemRow.transform.position = position;
				tk2dUILayout row = UnityEngine.Object.Instantiate(this.vipItemRow) as tk2dUILayout;
				// The row template must hold at least two RewardInfoItem children, filled in the
				// order this call returns them.
				RewardInfoItem[] rewards = row.GetComponentsInChildren<RewardInfoItem>();
				this.setInfo(rewards[0], firstGroup[j * 2]);
				if (j * 2 + 1 < firstGroup.Count)
				{
					this.setInfo(rewards[1], firstGroup[j * 2 + 1]);
				}
				else
				{
					rewards[1].gameObject.SetActive(false);
				}
				this.list.ContentLayoutContainer.AddLayoutAtIndex(row, tk2dUILayoutItem.FixedSizeLayoutItem(), this.list.ContentLayoutContainer.ItemCount);
				row.gameObject.SetActive(true);
			}
		}
		if (secondGroup.Count > 0)
		{
			Vector3 position = this.title2.transform.position;
			position.z = this.list.ContentLayoutContainer.transform.position.z;
			this.title2.transform.position = position;
			tk2dUILayout title = UnityEngine.Object.Instantiate(this.title2) as tk2dUILayout;
			this.list.ContentLayoutContainer.AddLayoutAtIndex(title, tk2dUILayoutItem.FixedSizeLayoutItem(), this.list.ContentLayoutContainer.ItemCount);
			title.gameObject.SetActive(true);
		}
		// Same pairing as the first group.
		for (int k = 0; k < secondGroup.Count / 2 + 1; k++)
		{
			if (k * 2 < secondGroup.Count)
			{
				Vector3 position = this.vipItemRow.transform.position;
				position.z = this.list.ContentLayoutContainer.transform.position.z;
				this.vipItemRow.transform.position = position;
				tk2dUILayout row = UnityEngine.Object.Instantiate(this.vipItemRow) as tk2dUILayout;
				RewardInfoItem[] rewards = row.GetComponentsInChildren<RewardInfoItem>();
				this.setInfo(rewards[0], secondGroup[k * 2]);
				if (k * 2 + 1 < secondGroup.Count)
				{
					this.setInfo(rewards[1], secondGroup[k * 2 + 1]);
				}
				else
				{
					rewards[1].gameObject.SetActive(false);
				}
				this.list.ContentLayoutContainer.AddLayoutAtIndex(row, tk2dUILayoutItem.FixedSizeLayoutItem(), this.list.ContentLayoutContainer.ItemCount);
				row.gameObject.SetActive(true);
			}
		}
		// Remeasures after all rows are added and scrolls back to the start.
		this.list.ContentLength = this.list.MeasureContentLength();
		this.list.Value = 0f;
    }

  
    public void setInfo(RewardInfoItem rii, RewardItemData itemDes)
    {
        // Only types 1, 2 and 3 set anything, so any other type leaves the slot as it came from the
        // row template.
        switch (itemDes.type)
        {
            case 1:
				// Three ids get their own setters, and any other id is shown through the generic
				// id and count setter.
				switch (itemDes.id)
				{
				case 2020:
					rii.setGold(itemDes.count);
					break;
				case 2021:
					rii.setSilver(itemDes.count);
					break;
				case 2024:
					rii.setExp(itemDes.count);
					break;
				default:
					rii.setInfo(itemDes.id, itemDes.count);
					break;
				}
                break;
            case 2:
                // An id of 0 means a random card, shown using kind instead of a fixed id.
                if (itemDes.id == 0)
                {
                    rii.setCardRandom(itemDes.kind, itemDes.count);
                }
                else
                {
                    rii.setCard(itemDes.id, itemDes.count);
                }
                break;
            // Same split as type 2: id 0 shows a random entry by kind.
            case 3:
                if (itemDes.id == 0)
                {
                    rii.setGodRandom(itemDes.kind, itemDes.count);
                }
                else
                {
                    rii.setGod(itemDes.id, itemDes.count);
                }
                break;
        }
    }

	public void buyCreatorSuccess()
	{
		// Only the row at index - 1 is marked as bought; with index -1 no row changes.
		for (int i = 0; i < this.creatorItems.Length; i++)
		{
			if (this.index - 1 == i)
			{
				this.creatorItems[i].setCanBuy(false);
			}
		}
		GroupCreatorShop.buyCreator = true;
		// Persists the purchase flag across sessions, and Save writes it out at once.
		PlayerPrefs.SetInt("buyCreator", 1);
		PlayerPrefs.Save();
		this.index = -1;
	}
}
