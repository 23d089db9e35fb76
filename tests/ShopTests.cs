/*
 * Exercises the creator shop screen by opening it through Play, feeding it pack lists and commands
 * as text, and reading back the item widgets, the reward popup rows and the requests sent. Every
 * test starts from the shared Packs JSON. Items and Rows read the current children in hierarchy
 * order, so they reflect whatever the last command built. Static flags on GroupCreatorShop keep
 * their values from one test to the next, so tests that check them reset them first.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Pack 11 holds three rewards with count -1 and two with positive counts, and the info test
    /// shows these grouped under title1 and title2. Pack 13 has no rewards at all.
    /// </summary>
    private const string Packs = "[{\"id\":11,\"name\":\"Bạc\",\"price\":100,\"rewards\":["
        + "{\"type\":1,\"id\":2020,\"count\":-1},{\"type\":2,\"id\":0,\"count\":-1,\"kind\":3},{\"type\":3,\"id\":7,\"count\":-1},"
        + "{\"type\":1,\"id\":2021,\"count\":500},{\"type\":1,\"id\":2024,\"count\":200}]},"
        + "{\"id\":12,\"name\":\"Vàng\",\"price\":200,\"rewards\":[{\"type\":1,\"id\":55,\"count\":2}]},"
        + "{\"id\":13,\"name\":\"Kim Cương\",\"price\":300,\"rewards\":[]}]";

    /// <summary>
    /// xUnit builds a new instance of the class for each test, so every test gets a freshly opened
    /// shop.
    /// </summary>
    private readonly GroupCreatorShop shop = Play.Open<GroupCreatorShop>("GroupCreatorShop");

    private ItemCreatorShop[] Items
    {
        get { return shop.listCreator.ContentLayoutContainer.GetComponentsInChildren<ItemCreatorShop>(); }
    }

    /// <summary>
    /// Names of the info list's direct children. Instantiated prefabs carry Unity's "(Clone)"
    /// suffix, and the row assertions rely on it.
    /// </summary>
    private string[] Rows
    {
        get { return Enumerable.Range(0, shop.list.ContentLayoutContainer.transform.childCount).Select(i => shop.list.ContentLayoutContainer.transform.GetChild(i).name).ToArray(); }
    }

    [Fact]
    public void Opening_lists_each_pack_in_order_and_bought_packs_cannot_be_bought()
    {
        // The second argument is a comma-separated list of bought ids. Packs 11 and 13 lose their
        // buy button, so only the middle item stays buyable.
        Play.Run("setVipPack " + Packs + ", \"11,13\"");

        Assert.Equal(new[] { "Bạc", "Vàng", "Kim Cương" }, Items.Select(i => i.nameLabel.text));
        Assert.Equal(new[] { "100", "200", "300" }, Items.Select(i => i.priceLabel.text));
        Assert.Equal(new[] { false, true, false }, Items.Select(i => i.buttonBuy.activeSelf));
        Assert.Equal(3, shop.listCreator.ContentLayoutContainer.ItemCount);
    }

    [Fact]
    public void The_bought_list_may_be_empty_and_fails_on_an_empty_entry()
    {
        Play.Run("setVipPack " + Packs + ", \"\"");
        Assert.All(Items, i => Assert.True(i.buttonBuy.activeSelf));

        VipPack[] packs = { new VipPack { id = 3, name = "A", rewards = new RewardItemData[0] } };
        // An empty entry between commas is parsed rather than skipped, and parsing it raises
        // FormatException.
        Assert.Throws<FormatException>(() => shop.setVipPack(packs, "3,,5"));
    }

    [Fact]
    public void Opening_again_replaces_the_list()
    {
        Play.Run("setVipPack " + Packs + ", \"\"");
        // The second call must clear the first list: three items remain, not six, and only pack 12
        // now counts as bought.
        Play.Run("setVipPack " + Packs + ", \"12\"");

        Assert.Equal(3, Items.Length);
        Assert.Equal(new[] { true, false, true }, Items.Select(i => i.buttonBuy.activeSelf));
    }

    [Fact]
    public void Pack_info_groups_the_rewards_under_their_titles_in_rows_of_two()
    {
        Play.Run("setVipPack " + Packs + ", \"12\"");
        // Item 0 is pack 11, and its popup opens with the receive button showing. The three count
        // -1 rewards fill two rows of two under title1, with the fourth slot inactive and without
        // a sprite. The two positive rewards share one row under title2.
        Play.Run("ItemCreatorShop[0].Info");

        Assert.True(shop.popupReward.gameObject.activeSelf);
        Assert.True(shop.buttonReceive.activeSelf);
        Assert.Equal("Gói VIP Bạc", shop.textHeader.text);
        Assert.Equal(new[] { "title1(Clone)", "vipItemRow(Clone)", "vipItemRow(Clone)", "title2(Clone)", "vipItemRow(Clone)" }, Rows);
        RewardInfoItem[] rewards = shop.list.ContentLayoutContainer.GetComponentsInChildren<RewardInfoItem>();
        Assert.Equal(new[] { "gold", "card_random_3", "god_7", null, "silver", "exp" }, rewards.Select(r => r.icon.spriteName));
        Assert.Equal(new[] { true, true, true, false, true, true }, rewards.Select(r => r.gameObject.activeSelf));
        Assert.Equal("500", rewards[4].count.text);
        Assert.Equal(500f, shop.list.ContentLength);
        Assert.Equal(0f, shop.list.Value);

        // This index counts from 1, so 2 is pack 12, whose single reward gives one title2 row.
        // false hides the receive button.
        Play.Run("showInfoCreatorShop 2, false");

        Assert.False(shop.buttonReceive.activeSelf);
        Assert.Equal(new[] { "title2(Clone)", "vipItemRow(Clone)" }, Rows);
    }

    [Theory]
    [InlineData(1, 2020, 0, "gold")]
    [InlineData(1, 2021, 0, "silver")]
    [InlineData(1, 2024, 0, "exp")]
    [InlineData(1, 9, 0, "item_9")]
    [InlineData(2, 0, 4, "card_random_4")]
    [InlineData(2, 31, 4, "card_31")]
    [InlineData(3, 0, 2, "god_random_2")]
    [InlineData(3, 8, 2, "god_8")]
    [InlineData(4, 8, 2, null)]
    public void Each_reward_type_shows_its_icon(int type, int id, int kind, string sprite)
    {
        // Types 1, 2 and 3 pick a named or numbered sprite, and id 0 picks the random form with
        // kind for types 2 and 3. Type 4 sets neither the sprite nor the count.
        RewardInfoItem reward = ((tk2dUILayout)UnityEngine.Object.Instantiate(shop.vipItemRow)).GetComponentsInChildren<RewardInfoItem>()[0];

        shop.setInfo(reward, new RewardItemData { type = type, id = id, count = 6, kind = kind });

        Assert.Equal(sprite, reward.icon.spriteName);
        Assert.Equal(sprite == null ? null : "6", reward.count.text);
    }

    [Fact]
    public void Buying_locks_the_screen_asks_the_server_and_closes_the_popup()
    {
        // Buy on array item 1 asks for pack 12, while the popup buy after showInfoCreatorShop 3
        // asks for pack 13, which confirms that the popup index counts from 1.
        GroupCreatorShop.buying = false;
        Play.Run("setVipPack " + Packs + ", \"\"");
        Play.Run("ItemCreatorShop[1].Buy");

        Assert.Equal("BuyVipPack(12)", Play.LastRequest);
        Assert.True(Play.Locked);
        Assert.True(GroupCreatorShop.buying);

        Play.Run("showInfoCreatorShop 3, true");
        Play.Run("BuyShopCreatorPopup");

        Assert.Equal("BuyVipPack(13)", Play.LastRequest);
        Assert.False(shop.popupReward.gameObject.activeSelf);
    }

    [Fact]
    public void A_confirmed_purchase_marks_only_the_pack_being_bought_once()
    {
        GroupCreatorShop.buyCreator = false;
        Play.Run("setVipPack " + Packs + ", \"\"");
        // BuyShopCreator 2 picks pack 12. Success hides only its buy button, stores the flag in
        // PlayerPrefs and resets index to -1, so a second success with no pending pack marks
        // nothing.
        Play.Run("BuyShopCreator 2");
        Play.Run("buyCreatorSuccess");

        Assert.Equal(new[] { true, false, true }, Items.Select(i => i.buttonBuy.activeSelf));
        Assert.True(GroupCreatorShop.buyCreator);
        Assert.Equal(1, PlayerPrefs.GetInt("buyCreator"));
        Assert.Equal(-1, shop.index);

        Items[1].setCanBuy(true);
        Play.Run("buyCreatorSuccess");

        Assert.All(Items, i => Assert.True(i.buttonBuy.activeSelf));
    }

    [Fact]
    public void A_newer_shop_replaces_the_older_and_close_removes_it()
    {
        // After one frame the copy is the instance and the older shop is gone. Close then removes
        // the last one.
        GroupCreatorShop newer = (GroupCreatorShop)UnityEngine.Object.Instantiate(shop);
        Play.Frame();

        Assert.Same(newer, GroupCreatorShop.Instance);
        Assert.Equal(new UnityEngine.Object[] { newer }, UnityEngine.Object.FindObjectsOfType(typeof(GroupCreatorShop)));

        Play.Run("GroupCreatorShop.Close");
        Play.Frame();

        Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(GroupCreatorShop)));
    }
}
