/*
 * Holds the player's menu state and saves it in PlayerPrefs. Gold, diamonds, unlock and pass
 * progress, and video counters read and write PlayerPrefs directly. Guns and the two characters
 * are loaded into arrays in Awake and written back only when SetSaveData is called. Panels share
 * the public fields, such as the uiPanels stack and the award fields, through the static Instance
 * that Awake sets, so Awake must run before any of them use it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家数据：金币、钻石、枪、角色、关卡进度和界面之间传递的状态
/// </summary>
public class DataManager : MonoBehaviour
{
    [Serializable]
    public class GunData
    {
        /// <summary>
        /// Gun i is saved under GunIsHave{i} and GunLevel{i}.
        /// </summary>
        public bool isHave;      //是否拥有
        public int gunLevel;     //枪等级
        public Sprite gunName;   //枪名字图片
    }

    [Serializable]
    public class SavePlayer
    {
        public bool IsHave;                          //是否拥有
        public int level;                            //角色等级
        /// <summary>
        /// The initializer runs for each SavePlayer, so every player has its own array, and these
        /// values serve as defaults when nothing is saved.
        /// </summary>
        public int[] selectGunIs = new int[] { 0, -1 };   //两个枪位的枪ID，-1 为空
        public int gunLan;                           //正在升级的枪位
    }

    /// <summary>
    /// Set in Awake; if more than one DataManager wakes, the last one wins.
    /// </summary>
    public static DataManager Instance;

    /// <summary>
    /// 打开的界面栈，最后一个在最上面
    /// </summary>
    public List<EnumUIType> uiPanels = new List<EnumUIType>();

    /// <summary>
    /// 22 类成就每一级的目标，与 AchievementPanel 的奖励数组顺序、长度相同
    /// </summary>
    public int[][] AchievementItems = new int[][]
    {
        new int[] { 5, 100, 500, 1000, 5000, 10000, 50000, 100000 },
        new int[] { 1, 5, 10, 50, 100, 500, 1000, 5000, 10000, 50000 },
        new int[] { 1, 2, 3, 5, 8, 12, 16 },
        new int[] { 2, 5, 10, 12 },
        new int[] { 1, 2, 3, 5, 8, 12, 16 },
        new int[] { 2, 6, 8, 10 },
        new int[] { 1, 3, 5, 7, 10, 15, 30 },
        new int[] { 100, 500, 1000, 5000, 10000, 100000 },
        new int[] { 5, 10, 50, 100, 500, 1000, 10000 },
        new int[] { 5, 10, 50, 100, 500, 1000, 10000 },
        new int[] { 1, 2, 3, 4, 5 },
        new int[] { 1 },
        new int[] { 1, 3, 5, 10, 50, 100, 500 },
        new int[] { 1 },
        new int[] { 1 },
        new int[] { 1, 3, 5, 10, 20, 50 },
        new int[] { 1, 3, 5, 10, 20, 50 },
        new int[] { 1, 5, 10, 15, 20, 25, 30 },
        new int[] { 5, 10, 20, 60, 100 },
        new int[] { 1 },
        new int[] { 1, 5, 10, 20 },
        new int[] { 1 }
    };

    /// <summary>
    /// Entries stay null until Awake creates them.
    /// </summary>
    public GunData[] haveGuns = new GunData[12];
    public SavePlayer[] _savePlayers = new SavePlayer[2];

    public int curSelectChapterI;    //选中的关卡
    public int curLevelPart;         //显示的章节
    public int RoleIndex;            //选中的角色
    public int teacherStep;          //新手引导步骤
    public int ADPos;                //广告位
    public int goldAndDiamond;       //商店打开的页：1 金币，2 钻石
    public bool isShopClick = true;
    public bool isShowLanPag;
    public bool lucky;               //奖励来自转盘
    public bool isPaying;
    public bool isVip;
    public bool IsRestartGame = true;
    public bool isSevendayClose = true;
    public int isShowSevenSign = 1;    //0 时弹出每日签到，隔天由 SelecetGunPanel 置 0
    public AwardType awardtype;
    public int awardNum, awardNum2, gunsp;
    public Texture gunSkin;
    /// <summary>
    /// 每天看视频转转盘的次数上限
    /// </summary>
    public int TurntableVideoShowCntConfig = 3;

    private TeachStep curGuide;

    void Awake()
    {
        Instance = this;
        // Only a stored 1 counts; a missing key reads 0, so the player is not VIP.
        isVip = PlayerPrefs.GetInt("IsVip") == 1;
        for (int i = 0; i < haveGuns.Length; i++)
        {
            haveGuns[i] = new GunData();
            // With no saved key, gun 0 is owned at level 1 and every other gun is unowned at level
            // 0.
            haveGuns[i].isHave = PlayerPrefs.GetInt("GunIsHave" + i, i == 0 ? 1 : 0) == 1;
            haveGuns[i].gunLevel = PlayerPrefs.GetInt("GunLevel" + i, i == 0 ? 1 : 0);
        }
        for (int i = 0; i < _savePlayers.Length; i++)
        {
            _savePlayers[i] = new SavePlayer();
            _savePlayers[i].IsHave = PlayerPrefs.GetInt("PlayerIsHave" + i, i == 0 ? 1 : 0) == 1;
            _savePlayers[i].level = PlayerPrefs.GetInt("PlayerLevel" + i, i == 0 ? 1 : 0);
            for (int j = 0; j < 2; j++)
            {
                // A fresh save leaves player 0 with gun 0 in slot 0 and slot 1 empty (-1).
                _savePlayers[i].selectGunIs[j] = PlayerPrefs.GetInt("PlayerGun" + i + "_" + j, _savePlayers[i].selectGunIs[j]);
            }
        }
    }

    /// <summary>
    /// 保存枪和角色
    /// </summary>
    public void SetSaveData()
    {
        // Uses the same keys Awake reads, so the arrays survive a reload only if this runs after
        // they change.
        for (int i = 0; i < haveGuns.Length; i++)
        {
            PlayerPrefs.SetInt("GunIsHave" + i, haveGuns[i].isHave ? 1 : 0);
            PlayerPrefs.SetInt("GunLevel" + i, haveGuns[i].gunLevel);
        }
        for (int i = 0; i < _savePlayers.Length; i++)
        {
            PlayerPrefs.SetInt("PlayerIsHave" + i, _savePlayers[i].IsHave ? 1 : 0);
            PlayerPrefs.SetInt("PlayerLevel" + i, _savePlayers[i].level);
            for (int j = 0; j < 2; j++)
            {
                PlayerPrefs.SetInt("PlayerGun" + i + "_" + j, _savePlayers[i].selectGunIs[j]);
            }
        }
    }

    public int GetGoldNum()
    {
        // A missing key reads 0.
        return PlayerPrefs.GetInt("GoldNum");
    }

    public void SetGoleNum(int num)
    {
        // Stores the total as given, so callers pass the new balance, not an amount to add.
        PlayerPrefs.SetInt("GoldNum", num);
    }

    public int GetDiamondNum()
    {
        return PlayerPrefs.GetInt("DiamondNum");
    }

    public void SetDiamondNum(int num)
    {
        PlayerPrefs.SetInt("DiamondNum", num);
    }

    /// <summary>
    /// 已解锁的最远关卡序号 0..25
    /// </summary>
    public int saveUnclockChapterI
    {
        get { return PlayerPrefs.GetInt("UnclockLevelNum"); }
        set { PlayerPrefs.SetInt("UnclockLevelNum", value); }
    }

    /// <summary>
    /// 已通过的关卡序号
    /// </summary>
    public int savePassChapterI
    {
        get { return PlayerPrefs.GetInt("PassLevelNum"); }
        set { PlayerPrefs.SetInt("PassLevelNum", value); }
    }

    public int GetUnclockLevelNum()
    {
        return saveUnclockChapterI;
    }

    public int GetPassLevelNum()
    {
        return savePassChapterI;
    }

    /// <summary>
    /// 已解锁的章节数，章节从第 6、13、19 关开始
    /// </summary>
    public int ChapterMaxNum
    {
        get
        {
            // Checks from the highest threshold down: an unlocked index of 12 fails 19 and 13 and
            // passes 6, giving 2 chapters.
            if (saveUnclockChapterI >= 19) return 4;
            if (saveUnclockChapterI >= 13) return 3;
            if (saveUnclockChapterI >= 6) return 2;
            return 1;
        }
    }

    /// <summary>
    /// 今天看视频转转盘的次数
    /// </summary>
    public int curTurntableVideoShowCntConfig
    {
        get { return PlayerPrefs.GetInt("TurntableVideoCount"); }
        set { PlayerPrefs.SetInt("TurntableVideoCount", value); }
    }

    public void OpenGuide(TeachStep step)
    {
        // Closing first keeps at most one step shown through this pair of methods.
        ClossGuide();
        curGuide = step;
        step.gameObject.SetActive(true);
    }

    public void ClossGuide()
    {
        if (curGuide != null)
        {
            curGuide.gameObject.SetActive(false);
            curGuide = null;
        }
    }

    /// <summary>
    /// 记录签到时间
    /// </summary>
    public void SetSevenSign()
    {
        // Ticks are stored as a string because PlayerPrefs has no setter for long.
        PlayerPrefs.SetString("FirstSignTime", DateTime.Now.Ticks.ToString());
    }

    public string GetLastWatchTimeInTurntable()
    {
        // Defaults to "0", so long.Parse in the day check reads 0 on a fresh save.
        return PlayerPrefs.GetString("LastWatchTimeInTurntable", "0");
    }

    public void SetLastWatchTimeInTurntable(string ticks)
    {
        PlayerPrefs.SetString("LastWatchTimeInTurntable", ticks);
    }

    public string GetLastWatchVideoInLevel()
    {
        return PlayerPrefs.GetString("LastWatchVideoInLevel", "0");
    }

    public void SetLastWatchVideoInLevel(string ticks)
    {
        PlayerPrefs.SetString("LastWatchVideoInLevel", ticks);
    }

    public void SetLastWatchTime(string ticks)
    {
        PlayerPrefs.SetString("LastWatchTime", ticks);
    }

    /// <summary>
    /// 距上次观看超过一天，这个时间对应的视频次数（转盘或奖励关）从 0 重新计
    /// </summary>
    public void JudgeTimeSurpassOneDayInWatchVideo(long lastTicks, int count)
    {
        // Less than TimeSpan.TicksPerDay since lastTicks changes nothing. Otherwise lastTicks is
        // compared with each stored stamp to pick the counter to reset: equal to the turntable
        // stamp resets the turntable count, equal to the level stamp resets the level count, and
        // equal to both resets both. long.Parse throws if a stored stamp is not a number.
        if (DateTime.Now.Ticks - lastTicks >= TimeSpan.TicksPerDay)
        {
            if (lastTicks == long.Parse(GetLastWatchTimeInTurntable())) curTurntableVideoShowCntConfig = 0;
            if (lastTicks == long.Parse(GetLastWatchVideoInLevel())) PlayerPrefs.SetInt("WatchVideoGetAwardCount", 0);
        }
    }

    /// <summary>
    /// 商品给的金币或钻石数量
    /// </summary>
    public int ReturnGetShopNum(ItemIdEnum item)
    {
        // Only ShopVideoZuanShi gives 20; VIP and futurelibao give 0.
        switch (item)
        {
            case ItemIdEnum.ShopVideoZuanShi:
                return 20;
            default:
                return 0;
        }
    }

    /// <summary>
    /// 在广告位显示插屏广告
    /// </summary>
    public void OpenScreenAdvertisement(int pos)
    {
        // The callback is empty, so nothing here runs after the ad.
        GMGSDK.ShowAdAndVideo(pos, delegate { });
    }
}
