/*
 * Covers the shop: what it shows at first, coins, buying and using items, weapon locks and the
 * reward-video dialogs. Tests drive the scene with commands such as buyN, yes, useN, coins, watch
 * and unlockN. They check the prefs keys shopcurrency, shopitem_N_quantity and shoplistitem_N
 * alongside the UI. shopItems and listItems count from 0 while commands and keys count from 1, so
 * buy2 acts on shopItems[1] and listItems[1].
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    [Fact]
    public void TheShopShowsFirstWithCoinsPricesLocksAndReward()
    {
        Scene s = Game.Start();
        Assert.True(s.select.shopContainer.activeSelf);
        Assert.False(s.select.gameContainer.activeSelf);
        Assert.Equal("0", s.shop.currencyLabel.text);
        // The first shop item is skipped here; the others cost 100, 200 and 300. Only the first
        // weapon is available at the start.
        Assert.Equal(new[] { "100", "200", "300" }, s.shopItems.Skip(1).Select(i => i.priceLabel.text));
        Assert.Equal(new[] { true, false, false, false }, s.listItems.Select(i => i.available));
        // The reward reads +100 before any purchase and +200 after one, as the purchase test
        // shows.
        Assert.Equal("+100", s.video.rewardAmountLabel.text);

        s.shop.CloseShop();
        Assert.False(s.shop.shopUI.activeSelf);
        s.shop.ShowShop();
        Assert.True(s.shop.shopUI.activeSelf);
        s.Do("play");
        // The shop command goes back from the game container to the shop container.
        s.Do("shop");
        Assert.True(s.select.shopContainer.activeSelf);
        Assert.False(s.select.gameContainer.activeSelf);
    }

    [Fact]
    public void CoinsAreSavedShownAndKeptAfterARestart()
    {
        Scene s = Game.Start();
        s.shop.AddCurrency(250);
        Assert.Equal("250", s.shop.currencyLabel.text);
        // AddCurrency updates the label and the stored shopcurrency at once.
        Assert.Equal(250, PlayerPrefs.GetInt("shopcurrency"));

        s = Game.Restart(s);
        Assert.Equal("250", s.shop.currencyLabel.text);
    }

    [Fact]
    public void BuyingPaysSavesUnlocksTheWeaponAndLocksTheItemAtMaxQuantity()
    {
        Scene s = Game.Start();
        s.shop.AddCurrency(150);
        s.Do("buy2");
        Assert.Equal("100", s.shop.buyPriceLabel.text);
        // buy2 opens a confirm showing the price, and yes pays it: 150 - 100 leaves 50.
        s.Do("yes");
        Assert.Equal(50, s.shop.currency);
        Assert.Equal(1, PlayerPrefs.GetInt("shopitem_2_quantity"));
        Assert.True(s.listItems[1].available);
        // Two bought weapons are counted: the starting one and this one.
        Assert.Equal(2, s.select.countBoughtWeapons);
        Assert.Equal("+200", s.video.rewardAmountLabel.text);
        Assert.Contains("success", Game.Sounds());

        // maxQuantity is 1: the item locks, and a second purchase takes nothing.
        Assert.False(s.shopItems[1].GetComponent<UIButton>().isEnabled);
        s.Do("buy2");
        s.Do("yes");
        Assert.Equal(50, s.shop.currency);
        Assert.Equal(1, PlayerPrefs.GetInt("shopitem_2_quantity"));
    }

    [Fact]
    public void TooFewCoinsBuyNothingAndPlayTheDenySound()
    {
        Scene s = Game.Start();
        s.shop.AddCurrency(150);
        // Item 3 costs 200, more than the 150 held, so yes takes nothing and the weapon stays
        // locked.
        s.Do("buy3");
        s.Do("yes");
        Assert.Equal(150, s.shop.currency);
        Assert.False(s.listItems[2].available);
        Assert.Equal(0, PlayerPrefs.GetInt("shopitem_3_quantity"));
        Assert.Contains("deny", Game.Sounds());
        Assert.DoesNotContain("success", Game.Sounds());
    }

    [Fact]
    public void UsingAnItemLowersItsCountButNotBelowZero()
    {
        Scene s = Game.Start();
        s.shop.AddCurrency(100);
        s.Do("buy2");
        s.Do("yes");
        // use2 lowers the quantity from 1 to 0. A second use keeps it at 0, both in the field and
        // in prefs.
        s.Do("use2");
        Assert.Equal(0, PlayerPrefs.GetInt("shopitem_2_quantity"));
        s.Do("use2");
        Assert.Equal(0, s.shopItems[1].currentQuantity);
        Assert.Equal(0, PlayerPrefs.GetInt("shopitem_2_quantity"));
    }

    [Fact]
    public void WeaponLocksAreStoredDriveTheSharedOverlayAndSurviveARestart()
    {
        Scene s = Game.Start();
        // At first the first weapon is stored as unlocked (1) and the fourth as locked (0).
        Assert.Equal(1, PlayerPrefs.GetInt("shoplistitem_1"));
        Assert.Equal(0, PlayerPrefs.GetInt("shoplistitem_4"));
        // The item enabled last is the current one; only it drives the overlay.
        Assert.Same(s.listItems[3], s.shop.currentListItem);
        Assert.True(s.shop.lockUI.activeSelf);
        // Unlocking an item that isn't current leaves the overlay shown. Unlocking the current
        // fourth item hides it.
        s.listItems[2].Unlock();
        Assert.True(s.shop.lockUI.activeSelf);
        s.listItems[3].Unlock();
        Assert.False(s.shop.lockUI.activeSelf);

        s = Game.Restart(s);
        // After the restart, the stored unlocks for items 1, 3 and 4 come back, and item 2 stays
        // locked.
        Assert.Equal(new[] { true, false, true, true }, s.listItems.Select(i => i.available));
    }

    [Fact]
    public void AWatchedVideoPaysTheRewardOnce()
    {
        Scene s = Game.Start();
        // coins opens the reward dialog, and watch shows the video and pays 100.
        s.Do("coins");
        Assert.True(s.video.rewardDialogUI.activeSelf);
        s.Do("watch");
        Assert.Equal(100, s.shop.currency);
        Assert.Contains("video shown", Game.Output.ToString());
        // Watching again without reopening the dialog pays nothing.
        s.Do("watch");
        Assert.Equal(100, s.shop.currency);
        // Opened twice before one video, it still pays once.
        s.Do("coins");
        s.Do("coins");
        s.Do("watch");
        Assert.Equal(200, s.shop.currency);
    }

    [Fact]
    public void AWatchedVideoUnlocksTheWeapon()
    {
        Scene s = Game.Start();
        // A lock dialog opened and cancelled for another item doesn't unlock it.
        s.Do("unlock2");
        s.video.CloseLockDialog();
        s.Do("unlock3");
        Assert.True(s.video.lockDialogUI.activeSelf);
        // The confirm unlocks only the item whose dialog was opened last, item 3, and stores it.
        s.Do("unlockyes");
        Assert.True(s.listItems[2].available);
        Assert.False(s.listItems[1].available);
        Assert.Equal(1, PlayerPrefs.GetInt("shoplistitem_3"));
        Assert.Contains("success", Game.Sounds());
    }

    [Fact]
    public void TheVideoControllerHidesWhenAdMobHasRewardedVideoOff()
    {
        // With AdMob's rewarded video turned off before load, the video controller is inactive
        // after load.
        Scene s = Game.Start(beforeLoad: scene => scene.adMob.useRewardBasedVideo = false);
        Assert.False(s.video.gameObject.activeSelf);
    }
}
