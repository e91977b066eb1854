/*
 * Holds the role-two unlock flag, reachable through the static self set on Awake.
 */
using UnityEngine;

public class InitData : MonoBehaviour
{
    public static InitData self;
    /// <summary>
    /// 第二个角色是否直接解锁
    /// </summary>
    public bool isUnlockRole2;

    void Awake()
    {
        self = this;
    }
}
