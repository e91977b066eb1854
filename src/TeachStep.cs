using UnityEngine;

/// <summary>
/// 新手引导的一步，由 DataManager.OpenGuide / ClossGuide 显示和隐藏
/// </summary>
public class TeachStep : MonoBehaviour
{
}
