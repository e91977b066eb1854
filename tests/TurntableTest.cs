/*
 * Drives the turntable panel's three spins: free, for 50 diamonds, and by video with a daily
 * limit. A spin finishes within three seconds on the award page, and back is refused until that
 * page is closed. A video spin also counts toward Task9 and Achievement19 and saves the time of
 * the last watch.
 */
using System;
using UnityEngine;
using Xunit;

public class TurntableTest : SceneTest
{
    static DataManager Data => DataManager.Instance;

    [Fact]
    public void FreeSpinEndsOnTheAwardPageAndBackWaitsForIt()
    {
        Start();
        // Back pressed mid-spin is ignored.
        Act("open:SelectGunPanel", "SelecetGunPanel/turntableBtn", "TurntablePanel/freeGetBtn", "TurntablePanel/backBtn");
        Assert.True(Shown(EnumUIType.TurntablePanel));
        Assert.False(TurntableEvent.self.isCanExit);
        Assert.False(Shown(EnumUIType.AwardPagePanel));

        Act("wait:3");
        AwardPagePanel award = scene.Get<AwardPagePanel>();
        Assert.True(Shown(EnumUIType.AwardPagePanel));
        // The prize is random, so each award type's effect is checked: awardNum2 is credited as
        // gold and awardNum as diamonds, a skin shows in awardImg, and no prize shows sorry.
        switch (Data.awardtype)
        {
            case AwardType.GoldAndDiam:
                Assert.True(Data.awardNum + Data.awardNum2 > 0);
                Assert.Equal(Data.awardNum2, Data.GetGoldNum());
                Assert.Equal(Data.awardNum, Data.GetDiamondNum());
                break;
            case AwardType.AwardInTurntable:
                Assert.Contains(Data.gunSkin, TurntableEvent.self.skins);
                Assert.Same(Data.gunSkin, award.awardImg.texture);
                break;
            default:
                Assert.Equal(AwardType.None, Data.awardtype);
                Assert.True(award.sorry.activeSelf);
                break;
        }

        // Once done is pressed, back leaves to gun selection.
        Act("AwardPagePanel/doneBtn", "TurntablePanel/backBtn");
        Assert.True(TurntableEvent.self.isCanExit);
        Assert.False(Shown(EnumUIType.TurntablePanel));
        Assert.True(Shown(EnumUIType.SelectGunPanel));
        Assert.Equal(new[] { EnumUIType.PanelMain, EnumUIType.SelectGunPanel }, Data.uiPanels);
    }

    [Theory]
    [InlineData(49, false)]
    [InlineData(50, true)]
    public void DiamondSpinCostsFiftyOrOpensTheLackPage(int diamonds, bool spins)
    {
        PlayerPrefs.SetInt("DiamondNum", diamonds);
        Start();
        Act("open:TurntablePanel", "TurntablePanel/diamondGetBtn");
        // 50 diamonds spin down to 0; 49 push the lack page and keep all 49.
        Assert.Equal(spins ? 0 : diamonds, Data.GetDiamondNum());
        Assert.Equal(spins, TurntableEvent.self.spinning);
        Assert.Equal(!spins, Shown(EnumUIType.GoldLackPagePanel));
        Assert.Equal(spins ? EnumUIType.TurntablePanel : EnumUIType.GoldLackPagePanel, Data.uiPanels[^1]);
    }

    // A day after the last watch the day's count starts again; the reward stage's count stays.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void VideoSpinStopsAtTheDaysLimit(bool watchedToday)
    {
        // One tick ago counts as today, a full day ago as another day.
        long last = DateTime.Now.Ticks - (watchedToday ? 1 : TimeSpan.TicksPerDay);
        PlayerPrefs.SetString("LastWatchTimeInTurntable", last.ToString());
        PlayerPrefs.SetInt("Achievement19", 4);
        PlayerPrefs.SetInt("WatchVideoGetAwardCount", 1);
        Start();
        // Fills the day's counter to the limit, which the asserts show is 3.
        Data.curTurntableVideoShowCntConfig = Data.TurntableVideoShowCntConfig;
        Act("open:TurntablePanel", "TurntablePanel/videoGetBtn");
        Assert.Equal(watchedToday, Shown(EnumUIType.TextPanel));
        Assert.Equal(!watchedToday, TurntableEvent.self.spinning);
        Assert.Equal(watchedToday ? 0 : 1, PlayerPrefs.GetInt("Task9"));
        Assert.Equal(watchedToday ? 4 : 5, PlayerPrefs.GetInt("Achievement19"));
        // Today the refused video keeps the count at 3; on a new day the count restarts at 1 and
        // the watch time moves to now.
        Assert.Equal(watchedToday ? 3 : 1, Data.curTurntableVideoShowCntConfig);
        Assert.Equal(watchedToday, long.Parse(Data.GetLastWatchTimeInTurntable()) == last);
        // Turntable videos leave the reward stage's count untouched.
        Assert.Equal(1, PlayerPrefs.GetInt("WatchVideoGetAwardCount"));

        Act("wait:3");
        // The limit notice closes by itself within three seconds.
        Assert.False(Shown(EnumUIType.TextPanel));
    }

    [Fact]
    public void UnwatchedVideoChangesNothing()
    {
        // A failed video leaves every counter at its default and the watch time at "0".
        GMGSDK.videoFails = true;
        Start();
        Act("open:TurntablePanel", "TurntablePanel/videoGetBtn");
        Assert.False(TurntableEvent.self.spinning);
        Assert.Equal(0, PlayerPrefs.GetInt("Task9"));
        Assert.Equal(0, Data.curTurntableVideoShowCntConfig);
        Assert.Equal("0", Data.GetLastWatchTimeInTurntable());
    }
}
