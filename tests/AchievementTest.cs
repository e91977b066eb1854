/*
 * Each test seeds PlayerPrefs with progress ("AchievementN"), a saved level ("AchievementLevelN")
 * or a "completeN" flag, starts the scene and acts through the top bar and the achievement panel.
 * It then checks the target and progress texts, the claim buttons, the gold, the saved keys and
 * the top bar's count of claimable rows. Rows are zero-based in the panel's arrays while the keys
 * count from 1, so row 0 shows "Achievement1" and row 11 shows "Achievement12".
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AchievementTest : SceneTest
{
    AchievementPanel Panel => scene.Get<AchievementPanel>();
    string Count => scene.Get<TopPanel>().AchievmentNum.text;
    /// <summary>
    /// A row counts as claimable when the Image on its BtnAchieve is enabled.
    /// </summary>
    bool Claim(int i) => Panel.BtnAchieve[i].GetComponent<Image>().enabled;

    [Fact]
    public void OpenClaimAndGoBack()
    {
        PlayerPrefs.SetInt("Achievement1", 5);
        Start();
        // Only row 0 has reached its first target (5 of 5), so the top bar counts one.
        Assert.Equal("1", Count);
        Act("TopPanel.ClickAchievement");
        Assert.True(Shown(EnumUIType.AchievementPanel));
        Assert.Equal(new[] { EnumUIType.PanelMain, EnumUIType.AchievementPanel }, DataManager.Instance.uiPanels);
        Assert.Equal("5", Panel.TargetTxt[0].text);
        Assert.Equal("5", Panel.AchieveTxt[0].text);
        Assert.True(Claim(0));
        Assert.Equal("1", Panel.TargetTxt[1].text);
        Assert.Equal("0", Panel.AchieveTxt[1].text);
        Assert.False(Claim(1));

        Act("AchievementPanel.ClickGetReward(0)");
        Assert.Equal(5, DataManager.Instance.GetGoldNum());
        Assert.Equal(1, PlayerPrefs.GetInt("AchievementLevel1"));
        // After the claim, level 1 asks for 100 while progress stays at 5, so the row is no longer
        // claimable and the count drops to 0.
        Assert.Equal("100", Panel.TargetTxt[0].text);
        Assert.Equal("5", Panel.AchieveTxt[0].text);
        Assert.False(Claim(0));
        Assert.Equal("0", Count);

        // Underframe is hidden by hand so the check after ClickBack shows that going back shows it
        // again.
        UIManager.Instance.CloseUI(EnumUIType.Underframe);
        Act("AchievementPanel.ClickBack");
        Assert.False(Shown(EnumUIType.AchievementPanel));
        Assert.True(Shown(EnumUIType.Underframe));
        Assert.Equal(new[] { EnumUIType.PanelMain }, DataManager.Instance.uiPanels);
    }

    [Fact]
    public void ProgressIsCappedAtTheTargetOfTheSavedLevel()
    {
        PlayerPrefs.SetInt("Achievement3", 4);
        PlayerPrefs.SetInt("AchievementLevel3", 2);
        PlayerPrefs.SetInt("Achievement4", 50);
        Start();
        Act("TopPanel.ClickAchievement");
        Assert.Equal("3", Panel.TargetTxt[2].text);
        // At saved level 2 the target is 3, so the stored progress of 4 is shown capped at 3; row
        // 3's 50 is likewise shown as 2.
        Assert.Equal("3", Panel.AchieveTxt[2].text);
        Assert.Equal("2", Panel.AchieveTxt[3].text);
        Assert.Equal("2", Count);
        PlayerPrefs.SetInt("Achievement2", 1);
        // The top bar picks up the new progress during frames, without the panel being reopened.
        Act("wait:0.05");
        Assert.Equal("3", Count);
    }

    [Fact]
    public void TheLastLevelFinishesAndHidesTheCategory()
    {
        PlayerPrefs.SetInt("Achievement12", 1);
        PlayerPrefs.SetInt("GoldNum", 10);
        Start();
        Act("TopPanel.ClickAchievement", "AchievementPanel.ClickGetReward(11)");
        // Claiming the last level pays 1 gold (10 to 11), saves level 1, marks complete12 and
        // hides the row.
        Assert.Equal(11, DataManager.Instance.GetGoldNum());
        Assert.Equal(1, PlayerPrefs.GetInt("AchievementLevel12"));
        Assert.Equal(1, PlayerPrefs.GetInt("complete12"));
        Assert.False(Panel.Achievingitems[11].activeSelf);
        Assert.Equal("0", Count);
    }

    [Fact]
    public void OnlyVisibleRowsAreNumbered()
    {
        PlayerPrefs.SetInt("complete1", 1);
        PlayerPrefs.SetInt("complete3", 1);
        PlayerPrefs.SetInt("Achievement3", 9);
        Start();
        // Completed rows are not counted, even though row 2 has progress 9.
        Assert.Equal("0", Count);
        Act("TopPanel.ClickAchievement");
        Assert.False(Panel.Achievingitems[0].activeSelf);
        Assert.False(Panel.Achievingitems[2].activeSelf);
        // Index texts skip hidden rows: with rows 0 and 2 hidden, row 1 shows 1, row 3 shows 2 and
        // row 21 shows 20.
        Assert.Equal("1", Panel.IndexAchieving[1].text);
        Assert.Equal("2", Panel.IndexAchieving[3].text);
        Assert.Equal("20", Panel.IndexAchieving[21].text);
    }

    [Fact]
    public void OwnedGunsAndRolesSetAchievements12And20And22()
    {
        PlayerPrefs.SetInt("GunIsHave4", 1);
        Start();
        // A gun saved as owned before start still leaves Achievement12 at 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Achievement12"));
        DataManager.Instance.haveGuns[6].isHave = true;
        DataManager.Instance.haveGuns[11].isHave = true;
        DataManager.Instance._savePlayers[1].IsHave = true;
        GameObject bar = scene.Get<TopPanel>().gameObject;
        // Turning the top bar off and on again runs its OnDisable and OnEnable, so it rechecks the
        // owned guns and roles changed in memory.
        bar.SetActive(false);
        bar.SetActive(true);
        Act("wait:0.05");
        foreach (int n in new[] { 12, 20, 22 })
        {
            Assert.Equal(1, PlayerPrefs.GetInt("Achievement" + n));
        }
        Assert.Equal("3", Count);
    }
}
