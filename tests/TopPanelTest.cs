/*
 * Checks the menu's top bar: gold, diamonds, role name and icon read from saved data and refreshed
 * each frame, the gold and diamond buttons opening the currency shop on their tab unless
 * isShopClick is false, and the store button replacing gun selection with the gun store.
 */
using UnityEngine;
using Xunit;

public class TopPanelTest : SceneTest
{
    TopPanel Top => scene.Get<TopPanel>();

    [Fact]
    public void ShowsCurrencyAndRoleAndTheGoldButtonOpensTheGoldShop()
    {
        PlayerPrefs.SetInt("GoldNum", 120);
        PlayerPrefs.SetInt("DiamondNum", 7);
        Start();
        Assert.Equal("120", Top.gold.text);
        Assert.Equal("7", Top.diamond.text);
        // Role 0 is named Soldier and role 1 Ghost.
        Assert.Equal("Soldier", Top.roleName.text);
        Assert.True(Top.RoleIcon[0].activeSelf);
        Assert.False(Top.RoleIcon[1].activeSelf);

        Act("TopPanel/goldBtn");
        Assert.True(Shown(EnumUIType.GoldAndDiamondShopPanel));
        // goldAndDiamond picks the shop tab: 1 from gold and 2 from diamonds, even while the shop
        // is already open.
        Assert.Equal(1, DataManager.Instance.goldAndDiamond);
        Assert.Equal(new[] { EnumUIType.PanelMain, EnumUIType.GoldAndDiamondShopPanel }, DataManager.Instance.uiPanels);
        Act("TopPanel/DiamondBtn");
        Assert.Equal(2, DataManager.Instance.goldAndDiamond);
    }

    [Fact]
    public void FollowsSavedDataAndRoleEveryFrame()
    {
        Start();
        DataManager.Instance.SetGoleNum(999);
        DataManager.Instance.SetDiamondNum(42);
        DataManager.Instance.RoleIndex = 1;
        // Values changed in code show after a short wait, without reopening anything.
        Act("wait:0.05");
        Assert.Equal("999", Top.gold.text);
        Assert.Equal("42", Top.diamond.text);
        Assert.Equal("Ghost", Top.roleName.text);
        Assert.False(Top.RoleIcon[0].activeSelf);
        Assert.True(Top.RoleIcon[1].activeSelf);
    }

    [Fact]
    public void NoShopWhileShoppingIsNotAllowed()
    {
        Start();
        DataManager.Instance.isShopClick = false;
        Act("TopPanel/goldBtn", "TopPanel/DiamondBtn");
        Assert.False(Shown(EnumUIType.GoldAndDiamondShopPanel));
        Assert.Equal(new[] { EnumUIType.PanelMain }, DataManager.Instance.uiPanels);
    }

    [Fact]
    public void TheStoreButtonOpensTheGunStore()
    {
        Start();
        Act("open:SelectGunPanel", "TopPanel/gunStore");
        Assert.True(Shown(EnumUIType.GunStorePagePanel));
        Assert.False(Shown(EnumUIType.SelectGunPanel));
        // isShowLanPag is set on the way to the store.
        Assert.True(DataManager.Instance.isShowLanPag);
        Assert.Equal(new[] { EnumUIType.PanelMain, EnumUIType.SelectGunPanel, EnumUIType.GunStorePagePanel }, DataManager.Instance.uiPanels);
    }
}
