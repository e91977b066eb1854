/*
 * Opens the gun-selection panel in the menu scene and checks the shown role and guns, role
 * switching and rotation, the slot swap, the buttons that open other panels, paid purchases and
 * the pop-ups on opening. Role 0 starts owned with gun 0 in its first slot and its second empty;
 * role 1 starts unowned.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SelectGunTest : SceneTest
{
    static DataManager Data => DataManager.Instance;

    [Fact]
    public void ShowsRoleAndGunsSwitchesAndRotatesRolesAndGoesBack()
    {
        Start();
        Act("open:SelectGunPanel");
        SelecetGunPanel p = scene.Get<SelecetGunPanel>();
        Assert.True(p.role[0].gameObject.activeSelf);
        Assert.False(p.role[1].gameObject.activeSelf);
        Assert.Same(p.guns[0].gunSprite, p.gunImg1.sprite);
        Assert.False(p.gunImg2.gameObject.activeSelf);
        Assert.True(p.roleUpgrade.gameObject.activeSelf);
        Assert.False(p.BuyBtn.gameObject.activeSelf);

        // Right selects role 1; a drag of 100 turns only the shown role, to -50 degrees, leaving
        // role 0 at 0.
        Act("SelecetGunPanel/rightBtn", "drag:SelecetGunPanel/slideEventTrigger:100");
        Assert.Equal(1, Data.RoleIndex);
        Assert.False(p.role[0].gameObject.activeSelf);
        Assert.True(p.role[1].gameObject.activeSelf);
        Assert.Equal(-50f, p.role[1].localEulerAngles.y);
        Assert.Equal(0f, p.role[0].localEulerAngles.y);
        // Role 1 is not owned, so buy replaces upgrade.
        Assert.True(p.BuyBtn.gameObject.activeSelf);
        Assert.False(p.roleUpgrade.gameObject.activeSelf);

        Act("SelecetGunPanel/leftBtn");
        Assert.Equal(0, Data.RoleIndex);
        Assert.True(p.role[0].gameObject.activeSelf);
        Assert.False(p.role[1].gameObject.activeSelf);

        Act("SelecetGunPanel/backBtn");
        Assert.False(Shown(EnumUIType.SelectGunPanel));
        Assert.True(Shown(EnumUIType.PanelMain));
        // Back pops gun selection, leaving only the menu on the stack.
        Assert.Equal(new[] { EnumUIType.PanelMain }, Data.uiPanels);
    }

    [Fact]
    public void ChangeSwapsTheGunsOnlyWhenTheSecondSlotHoldsOne()
    {
        Start();
        Act("open:SelectGunPanel", "SelecetGunPanel/changeBtn");
        // With slot 1 empty (-1) the swap does nothing.
        Assert.Equal(new[] { 0, -1 }, Data._savePlayers[0].selectGunIs);

        Data._savePlayers[0].selectGunIs[1] = 3;
        Act("SelecetGunPanel/changeBtn");
        SelecetGunPanel p = scene.Get<SelecetGunPanel>();
        Assert.Equal(new[] { 3, 0 }, Data._savePlayers[0].selectGunIs);
        // Only the current role's slots change; role 1 keeps its own.
        Assert.Equal(new[] { 0, -1 }, Data._savePlayers[1].selectGunIs);
        Assert.Same(p.guns[3].gunSprite, p.gunImg1.sprite);
        Assert.Same(p.guns[0].gunSprite, p.gunImg2.sprite);
    }

    // Slot 0 holds gun 0, slot 1 is empty.
    [Theory]
    [InlineData("roleUpgrade", EnumUIType.RoleupgradePanel)]
    [InlineData("GunsBtn", EnumUIType.GunStorePagePanel)]
    [InlineData("arGunBtn", EnumUIType.GunUpgradePanel)]
    [InlineData("hrGunBtn", EnumUIType.GunStorePagePanel)]
    [InlineData("vipBtn", EnumUIType.LuckyGiftPanel)]
    public void ButtonsOpenTheirPanels(string button, EnumUIType opened)
    {
        Start();
        Act("open:SelectGunPanel", "SelecetGunPanel/" + button);
        Assert.True(Shown(opened));
        // The lucky gift panel opens over gun selection without being pushed, so gun selection
        // stays shown and on top of the stack; the other panels replace it.
        bool pushed = opened != EnumUIType.LuckyGiftPanel;
        Assert.Equal(!pushed, Shown(EnumUIType.SelectGunPanel));
        Assert.Equal(pushed ? opened : EnumUIType.SelectGunPanel, Data.uiPanels.Last());
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void RoleAndVipAreBoughtOnlyWhenPaid(bool paid)
    {
        // The payment answer is set before Start; the role is bought first, then VIP.
        Payment.Instance.AnswerPaidInTest(paid);
        Start();
        Act("open:SelectGunPanel", "SelecetGunPanel/rightBtn", "SelecetGunPanel/BuyBtn", "SelecetGunPanel/vipGetBtn");
        SelecetGunPanel p = scene.Get<SelecetGunPanel>();
        // A paid role is owned at level 1 and swaps buy for upgrade; paid VIP grants 6000 gold and
        // 270 diamonds through the award page.
        Assert.Equal(paid, Data._savePlayers[1].IsHave);
        Assert.Equal(paid ? 1 : 0, PlayerPrefs.GetInt("PlayerLevel1"));
        Assert.Equal(paid, p.roleUpgrade.gameObject.activeSelf);
        Assert.Equal(!paid, p.BuyBtn.gameObject.activeSelf);
        Assert.Equal(paid ? 1 : 0, PlayerPrefs.GetInt("IsVip"));
        Assert.Equal(paid, Shown(EnumUIType.AwardPagePanel));
        Assert.Equal(paid ? 6000 : 0, Data.GetGoldNum());
        Assert.Equal(paid ? 270 : 0, Data.GetDiamondNum());
    }

    [Fact]
    public void VipIsNotSoldTwice()
    {
        // With VIP already saved, a paid answer still brings no award and no gold.
        PlayerPrefs.SetInt("IsVip", 1);
        Payment.Instance.AnswerPaidInTest(true);
        Start();
        Act("open:SelectGunPanel", "SelecetGunPanel/vipGetBtn");
        Assert.False(Shown(EnumUIType.AwardPagePanel));
        Assert.Equal(0, Data.GetGoldNum());
    }

    /// <summary>
    /// The five gift packs, at most one of which pops up.
    /// </summary>
    static readonly EnumUIType[] Gifts = { EnumUIType.m500GiftPanel, EnumUIType.shihuangzheGiftPanel,
        EnumUIType.huoliyazhiGiftPanel, EnumUIType.weilaizhanshiGiftPanel, EnumUIType.youlingGiftPanel };

    // The daily sign-in pops up once a day after the guide; otherwise a gift pack pops up after a restart.
    [Theory]
    [InlineData(16, false, true, true, false)]
    [InlineData(16, true, true, false, true)]
    [InlineData(15, false, true, false, false)]
    [InlineData(16, true, false, false, false)]
    public void DailyPopUps(int step, bool signedToday, bool restart, bool signIn, bool gift)
    {
        if (signedToday)
        {
            PlayerPrefs.SetString("FirstSignTime", DateTime.Now.Ticks.ToString());
        }
        Start();
        // Set after Start but before the panel opens; the half-second wait lets the pop-up appear.
        Data.teacherStep = step;
        Data.IsRestartGame = restart;
        Act("open:SelectGunPanel", "wait:0.5");
        // Step 16 without today's sign-in brings the sign-in and step 15 brings nothing; a gift
        // needs a restart and today's sign-in done, and showing it clears the restart flag.
        Assert.Equal(signIn, Shown(EnumUIType.SevenDaySignInPagePanel));
        Assert.Equal(gift ? 1 : 0, Gifts.Count(Shown));
        Assert.Equal(restart && !gift, Data.IsRestartGame);
    }
}
