/*
 * Exposes the gun store's third guide step through the static instance set in Awake.
 */
using UnityEngine;

public class GunStorePagePanel : MonoBehaviour
{
    public static GunStorePagePanel instance;
    /// <summary>
    /// 枪店里的第三步引导
    /// </summary>
    public TeachStep teachStep3;

    void Awake()
    {
        instance = this;
    }
}
