/*
 * Checks UI helpers: the shop panel that turns toward the tagged Player and swaps its diamond
 * button for its window, the GoAndBack mover's trip to a point and back home, and UiSoundManager's
 * single instance and its sound slots. The shop test assembles the panel's children and
 * controllers by hand, then takes one step so that the components run before any asserts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopPanelTests : GameTest
{
    [Fact]
    public void TheShopFacesThePlayerSwapsItsButtonAndWindowAndShowsTheDiamonds()
    {
        // A player at x 10 lies along +x from a panel at the origin, so facing it gives a yaw of
        // 90 degrees.
        new GameObject("Player") { tag = "Player" }.transform.position = new Vector3(10, 0, 0);
        GameObject panel = new GameObject("Shop");
        IapInterface shop = panel.AddComponent<IapInterface>();
        shop.diamondButton = Build.Child(panel, "DiamondButton");
        shop.windowDiamond = Build.Child(panel, "WindowDiamond");
        shop.skillItemWindow = Build.Child(panel, "SkillItemWindow");
        string[] parts = { "Image", "ImageDia", "ImageItem", "ImageDiaItem", "ButtonItem", "ButtonUpgrade" };
        // Parts whose names start with "Image" begin active and the others inactive. OpenWindow is
        // expected to flip every one.
        foreach (string part in parts) Build.Child(shop.skillItemWindow, part, active: part.StartsWith("Image"));
        SkillUpgradeController skills = shop.skillItemWindow.AddComponent<SkillUpgradeController>();
        skills.diamondText = Build.Label(shop.skillItemWindow, "SkillDiamonds");
        ItemPurchase items = shop.skillItemWindow.AddComponent<ItemPurchase>();
        items.diamondText = Build.Label(shop.skillItemWindow, "ItemDiamonds");
        Host.Step();

        Assert.Equal(90f, panel.transform.eulerAngles.y, 3);
        Assert.True(shop.diamondButton.activeSelf);
        Assert.False(shop.windowDiamond.activeSelf);
        shop.OpenWindow();
        Assert.False(shop.diamondButton.activeSelf);
        Assert.True(shop.windowDiamond.activeSelf);
        foreach (string part in parts)
            Assert.Equal(!part.StartsWith("Image"), shop.skillItemWindow.transform.FindChild(part).gameObject.activeSelf);
        shop.CloseWindow();
        Assert.True(shop.diamondButton.activeSelf);
        Assert.False(shop.windowDiamond.activeSelf);

        GameData.gdata.diamond = 42;
        // With ItemPurchase disabled, the refresh updates only the skills text. The item text
        // stays empty until that component is enabled again.
        items.enabled = false;
        shop.refreshSkillItemDiamond();
        Assert.Equal("42", skills.diamondText.text);
        Assert.Equal("", items.diamondText.text);
        items.enabled = true;
        shop.refreshSkillItemDiamond();
        Assert.Equal("42", items.diamondText.text);
    }
}

public class GoAndBackTests : GameTest
{
    [Fact]
    public void GoBuildBringsTheObjectToThePointAndGoBackBringsItHome()
    {
        GoAndBack mover = new GameObject("Mover").AddComponent<GoAndBack>();
        mover.speed = 1;
        mover.rotSpeed = 5;
        // Two seconds before the first trip let the mover settle at the origin, which is where
        // goBack returns it.
        Host.Play(2);
        mover.goBuild(new Vector3(10, 0, 5));
        Host.Step();
        Assert.True(Vector3.Distance(new Vector3(10, 0, 5), mover.transform.position) > 0.5f);
        Assert.True(Host.PlayUntil(() => mover.isReached, 3));
        Assert.True(Vector3.Distance(new Vector3(10, 0, 5), mover.transform.position) <= 0.5f);
        mover.goBack();
        Assert.True(Host.PlayUntil(() => !mover.isReached, 3));
        Assert.True(Vector3.Distance(new Vector3(0, 0, 0), mover.transform.position) <= 0.5f);
        Host.Play(2);
        mover.goBuild(new Vector3(10, 0, 5));
        Assert.True(Host.PlayUntil(() => mover.isReached, 3));
        Host.Play(1);
        // The yaw of 63.43 degrees is atan2(10, 5), the heading from the origin toward (10, 0, 5).
        Assert.Equal(63.43f, mover.transform.eulerAngles.y, 1);
    }
}

public class UiSoundManagerTests : GameTest
{
    [Fact]
    public void TheFirstInstanceIsKeptASecondDestroysItselfAndEachSoundIsItsIndex()
    {
        GameObject first = GameObject.Find("UiSoundManager");
        GameObject second = new GameObject("UiSoundManager");
        // A second manager added before the scene change must destroy itself, while the first one
        // survives the load.
        second.AddComponent<UiSoundManager>();
        Load("level");
        Assert.True(second == null);
        Assert.False(first == null);
        AudioSource[] sounds = first.GetComponents<AudioSource>();
        // Each static sound refers to the manager's AudioSource at a fixed index: click 0, start
        // 1, not-enough 3, win 7 and decrease-live 10.
        Assert.Equal(new[] { sounds[0], sounds[1], sounds[3], sounds[7], sounds[10] },
            new[] { UiSoundManager.btnClick, UiSoundManager.btnStart, UiSoundManager.btnNotEnough, UiSoundManager.btnWin, UiSoundManager.btnDecreaseLive });
    }
}
