using UnityEngine;

/// <summary>
/// 关卡按钮上的关卡信息
/// </summary>
public class LevelInfo : MonoBehaviour
{
    /// <summary>
    /// This is a zero-based chapter index; MenuScene sets gunLv1 and gunLv2 to part + 1.
    /// </summary>
    public int part;            //所属章节
    public GameObject line;     //解锁后显示的连线
    public bool isUnclock;      //是否解锁
    public bool isPassLevel;    //是否通关
    public int gunLv1;          //武器1需要的等级
    public int gunLv2;          //武器2需要的等级
    public string levelInfo;    //关卡说明
    public int awardNum;        //奖励关最少奖励
}
