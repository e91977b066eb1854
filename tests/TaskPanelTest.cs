/*
 * Opens the daily task panel and checks how tasks are drawn on a new day and kept on the same day,
 * through the PlayerPrefs keys DailyTask1–5, TaskDay and the Task counters. The panel shows the
 * five chosen ids out of 0–10, numbered 1 to 5 in id order, and its spending counters update while
 * it is open.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TaskPanelTest : SceneTest
{
    /// <summary>
    /// Task ids with a target text; an id's target sits at its position here, so id 9 uses
    /// TXTMission[4].
    /// </summary>
    static readonly int[] Counted = { 0, 3, 4, 5, 9, 10 };
    /// <summary>
    /// Days from DateTime.MinValue to today, the form TaskDay is saved in.
    /// </summary>
    static readonly int Today = DateTime.Today.Subtract(DateTime.MinValue).Days;

    [Fact]
    public void NewDayDrawsFiveTasksShowsThemNumberedAndCountsTheSpending()
    {
        PlayerPrefs.SetInt("GoldNum", 100);
        PlayerPrefs.SetInt("DiamondNum", 20);
        PlayerPrefs.SetInt("Task1", 7);
        Start();
        Act("open:SelectGunPanel", "SelecetGunPanel/taskBtn");
        TaskPanel p = scene.Get<TaskPanel>();
        Assert.True(Shown(EnumUIType.TaskPanel));

        int[] ids = Enumerable.Range(1, 5).Select(i => PlayerPrefs.GetInt("DailyTask" + i)).ToArray();
        Assert.Equal(5, ids.Distinct().Count());
        Assert.All(ids, id => Assert.InRange(id, 0, 10));
        Assert.Equal(ids.OrderBy(id => id), Enumerable.Range(0, 11).Where(id => p.DailyTask[id].activeSelf));
        Assert.Equal(new[] { "1", "2", "3", "4", "5" }, ids.OrderBy(id => id).Select(id => p.TaskNumber[id].text));
        foreach (int id in ids.Where(Counted.Contains))
        {
            Assert.NotEqual("0", p.TXTMission[Array.IndexOf(Counted, id)].text);
        }
        Assert.Equal(Today, PlayerPrefs.GetInt("TaskDay"));
        // A new day resets Task1 from 7 to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Task1"));

        DataManager.Instance.SetDiamondNum(15);
        DataManager.Instance.SetGoleNum(50);
        Act("wait:0.1");
        // Spending 5 of 20 diamonds and 50 of 100 gold shows after a frame in counter slots 1 and
        // 2.
        Assert.Equal("5", p.TXTCompleteMission[1].text);
        Assert.Equal("50", p.TXTCompleteMission[2].text);

        Act("TaskPanel/backBtn");
        Assert.False(Shown(EnumUIType.TaskPanel));
    }

    [Fact]
    public void SameDayShowsTheSavedTasksAgain()
    {
        int[] saved = { 9, 1, 5, 7, 3 };
        PlayerPrefs.SetInt("TaskDay", Today);
        for (int i = 0; i < 5; i++)
        {
            PlayerPrefs.SetInt("DailyTask" + (i + 1), saved[i]);
        }
        PlayerPrefs.SetInt("Task1", 7);
        PlayerPrefs.SetInt("Task4", 42);
        PlayerPrefs.SetInt("DiamondNum", 30);
        PlayerPrefs.SetInt("MissionPoint", 2);
        PlayerPrefs.SetInt("Task6Num", 5);
        Start();
        Act("open:TaskPanel");
        TaskPanel p = scene.Get<TaskPanel>();

        Assert.Equal(new[] { 1, 3, 5, 7, 9 }, Enumerable.Range(0, 11).Where(id => p.DailyTask[id].activeSelf));
        Assert.Equal(new[] { "1", "2", "3", "4", "5" }, new[] { 1, 3, 5, 7, 9 }.Select(id => p.TaskNumber[id].text));
        // On the same day the saved order is left as it was.
        Assert.Equal(saved, Enumerable.Range(1, 5).Select(i => PlayerPrefs.GetInt("DailyTask" + i)));
        Assert.Equal(7, PlayerPrefs.GetInt("Task1"));
        // Task4 at 42 against 30 diamonds now shows 12 spent; MissionPoint 2 shows as 3 and
        // Task6Num as 5.
        Assert.Equal("12", p.TXTCompleteMission[1].text);
        Assert.Equal(("3", "5"), (p.RandomPoint.text, p.pointTimes.text));
    }
}
