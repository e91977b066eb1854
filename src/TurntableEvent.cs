/*
 * Runs one turntable spin. Each start method marks the wheel busy and starts a coroutine that
 * waits spinTime seconds and picks one of eight cells with equal chance. The coroutine then writes
 * the result into DataManager's award fields, opens the award page and pushes it on the uiPanels
 * stack. ClickExitAwardPage clears the busy flags again.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 转盘：开始转动，转完后抽出奖品并打开奖励页
/// </summary>
public class TurntableEvent : MonoBehaviour
{
    public static TurntableEvent self;
    /// <summary>
    /// 没有在转时才能退出转盘界面
    /// </summary>
    public bool isCanExit = true;
    public bool spinning;
    /// <summary>
    /// 转动时间（秒）
    /// </summary>
    public float spinTime = 3f;
    /// <summary>
    /// 转盘上的枪皮肤图片
    /// </summary>
    public Texture[] skins;

    /// <summary>
    /// 转盘格子：金币、钻石、皮肤序号（-1 为无）；全为 0 的格子没有奖励
    /// </summary>
    private int[,] prizes = new int[,]
    {
        { 500, 0, -1 },
        { 1000, 0, -1 },
        { 0, 10, -1 },
        { 0, 50, -1 },
        { 2000, 20, -1 },
        { 0, 0, 0 },
        { 0, 0, 1 },
        { 0, 0, -1 }
    };

    void Awake()
    {
        self = this;
    }

    public void ClickStartTurntable()
    {
        StartTurntable();
    }

    public void PayDiamondStartTurntable()
    {
        StartTurntable();
    }

    public void WatchVideoStartTurntable()
    {
        // The daily video count goes up before the spin starts.
        DataManager.Instance.curTurntableVideoShowCntConfig++;
        StartTurntable();
    }

    private void StartTurntable()
    {
        isCanExit = false;
        spinning = true;
        StartCoroutine(Spin());
    }

    IEnumerator Spin()
    {
        yield return new WaitForSeconds(spinTime);
        // Random.Range with ints excludes the maximum, so cells 0 to 7 can be drawn.
        int cell = Random.Range(0, prizes.GetLength(0));
        // Skin cells are checked first: cell 6 picks skins[1], so skins needs at least two
        // entries.
        if (prizes[cell, 2] >= 0)
        {
            DataManager.Instance.awardtype = AwardType.AwardInTurntable;
            DataManager.Instance.gunSkin = skins[prizes[cell, 2]];
        }
        else if (prizes[cell, 0] == 0 && prizes[cell, 1] == 0)
        {
            // Cell 7 has no gold, no diamonds and no skin.
            DataManager.Instance.awardtype = AwardType.None;
        }
        else
        {
            DataManager.Instance.awardtype = AwardType.GoldAndDiam;
            // Gold goes to awardNum2 and diamonds to awardNum: cell 4 gives 2000 gold and 20
            // diamonds.
            DataManager.Instance.awardNum2 = prizes[cell, 0];
            DataManager.Instance.awardNum = prizes[cell, 1];
        }
        DataManager.Instance.lucky = true;
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
    }

    /// <summary>
    /// 关闭奖励页，转盘结束
    /// </summary>
    public void ClickExitAwardPage()
    {
        isCanExit = true;
        spinning = false;
    }
}
