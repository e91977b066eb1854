/*
 * Runs the wheel panel with three spin paths: free, paid in diamonds and after a rewarded video,
 * each started through TurntableEvent.self. Free, paid and back actions work only while isCanExit
 * is true. The video path returns early while spinning or once the watch count reaches its
 * configured limit. Back navigation pops DataManager.uiPanels and reopens the panel left on top.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class TurntablePanel : MonoBehaviour
{
    /// <summary>
    /// 返回按键
    /// </summary>
    public Button backBtn;
    public Button diamondGetBtn;
    public Button freeGetBtn, videoGetBtn;
    public GameObject textMess;
    /// <summary>
    /// Diamond cost of one paid spin.
    /// </summary>
    public int payDiamond;

    private DateTime time;

    void Start()
    {
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(diamondGetBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(freeGetBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(videoGetBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void Update()
    {

    }
    void OnEnable()
    {
        // The same -6 is passed to ShowAdAndVideo in SetVideoGet.
        DataManager.Instance.ADPos = -6;
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
    }

    void OnDisable()
    {
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
        {
            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);
        }
    }

    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == backBtn.gameObject)
        {
            SetBack();
        }
        
        if (go == diamondGetBtn.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            SetDiamondGet();
        }

        if (go == videoGetBtn.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            SetVideoGet();    
        }

        if (go == freeGetBtn.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            SetFreeGet();
        }
    }




    public void SetBack()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        if (TurntableEvent.self.isCanExit == true)
        {
            // Treats uiPanels as a stack: it closes the top entry, removes it and reopens the new
            // top, so at least two entries are needed. Example: [A, B] closes B and reopens A.
            Singleton<UIManager>.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
            DataManager.Instance.uiPanels.Remove(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);

            Singleton<UIManager>.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        }
    }

    public void SetFreeGet()
    {
        if(TurntableEvent.self.isCanExit == true)
        {
            TurntableEvent.self.ClickStartTurntable();
        }
    }

    //付钱转动
    public void SetDiamondGet()
    {
        if (TurntableEvent.self.isCanExit == true)
        {
            // A balance equal to the cost is enough: 50 diamonds at a cost of 50 spins and leaves
            // 0. The spin starts before the deduction. A short balance sets goldAndDiamond to 2
            // and pushes the lack panel onto uiPanels.
            if (DataManager.Instance.GetDiamondNum() - payDiamond >= 0)
            {
                GMGSDK.SendPageLog(false, "TurntablePanel", "AwardPanel", "");
                TurntableEvent.self.PayDiamondStartTurntable();
                DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() - payDiamond);
            }
            else
            {
                DataManager.Instance.goldAndDiamond = 2;
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldLackPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.GoldLackPagePanel);
            }
        }
    }
    //观看视频转动
    public void SetVideoGet()
    {

        // Runs before the spinning and limit checks. The stored last-watch string must parse as a
        // long; the success callback below writes it as DateTime ticks.
        DataManager.Instance.JudgeTimeSurpassOneDayInWatchVideo(long.Parse(DataManager.Instance.GetLastWatchTimeInTurntable())
        ,
        DataManager.Instance.curTurntableVideoShowCntConfig);

        if (TurntableEvent.self.spinning)
        {
            return;
        }

        if(DataManager.Instance.curTurntableVideoShowCntConfig >= DataManager.Instance.TurntableVideoShowCntConfig)
        {
            // Once the limit is reached, a text panel opens and the coroutine closes it three
            // seconds later.
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.TextPanel);
            StartCoroutine(WaitForTimeClossTextPanel());
            return;
        }

        GMGSDK.ShowAdAndVideo(-6, (bool result, PushType adType, AdPlayResultCode code, int cdTime) =>
        {
            // Acts only on success. It marks daily task 9, which TaskPanel logs as done once above
            // 0, adds one to Achievement19, starts the spin and saves the current time's ticks.
            if (result)
            {
                PlayerPrefs.SetInt("Task9", 1);
                PlayerPrefs.SetInt("Achievement19", PlayerPrefs.GetInt("Achievement19") + 1);
                GMGSDK.SendPageLog(false, "TurntablePanel", "AwardPanel", "");
                textMess.SetActive(true);
                TurntableEvent.self.WatchVideoStartTurntable();
                time = DateTime.Now;
                long ticks = time.Ticks;
                string stamp = ticks.ToString();
                DataManager.Instance.SetLastWatchTimeInTurntable(stamp);
            }
        });
    }

    private IEnumerator WaitForTimeClossTextPanel()
    {
        yield return new WaitForSeconds(3);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.TextPanel);
    }
}
