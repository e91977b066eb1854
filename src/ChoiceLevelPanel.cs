/*
 * Drives the level-selection screen: it reads unlock and pass progress from DataManager, unlocks
 * chapters and level buttons, and lets the player browse four chapters and their ordinary, reward
 * and endless views before starting a game. Awake fixes the highest unlocked level and its
 * chapter, then Start caches the two selected guns' name sprites, marks the level buttons and
 * routes every button through OnButtonClick. curPart (the chapter on screen) and CurSelectPoint
 * (the highlighted level index) are shared by the chapter arrows, the level arrows and
 * CheckPointCLick, which writes the choice to DataManager.curSelectChapterI for SetPlayGame to
 * load. Update runs a one-second cooldown that blocks chapter switching while the 0.5-second slide
 * tween plays. Going to other panels and back uses DataManager.uiPanels as a stack of open panels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ChoiceLevelPanel : MonoBehaviour
{
    /// <summary>
    /// Static handle to the panel, assigned in Awake, so the most recently awakened instance is the
    /// one stored.
    /// </summary>
    public static ChoiceLevelPanel intance;

    [CNName("广告增加奖励关次数")]
    public Text AddrewardTimes;
    [CNName("奖励关增加按钮")]
    public Button AddrewatdTimesBtn;

    public Button backBtn;
    public Button playgameBtn;
    public Button leftBtn;
    public Button rightBtn;
    public Button[] chapterBtns;

    /// <summary>
    /// curUnclockLevelNum is the highest unlocked level index and curPassLevelNum the highest
    /// passed one, both read once in Awake; part is the chapter of the unlocked level and seeds
    /// curPart in ShowGamePart.
    /// </summary>
    private int curUnclockLevelNum, curPassLevelNum,part;
    public bool isClearData;//是否清空数据
    public Text partInfo;//分段信息
    public Image gunImg;
    public Image gunName;
    public Text gunLv;
    public TeachStep teachStep;
    public Button upgrade;
    public Button proceed;
    public Button exit;
    public GameObject wanning;

    public Button Upgrade1, Upgrade2;//点击升级
    public Text gun1LVText, gun2LVText;
    public Image gun1NameImg, gun2NameImg;

    public Image jingao1Img, jingao2Img;

    public GameObject gun1, gun2, watchVideoPanel;
    public GameObject[] indexObjs;
    public GameObject OrdinaryP, RewardP, EndlessP;
    public Text CurChapter;
    /// <summary>
    /// Ordinary levels are numbered 0 to 25 across the four chapters (6 + 7 + 6 + 7 = 26);
    /// chapterBtns entries 26 to 29 are the reward buttons.
    /// </summary>
    public int[] everyChaPoints = new int[4] { 6, 7, 6, 7 };//每章的总关卡数
    /// <summary>
    /// Each entry is the sum of the counts before it, so a level index minus ChaFirstPoint[curPart]
    /// plus one gives its number inside the chapter, e.g. level 15 in chapter 2 shows 15 − 13 + 1 =
    /// 3.
    /// </summary>
    public int[] ChaFirstPoint = new int[4] { 0, 6, 13, 19 };//每关的第一个点从0开始
    public GameObject[] LockChenkPoint;//会解锁的标记
    public GameObject[] Endlesslock;//开始时会解锁无尽
    /// <summary>
    /// Only chapter 0 starts open; Awake sets the others from the unlocked level, and the chapter
    /// arrows stop before selecting a level in a chapter that is still false here.
    /// </summary>
    public bool[] Isunlock = new bool[4] { true, false, false, false };
    private int[] chapterselect = new int[4];//0-5
    private int gunIndex1;//武器索引
    private int gunIndex2;
    private Sprite gun1sp, gun2sp; //武器图片

    /// <summary>
    /// Holds DateTime.Now when a reward-level entry or a free-diamond ad is recorded; its tick
    /// count is what gets saved.
    /// </summary>
    private DateTime time;

    public Text levelweapons;//普通关卡文字显示的切换以及明显显示
    public Text opportunity;
    public Text Checkpointinformation;
    public Text minimumAward;
    public GameObject[] parts;
    public GameObject[] ordinaryImage, endlessImage, rewardImage;

    /// <summary>
    /// disappearTime counts down in Update; while it is above zero isClick is false and both
    /// chapter arrows do nothing.
    /// </summary>
    public bool isClick;
    public float disappearTime;
    /// <summary>
    /// Index into chapterBtns of the highlighted level, stepped by the level arrows and reset by
    /// setchapclick after a chapter switch.
    /// </summary>
    public int CurSelectPoint;

    /// <summary>
    /// The level arrows compare these two texts as strings, so both must hold plain numbers in the
    /// same format.
    /// </summary>
    public Text curCha_TotalPointNum, Curcha_curPoint;

    /// <summary>
    /// Chapter now on screen, 0 to 3; it indexes parts, indexObjs, the mode images, everyChaPoints,
    /// ChaFirstPoint and Isunlock.
    /// </summary>
    public int curPart;

    private void Awake()
    {
        intance = this;
        // GetInt returns 0 when the key was never saved.
        AddrewardTimes.text = PlayerPrefs.GetInt("rewardAddTimes").ToString();
        // The unlocked level index is used directly into chapterBtns below, so it must be below
        // chapterBtns.Length.
        curUnclockLevelNum = DataManager.Instance.GetUnclockLevelNum();
        part = chapterBtns[curUnclockLevelNum].GetComponent<LevelInfo>().part;
        DataManager.Instance.curLevelPart = part;
        curPassLevelNum = DataManager.Instance.GetPassLevelNum();

        // Chapter k opens once the unlocked level passes the last level of chapter k − 1: above 5
        // opens chapter 1, above 12 chapter 2, above 18 chapter 3. Example: level 8 hides only the
        // first lock markers and sets only Isunlock[1].
        if (curUnclockLevelNum > 5)
        {
            LockChenkPoint[0].SetActive(false);
            Endlesslock[0].SetActive(false);
            Isunlock[1] = true;
        }
        if (curUnclockLevelNum > 12)
        {
            LockChenkPoint[1].SetActive(false);
            Endlesslock[1].SetActive(false);
            Isunlock[2] = true;
        }
        if (curUnclockLevelNum > 18)
        {
            LockChenkPoint[2].SetActive(false);
            Endlesslock[2].SetActive(false);
            Isunlock[3] = true;
        }

        // The same thresholds turned around: the ordinary, endless and reward tab buttons of each
        // still-locked chapter are disabled, so with level 8 chapters 2 and 3 keep those buttons
        // off.
        if (curUnclockLevelNum < 6)
        {
            endlessImage[1].transform.parent.GetComponent<Button>().enabled = false;
            rewardImage[1].transform.parent.GetComponent<Button>().enabled = false;
            ordinaryImage[1].transform.parent.GetComponent<Button>().enabled = false;
        }
        if (curUnclockLevelNum < 13)
        {
            endlessImage[2].transform.parent.GetComponent<Button>().enabled = false;
            rewardImage[2].transform.parent.GetComponent<Button>().enabled = false;
            ordinaryImage[2].transform.parent.GetComponent<Button>().enabled = false;
        }
        if (curUnclockLevelNum < 19)
        {
            endlessImage[3].transform.parent.GetComponent<Button>().enabled = false;
            rewardImage[3].transform.parent.GetComponent<Button>().enabled = false;
            ordinaryImage[3].transform.parent.GetComponent<Button>().enabled = false;
        }
    }
    /// <summary>
    /// Reveals one reward button per chapter reached, by the saved pass index: below 6 only button
    /// 26, below 13 buttons 26–27, below 19 buttons 26–28, below 26 all four. From 26 on no branch
    /// runs and the buttons keep whatever state they already had.
    /// </summary>
    public void ShowAwardBtn()
    {
        if (DataManager.Instance.savePassChapterI < 6)
        {
            chapterBtns[26].gameObject.SetActive(true);
            chapterBtns[27].gameObject.SetActive(false);
            chapterBtns[28].gameObject.SetActive(false);
            chapterBtns[29].gameObject.SetActive(false);
        }
        else if (DataManager.Instance.savePassChapterI < 13)
        {
            chapterBtns[26].gameObject.SetActive(true);
            chapterBtns[27].gameObject.SetActive(true);
            chapterBtns[28].gameObject.SetActive(false);
            chapterBtns[29].gameObject.SetActive(false);
        }
        else if (DataManager.Instance.savePassChapterI < 19)
        {
            chapterBtns[26].gameObject.SetActive(true);
            chapterBtns[27].gameObject.SetActive(true);
            chapterBtns[28].gameObject.SetActive(true);
            chapterBtns[29].gameObject.SetActive(false);
        }
        else if (DataManager.Instance.savePassChapterI < 26)
        {
            chapterBtns[26].gameObject.SetActive(true);
            chapterBtns[27].gameObject.SetActive(true);
            chapterBtns[28].gameObject.SetActive(true);
            chapterBtns[29].gameObject.SetActive(true);
        }
    }
    private void Start()
    {
        UIManager.Instance.CloseUI(EnumUIType.Underframe);
        PromotionManager.instance.LoadData();
        // Reads the two weapon slots of the current role; a negative index means the slot is empty
        // and its sprite stays null. The sprites are cached only here, so every later SetGunImg
        // call reuses them.
        gunIndex1 = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[0];
        gunIndex2 = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1];
        if (gunIndex1 < 0)
        {
            gun1sp = null;
        }
        else
        {
            gun1sp = DataManager.Instance.haveGuns[gunIndex1].gunName;
        }
        if (gunIndex2 < 0)
        {
            gun2sp = null;
        }
        else
        {
            gun2sp = DataManager.Instance.haveGuns[gunIndex2].gunName;
        }

        isClick = true;
        // Tutorial steps 2 and 13 open the guide on this screen; any other step leaves it closed.
        if (DataManager.Instance.teacherStep == 2)
        {
            DataManager.Instance.OpenGuide(teachStep);

        }
        if (DataManager.Instance.teacherStep == 13)
        {
            DataManager.Instance.OpenGuide(teachStep);
        }

        // Starts on the highest unlocked level as the current selection. ShowGamePart must run
        // first because it sets curPart, which the next lines index with; e.g. level 15 in chapter
        // 2 shows "3" of "6".
        DataManager.Instance.curSelectChapterI = curUnclockLevelNum;
        ShowGamePart(curUnclockLevelNum);

        CurSelectPoint = curUnclockLevelNum;
        curCha_TotalPointNum.text = everyChaPoints[curPart].ToString();
        Curcha_curPoint.text = (CurSelectPoint - ChaFirstPoint[curPart] + 1).ToString();
        ordinaryImage[curPart].SetActive(true);
        OrdinaryP.SetActive(true);
        CurChapter.text = (curPart + 1).ToString();
        chapterBtns[curUnclockLevelNum].gameObject.transform.GetChild(0).gameObject.SetActive(true);//打开选中箭头
        // Shows the connecting line of every level up to and including the unlocked one, where a
        // line exists.
        for (int i = 0; i <= curUnclockLevelNum; i++)
        {
            if (chapterBtns[i].GetComponent<LevelInfo>().line != null)
            {
                chapterBtns[i].GetComponent<LevelInfo>().line.SetActive(true);
            }
        }

        // Every level up to the unlocked index becomes clickable; CheckPointCLick ignores the
        // rest.
        for (int i = 0; i <= curUnclockLevelNum; i++)
        {
            chapterBtns[i].GetComponent<LevelInfo>().isUnclock = true;
        }

        // Passed flags run up to curPassLevelNum inclusive.
        for (int i = 0; i <= curPassLevelNum; i++)
        {
            chapterBtns[i].GetComponent<LevelInfo>().isPassLevel = true;
        }

        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(playgameBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(leftBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(rightBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(Upgrade1.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(Upgrade2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(upgrade.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(proceed.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(exit.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        // Each level button passes its own array index as an extra parameter, which OnButtonClick
        // reads back from _params[0].
        for (int i = 0; i < chapterBtns.Length; i++)
        {
            EventTriggerListener.Get(chapterBtns[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, i);

        }

        DataManager.Instance.OpenScreenAdvertisement(36);
    }

    /// <summary>
    /// Runs the click cooldown once per frame.
    /// </summary>
    private void Update()
    {
        WaitForTimeDOClick();
    }

    /// <summary>
    /// Switches the info area between the gun requirements (true, ordinary levels) and the
    /// reward-level texts (false).
    /// </summary>
    public void ShowInfoActive(bool isAct)
    {
        gun1.SetActive(isAct);
        gun2.SetActive(isAct);
        opportunity.gameObject.SetActive(!isAct);
        minimumAward.gameObject.SetActive(!isAct);
        partInfo.gameObject.SetActive(isAct);
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // Only level buttons register with a parameter; every other button gets index 0, so the
        // level-button test below compares it against chapterBtns[0] and does not match.
        var index = _params.Length == 0 ? 0 : (int)_params[0];
        if (go == playgameBtn.gameObject)
        {


            // Indexes below 26 are ordinary levels and go through the gun-level check; 26 and
            // above are reward levels, limited by a saved entry count.
            if (DataManager.Instance.curSelectChapterI < 26)
            {
                // The warning appears when the first gun is missing or below gunLv1 and the second gun is
                // missing or also below gunLv2; one gun meeting its own requirement is enough to
                // start the game.
                if (DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[0] < 0 ||
                    DataManager.Instance.haveGuns[DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[0]].gunLevel <
                    chapterBtns[DataManager.Instance.curSelectChapterI].gameObject.GetComponent<LevelInfo>().gunLv1)
                {
                    if (DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1] >= 0)
                    {
                        if (DataManager.Instance.haveGuns[DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1]].gunLevel <
                   chapterBtns[DataManager.Instance.curSelectChapterI].gameObject.GetComponent<LevelInfo>().gunLv2 && gunIndex2 >= 0)
                        {
                            wanning.SetActive(true);
                        }
                        else
                        {
                            SetPlayGame();
                        }
                    }
                    else
                    {
                        wanning.SetActive(true);
                    }
                }
                else
                {
                    SetPlayGame();
                }

            }
            else
            {
                //超过一天的时间
                DataManager.Instance.JudgeTimeSurpassOneDayInWatchVideo(long.Parse(DataManager.Instance.GetLastWatchVideoInLevel()), PlayerPrefs.GetInt("WatchVideoGetAwardCount"));

                // A saved count of one or more means the free entry is used, so the watch-video
                // panel opens instead of the game. Example: with count 0 the game starts and the
                // count becomes 1; the next press shows the panel.
                if (PlayerPrefs.GetInt("WatchVideoGetAwardCount") >= 1)
                {
                    watchVideoPanel.SetActive(true);
                }
                else
                {
                    SetPlayGame();
                    PlayerPrefs.SetInt("WatchVideoGetAwardCount", PlayerPrefs.GetInt("WatchVideoGetAwardCount") + 1);
                    // Saves the entry time as a tick-count string, the form that long.Parse reads
                    // back on the next press.
                    time = DateTime.Now;
                    long ticks = time.Ticks;
                    string strDateTime = ticks.ToString();
                    DataManager.Instance.SetLastWatchVideoInLevel(strDateTime);
                }
            }
            

        }
        else if (go == chapterBtns[index].gameObject)
        {
            // Level buttons go through CheckPointCLick, which ignores locked levels.
            CheckPointCLick(index);
        }

        else if (go == backBtn.gameObject)
        {
            SetBack();
        }
        else if (go == leftBtn.gameObject)
        {
            LeftBtnClick();
        }
        else if (go == rightBtn.gameObject)
        {
            RightBtnClick();
        }
        // The upgrade handlers below are separate if statements, tested even after a branch above
        // ran; each matches only its own button.
        if (go == Upgrade1.gameObject)
        {
            GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "GunUpgradePanel", string.Empty);
            // gunLan records the clicked slot, 0 for the first gun and 1 for the second, before
            // the upgrade panel opens.
            DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].gunLan = 0;
            UIManager.Instance.CloseUI(EnumUIType.ChoiceLevelPanel);
            UIManager.Instance.OpenUI(EnumUIType.GunUpgradePanel);
            // The upgrade panel is pushed onto uiPanels so SetBack can later close it and reopen
            // the panel beneath it.
            DataManager.Instance.uiPanels.Add(EnumUIType.GunUpgradePanel);
        }

        if (go == Upgrade2.gameObject)
        {
            GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "GunUpgradePanel", string.Empty);
            DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].gunLan = 1;
            UIManager.Instance.CloseUI(EnumUIType.ChoiceLevelPanel);
            UIManager.Instance.OpenUI(EnumUIType.GunUpgradePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GunUpgradePanel);
        }

        if (go == upgrade.gameObject)
        {
            // The upgrade button on the warning always records slot 0.
            GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "GunUpgradePanel", string.Empty);
            DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].gunLan = 0;
            UIManager.Instance.CloseUI(EnumUIType.ChoiceLevelPanel);
            UIManager.Instance.OpenUI(EnumUIType.GunUpgradePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GunUpgradePanel);
        }
        if (go == proceed.gameObject)
        {
            // Proceeding from the warning starts the game with the guns as they are.
            GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "GamePanel", string.Empty);
            SetPlayGame();
        }
        if (go == exit.gameObject)
        {
            // Closing the warning keeps the current selection.
            wanning.SetActive(false);
        }

    }

    public void Clickordinarypoint()
    {
        // Returns from the endless or reward view to ordinary mode in the visible chapter and
        // reselects CurSelectPoint, which also refreshes the gun rows.
        gun1.SetActive(true);
        gun2.SetActive(true);
        ordinaryImage[curPart].SetActive(true);
        endlessImage[curPart].SetActive(false);
        rewardImage[curPart].SetActive(false);
        OrdinaryP.SetActive(true);
        EndlessP.SetActive(false);
        RewardP.SetActive(false);

        CheckPointCLick(CurSelectPoint);
    }
    public void clickEndless()
    {
        // Endless mode checks both guns against a required level of 5 and does not change
        // curSelectChapterI.
        gun1.SetActive(true);
        gun2.SetActive(true);
        OrdinaryP.SetActive(false);
        EndlessP.SetActive(true);
        RewardP.SetActive(false);
        ordinaryImage[curPart].SetActive(false);
        endlessImage[curPart].SetActive(true);
        rewardImage[curPart].SetActive(false);

        SetGunImg(gun1sp, gun2sp, 5, 5);
    }
    public void CheckPointCLick(int i)
    {
        // For ordinary levels (below 26) nothing happens unless the level is unlocked; then the
        // choice is written to DataManager, the requirements are shown and the selection arrow
        // (child 0) is left on this button alone.
        var curChapterGO = chapterBtns[i].gameObject;


        if (i < 26)
        {
            if (curChapterGO.GetComponent<LevelInfo>().isUnclock)
            {
                SeleceLever(i);
                ShowInfoActive(true);
                levelweapons.text = "The level of weapons required";
                Checkpointinformation.text = "Checkpoint information";
                partInfo.text = curChapterGO.GetComponent<LevelInfo>().levelInfo;
                SetGunImg(gun1sp, gun2sp, chapterBtns[i].gameObject.GetComponent<LevelInfo>().gunLv1, chapterBtns[i].gameObject.GetComponent<LevelInfo>().gunLv2);

                for (int index = 0; index < chapterBtns.Length; index++)
                {
                    if (i == index)
                    {
                        chapterBtns[i].transform.GetChild(0).gameObject.SetActive(true);
                    }
                    else
                    {
                        chapterBtns[index].transform.GetChild(0).gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {

            // Reward buttons always switch to the reward view, but the selection, arrow and texts
            // change only when ChapterMaxNum is at least 2.
            gun1.SetActive(false);
            gun2.SetActive(false);

            ordinaryImage[curPart].SetActive(false);
            endlessImage[curPart].SetActive(false);
            rewardImage[curPart].SetActive(true);

            OrdinaryP.SetActive(false);
            EndlessP.SetActive(false);
            RewardP.SetActive(true);

            if (DataManager.Instance.ChapterMaxNum >= 2)
            {
                for (int index = 0; index < chapterBtns.Length; index++)
                {
                    if (i == index)
                    {
                        chapterBtns[i].transform.GetChild(0).gameObject.SetActive(true);
                    }
                    else
                    {
                        chapterBtns[index].transform.GetChild(0).gameObject.SetActive(false);
                    }
                }
                // Every reward button selects index 26, so the play button takes the reward path
                // and passes 26 to loadGameLevel whichever of 26 to 29 was pressed.
                SeleceLever(26);
                ShowInfoActive(false);
                levelweapons.text = "The remaining opportunity";
                // The remaining chance is one minus the saved entry count: no entries shows 1, one
                // entry shows 0.
                opportunity.text = "opportunity:" + (1 - PlayerPrefs.GetInt("WatchVideoGetAwardCount"));
                Checkpointinformation.text = "Minimum number of rewards";
                minimumAward.text = "MinimumAward:" + chapterBtns[i].gameObject.GetComponent<LevelInfo>().awardNum;

            }

        }

    }
    public void AddRewardTimes()
    {

    }

    private void setchapclick()
    {
        // Picks the level to highlight after a chapter switch: in the chapter holding the unlocked
        // level it selects that level, and in an earlier, fully open chapter it selects that
        // chapter's last level. Example: with level 15 unlocked, chapter 1 shows "7" and selects
        // 12; chapter 2 shows 15 − 13 + 1 = 3 and selects 15.
        if (curUnclockLevelNum < 6)
        {
            Curcha_curPoint.text = (1 + curUnclockLevelNum).ToString();//显示当前已解锁的
            CurSelectPoint = curUnclockLevelNum;
        }
        else if (curUnclockLevelNum < 13 && curUnclockLevelNum >= 6)
        {
            if (curPart == 0)
            {
                Curcha_curPoint.text = "6";//显示当前已解锁的
                CurSelectPoint = 5;
            }
            if (curPart == 1)
            {
                Curcha_curPoint.text = (1 + curUnclockLevelNum - 6).ToString();//显示当前已解锁的
                CurSelectPoint = curUnclockLevelNum;
            }
        }
        else if (curUnclockLevelNum < 19 && curUnclockLevelNum >= 13)
        {
            if (curPart == 0 || curPart == 1)
            {
                Curcha_curPoint.text = (6 + curPart).ToString();//显示当前已解锁的
                // Chapter 0 has 6 levels and chapter 1 has 7, so ChaFirstPoint + 5 + curPart is
                // each one's last index: 0 + 5 + 0 = 5 and 6 + 5 + 1 = 12.
                CurSelectPoint = ChaFirstPoint[curPart] + 5 + curPart;
            }
            if (curPart == 2)
            {
                Curcha_curPoint.text = (1 + curUnclockLevelNum - 13).ToString();//显示当前已解锁的
                CurSelectPoint = curUnclockLevelNum;
            }
        }
        else if (curUnclockLevelNum >= 19 && curUnclockLevelNum < 26)
        {
            if (curPart == 0 || curPart == 1)
            {
                Curcha_curPoint.text = (6 + curPart).ToString();//显示当前已解锁的
                CurSelectPoint = ChaFirstPoint[curPart] + 5 + curPart;
            }
            if (curPart == 2)
            {
                Curcha_curPoint.text = "6";//显示当前已解锁的
                CurSelectPoint = 18;
            }
            if (curPart == 3)
            {
                Curcha_curPoint.text = (1 + curUnclockLevelNum - 19).ToString();//显示当前已解锁的
                CurSelectPoint = curUnclockLevelNum;
            }
        }
    }

    public void LeftBtnClick()
    {
        // Moves one chapter back. SetLeft changes curPart only when it is above 0, so at chapter 0
        // the labels still reset and the same chapter is reselected.
        Debug.Log("CurselectPoint =" + CurSelectPoint);
        if (isClick)
        {

            // Starts the one-second cooldown; Update clears isClick on the next frame and blocks
            // further chapter switches until the slide has finished.
            disappearTime = 1;
            SetLeft(curPart);
            if (curPart >= 3)
            {
                return;
            }
            Curcha_curPoint.text = "1";
            curCha_TotalPointNum.text = everyChaPoints[curPart].ToString();
            CurChapter.text = (curPart + 1).ToString();

            if (!Isunlock[curPart])
            {
                return;
            }
            setchapclick();
            CheckPointCLick(CurSelectPoint);
            ordinaryImage[curPart].SetActive(true);
            endlessImage[curPart].SetActive(false);
            rewardImage[curPart].SetActive(false);
            OrdinaryP.SetActive(true);
            EndlessP.SetActive(false);
            RewardP.SetActive(false);
        }
    }

    public void RightBtnClick()
    {
        // Moves one chapter forward; SetRight stops at chapter 3. Entering a locked chapter shows
        // its number and level count, then returns before any selection, so CurSelectPoint and
        // curSelectChapterI still point at the previous level.
        Debug.Log("CurselectPoint =" + CurSelectPoint);
        if (isClick)
        {

            disappearTime = 1;
            SetRight(curPart);
            if (curPart <= 0)
            {
                return;
            }
            CurChapter.text = (curPart + 1).ToString();
            Curcha_curPoint.text = "1";

            curCha_TotalPointNum.text = everyChaPoints[curPart].ToString();
            if (!Isunlock[curPart])
            {
                return;
            }
            setchapclick();
            CheckPointCLick(CurSelectPoint);

            ordinaryImage[curPart].SetActive(true);
            endlessImage[curPart].SetActive(false);
            rewardImage[curPart].SetActive(false);
            OrdinaryP.SetActive(true);
            EndlessP.SetActive(false);
            RewardP.SetActive(false);

        }
    }
    public void ClickRight_Checkpoint()
    {
        // Steps to the next level, stopping at the chapter's last level (the two labels match as
        // strings) and never passing the highest unlocked level. Example: chapter 1 showing "7" of
        // "7" at index 12 returns at once.
        if (Curcha_curPoint.text == curCha_TotalPointNum.text)
        {
            return;
        }
        if (CurSelectPoint >= curUnclockLevelNum)
        {
            return;
        }
        CheckPointCLick(++CurSelectPoint);
        Curcha_curPoint.text = (CurSelectPoint - ChaFirstPoint[curPart] + 1).ToString();
    }

    public void ClickLeft_checkPoint()
    {
        // Stepping back stops when the label reads "1", which is the level at
        // ChaFirstPoint[curPart].
        if (Curcha_curPoint.text == "1")
        {
            return;
        }
        CheckPointCLick(--CurSelectPoint);
        Curcha_curPoint.text = (CurSelectPoint - ChaFirstPoint[curPart] + 1).ToString();
    }

    public void WaitForTimeDOClick()
    {
        // Counts disappearTime down by the frame time; once it is zero or below it is clamped to 0
        // and clicks are allowed again.
        if (disappearTime > 0)
        {
            disappearTime -= Time.deltaTime;
            isClick = false;
        }
        else
        {
            disappearTime = 0;
            isClick = true;
        }
    }


    void OnEnable()
    {
        // Registers SetBack in the shared PanelAction list while the panel is active and sets the
        // ad position that GetFreeDiamond passes on.
        UIManager.Instance.PanelAction.Add(SetBack);
        DataManager.Instance.ADPos = -5;
    }

    void OnDisable()
    {
        // The count check skips the removal when the list is already empty.
        if (UIManager.Instance.PanelAction.Count > 0)
        {
            UIManager.Instance.PanelAction.Remove(SetBack);
        }
    }



    //开始游戏
    public void SetPlayGame()
    {
        // Closes the guide and this panel, then loads the level stored in curSelectChapterI, so
        // the selection must already have been written through SeleceLever.
        DataManager.Instance.ClossGuide();
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        UIManager.Instance.CloseUI(EnumUIType.ChoiceLevelPanel);
        LevelManager.instance.loadGameLevel(DataManager.Instance.curSelectChapterI);
    }

    //关卡索引
    public void SeleceLever(int index)
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        // Stores the index that SetPlayGame later loads; the click sound above plays on every
        // selection.
        DataManager.Instance.curSelectChapterI = index;
    }

    //点击关闭
    public void SetBack()
    {
        // Pops uiPanels as a stack: closes the top panel, removes it and opens the new top, so it
        // needs at least two entries. It then re-shows the FightBtn child of the Underframe panel,
        // which Start closed.
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        UIManager.Instance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.Remove(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        UIManager.Instance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);

        Transform trans = UIManager.Instance.GetUIObject(EnumUIType.Underframe).transform.Find("FightBtn");
        trans.gameObject.SetActive(true);

    }

    /// <summary>
    /// 显示对应关卡主题
    /// </summary>
    /// <param name="curLevel"></param>
    public void ShowGamePart(int curLevel)
    {
        // Called from Start: it centres and shows the chapter of the unlocked level (part from
        // Awake, not curLevel), then fills the info text and gun rows from level curLevel.
        ShowAwardBtn();
        curPart = part;
        parts[curPart].transform.localPosition = new Vector3(0f, 0, 0);
        parts[curPart].SetActive(true);
        partInfo.text = chapterBtns[curLevel].gameObject.GetComponent<LevelInfo>().levelInfo;
        SetGunImg(gun1sp, gun2sp, chapterBtns[curLevel].gameObject.GetComponent<LevelInfo>().gunLv1, chapterBtns[curLevel].gameObject.GetComponent<LevelInfo>().gunLv2);

        // Only the page marker of the visible chapter stays on.
        for (int i = 0; i < indexObjs.Length; i++)
        {
            if (i == curPart)
            {
                indexObjs[i].SetActive(true);
           
            }
            else
            {
                indexObjs[i].SetActive(false);
       
            }
        }
    }

    //设置武器的图片和等级
    public void SetGunImg(Sprite gunNameSp1, Sprite gunNameSp2, int str1, int str2)
    {
        // For each slot holding a gun it shows "LV" plus the gun's level and turns on the warning
        // icon when that level is below the required one (str1 or str2); an empty slot hides its
        // row.
        if (DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[0] >= 0)
        {
            gun1.SetActive(true);
            int gun1Lv = DataManager.Instance.haveGuns[DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[0]].gunLevel;
            gun1NameImg.sprite = gunNameSp1;
            gun1NameImg.SetNativeSize();
            if (gun1Lv < str1)
            {
                jingao1Img.gameObject.SetActive(true);
                gun1LVText.text = "LV" + gun1Lv;
                gun1LVText.color = new Color(255, 0, 0, 255);
            }
            else
            {
                jingao1Img.gameObject.SetActive(false);
                gun1LVText.text = "LV" + gun1Lv;
                gun1LVText.color = new Color(255, 255, 255, 255);
            }
            // Scales the name image to height 20 keeping its aspect ratio, after SetNativeSize
            // reset it to the sprite's size. Example: a 120×40 sprite becomes 60×20.
            gun1NameImg.rectTransform.sizeDelta = new Vector2(gun1NameImg.rectTransform.sizeDelta.x / gun1NameImg.rectTransform.sizeDelta.y * 20, 20);
        }
        else
        {
            gun1.SetActive(false);
        }
        if (DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1] >= 0)
        {
            gun2.SetActive(true);
            int gun2Lv = DataManager.Instance.haveGuns[DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1]].gunLevel;
            gun2NameImg.sprite = gunNameSp2;
            gun2NameImg.SetNativeSize();
            gun2NameImg.rectTransform.sizeDelta = new Vector2(gun2NameImg.rectTransform.sizeDelta.x / gun2NameImg.rectTransform.sizeDelta.y * 20, 20);
            if (gun2Lv < str2)
            {
                jingao2Img.gameObject.SetActive(true);
                gun2LVText.text = "LV" + gun2Lv;
                gun2LVText.color = new Color(255, 0, 0, 255);
            }
            else
            {
                jingao2Img.gameObject.SetActive(false);
                gun2LVText.text = "LV" + gun2Lv;
                gun2LVText.color = new Color(255, 255, 255, 255);
            }
        }
        else
        {
            gun2.SetActive(false);

        }
    }

    /// <summary>
    /// 向右换
    /// </summary>
    public void SetLeft(int partIndex)
    {
        // At chapter 0 only the click sound plays and nothing moves.
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        if (partIndex <= 0)
        {
            return;
        }
        curPart--;
        DataManager.Instance.curLevelPart = curPart;
        for (int i = 0; i < indexObjs.Length; i++)
        {
            if (i == curPart)
            {
                indexObjs[i].SetActive(true);

            }
            else
            {
                indexObjs[i].SetActive(false);

            }
        }
        // The previous chapter is placed at x −688 and tweened to 0 while the current one moves to
        // +688, both over 0.5 seconds; the coroutine then hides the one that left.
        parts[partIndex - 1].transform.localPosition = new Vector3(-688f, 0, 0);
        parts[partIndex - 1].SetActive(true);

        parts[partIndex].transform.DOLocalMove(new Vector3(688f, 0, 0), 0.5f);
        parts[partIndex - 1].transform.DOLocalMove(new Vector3(0f, 0, 0), 0.5f);
        StartCoroutine(WaitForTimeDoActive(partIndex));
    }

    /// <summary>
    /// 向左换
    /// </summary>
    public void SetRight(int partIndex)
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        // At chapter 3 only the click sound plays and nothing moves.
        if (partIndex >= 3)
        {
            return;
        }
        curPart++;
        // curLevelPart in DataManager mirrors curPart after every switch.
        DataManager.Instance.curLevelPart = curPart;
        for (int i = 0; i < indexObjs.Length; i++)
        {
            if (i == curPart)
            {
                indexObjs[i].SetActive(true);

            }
            else
            {
                indexObjs[i].SetActive(false);
            }
        }
        // Mirror of SetLeft: the next chapter starts at +688 and comes to 0 while the current one
        // leaves to −688.
        parts[partIndex + 1].transform.localPosition = new Vector3(688f, 0, 0);
        parts[partIndex + 1].SetActive(true);

        parts[partIndex].transform.DOLocalMove(new Vector3(-688f, 0, 0), 0.5f);
        parts[partIndex + 1].transform.DOLocalMove(new Vector3(0f, 0, 0), 0.5f);
        StartCoroutine(WaitForTimeDoActive(partIndex));
    }

    public void GetFreeDiamond()
    {
        // Shows a rewarded ad at DataManager.ADPos; only a successful result sets the task and
        // achievement flags, prepares a diamond award, opens AwardPagePanel pushed onto uiPanels
        // and saves the watch time as ticks.
        GMGSDK.ShowAdAndVideo(DataManager.Instance.ADPos, (result, adType, code, cdTime) =>
        {
            Debug.Log(adType);
            if (result)
            {
                PlayerPrefs.SetInt("Task9", 1);
                PlayerPrefs.SetInt("Achievement19", PlayerPrefs.GetInt("Achievement19") + 1);
                DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
                DataManager.Instance.gunsp = 0;
                DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.ShopVideoZuanShi);
                UIManager.Instance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                time = DateTime.Now;
                long ticks = time.Ticks;
                string strDateTime = ticks.ToString();
                DataManager.Instance.SetLastWatchTime(strDateTime);
            }
        });
    }

    /// <summary>
    /// 等待动画播放消失
    /// </summary>
    IEnumerator WaitForTimeDoActive(int index)
    {
        // Waits the same 0.5 seconds as the slide tween before hiding the chapter that moved off
        // screen.
        yield return new WaitForSeconds(0.5f);
        parts[index].SetActive(false);
    }


    public void DailyTaskClick()
    {
        // Opens TaskPanel without adding it to uiPanels.
        UIManager.Instance.OpenUI(EnumUIType.TaskPanel);
    }
}
