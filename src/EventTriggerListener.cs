/*
 * Routes pointer clicks on a GameObject to one registered handler. Get returns the listener
 * already on the object or adds one, so every Get on that object shares one listener.
 * SetEventHandle replaces the earlier handler and arguments instead of adding to them. On a click
 * the handler gets the object, the PointerEventData, and the arguments saved at registration.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public enum EnumTouchEventType
{
    OnClick
}

public delegate void TouchEventHandle(GameObject _listener, object _args, params object[] _params);

/// <summary>
/// 按钮事件监听：点击时把对象、事件数据和注册时的参数交给处理方法
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
{
    private TouchEventHandle onClick;
    private object[] onClickParams;

    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public void SetEventHandle(EnumTouchEventType type, TouchEventHandle handle, params object[] args)
    {
        if (type == EnumTouchEventType.OnClick)
        {
            onClick = handle;
            onClickParams = args;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // With no handler registered, a click is ignored.
        if (onClick != null)
        {
            onClick(gameObject, eventData, onClickParams);
        }
    }
}
