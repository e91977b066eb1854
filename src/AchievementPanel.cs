/*
 * Shows achievement progress saved in PlayerPrefs and pays out tiered rewards. Awake builds the
 * reward table, refreshes every row from saved progress and level, then numbers the rows still
 * visible. Achievement i (0 to 21) uses the keys "Achievement", "AchievementLevel" and "complete"
 * followed by i+1. Targets come from DataManager.Instance.AchievementItems, and rewards come from
 * the local arrays at the same level index. Claiming a reward raises the level, marks the
 * achievement complete once every tier is claimed, and redraws the rows.
 */
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;

public class AchievementPanel : MonoBehaviour {
    public Button[] BtnAchieve;
    [CNName("已完成成就点")]
    public Text[] AchieveTxt;
    [CNName("目标成就点")]
    public Text[] TargetTxt;
    public Text[] IndexAchieving;
    public Text[] IndexAchievement;
    public Transform achevingGrid;
    public Transform achevementGrid;
    public GameObject[] Achievingitems;
    public GameObject[] Achieveditems;
    /// <summary>
    /// Reward values per tier, one array per achievement; the value at index n is paid when tier n
    /// is claimed.
    /// </summary>
    int[] killEnemys = new int[]{ 5, 100, 500, 1000, 5000, 10000, 50000, 100000 };
    int[] headShot = new int[] { 1, 5, 10, 50, 100, 500, 1000, 5000, 10000, 50000 };
    int[] gunCollect = new int[] { 1, 2, 3, 5, 8, 12 ,16};
    int[] roleUpgrade = new int[] { 2, 5, 10, 12 };
    int[] haveMaxGun = new int[] { 1, 2, 3, 5, 8, 12, 16 };
    int[] gunUpgrade = new int[] { 2, 6, 8, 10 };
    int[] signDays = new int[] { 1, 3, 5, 7, 10, 15, 30 };
    int[] getCoins = new int[] { 100, 500, 1000, 5000, 10000, 100000 };
    int[] getDiamonds = new int[] { 5, 10, 50, 100, 500, 1000, 10000 };
    int[] turnTabel = new int[] { 5, 10, 50, 100, 500, 1000, 10000 };
    int[] chapterPass = new int[] { 1, 2, 3, 4, 5 };
    int[] SpecialCollect = new int[] { 1};
    int[] diedTimes = new int[] { 1, 3, 5, 10, 50, 100, 500 };
    int[] buycharge = new int[] { 1 };
    int[] buyVIP = new int[] { 1 };
    int[] Boss1Kill = new int[] { 1, 3, 5, 10, 20, 50 };
    int[] Boss2Kill = new int[] { 1, 3, 5, 10, 20, 50 };
    int[] endlessWave = new int[] { 1, 5, 10, 15, 20, 25, 30 };
    int[] watchVideo = new int[] { 5, 10 ,20 ,60 ,100 };
    int[] isGetLaser = new int[] { 1 };
    int[] getGunSkin = new int[] { 1, 5, 10, 20 };
    int[] isGetRole = new int[] { 1 };

    /// <summary>
    /// InitachievementData fills this list in a fixed order, so list position must match
    /// achievement index i and its saved keys.
    /// </summary>
    public Boo.Lang.List<int[]> AchievementReward = new Boo.Lang.List<int[]>();
 
    public void InitachievementData()
    {
        AchievementReward.Add(killEnemys);
        AchievementReward.Add(headShot);
        AchievementReward.Add(gunCollect);
        AchievementReward.Add(roleUpgrade);
        AchievementReward.Add(haveMaxGun);
        AchievementReward.Add(gunUpgrade);
        AchievementReward.Add(signDays);
        AchievementReward.Add(getCoins);
        AchievementReward.Add(getDiamonds);
        AchievementReward.Add(turnTabel);
        AchievementReward.Add(chapterPass);
        AchievementReward.Add(SpecialCollect);
        AchievementReward.Add(diedTimes);
        AchievementReward.Add(buycharge);
        AchievementReward.Add(buyVIP);
        AchievementReward.Add(Boss1Kill);
        AchievementReward.Add(Boss2Kill);
        AchievementReward.Add(endlessWave);
        AchievementReward.Add(watchVideo);
        AchievementReward.Add(isGetLaser);
        AchievementReward.Add(getGunSkin);
        AchievementReward.Add(isGetRole);
    }
    void Awake()
    {
        // The reward table is built before any claim can run. InitAchieveTXT runs before numbering
        // so that rows hidden as complete are skipped.
        InitachievementData();
        InitAchieveTXT();
        int index1 = 0;
        int i = 0;
        // Only active children get numbers 1, 2, 3…, while i counts every child, so IndexAchieving
        // is indexed by child position; with the second child hidden, the first and third children
        // get "1" and "2".
        foreach (Transform trans in achevingGrid)
        {
            if (trans.gameObject.activeSelf == true)
            {
                IndexAchieving[i].text = (index1+1).ToString();
                index1++;
            }
            i++;
        }
    }

    void Start()
    {
          

    }
    void Update()
    {
    }

    void judgeAchieve()
    {

    }
    void InitAchieveTXT()
    {
        // 22 matches the number of reward arrays added in InitachievementData.
        for (int i = 0; i < 22;i++ )
        {
            if (PlayerPrefs.GetInt("complete" + (i + 1).ToString()) == 1)
            {
                Achievingitems[i].SetActive(false);

            }
            else
            {
                string keyAchievementLevel = "AchievementLevel" + (1+i).ToString();
                string keyAchieve = "Achievement" + (1+i).ToString();
                // The saved level picks the current target; a missing level key reads as 0, the
                // first tier.
                TargetTxt[i].text = DataManager.Instance.AchievementItems[i][PlayerPrefs.GetInt(keyAchievementLevel, 0)].ToString();
                // Progress at or over the target caps the shown count at the target and turns on
                // the claim button's image; 7 kills against a target of 5 shows 5.
                if (PlayerPrefs.GetInt(keyAchieve) >= DataManager.Instance.AchievementItems[i][PlayerPrefs.GetInt(keyAchievementLevel, 0)])
                {
                    AchieveTxt[i].text = DataManager.Instance.AchievementItems[i][PlayerPrefs.GetInt(keyAchievementLevel, 0)].ToString();
                    BtnAchieve[i].GetComponent<Image>().enabled = true;
                }
                else
                {
                    BtnAchieve[i].GetComponent<Image>().enabled = false;
                    AchieveTxt[i].text = PlayerPrefs.GetInt(keyAchieve).ToString();
                }
            }
        }
        
        
    }

    public void ClickBack()
    {
        // Pops the last entry off DataManager's panel list and returns to the bottom frame, so
        // that list is expected to hold at least one entry.
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.AchievementPanel);
        DataManager.Instance.uiPanels.Remove(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.Underframe);
    }

    public void ClickGetReward(int btnIndex)
    {
        string keyAchievementLevel = "AchievementLevel" + (1 + btnIndex).ToString();
        // A positive reward for the current tier is added to gold and saved.
        if (AchievementReward[btnIndex][PlayerPrefs.GetInt(keyAchievementLevel)] > 0)
        {

            DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() + AchievementReward[btnIndex][PlayerPrefs.GetInt(keyAchievementLevel)]);
            DataManager.Instance.SetSaveData();
        }
        else
        {
            DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() - AchievementReward[btnIndex][PlayerPrefs.GetInt(keyAchievementLevel)]);
            DataManager.Instance.SetSaveData();
        }
            // Raising the level moves InitAchieveTXT to the next target. When the level reaches
            // the array length, for example 8 for the kill tiers, the achievement is flagged
            // complete, so its row is hidden and no index past the end is read.
            PlayerPrefs.SetInt(keyAchievementLevel, PlayerPrefs.GetInt(keyAchievementLevel) + 1);
        if (PlayerPrefs.GetInt(keyAchievementLevel) == AchievementReward[btnIndex].Length)
        {
            PlayerPrefs.SetInt("complete"+(btnIndex + 1).ToString(),1);
        }
            // Redraws all rows so the claimed tier and button state show at once.
            InitAchieveTXT();
    }
	
}
