/*
 * Shows a reward popup whose content and payout depend on DataManager.Instance.awardtype. Each
 * time the panel is enabled, OnEnable resets the view, fills it for the current award type, adds
 * any gold or diamonds the award carries, and adds SetBack to UIManager's PanelAction list;
 * OnDisable takes it out again. SetBack is reached from the done button or through PanelAction. It
 * runs award-specific follow-ups, closes this panel and reopens the panel now last in
 * DataManager's panel list. Because currency is credited in OnEnable, the award is paid once per
 * showing of the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class AwardPagePanel : MonoBehaviour {
    public static AwardPagePanel instance;
    public Text titleText;
    public Text awardText;
    public Text goldAndDiamondText;
    public RawImage awardImg;
    public GameObject goldAndDiamond;
    public GameObject sorry; 
    public Button doneBtn;
    public GameObject light1;
    public GameObject light2;
    public Texture[] awardsp;
    public Texture[] gunsprite;
    public GameObject m500Gift;
    public GameObject JuckmenGift;
    public GameObject FireGift;
    public GameObject FutureGift;
    public GameObject GhostGift;
    public bool IsFormChoiceLevel;
    /// <summary>
    /// Scene position of the award image, captured in Awake so that OnEnable can undo the offset
    /// applied by the gun and skin cases.
    /// </summary>
    private Vector3 awardImgPos;

    void Awake()
    {
        awardImgPos = awardImg.transform.localPosition;
    }

	// Use this for initialization
	void Start ()
	{
        // Clicks on the done button reach OnButtonClick through EventTriggerListener.
        EventTriggerListener.Get(doneBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
	}
	
	// Update is called once per frame
	void Update () {
        // Unscaled time keeps both lights spinning while the time scale is 0. Each turns 100
        // degrees per second (10 × 10), in opposite directions.
        light1.transform.Rotate(new Vector3(0, 0, 10) * Time.unscaledDeltaTime * 10);
        light2.transform.Rotate(new Vector3(0, 0, -10) * Time.unscaledDeltaTime * 10);
	}

    private void OnEnable()
    {
        // Each opening starts from the plain image at its scene position; the cases below change
        // only what their award shows.
        awardImg.gameObject.SetActive(true);
        awardImg.transform.localPosition = awardImgPos;
        goldAndDiamond.SetActive(false);
        sorry.SetActive(false);
        m500Gift.SetActive(false);
        JuckmenGift.SetActive(false);
        FireGift.SetActive(false);
        FutureGift.SetActive(false);
        GhostGift.SetActive(false);
        // awardNum is the amount for single-currency awards and the diamond amount for
        // GoldAndDiam, where awardNum2 holds the gold. gunsp indexes awardsp for currency awards
        // and gunsprite for guns.
        switch (DataManager.Instance.awardtype)
        {
            case AwardType.BuyDiamond:
                titleText.text = "Purchase Succeeds";
                awardText.text = "+"+DataManager.Instance.awardNum;
                awardImg.texture = awardsp[DataManager.Instance.gunsp];
                awardImg.SetNativeSize();
                // Purchase and video awards credit their currency here, at display time.
                DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() + DataManager.Instance.awardNum);
                break;
            case AwardType.BuyGold:
                titleText.text = "Purchase Succeeds";
                awardText.text = "+"+DataManager.Instance.awardNum;
                awardImg.texture = awardsp[DataManager.Instance.gunsp];
                awardImg.SetNativeSize();
                DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() + DataManager.Instance.awardNum);
                break;
            case AwardType.WatchVideoGetGold:
                titleText.text = "Get Award";
                awardText.text = "+"+DataManager.Instance.awardNum;
                awardImg.texture = awardsp[DataManager.Instance.gunsp];
                awardImg.SetNativeSize();
                DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() + DataManager.Instance.awardNum);
                break;
            case AwardType.WatchVideoGetDiamond:
                titleText.text = "Get Award";
                awardText.text = "+" + DataManager.Instance.awardNum;
                awardImg.texture = awardsp[DataManager.Instance.gunsp];
                awardImg.SetNativeSize();
                DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() + DataManager.Instance.awardNum);
                break;
            case AwardType.AwardInTurntable:
                titleText.text = "Get Award";
                awardText.text = string.Empty;
                // Turntable awards show DataManager's gunSkin texture and credit nothing in this
                // method.
                awardImg.texture = DataManager.Instance.gunSkin;
                awardImg.SetNativeSize();
                break;
            case AwardType.GetGun:
                titleText.text = "Purchase Succeeds";
                awardImg.texture = gunsprite[DataManager.Instance.gunsp];
                awardImg.SetNativeSize();     
                // Guns and skins are drawn at a fixed offset; OnEnable restores awardImgPos the
                // next time the panel opens.
                awardImg.transform.localPosition = new Vector3(-45, -170, -700);
                break;
            case AwardType.GetSkin:
                titleText.text = "Get Award";
                awardImg.texture = DataManager.Instance.gunSkin;
                awardImg.SetNativeSize();
                awardImg.transform.localPosition = new Vector3(-45, -170, -700);
                break;
            case AwardType.GoldAndDiam:
                titleText.text = "Get Award";
                awardImg.gameObject.SetActive(false);
                goldAndDiamond.SetActive(true);
                goldAndDiamondText.text = "Gold:" + DataManager.Instance.awardNum2 + "  Diamond:" + DataManager.Instance.awardNum;
                sorry.SetActive(false);
                DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() + DataManager.Instance.awardNum2);
                DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() + DataManager.Instance.awardNum);
                break;
            case AwardType.None:
                titleText.text = "Get Award";
                awardImg.gameObject.SetActive(false);
                goldAndDiamond.SetActive(false);
                sorry.SetActive(true);
                break;
            // The gift cases hide the plain image and show a prepared gift object instead. Only
            // the M500 gift sets the title, so the other gifts keep whatever title text was last
            // set.
            case AwardType.M500gift:
                m500Gift.SetActive(true);
                awardImg.gameObject.SetActive(false);
                titleText.text = "Purchase Succeeds";
                break;
            case AwardType.juckmengift:
                awardImg.gameObject.SetActive(false);
                JuckmenGift.SetActive(true);
                break;
            case AwardType.firegift:
                awardImg.gameObject.SetActive(false);
                FireGift.SetActive(true);
                break ;
            case AwardType.futuregift:
                awardImg.gameObject.SetActive(false);
                FutureGift.SetActive(true);
                break;
            case AwardType.ghostgift:
                awardImg.gameObject.SetActive(false);
                GhostGift.SetActive(true);
                break;
        }
        // Rescales the image to 95 units high while keeping its aspect ratio; a 300×150 image
        // becomes 190×95. This runs after every case, including those that hid the image.
        awardImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(awardImg.gameObject.GetComponent<RectTransform>().sizeDelta.x / awardImg.gameObject.GetComponent<RectTransform>().sizeDelta.y * 95, 95);
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
    }

    private void OnDisable()
    {
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
        {
            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);
        }
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == doneBtn.gameObject)
        {
            // Plays the third UI button clip before closing.
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
            SetBack();
        }
    }

    public void SetBack()
    {
        Debug.Log("aaaaaaaaaa");
        switch (DataManager.Instance.awardtype)
        {
            case AwardType.BuyDiamond:
                break;
            case AwardType.BuyGold:
                break;
            case AwardType.GetGun:
                // During guide step 9, a gun purchase continues the guide at the gun store's third
                // teaching step.
                if (DataManager.Instance.teacherStep == 9)
                {
                    DataManager.Instance.OpenGuide(GunStorePagePanel.instance.teachStep3);
                }
                break;
            case AwardType.WatchVideoGetDiamond:
                break;
            case AwardType.WatchVideoGetGold:
                break;
            case AwardType.AwardInTurntable:
                break;
            default:
                Debug.Log("bbbbbbbbbbb");
                break;
        }
        Debug.Log("1111111111");
        // The lucky flag is cleared before TurntableEvent is told the award page closed, so it
        // applies to one popup only.
        if (DataManager.Instance.lucky)
        {
            Debug.Log("22222222");
            DataManager.Instance.lucky = false;
            Debug.Log("33333333333");
            TurntableEvent.self.ClickExitAwardPage();
            Debug.Log("444444444444");
        }

        Debug.Log("555555555555");
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.AwardPagePanel);
        Debug.Log("666666666666");
        // Removes this panel's entry, leaving the panel to return to as the last entry of the
        // list.
        DataManager.Instance.uiPanels.Remove(EnumUIType.AwardPagePanel);
        Debug.Log("777777777777");

        Debug.Log("count==" + DataManager.Instance.uiPanels.Count);
        // Nothing is reopened when no panel is left or when the choice-level panel is last.
        if (DataManager.Instance.uiPanels.Count < 1)
        {
            return;
        }
        if (DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1] == EnumUIType.ChoiceLevelPanel)
        {
            return;
        }
        Debug.Log("88888888888");
        Singleton<UIManager>.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        Debug.Log("999999999");
    }
}
