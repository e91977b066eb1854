/*
 * Drives the top bar. Each frame it shows the selected role's icon and name, the gold and diamond
 * totals, and how many of the 22 achievements have met their current threshold without being
 * marked complete. When enabled, it turns ownership data from DataManager into achievement
 * progress in PlayerPrefs. Its buttons log a page view and open the gold, diamond or gun store,
 * pushing the opened panel onto DataManager.uiPanels.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopPanel : MonoBehaviour
{

    //声明成员
    /// <summary>
    /// 金币显示按钮
    /// </summary>
    public Button goldBtn;
    /// <summary>
    /// 钻石显示按钮
    /// </summary>
    public Button DiamondBtn;
    /// <summary>
    /// 商店按钮
    /// </summary>
    public Button gunStore;
    /// <summary>
    /// 金币显示
    /// </summary>
    public Text gold;
    /// <summary>
    /// 钻石显示
    /// </summary>
    public Text diamond;
    /// <summary>
    /// 人物名称
    /// </summary>
    public Text roleName;
    /// <summary>
    /// 人物名称内容
    /// </summary>
    public string[] RoleName;

    /// <summary>
    /// Index 0 shows for RoleIndex 0; index 1 shows for any other value.
    /// </summary>
    public GameObject[] RoleIcon;

    public Text AchievmentNum;
    //初始化成员
    void Awake()
    {
    }

    /// <summary>
    /// For achievement n, reads Achievement n as progress and AchievementLevel n (default 0) as the
    /// column in AchievementItems[n-1]. It skips any entry whose complete flag is 1. Example: at
    /// level 1, progress counts once it reaches AchievementItems[n-1][1]. The level must stay
    /// inside that row.
    /// </summary>
    private void SetAchieveNumber()
    {
        int num = 0;
        for (int i = 0; i < 22; i++)
        {
            if (PlayerPrefs.GetInt("complete" + (i + 1).ToString()) == 1)
            {
                continue;
            }
            string achieveLevel = "AchievementLevel" + (1 + i).ToString();
            string achievement = "Achievement" + (1 + i).ToString();
            if (PlayerPrefs.GetInt(achievement) >= DataManager.Instance.AchievementItems[i][PlayerPrefs.GetInt(achieveLevel, 0)])
            {
                num++;
            }
        }

        AchievmentNum.text = num.ToString();
    }


    void Start()
    {
        if (DataManager.Instance.RoleIndex == 0)
        {
            RoleIcon[0].SetActive(true);
            RoleIcon[1].SetActive(false);
        }
        else
        {
            RoleIcon[0].SetActive(false);
            RoleIcon[1].SetActive(true);
        }
        //人物名称
        roleName.text = RoleName[DataManager.Instance.RoleIndex];


        EventTriggerListener.Get(goldBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(DiamondBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(gunStore.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    /// <summary>
    /// Writes progress 1 for achievement 12 (guns 4 and 6 both owned), 20 (gun 11) and 22 (second
    /// saved player); nothing here resets them.
    /// </summary>
    void OnEnable()
    {
        if (DataManager.Instance.haveGuns[4].isHave == true && DataManager.Instance.haveGuns[6].isHave == true)
        {
            PlayerPrefs.SetInt("Achievement12", 1);
        }
        if (DataManager.Instance.haveGuns[11].isHave == true)
        {
            PlayerPrefs.SetInt("Achievement20", 1);
        }
        if (DataManager.Instance._savePlayers[1].IsHave == true)
        {
            PlayerPrefs.SetInt("Achievement22", 1);
        }
    }

    /// <summary>
    /// Refreshed every frame so changes made by other panels show at once; SetAchieveNumber reads
    /// up to 66 PlayerPrefs keys per frame.
    /// </summary>
    void Update()
    {
        if (DataManager.Instance.RoleIndex == 0)
        {
            RoleIcon[0].SetActive(true);
            RoleIcon[1].SetActive(false);
        }
        else
        {
            RoleIcon[0].SetActive(false);
            RoleIcon[1].SetActive(true);
        }
        //人物名称
        roleName.text = RoleName[DataManager.Instance.RoleIndex];

        gold.text = DataManager.Instance.GetGoldNum() + "";
        diamond.text = DataManager.Instance.GetDiamondNum() + "";
        SetAchieveNumber();
    }

    /// <summary>
    /// These checks are independent ifs. goldAndDiamond is set to 1 for gold or 2 for diamond
    /// before the shop call, and stays set even when isShopClick keeps the shop closed.
    /// </summary>
    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == goldBtn.gameObject)
        {
            GMGSDK.SendPageLog(false, "Top", "Store", "");
            DataManager.Instance.goldAndDiamond = 1;
            SetGoldAndDiamendShop();
        }

        if (go == DiamondBtn.gameObject)
        {
            GMGSDK.SendPageLog(false, "Top", "Store", "");
            DataManager.Instance.goldAndDiamond = 2;
            SetGoldAndDiamendShop();
        }

        if (go == gunStore.gameObject)
        {
            GMGSDK.SendPageLog(false, "Top", "GunStore", "");
            SetGunStore();
        }
    }

    /// <summary>
    /// uiPanels is the list TurntablePanel.SetBack pops to reopen the previous panel.
    /// </summary>
    public void ClickAchievement()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AchievementPanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.AchievementPanel);
    }

    public void SetGunStore()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[3]);
        // Only the gun store is pushed onto uiPanels; the closed selection panel is not removed
        // from it.
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.SelectGunPanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunStorePagePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.GunStorePagePanel);
        DataManager.Instance.isShowLanPag = true;
    }

    public void SetGoldAndDiamendShop()
    {
        if (DataManager.Instance.isShopClick == true)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[3]);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldAndDiamondShopPanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GoldAndDiamondShopPanel);
        }
    }
}
