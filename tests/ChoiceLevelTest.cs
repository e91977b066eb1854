/*
 * Drives the level-choice panel through the menu scene: stage selection and stepping, chapter
 * paging, per-chapter locks, the gun-level warning, the once-a-day reward stage, the mode and
 * upgrade buttons, the free diamond video and going back. Saved progress is written to PlayerPrefs
 * before Start so the panel reads it when it opens. The counters show the chapter number, that
 * chapter's stage count and the position in it; from the cases, chapter 1 holds stages 0–5,
 * chapter 2 stages 6–12 and chapter 3 stages 13–18.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ChoiceLevelTest : SceneTest
{
    private ChoiceLevelPanel c;
    private static DataManager D => DataManager.Instance;
    /// <summary>
    /// Name of the loaded scene; "Menu" means play did not start a level.
    /// </summary>
    private static string Loaded => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Writes the furthest unlocked and the passed stage index before Start, so the built panel
    /// reads them.
    /// </summary>
    private void Open(int unlock, int pass = 0)
    {
        PlayerPrefs.SetInt("UnclockLevelNum", unlock);
        PlayerPrefs.SetInt("PassLevelNum", pass);
        Start();
        Act("open:ChoiceLevelPanel");
        c = scene.Get<ChoiceLevelPanel>();
    }

    private string[] Counters()
    {
        // Stage 8 gives 2, 7, 3: chapter 2 has 7 stages and starts at stage 6, so 8 is its third.
        return new[] { c.CurChapter.text, c.curCha_TotalPointNum.text, c.Curcha_curPoint.text };
    }

    private bool Arrow(int stage)
    {
        // The first child of a stage button is the marker shown on the selected stage.
        return c.chapterBtns[stage].transform.GetChild(0).gameObject.activeSelf;
    }

    [Fact]
    public void APlayerPicksAStageOfTheOpenChapterAndPlaysIt()
    {
        // Gun 0 at level 2 keeps the gun-level warning away for this chapter-2 stage.
        PlayerPrefs.SetInt("GunLevel0", 2);
        Open(8, 7);
        Assert.Equal(new[] { "2", "7", "3" }, Counters());
        Act("ChoiceLevelPanel/chapterBtns[7]");
        // The info text counts stages across chapters, so index 7 reads as stage 8, and play loads
        // the scene named after the index.
        Assert.Equal("Stage 8 of chapter 2", c.partInfo.text);
        Act("ChoiceLevelPanel/playgameBtn");
        Assert.Equal("Level7", Loaded);
        Assert.False(Shown(EnumUIType.ChoiceLevelPanel));
    }

    [Theory]
    [InlineData(5, 0, "6")]
    [InlineData(6, 1, "1")]
    [InlineData(12, 1, "7")]
    [InlineData(13, 2, "1")]
    [InlineData(18, 2, "6")]
    [InlineData(19, 3, "1")]
    public void OpensOnTheFurthestStagesChapterWithItsLocksAndModes(int unlock, int chapter, string point)
    {
        // Unlock 13 traces as chapter index 2 (shown "3"), its 6 stages, and position 1, since
        // chapter 3 starts at stage 13.
        Open(unlock);
        Assert.Equal(new[] { (chapter + 1).ToString(), c.everyChaPoints[chapter].ToString(), point }, Counters());
        Assert.True(Arrow(unlock));
        for (int k = 0; k < 4; k++)
        {
            // Only the furthest stage's chapter part and index marker show.
            Assert.Equal(k == chapter, c.parts[k].activeSelf);
            Assert.Equal(k == chapter, c.indexObjs[k].activeSelf);
            foreach (GameObject[] mode in new[] { c.ordinaryImage, c.endlessImage, c.rewardImage })
            {
                // Mode buttons are enabled up to and including the furthest stage's chapter.
                Assert.Equal(k <= chapter, mode[k].transform.parent.GetComponent<Button>().enabled);
            }
            // Three lock sets exist; lock k stays shown while the furthest chapter index is at
            // most k, so it guards chapter index k+1.
            if (k < 3)
            {
                Assert.Equal(k >= chapter, c.LockChenkPoint[k].activeSelf);
                Assert.Equal(k >= chapter, c.Endlesslock[k].activeSelf);
            }
        }
    }

    [Fact]
    public void AClickSelectsAnUnlockedStageAndIgnoresALockedOne()
    {
        Open(8);
        Act("ChoiceLevelPanel/chapterBtns[6]");
        // Stage 6 is below the furthest unlocked stage 8, so it becomes the selection and the
        // marker leaves 8.
        Assert.Equal(6, D.curSelectChapterI);
        Assert.True(Arrow(6));
        Assert.False(Arrow(8));
        // Stage 10 lies past unlock 8, so the click changes nothing.
        Act("ChoiceLevelPanel/chapterBtns[10]");
        Assert.Equal(6, D.curSelectChapterI);
        Assert.False(Arrow(10));
    }

    [Fact]
    public void StepsStayInTheChapterAndBelowTheFurthestStage()
    {
        Open(13);
        // Stage 13 is both the furthest stage and the first of chapter 3, so neither step moves.
        Act("ChoiceLevelPanel.ClickRight_Checkpoint");
        Assert.Equal("1", c.Curcha_curPoint.text);
        Act("ChoiceLevelPanel.ClickLeft_checkPoint");
        Assert.Equal(new[] { "3", "6", "1" }, Counters());
        Assert.Equal(13, D.curSelectChapterI);
        // The left arrow pages back to chapter 2, where a right step lands on its last stage, 12
        // (position 7); one more left step gives 11 at position 6.
        Act("ChoiceLevelPanel/leftBtn", "ChoiceLevelPanel.ClickRight_Checkpoint");
        Assert.Equal(new[] { "2", "7", "7" }, Counters());
        Assert.Equal(12, D.curSelectChapterI);
        Act("ChoiceLevelPanel.ClickLeft_checkPoint");
        Assert.Equal("6", c.Curcha_curPoint.text);
        Assert.Equal(11, D.curSelectChapterI);
    }

    [Fact]
    public void TheArrowsPageChaptersOncePerSecondUpToTheEnds()
    {
        Open(8);
        Act("ChoiceLevelPanel/chapterBtns[6]", "ChoiceLevelPanel/rightBtn");
        // Chapter 3 is locked: its number and total show, the selection stays.
        Assert.Equal(new[] { "3", "6", "1" }, Counters());
        Assert.Equal(6, D.curSelectChapterI);
        // A second press within the same second is ignored, so chapter 3 still shows.
        Act("ChoiceLevelPanel/rightBtn");
        Assert.Equal("3", c.CurChapter.text);
        // After the wait the chapter 3 part has replaced chapter 2's.
        Act("wait:1");
        Assert.False(c.parts[1].activeSelf);
        Assert.True(c.parts[2].activeSelf);
        // Chapter 4 is the last, so the second right press changes nothing.
        Act("ChoiceLevelPanel/rightBtn", "wait:1", "ChoiceLevelPanel/rightBtn");
        Assert.Equal("4", c.CurChapter.text);
        Assert.True(c.parts[3].activeSelf);
        // Paging back into a locked chapter keeps selection 6.
        Act("wait:1", "ChoiceLevelPanel/leftBtn");
        Assert.Equal(6, D.curSelectChapterI);
        Act("wait:1", "ChoiceLevelPanel/leftBtn");
        // Back in the chapter of the furthest stage, that stage is selected again: 8, at position
        // 3.
        Assert.Equal(new[] { "2", "7", "3" }, Counters());
        Assert.Equal(8, D.curSelectChapterI);
        // Chapter 1 opens on its last stage, 5; the second press finds no chapter before it.
        Act("wait:1", "ChoiceLevelPanel/leftBtn", "wait:1", "ChoiceLevelPanel/leftBtn");
        Assert.Equal(new[] { "1", "6", "6" }, Counters());
        Assert.Equal(5, D.curSelectChapterI);
        Assert.True(c.parts[0].activeSelf);
    }

    [Theory]
    [InlineData(0, 2, false)]
    [InlineData(0, 1, true)]
    [InlineData(-1, 2, false)]
    public void OneGunAtTheStagesLevelIsEnoughToPlay(int gun1, int gun2Level, bool warns)
    {
        // Stage 6 is enough with a single gun at level 2 in either slot; gun 0 at its default
        // level beside gun 1 at level 1 warns.
        PlayerPrefs.SetInt("PlayerGun0_0", gun1);
        PlayerPrefs.SetInt("PlayerGun0_1", 1);
        PlayerPrefs.SetInt("GunLevel1", gun2Level);
        Open(6);
        Act("ChoiceLevelPanel/playgameBtn");
        Assert.Equal(warns, c.wanning.activeSelf);
        Assert.Equal(warns ? "Menu" : "Level6", Loaded);
    }

    [Fact]
    public void TheWarningsExitClosesItAndProceedPlays()
    {
        Open(6);
        // Exit only closes the warning; pressing play again reshows it, and proceed loads the
        // level anyway.
        Act("ChoiceLevelPanel/playgameBtn", "ChoiceLevelPanel/exit");
        Assert.False(c.wanning.activeSelf);
        Assert.Equal("Menu", Loaded);
        Act("ChoiceLevelPanel/playgameBtn", "ChoiceLevelPanel/proceed");
        Assert.Equal("Level6", Loaded);
    }

    [Theory]
    [InlineData(0, 2, true)]
    [InlineData(1, 1, false)]
    [InlineData(1, 25, true)]
    public void ARewardStagePlaysOnceADayThenOffersTheVideo(int count, int hoursAgo, bool plays)
    {
        // count is the reward plays used and hoursAgo the age of the last one; one play is
        // allowed, and a last play over a day old lifts the limit.
        PlayerPrefs.SetInt("WatchVideoGetAwardCount", count);
        PlayerPrefs.SetString("LastWatchVideoInLevel", DateTime.Now.AddHours(-hoursAgo).Ticks.ToString());
        PlayerPrefs.SetInt("TurntableVideoCount", 3);
        Open(6, 6);
        // Button 27 selects index 26, the reward stage, which Open(6, 6) makes reachable.
        Act("ChoiceLevelPanel/chapterBtns[27]");
        Assert.Equal(26, D.curSelectChapterI);
        Assert.True(c.RewardP.activeSelf);
        // Plays left out of one: count 0 shows 1.
        Assert.Equal("opportunity:" + (1 - count), c.opportunity.text);
        Assert.Equal("MinimumAward:200", c.minimumAward.text);
        Act("ChoiceLevelPanel/playgameBtn");
        Assert.Equal(plays ? "Level26" : "Menu", Loaded);
        Assert.Equal(!plays, c.watchVideoPanel.activeSelf);
        // The play count ends at 1 in every case, and the last-play time moves to now only when
        // the stage plays.
        Assert.Equal(1, PlayerPrefs.GetInt("WatchVideoGetAwardCount"));
        long last = long.Parse(PlayerPrefs.GetString("LastWatchVideoInLevel"));
        Assert.Equal(plays, DateTime.Now.Ticks - last < TimeSpan.TicksPerMinute);
        // The saved TurntableVideoCount of 3 shows up in the turntable's video counter.
        Assert.Equal(3, D.curTurntableVideoShowCntConfig);
    }

    [Fact]
    public void ARewardStageIsNotSelectedBeforeChapterTwo()
    {
        Open(5);
        // With the furthest stage 5 still in chapter 1, the reward stage click leaves the
        // selection on 5.
        Act("ChoiceLevelPanel/chapterBtns[26]");
        Assert.Equal(5, D.curSelectChapterI);
    }

    [Fact]
    public void TheModeButtonsSwitchTheOrdinaryAndEndlessViews()
    {
        Open(0);
        Act("ChoiceLevelPanel.clickEndless");
        Assert.Equal((false, true), (c.OrdinaryP.activeSelf, c.EndlessP.activeSelf));
        Assert.Equal((false, true), (c.ordinaryImage[0].activeSelf, c.endlessImage[0].activeSelf));
        // jingao1Img shows only in the endless view.
        Assert.True(c.jingao1Img.gameObject.activeSelf);
        Act("ChoiceLevelPanel.Clickordinarypoint");
        Assert.Equal((true, false), (c.OrdinaryP.activeSelf, c.EndlessP.activeSelf));
        Assert.Equal((true, false), (c.ordinaryImage[0].activeSelf, c.endlessImage[0].activeSelf));
        Assert.False(c.jingao1Img.gameObject.activeSelf);
    }

    [Theory]
    [InlineData("Upgrade1", 0)]
    [InlineData("Upgrade2", 1)]
    [InlineData("upgrade", 0)]
    public void TheUpgradeButtonsOpenGunUpgradeForTheirSlot(string button, int slot)
    {
        Open(0);
        // A slot value no button writes, so each case shows its button set the slot.
        D._savePlayers[0].gunLan = 5;
        Act("ChoiceLevelPanel/" + button);
        Assert.Equal(slot, D._savePlayers[0].gunLan);
        Assert.False(Shown(EnumUIType.ChoiceLevelPanel));
        Assert.True(Shown(EnumUIType.GunUpgradePanel));
        // The upgrade panel replaces this one and becomes the top of the panel stack.
        Assert.Equal(EnumUIType.GunUpgradePanel, D.uiPanels[^1]);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AFreeDiamondVideoCreditsThroughTheAwardPage(bool fails)
    {
        Open(0);
        // A failed video credits nothing and opens no award page; a watched one credits the shop's
        // video diamond amount.
        GMGSDK.videoFails = fails;
        Act("ChoiceLevelPanel.GetFreeDiamond");
        Assert.Equal(fails ? 0 : D.ReturnGetShopNum(ItemIdEnum.ShopVideoZuanShi), D.GetDiamondNum());
        Assert.Equal(!fails, Shown(EnumUIType.AwardPagePanel));
    }

    [Fact]
    public void BackReopensTheMenuWithItsFightButtonAndTasksOpenFromHere()
    {
        Open(0);
        Act("ChoiceLevelPanel.DailyTaskClick");
        Assert.True(Shown(EnumUIType.TaskPanel));
        // What the menu's play button (not in this code) hides.
        UIManager.Instance.CloseUI(EnumUIType.PanelMain);
        // Hidden first so that back's showing it can be seen.
        GameObject fight = MenuScene.Panel(EnumUIType.Underframe).transform.Find("FightBtn").gameObject;
        fight.SetActive(false);
        Act("ChoiceLevelPanel/backBtn");
        Assert.False(Shown(EnumUIType.ChoiceLevelPanel));
        Assert.True(Shown(EnumUIType.PanelMain));
        Assert.True(fight.activeSelf);
        // The stack ends holding only the menu.
        Assert.Equal(new[] { EnumUIType.PanelMain }, D.uiPanels);
    }
}
