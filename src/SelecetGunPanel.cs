/*
 * Drives the gun-and-role selection screen: it shows one role model at a time, mirrors the role's
 * two selected gun slots into images every frame, and sends each button press through a single
 * handler that opens other panels or starts purchases. Opened panels are pushed onto
 * DataManager.Instance.uiPanels, and SetBack pops the top entry and returns to the main panel.
 * Start first reads the saved sign-in time to decide whether the seven-day sign-in panel is due
 * again. It then starts two delayed coroutines, one for tutorial steps and one that may pop up a
 * random gift offer. Update opens the sign-in panel once the tutorial passes step 16. OnEnable and
 * OnDisable add and remove SetBack in the UI manager's PanelAction list.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using DG.Tweening;
using System.Collections.Generic;

public class SelecetGunPanel : MonoBehaviour
{
    /// <summary>
    /// One entry of the gun catalogue set in the Inspector; SetShowGun finds an entry by gunId and
    /// copies its two sprites into the slot images.
    /// </summary>
    [Serializable]
    public class ShowGun
    {
        public int gunId;         //枪ID
        public Sprite gunSprite;  //枪图片
        public Sprite gunName;  //枪名字图片
    }

    /// <summary>
    /// Assigned in Start, not Awake, so other scripts reading it in their Awake may still see null
    /// or an older panel.
    /// </summary>
    public static SelecetGunPanel instance;
    public Button backBtn;
    public Button sevensDayBtn;
    public Button turntableBtn;
    public Button GunsBtn;
    public Button changeBtn;
    public Button vipGetBtn;
    public Button vipBtn;
    public Button exitBtn;
    public Button leftBtn;
    public Button rightBtn;
    public GameObject VIPPanel;
    public Button taskBtn;         //任务按钮
    public Button roleUpgrade;         //角色升级按钮
    public Button arGunBtn;
    public Button hrGunBtn;
    public Button BuyBtn;
    /// <summary>
    /// Searched linearly by gunId, not indexed by it, so the array order does not have to match the
    /// ids.
    /// </summary>
    public ShowGun[] guns = new ShowGun[12];//选枪的枪库


    /// <summary>
    /// Refreshed from the current role's selectGunIs every frame in SetShowGun; a negative value
    /// means the slot is empty.
    /// </summary>
    private int gunID1 = 0; //显示的枪1ID
    private int gunID2 = 0; //显示的枪2ID
    public Image gunImg1;       //显示的枪图片
    public Image gunName1;       //显示的枪名字
    public Image gunImg2;       //显示的枪图片
    public Image gunName2;       //显示的枪名字

    public SlideEventTrigger slideEventTrigger;
    /// <summary>
    /// Role models indexed by DataManager.Instance.RoleIndex; only the entry at that index is meant
    /// to be active.
    /// </summary>
    public Transform[] role;

    public TeachStep teachStep;
    public TeachStep teachSte2;

    /// <summary>
    /// The Num fields hold DateTime ticks (100 ns units); the string forms are what PlayerPrefs
    /// stores.
    /// </summary>
    private string nowSignTime;
    private long nowSignTimeNum;
    public string lastSignTime;
    private long lastSignTimeNum;
    /// <summary>
    /// Whole days between the saved "FirstSignTime" and now, truncated by integer division.
    /// </summary>
    private long mistiming;

    public bool IsPlayGame ;

    void Awake()
    {
        // The sign-in button is hidden once the saved "Days" count passes 6, meaning all seven
        // days are claimed.
        if (PlayerPrefs.GetInt("Days") > 6) sevensDayBtn.gameObject.SetActive(false);
        else sevensDayBtn.gameObject.SetActive(true);
    }

    void Start() {
        // Hides whichever of the first two role models is not current, then activates the current
        // one.
        if (DataManager.Instance.RoleIndex == 0)
        {
            role[1].gameObject.SetActive(false);
        }
        else
        {
            role[0].gameObject.SetActive(false);
        }
        role[DataManager.Instance.RoleIndex].gameObject.SetActive(true);
        SetBtnActive();

        PromotionManager.instance.LoadData();
        // Days are counted in ticks: 1000 * 10000 ticks per second times 86400 seconds. A gap of
        // 1.5 days truncates to 1, which resets isShowSevenSign so Update reopens the sign-in
        // panel. With no saved key the default "0" gives a very large gap, so it also resets.
        System.DateTime nowSingtime = System.DateTime.Now;
        nowSignTimeNum = nowSingtime.Ticks;
        nowSignTime = nowSingtime.Ticks.ToString();
        lastSignTime = PlayerPrefs.GetString("FirstSignTime", "0");
        lastSignTimeNum = long.Parse(lastSignTime);
        mistiming = (nowSignTimeNum - lastSignTimeNum) / (1000L * 10000 * 60 * 60 * 24);
        if (mistiming >= 1) DataManager.Instance.isShowSevenSign = 0;
        if (DataManager.Instance.teacherStep == 6)
        {
            DataManager.Instance.OpenGuide(teachStep);
        }
        // Waits half a second before checking for the second tutorial step.
        StartCoroutine(WaitTime());

        slideEventTrigger.setMoveAction(OnClickMoveX, OnClickMoveY);
        // Copied here as well, although SetShowGun reads these again every frame.
        gunID1 = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[0];
        gunID2 = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1];
        instance = this;
        //为按钮添加监听事件
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(sevensDayBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(turntableBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(taskBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(roleUpgrade.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(arGunBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(hrGunBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(GunsBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(changeBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(vipGetBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(vipBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(exitBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(leftBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(rightBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(BuyBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        // The argument 35 is passed to OpenScreenAdvertisement as it stands.
        DataManager.Instance.OpenScreenAdvertisement(35);
        StartCoroutine(waitLIbao());
    }

    /// <summary>
    /// Waits 0.2 s, then shows at most one gift panel, and only on a restarted game after the
    /// tutorial with the seven-day panel closed. Range(0, 5) on ints yields 0 to 4 and picks one
    /// offer. An offer whose items are already owned shows nothing, and IsRestartGame stays true so
    /// a later visit can try again.
    /// </summary>
    IEnumerator waitLIbao() {
        yield return new WaitForSeconds(0.2f);
        if (DataManager.Instance.IsRestartGame == false) yield break;
        if (DataManager.Instance.teacherStep < 16) yield break;
        if (DataManager.Instance.isSevendayClose == false) yield break;
        int  showLibao = UnityEngine.Random.Range(0, 5);
        if (showLibao == 0)
        {
            if (!DataManager.Instance.haveGuns[10].isHave)//神枪手
            {
                DataManager.Instance.IsRestartGame = false;
                Debug.Log("弹出神枪手礼包");
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.m500GiftPanel);
            }
        }
        else if (showLibao == 1)
        {
            // This offer is skipped if either of the two listed guns is already owned.
            if (!DataManager.Instance.haveGuns[6].isHave
                && !DataManager.Instance.haveGuns[4].isHave)//拾荒者
            {
                DataManager.Instance.IsRestartGame = false;
                Debug.Log("弹出拾荒者礼包");
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.shihuangzheGiftPanel);
            }
        
        }
        else if (showLibao == 2)
        {
            if (!DataManager.Instance.haveGuns[9].isHave
                && !DataManager.Instance.haveGuns[8].isHave)//火力压制
            {
                DataManager.Instance.IsRestartGame = false;
                Debug.Log("弹出火力压制礼包");
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.huoliyazhiGiftPanel);
            }

        }
        else if (showLibao == 3)
        {
            if (!DataManager.Instance.haveGuns[11].isHave)//未来战士
            {
                DataManager.Instance.IsRestartGame = false;
                Debug.Log("弹出未来战士礼包");
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.weilaizhanshiGiftPanel);
            }

        }
        else if (showLibao == 4)
        {
            // This offer checks whether role 1 is owned rather than a gun.
            if (!DataManager.Instance._savePlayers[1].IsHave)//幽灵直升机
            {
                DataManager.Instance.IsRestartGame = false;
                Debug.Log("弹出幽灵直升礼包");
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.youlingGiftPanel);
            }
        }
    }
    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(0.5f);
        if (DataManager.Instance.teacherStep == 15)
        {
            DataManager.Instance.OpenGuide(teachSte2);
        }
    }

    /// <summary>
    /// An owned role shows the upgrade button and an unowned one shows the buy button; the two are
    /// never active together.
    /// </summary>
    void SetBtnActive()
    {
        if (DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].IsHave) {
            BuyBtn.gameObject.SetActive(false);
            roleUpgrade.gameObject.SetActive(true);
        }
        else {
            BuyBtn.gameObject.SetActive(true);
            roleUpgrade.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// SetShowGun runs every frame, so swaps and changes made by other panels appear without an
    /// explicit refresh.
    /// </summary>
    void Update() {
        SetShowGun();
        if (DataManager.Instance.teacherStep >= 16)
        {
            // isShowSevenSign acts as a once-only latch: it is set to 1 before the panel opens, so
            // the panel opens once per reset in Start.
            if (DataManager.Instance.isShowSevenSign == 0)
            {
                DataManager.Instance.isShowSevenSign = 1;
                DataManager.Instance.SetSevenSign();
                if (PlayerPrefs.GetInt("Days") < 7)
                {
                    SetSevenDaySign();
                }
            }
        }
    }

    void OnEnable() {
        // Each time the panel is enabled it resets the ad position and marks the game state as
        // choosing a gun.
        DataManager.Instance.ADPos = -1;
        GameManager.instance.gamestate = GameState.ChooseGun;
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
        // Grants role 1 once when InitData reports it unlocked; the "maigeibiao" flag stops the
        // grant from repeating on later enables.
        if (InitData.self.isUnlockRole2 && PlayerPrefs.GetInt("maigeibiao") == 0)
        {
            PlayerPrefs.SetInt("maigeibiao", 1);
            DataManager.Instance._savePlayers[1].IsHave = true;
            DataManager.Instance._savePlayers[1].level = 1;
            PlayerPrefs.SetInt("PlayerLevel1", 1);
            BuyBtn.gameObject.SetActive(false);
            roleUpgrade.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// For each slot, scans guns for the matching gunId and shows its sprite and name, or hides
    /// both when the id is negative. If no entry matches, the slot keeps its previous sprite.
    /// </summary>
    public void SetShowGun()
    {
        gunID1 = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[0];
        gunID2 = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1];
        for (int index = 0; index < guns.Length; index++)
        {
            if (gunID1 >= 0)
            {
                if (guns[index].gunId == gunID1)
                {
                    gunImg1.gameObject.SetActive(true);
                    gunName1.gameObject.SetActive(true);
                    gunImg1.sprite = guns[index].gunSprite;
                    gunImg1.SetNativeSize();
                    // Keeps the native aspect ratio and fixes the height at 55: a 200x50 sprite
                    // becomes 220x55.
                    gunImg1.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(gunImg1.gameObject.GetComponent<RectTransform>().sizeDelta.x / gunImg1.gameObject.GetComponent<RectTransform>().sizeDelta.y * 55f, 55f);
                    gunName1.sprite = guns[index].gunName;
                    gunName1.SetNativeSize();
                    // Same scaling for the name image at height 24: a 120x30 sprite becomes 96x24.
                    gunName1.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(gunName1.gameObject.GetComponent<RectTransform>().sizeDelta.x / gunName1.gameObject.GetComponent<RectTransform>().sizeDelta.y * 24f, 24f);
                }
            }
            else
            {
                gunImg1.gameObject.SetActive(false);
                gunName1.gameObject.SetActive(false);
            }

            if (gunID2 >= 0)
            {
                if (guns[index].gunId == gunID2)
                {
                    gunImg2.gameObject.SetActive(true);
                    gunName2.gameObject.SetActive(true);
                    gunImg2.sprite = guns[index].gunSprite;
                    gunImg2.SetNativeSize();
                    gunImg2.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(gunImg2.gameObject.GetComponent<RectTransform>().sizeDelta.x / gunImg2.gameObject.GetComponent<RectTransform>().sizeDelta.y * 55f, 55f);
                    gunName2.sprite = guns[index].gunName;
                    gunName2.SetNativeSize();
                    gunName2.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(gunName2.gameObject.GetComponent<RectTransform>().sizeDelta.x / gunName2.gameObject.GetComponent<RectTransform>().sizeDelta.y * 24f, 24f);
                }
            }
            else
            {
                gunImg2.gameObject.SetActive(false);
                gunName2.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The Count check avoids calling Remove on an empty list; the check and removal pair with the
    /// Add in OnEnable.
    /// </summary>
    void OnDisable() {
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
        {
            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);
        }
    }

    //点击购买
    public void BuyOnclick()
    {
        // Only Android and iPhone start a purchase; on every other platform the button does
        // nothing. Both branches buy the same item for role 1, whichever role is shown.
        if (Application.platform == RuntimePlatform.Android)
        {
            Payment.Instance.StartBuyItem(ItemIdEnum.futurelibao, ItemIdEnum.futurelibao, 30, delegate(bool payResult)
            {
                // isPaying is cleared whether the payment succeeded or failed.
                DataManager.Instance.isPaying = false;

                if (payResult) {
                    Debug.Log("购买角色");
                    // Success marks role 1 as owned at level 1 and stores the level in PlayerPrefs
                    // before switching the buttons.
                    DataManager.Instance._savePlayers[1].IsHave = true;
                    DataManager.Instance._savePlayers[1].level = 1;
                    PlayerPrefs.SetInt("PlayerLevel1", 1);
                    BuyBtn.gameObject.SetActive(false);
                    roleUpgrade.gameObject.SetActive(true);
                    GMGSDK.SendConsumeLog(true, 100, 1, 100, 6);
                }
            });
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Payment.Instance.StartBuyItem(ItemIdEnum.futurelibao, ItemIdEnum.futurelibao, 30, delegate(bool payResult)
            {
                DataManager.Instance.isPaying = false;

                if (payResult) {
                    Debug.Log("购买角色");
                    DataManager.Instance._savePlayers[1].IsHave = true;
                    DataManager.Instance._savePlayers[1].level = 1;
                    PlayerPrefs.SetInt("PlayerLevel1", 1);
                    BuyBtn.gameObject.SetActive(false);
                    roleUpgrade.gameObject.SetActive(true);
                    GMGSDK.SendConsumeLog(true, 100, 1, 100, 6);
                }
            });
        }
    }

    //点击右侧按钮
    public void RightOnclick() {
        // Moves to the next role and wraps from the last index back to 0, hiding the old model
        // before showing the new one.
        if (DataManager.Instance.RoleIndex >= (role.Length - 1))
        {
            role[DataManager.Instance.RoleIndex].gameObject.SetActive(false);
            DataManager.Instance.RoleIndex = 0;
            role[DataManager.Instance.RoleIndex].gameObject.SetActive(true);
            SetBtnActive();
        }
        else
        {
            role[DataManager.Instance.RoleIndex].gameObject.SetActive(false);
            DataManager.Instance.RoleIndex++;
            role[DataManager.Instance.RoleIndex].gameObject.SetActive(true);
            SetBtnActive();
        }
    }
    //点击左侧按钮
    public void LeftOnclick()
    {
        // Moving left from index 0 wraps to index 1 instead of to the last index of role.
        if (DataManager.Instance.RoleIndex <= 0)
        {
            role[DataManager.Instance.RoleIndex].gameObject.SetActive(false);
            DataManager.Instance.RoleIndex = 1;
            role[DataManager.Instance.RoleIndex].gameObject.SetActive(true);
            SetBtnActive();
        }
        else
        {
            role[DataManager.Instance.RoleIndex].gameObject.SetActive(false);
            DataManager.Instance.RoleIndex--;
            role[DataManager.Instance.RoleIndex].gameObject.SetActive(true);
            SetBtnActive();
        }
    }

    /// <summary>
    /// Every registered button routes here. Each check compares the clicked object, and the checks
    /// are separate ifs, so only the matching button's action runs.
    /// </summary>
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go.Equals(BuyBtn.gameObject))
        {
            BuyOnclick();
        }
        if (go.Equals(leftBtn.gameObject))
        {
            LeftOnclick();
        }
        if (go.Equals(rightBtn.gameObject))
        {
            RightOnclick();
        }
        if (go.Equals(backBtn.gameObject))
        {
            SetBack();
        }
        if (go.Equals(sevensDayBtn.gameObject))
        {
            SetSevenDaySign();
        }
        if (go.Equals(turntableBtn.gameObject))
        {
            SetTurntable();
        }
        if (go.Equals(taskBtn.gameObject))
        {
            SetTask();
        }
        if (go.Equals(roleUpgrade.gameObject))
        {
            GMGSDK.SendPageLog(false, "GunSelect", "RoleUpgrade", string.Empty);
            SetRoleUpgrade();
        }
        if (go.Equals(arGunBtn.gameObject))
        {
            GMGSDK.SendPageLog(false, "GunSelect", "GunUpgrade", string.Empty);
            // gunLan records which slot (0 or 1) SetSelecetGun should inspect for the current
            // role.
            DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].gunLan = 0;
            SetSelecetGun();
        }
        if (go.Equals(hrGunBtn.gameObject))
        {
            GMGSDK.SendPageLog(false, "GunSelect", "GunUpgrade", string.Empty);
            DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].gunLan = 1;
            DataManager.Instance.ClossGuide();
            SetSelecetGun();
        }
        if (go.Equals(changeBtn.gameObject))
        {
            // Swapping is refused when slot 1 is empty. Otherwise the two ids trade places, e.g.
            // [3, 7] becomes [7, 3], and the images refresh at once.
            if (DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1] < 0)
            {
                return;
            }
            int gunCache = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[0];
            DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[0] = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1];
            DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1] = gunCache;
            SetShowGun();
        }
        if (go.Equals(GunsBtn.gameObject))
        {
            GMGSDK.SendPageLog(false, "GunSelect", "GunStore", string.Empty);
            DataManager.Instance.ClossGuide();

            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.SelectGunPanel);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunStorePagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GunStorePagePanel);
            // isShowLanPag is true when the store is opened from this button; SetSelecetGun sets
            // it false when a slot is empty.
            DataManager.Instance.isShowLanPag = true;
        }
        if (go.Equals(vipGetBtn.gameObject))
        {
            SetVip();
        }
        if (go.Equals(vipBtn.gameObject))
        {
            ClickLibaoBtn();
        }
        if (go.Equals(exitBtn.gameObject))
        {
            VIPPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Turns the current role model about its Y axis by half the drag amount, reversed: a
    /// coefficient of 10 rotates it -5 degrees.
    /// </summary>
    public void OnClickMoveX(float coefficient)
    {
        Vector2 deltaPosition = Vector2.zero;

        deltaPosition.x = coefficient;

        role[DataManager.Instance.RoleIndex].Rotate(new Vector3(0, -deltaPosition.x, 0) * 0.5f);
    }

    /// <summary>
    /// Returns early if the saved "IsVip" flag is already 1. On a successful payment it saves the
    /// VIP and achievement flags and hides the VIP UI. It then queues a gold-and-diamond award of
    /// 270 and 6000 for AwardPagePanel to show.
    /// </summary>
    public void SetVip() {
        if (PlayerPrefs.GetInt("IsVip") == 1)
        {
            return;
        }
        Payment.Instance.StartBuyItem(ItemIdEnum.VIP, ItemIdEnum.VIP, 6, delegate (bool payResult)
        {
            DataManager.Instance.isPaying = false;
            if (payResult)
            {
                PlayerPrefs.SetInt("Achievement14", 1);
                PlayerPrefs.SetInt("IsVip", 1);
                DataManager.Instance.isVip = true;
                GMGSDK.SetIsVIP(DataManager.Instance.isVip);
                this.VIPPanel.SetActive(false);
                this.vipGetBtn.gameObject.SetActive(false);
                DataManager.Instance.awardtype = AwardType.GoldAndDiam;
                DataManager.Instance.awardNum = 270;
                DataManager.Instance.awardNum2 = 6000;
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                GMGSDK.SendConsumeLog(true, 100, 1, 100, 2);
            }
        });
    }

    public void OnClickMoveY(float coefficient)
    {
        Vector2 deltaPosition = Vector2.zero;

        deltaPosition.y = coefficient;
        role[DataManager.Instance.RoleIndex].Rotate(new Vector3(0, 0, 0) * 0.5f);
    }

    /// <summary>
    /// Closes the panel on top of uiPanels, pops that entry, and always opens the main panel. It
    /// expects the list to be non-empty.
    /// </summary>
    public void SetBack() {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        Singleton<UIManager>.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.Remove(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelMain);
    }
    public void SetSevenDaySign()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.SevenDaySignInPagePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.SevenDaySignInPagePanel);
    }
    public void SetTurntable()
    {

        GMGSDK.SendPageLog(false, "SelectGunPanel", "TurntablePanel", string.Empty);
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.SelectGunPanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.TurntablePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.TurntablePanel);
    }

    public void SetGoldAndDiamendShop()
    {
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.SelectGunPanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldAndDiamondShopPanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.GoldAndDiamondShopPanel);
    }

    public void SetRoleUpgrade()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.SelectGunPanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.RoleupgradePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.RoleupgradePanel);     
    }

    public void SetSelecetGun()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        // Looks up the current role's gun in the slot chosen by gunLan. A filled slot opens the
        // upgrade panel; an empty (negative) one opens the store instead.
        if (DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].gunLan] >= 0)
        {
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.SelectGunPanel);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunUpgradePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GunUpgradePanel);
        }
        else
        {
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.SelectGunPanel);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunStorePagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GunStorePagePanel);
            DataManager.Instance.isShowLanPag = false;
        }
    }
    public void SetTask()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.SelectGunPanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.TaskPanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.TaskPanel);
    }

    /// <summary>
    /// Opens the gift panel over this one without closing it or pushing it onto uiPanels.
    /// </summary>
    public void ClickLibaoBtn()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.LuckyGiftPanel);
    }
}
