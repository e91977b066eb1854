/*
 * Keeps one scene object per EnumUIType, where a later SetUIObject for a type replaces the earlier
 * one, and opens or closes it by setting it active. This class never reads PanelAction itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面管理：按类型打开、关闭场景中的界面；PanelAction 保存已打开界面的返回方法
/// </summary>
public class UIManager : Singleton<UIManager>
{
    /// <summary>
    /// 打开的界面在 OnEnable 中加入自己的 SetBack，OnDisable 中移除；返回键执行最后一个
    /// </summary>
    public List<Action> PanelAction = new List<Action>();

    private Dictionary<EnumUIType, GameObject> uiObjects = new Dictionary<EnumUIType, GameObject>();

    /// <summary>
    /// 场景交给管理器的界面对象
    /// </summary>
    public void SetUIObject(EnumUIType type, GameObject go)
    {
        uiObjects[type] = go;
    }

    public GameObject GetUIObject(EnumUIType type)
    {
        // The dictionary indexer throws KeyNotFoundException for a type never given to
        // SetUIObject, and OpenUI and CloseUI do the same.
        return uiObjects[type];
    }

    public void OpenUI(EnumUIType type)
    {
        uiObjects[type].SetActive(true);
    }

    public void CloseUI(EnumUIType type)
    {
        uiObjects[type].SetActive(false);
    }
}
