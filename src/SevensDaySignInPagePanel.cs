/*
 * Runs the seven-day sign-in panel. While it is open, DataManager.Instance.isSevendayClose stays
 * false; SelecetGunPanel's gift pop-up coroutine checks that flag. Back pops this panel from
 * uiPanels and reopens the panel now on top.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SevensDaySignInPagePanel : MonoBehaviour {

	public Button backBtn;
    public Button[] getGiftBtns;

    void Start()
    {
        DataManager.Instance.isSevendayClose = false;
        //为按钮添加监听事件
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        // Each gift button passes its array index as an extra parameter, which OnButtonClick reads
        // back.
        for (int i = 0; i < getGiftBtns.Length; i++)
        {
            EventTriggerListener.Get(getGiftBtns[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, i);
        }
    }

    void OnEnable()
    {
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
    }

    void OnDisable()
    {
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
        {
            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);
        }
    }
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // The back button has no extra parameter, so the index falls back to 0.
        int index = _params.Length == 0 ? 0 : (int)_params[0];
        //判断触发对象
        if (go.Equals(backBtn.gameObject))
        {
            SetBack();
        }
        else if (go.Equals(getGiftBtns[index].gameObject))
        {
            
        }
    }

    /// <summary>
    /// Sets isSevendayClose before closing. Unlike the gun panel's back, it reopens the previous
    /// uiPanels entry, so the list needs at least two entries.
    /// </summary>
    public void SetBack()
    {
        DataManager.Instance.isSevendayClose = true;
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        Singleton<UIManager>.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.Remove(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        Singleton<UIManager>.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
    }
}
