/*
 * Forwards each drag event's pointer delta to two callbacks, x to the first and y to the second. A
 * null callback skips that axis, and setMoveAction replaces both.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 滑动区域：拖动时把横向、纵向的移动量交给注册的方法
/// </summary>
public class SlideEventTrigger : MonoBehaviour, IDragHandler
{
    private Action<float> moveX, moveY;

    public void setMoveAction(Action<float> x, Action<float> y)
    {
        moveX = x;
        moveY = y;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (moveX != null)
        {
            moveX(eventData.delta.x);
        }
        if (moveY != null)
        {
            moveY(eventData.delta.y);
        }
    }
}
