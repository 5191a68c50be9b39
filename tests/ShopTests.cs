/*
 * Runs the weapon shop against PlayerPrefs-backed ownership and cash. OpenShop writes the cash and
 * then loads the Shop scene, so Start sees the saved values. The tests cover the default sword and
 * the locks, the category and weapon animations, the price and button states, buying with and
 * without enough cash, selecting a weapon, and going back. Timed tests use Engine.Run to check
 * delayed hides and scene loads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    static ShopManager OpenShop(int cash)
    {
        // The cash has to be saved before the load, because the shop reads it when it starts.
        PlayerPrefs.SetInt("Cash", cash);
        Load("Shop");
        return ShopManager.instance;
    }

    [Fact]
    public void Start_owns_the_first_sword_and_locks_the_unowned_ones()
    {
        PlayerPrefs.SetInt("Sword2", 1);
        var shop = OpenShop(0);
        // Start marks sword 0 as owned even though it was never saved.
        Assert.Equal(1, PlayerPrefs.GetInt("Sword0"));
        // SwordsLock[i] locks sword i + 1, so with sword 2 owned only the middle lock is hidden.
        Assert.Equal(new[] { true, false, true }, shop.SwordsLock.Select(l => l.gameObject.activeSelf));
    }

    [Fact]
    public void Category_and_weapon_buttons_play_their_animations_and_swap_the_scroll_content()
    {
        var shop = OpenShop(0);
        shop.CategorySelect(0);
        Assert.Same(shop.ScrollViews[0], shop.Scroll.GetComponent<UnityEngine.UI.ScrollRect>().content);
        Assert.Same(shop.WeaponImages[0], shop.SelectedWeapon.sprite);
        // Checking the animator's current state name shows that the button played its animation,
        // not just that the panel is visible.
        Assert.True(shop.ShopAnimator.GetCurrentAnimatorStateInfo(0).IsName("BigButtonAnim"));
        Assert.True(shop.ScrollViewAnimator.GetCurrentAnimatorStateInfo(0).IsName("Default"));

        // WeaponSelect plays the reverse animation and hides both Buy and Select until a weapon is
        // shown.
        shop.WeaponSelect();
        Assert.True(shop.ShopAnimator.GetCurrentAnimatorStateInfo(0).IsName("RevBigButtonAnim"));
        Assert.False(shop.BuyButton.gameObject.activeSelf);
        Assert.False(shop.SelectButton.gameObject.activeSelf);
    }

    [Fact]
    public void An_unowned_weapon_shows_its_price_and_Buy_and_an_owned_one_OWNED_and_Select()
    {
        var shop = OpenShop(0);
        shop.ShowWeapon(2);
        Assert.Equal("$1200", shop.WeaponPriceText.text);
        Assert.True(shop.BuyButton.gameObject.activeSelf);
        Assert.False(shop.SelectButton.gameObject.activeSelf);
        Assert.True(shop.Swords[2].activeSelf);
        Assert.False(shop.Swords[0].activeSelf);
        // Showing a weapon only previews its model; the equipped weapon stays 0.
        Assert.Equal(0, shop.Currentweapon);

        shop.ShowWeapon(0);
        Assert.Equal("OWNED", shop.WeaponPriceText.text);
        Assert.False(shop.BuyButton.gameObject.activeSelf);
        Assert.True(shop.SelectButton.gameObject.activeSelf);
        Assert.False(shop.Swords[2].activeSelf);
    }

    [Fact]
    public void Buying_with_enough_cash_records_the_sword_charges_its_price_and_unlocks_it()
    {
        // 2000 - 1200 = 800, and both the saved cash and SaveManager's copy must show the new
        // amount.
        var shop = OpenShop(2000);
        shop.ShowWeapon(2);
        shop.BuyButton.onClick.Invoke();
        Assert.True(shop.BuyPanel.activeSelf);
        shop.Yes();

        Assert.Equal(1, PlayerPrefs.GetInt("Sword2"));
        Assert.Equal(800, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(800, SaveManager.Instance.Cash);
        // Buying sword 2 hides SwordsLock[1], following the offset-by-one lock indexing.
        Assert.False(shop.SwordsLock[1].gameObject.activeSelf);
        Assert.False(shop.BuyPanel.activeSelf);
        Assert.False(shop.BuyButton.gameObject.activeSelf);
    }

    [Fact]
    public void Buying_without_enough_cash_shows_the_message_for_five_seconds()
    {
        // 100 is below sword 3's price, so Yes neither records the sword nor charges.
        var shop = OpenShop(100);
        shop.ShowWeapon(3);
        shop.Buy();
        shop.Yes();
        Assert.Equal(0, PlayerPrefs.GetInt("Sword3"));
        Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
        Assert.False(shop.BuyPanel.activeSelf);
        Assert.True(shop.insufficientCash.activeSelf);

        // The insufficient-cash message stays up for 4.9 seconds and is gone by 5.1.
        Engine.Run(4.9f);
        Assert.True(shop.insufficientCash.activeSelf);
        Engine.Run(0.2f);
        Assert.False(shop.insufficientCash.activeSelf);
    }

    [Fact]
    public void Select_stores_the_weapon_and_loads_Gameplay()
    {
        PlayerPrefs.SetInt("Sword1", 1);
        var shop = OpenShop(0);
        shop.ShowWeapon(1);
        shop.Select();
        // Selecting stores the weapon type as 0 and the weapon index as 1.
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentWeaponType"));
        Assert.Equal(1, PlayerPrefs.GetInt("Weapon"));
        Assert.True(shop.Loading.activeSelf);

        // The scene load is delayed: still Shop at 0.9 seconds, Gameplay by 1.1.
        Engine.Run(0.9f);
        Assert.Equal("Shop", ActiveScene);
        Engine.Run(0.2f);
        Assert.Equal("Gameplay", ActiveScene);
    }

    [Fact]
    public void Back_loads_LevelSelection()
    {
        OpenShop(0).Back();
        // Back also waits about a second before LevelSelection loads.
        Engine.Run(1.1f);
        Assert.Equal("LevelSelection", ActiveScene);
    }
}
