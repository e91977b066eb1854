/*
 * These tests set an award type and amounts on DataManager, open AwardPagePanel, and check which
 * parts of the page show, its texts, image size and the currency credited. They then press the
 * done button and check the click sound, the closing, the reopening of the panel below, the end of
 * a turntable spin and the gun store guide.
 */
using UnityEngine;
using Xunit;

public class AwardPageTest : SceneTest
{
    private AwardPagePanel page;
    private static DataManager D => DataManager.Instance;

    /// <summary>
    /// awardsp[1] is a 190 x 380 texture, so its scaling shows in sizeDelta. awardNum is 30 and
    /// awardNum2 is 200.
    /// </summary>
    private void Award(AwardType type)
    {
        page = scene.Get<AwardPagePanel>();
        page.awardsp[1] = new Texture { width = 190, height = 380 };
        D.awardtype = type;
        D.awardNum = 30;
        D.awardNum2 = 200;
        D.gunsp = 1;
        Act("open:AwardPagePanel");
    }

    [Fact]
    public void TheAwardIsShownAndCreditedAndDoneReturnsToThePanelBelow()
    {
        PlayerPrefs.SetInt("GoldNum", 1000);
        PlayerPrefs.SetInt("DiamondNum", 50);
        Start();
        Act("open:SelectGunPanel");
        Award(AwardType.GoldAndDiam);
        Assert.Equal("Gold:200  Diamond:30", page.goldAndDiamondText.text);
        Assert.True(page.goldAndDiamond.activeSelf);
        Assert.False(page.awardImg.gameObject.activeSelf);
        // Gold gains awardNum2 (1000 + 200) and diamonds gain awardNum (50 + 30) when the page
        // opens.
        Assert.Equal((1200, 80), (D.GetGoldNum(), D.GetDiamondNum()));

        Act("AwardPagePanel/doneBtn");

        Assert.Same(SoundManager.self.uiBtnAudioClip[2], SoundManager.self.audioSource.played[^1]);
        Assert.False(Shown(EnumUIType.AwardPagePanel));
        Assert.True(Shown(EnumUIType.SelectGunPanel));
        Assert.Equal(new[] { EnumUIType.PanelMain, EnumUIType.SelectGunPanel }, D.uiPanels);
        // Done credits nothing more.
        Assert.Equal((1200, 80), (D.GetGoldNum(), D.GetDiamondNum()));

        // A later currency award switches the page back from the combined text to the image.
        Award(AwardType.BuyGold);
        Assert.True(page.awardImg.gameObject.activeSelf);
        Assert.False(page.goldAndDiamond.activeSelf);
    }

    [Theory]
    [InlineData(AwardType.BuyDiamond, "Purchase Succeeds", 1000, 80)]
    [InlineData(AwardType.BuyGold, "Purchase Succeeds", 1030, 50)]
    [InlineData(AwardType.WatchVideoGetGold, "Get Award", 1030, 50)]
    [InlineData(AwardType.WatchVideoGetDiamond, "Get Award", 1000, 80)]
    public void ACurrencyAwardShowsItsAmountAndImageScaledToHeight95(AwardType type, string title, int gold, int diamonds)
    {
        PlayerPrefs.SetInt("GoldNum", 1000);
        PlayerPrefs.SetInt("DiamondNum", 50);
        Start();
        Award(type);
        Assert.Equal(title, page.titleText.text);
        Assert.Equal("+30", page.awardText.text);
        Assert.Same(page.awardsp[1], page.awardImg.texture);
        // The image is scaled to height 95: 190 x 95 / 380 gives a width of 47.5.
        Assert.Equal(new Vector2(47.5f, 95), page.awardImg.rectTransform.sizeDelta);
        // Diamond awards add 30 diamonds and gold awards add 30 gold. Purchase and video awards
        // differ only in the title.
        Assert.Equal((gold, diamonds), (D.GetGoldNum(), D.GetDiamondNum()));
    }

    [Theory]
    [InlineData(AwardType.None, "sorry")]
    [InlineData(AwardType.M500gift, "m500Gift")]
    [InlineData(AwardType.juckmengift, "JuckmenGift")]
    [InlineData(AwardType.firegift, "FireGift")]
    [InlineData(AwardType.futuregift, "FutureGift")]
    [InlineData(AwardType.ghostgift, "GhostGift")]
    public void NoneShowsSorryAndAGiftShowsItsPackWithoutCreditUntilTheNextAward(AwardType type, string shown)
    {
        Start();
        Award(type);
        // The expected pack object is read by field name, so the name in InlineData must match a
        // public field.
        Assert.True(((GameObject)typeof(AwardPagePanel).GetField(shown).GetValue(page)).activeSelf);
        Assert.False(page.awardImg.gameObject.activeSelf);
        Assert.Equal((0, 0), (D.GetGoldNum(), D.GetDiamondNum()));

        Act("AwardPagePanel/doneBtn");
        // A currency award after done hides the earlier pack object again and shows the image
        // instead.
        Award(AwardType.BuyDiamond);
        Assert.False(((GameObject)typeof(AwardPagePanel).GetField(shown).GetValue(page)).activeSelf);
        Assert.True(page.awardImg.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(EnumUIType.SelectGunPanel, true)]
    [InlineData(EnumUIType.ChoiceLevelPanel, false)]
    public void DoneReopensThePanelBelowUnlessItIsTheLevelChoice(EnumUIType below, bool reopened)
    {
        Start();
        Act("open:" + below);
        // The panel below is closed by hand, so reopening it can only come from done; the level
        // choice stays closed while the stack is kept.
        UIManager.Instance.CloseUI(below);
        Award(AwardType.BuyGold);
        Act("AwardPagePanel/doneBtn");
        Assert.Equal(reopened, Shown(below));
        Assert.Equal(new[] { EnumUIType.PanelMain, below }, D.uiPanels);
    }

    [Fact]
    public void DoneEndsATurntableSpinAndClosesOverAnEmptyStack()
    {
        Start();
        D.uiPanels.Clear();
        // The spin opens the award page after 3 seconds; the stack was emptied first, so done has
        // nothing below it to reopen.
        Act("TurntableEvent.ClickStartTurntable", "wait:3");
        Assert.True(Shown(EnumUIType.AwardPagePanel));
        Act("AwardPagePanel/doneBtn");
        Assert.True(TurntableEvent.self.isCanExit);
        Assert.False(TurntableEvent.self.spinning);
        Assert.False(D.lucky);
        Assert.False(Shown(EnumUIType.AwardPagePanel));
        Assert.Empty(D.uiPanels);
    }

    [Theory]
    [InlineData(AwardType.GetGun, 9, true)]
    [InlineData(AwardType.GetGun, 8, false)]
    [InlineData(AwardType.GetSkin, 9, false)]
    public void DoneAfterAGunAtGuideStep9OpensTheGunStoreGuide(AwardType type, int step, bool guide)
    {
        Start();
        Act("open:GunStorePagePanel");
        D.teacherStep = step;
        Award(type);
        Act("AwardPagePanel/doneBtn");
        // Only a gun award at guide step 9 shows the gun store's teachStep3; step 8 or a skin
        // award leaves it hidden.
        Assert.Equal(guide, GunStorePagePanel.instance.teachStep3.gameObject.activeSelf);
    }
}
