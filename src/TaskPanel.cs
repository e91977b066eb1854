/*
 * Picks five distinct daily tasks once per calendar day and stores them with random targets in
 * PlayerPrefs. It then shows each chosen task's target and progress. On a new day, Start clears
 * the Task progress keys and snapshots the currency totals before rerolling. On every open, it
 * activates the chosen task rows and numbers the visible ones. Update redraws the six counted
 * tasks each frame from the Task keys and logs those that reach their targets, and SetBack closes
 * the panel from the back button or the UIManager's panel action list.
 */
using System.Collections.Generic;
using System;

using UnityEngine;
using UnityEngine.UI;

//---每日任务
public class TaskPanel : MonoBehaviour
{
    //单例
    public static TaskPanel instance;
    //---声明成员
    /// <summary>
    /// 返回按键
    /// </summary>
    public Button backBtn;
    //---已完成、未完成按钮
    public Button achievedBtn, unachieveBtn;
    /// <summary>
    /// Ids chosen for today. The -1 fill keeps slots from matching any real id (0 to 10) in the
    /// duplicate check. It is filled only on a reroll day; otherwise the ids come back from the
    /// DailyTask keys.
    /// </summary>
    private int[] TodayTask = new int[] { -1, -1, -1, -1, -1 };

    /// <summary>
    /// Indexed by task id, so it needs an entry for every id from 0 to 10.
    /// </summary>
    public GameObject[] DailyTask;       //每日任务
    //每日任务
    public Text[] TaskNumber;       
    /// <summary>
    /// Start walks these children in order and numbers the active ones, so child order must line up
    /// with TaskNumber.
    /// </summary>
    public Transform GridTask;			//任务
    //---总任务
    [CNName("总任务")]
    public GameObject LastTask;
    //任务需要打通章节
    public Text RandomPoint;
    //任务模式无尽模式存活时间
    public Text pointTimes;

    //每日任务
    private int[] Mission1Number = new int[] { 10, 20, 50, 100 };      //累计击杀怪物数量，怪物总数量
    /// <summary>
    /// Each reroll picks one entry from a pool, and each pool's length is hard-coded in its Range
    /// call in Start, so resizing a pool means changing that call too.
    /// </summary>
    private int[] Mission4Number = new int[] { 5, 10, 20 };        //累计消耗钻石数量
    private int[] Mission5Number = new int[] { 500, 1000, 5000 };  //累计消耗金币数量
    private int[] Mission6Number = new int[] { 3, 5 };             //无尽模式存活时间
    /// <summary>
    /// Both text arrays hold six entries in a fixed order: Task1, Task4, Task5, Task6, Task10 and
    /// Task11, which are task ids 0, 3, 4, 5, 9 and 10.
    /// </summary>
    public Text[] TXTMission;                                   //任务需求数据文本
    public Text[] TXTCompleteMission;                           //任务完成数据文本
    private int[] Mission10Number = new int[] { 10, 20, 50 };             //复仇模式击杀怪物数量
    private int[] Mission11Number = new int[] { 3, 2, 1};                //复仇模式关卡序号

    void Awake()
    {
        instance = this;                //---单例
    }

    //---开始
    void Start()
    {
        // The check uses the day's number counted from year 1, so every new date rerolls; a fresh
        // install reads 0 and always rerolls.
        if (PlayerPrefs.GetInt("TaskDay") != DateTime.Today.Subtract(DateTime.MinValue).Days)   //---是否是一天
        {
            PlayerPrefs.SetInt("TaskDay", DateTime.Today.Subtract(DateTime.MinValue).Days);
            // Must run before the snapshot below, since it also zeroes Task4 and Task5.
            ResetTask();

            // Diamond and gold totals are snapshotted here; progress shown later is this snapshot
            // minus the current total, the amount spent, e.g. 100 at reset minus 80 now is 20.
            PlayerPrefs.SetInt("Task4", PlayerPrefs.GetInt("DiamondNum"));
            PlayerPrefs.SetInt("Task5", PlayerPrefs.GetInt("GoldNum"));

            //每日任务随机数值
            for (int i = 0; i < 5; i++)
            {
                // The upper bound is exclusive, so the id is 0 to 10. A match in any slot leaves j
                // below 5, and i-- redraws the same slot, so the loop ends with five distinct ids.
                // Example: with slots {7, 2, -1, -1, -1}, drawing 2 breaks at j = 1 and slot 2 is
                // drawn again.
                int randomNum = UnityEngine.Random.Range(0, 11);
                int j;
                for (j = 0; j < 5; j++)
                {
                    if (randomNum == TodayTask[j])
                    {
                        break;
                    }
                }
                if (j >= 5)
                {
                    TodayTask[i] = randomNum;
                }
                else
                {
                    i--;
                }
            }
            // Six of the ids get a target saved under Task plus id plus one; for example, id 9
            // writes Task10Num. Ids 1, 2, 6, 7 and 8 get none.
            for (int i = 0; i < 5; i++)
            {
                string dailyTask = "DailyTask" + (i + 1).ToString();
                PlayerPrefs.SetInt(dailyTask, TodayTask[i]);
                switch (PlayerPrefs.GetInt(dailyTask))
                {
                    case 0:
                        // Index 0 to 3 over four entries; index 2 gives a target of 50.
                        int num = Mission1Number[UnityEngine.Random.Range(0, 4)];
                        PlayerPrefs.SetInt("Task1Num", num);
                        break;
                    case 3:
                        num = Mission4Number[UnityEngine.Random.Range(0, 3)];
                        PlayerPrefs.SetInt("Task4Num", num);
                        break;
                    case 4:
                        num = Mission5Number[UnityEngine.Random.Range(0, 3)];
                        PlayerPrefs.SetInt("Task5Num", num);
                        break;
                    case 5:
                        // The chapter index runs up to one below saveUnclockChapterI and is shown
                        // one-based, so a stored 2 reads as 3.
                        PlayerPrefs.SetInt("MissionPoint", 
                            UnityEngine.Random.Range(0, DataManager.Instance.saveUnclockChapterI));
                        RandomPoint.text = (1 + PlayerPrefs.GetInt("MissionPoint")).ToString();

                        num = Mission6Number[UnityEngine.Random.Range(0, 2)];
                        pointTimes.text = num.ToString();
                        
                        PlayerPrefs.SetInt("Task6Num", num);
                        break;
                    case 9:
                        num = Mission10Number[UnityEngine.Random.Range(0, 3)];
                        PlayerPrefs.SetInt("Task10Num", num);
                        break;
                    case 10:
                        num = Mission11Number[UnityEngine.Random.Range(0, 3)];
                        PlayerPrefs.SetInt("Task11Num", num);
                        break;
                    default:
                        break;
                }
            }
            // Zeroes all six progress texts; the loop below refills the chosen tasks' texts from
            // PlayerPrefs.
            for (int i = 0; i < 6; ++i)
            {
                TXTCompleteMission[i].text = "0";
            }
        }
        // Runs on every Start, so on days with no reroll the saved ids bring back the same five
        // rows each time the panel opens.
        for (int i = 0; i < 5; i++)
        {
            string dailyTask = "DailyTask" + (i + 1).ToString();
            switch (PlayerPrefs.GetInt(dailyTask))
            {
                case 0:
                    TXTMission[0].text = PlayerPrefs.GetInt("Task1Num").ToString();
                    TXTCompleteMission[0].text = PlayerPrefs.GetInt("Task1").ToString();
                    break;
                case 3:
                    TXTMission[1].text = PlayerPrefs.GetInt("Task4Num").ToString();
                    // This value goes negative when the player gained more of the currency than
                    // they spent since the snapshot.
                    TXTCompleteMission[1].text = (PlayerPrefs.GetInt("Task4") - PlayerPrefs.GetInt("DiamondNum")).ToString();
                    break;
                case 4:
                    TXTMission[2].text = PlayerPrefs.GetInt("Task5Num").ToString();
                    TXTCompleteMission[2].text = (PlayerPrefs.GetInt("Task5") - PlayerPrefs.GetInt("GoldNum")).ToString();
                    break;
                case 5:
                    TXTMission[3].text = PlayerPrefs.GetInt("Task6Num").ToString();
                    TXTCompleteMission[3].text = PlayerPrefs.GetInt("Task6").ToString();
                    RandomPoint.text = (1 + PlayerPrefs.GetInt("MissionPoint")).ToString();
                    pointTimes.text = PlayerPrefs.GetInt("Task6Num").ToString();
                    break;
                case 9:
                    TXTMission[4].text = PlayerPrefs.GetInt("Task10Num").ToString();
                    TXTCompleteMission[4].text = PlayerPrefs.GetInt("Task10").ToString();
                    break;
                case 10:
                    TXTMission[5].text = PlayerPrefs.GetInt("Task11Num").ToString();
                    TXTCompleteMission[5].text = PlayerPrefs.GetInt("Task11").ToString();
                    break;
                default:
                    break;
            }
            //每日任务显示
            DailyTask[PlayerPrefs.GetInt(dailyTask)].SetActive(true);
        }
        //每日任务排序
        int gridTaskNum = 1;
        // dailyTaskNo counts every child, while gridTaskNum counts only active ones. So TaskNumber
        // is indexed by child position. Example: if children 2, 5 and 7 are active, TaskNumber[2],
        // [5] and [7] read 1, 2 and 3.
        int dailyTaskNo = 0;
        foreach (Transform t in GridTask)
        {
            if (t.gameObject.activeSelf)
            {
                TaskNumber[dailyTaskNo].text = gridTaskNum.ToString();
                gridTaskNum++;
            }
            dailyTaskNo++;
        }

        // All three buttons share one handler, which tells them apart by the clicked GameObject.
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(achievedBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(unachieveBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    //---每日任务重置
    void ResetTask()
    {
        for (int i = 0; i < 12; i++)
        {
            string task = "Task" + (i + 1).ToString();
            PlayerPrefs.SetInt(task, 0);
        }
    }

    //---可用
    void OnEnable()
    {
        // SetBack stays in the UIManager's panel action list only while the panel is enabled;
        // OnDisable takes it out.
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
    }

    //---更新
    void Update()
    {
        // Redrawn every frame whether or not each task was chosen today, so progress written
        // elsewhere shows without reopening the panel.
        TXTMission[0].text = PlayerPrefs.GetInt("Task1Num").ToString();
        TXTCompleteMission[0].text = PlayerPrefs.GetInt("Task1").ToString();
        TXTMission[1].text = PlayerPrefs.GetInt("Task4Num").ToString();
        TXTCompleteMission[1].text = (PlayerPrefs.GetInt("Task4") - PlayerPrefs.GetInt("DiamondNum")).ToString();
        TXTMission[2].text = PlayerPrefs.GetInt("Task5Num").ToString();
        TXTCompleteMission[2].text = (PlayerPrefs.GetInt("Task5") - PlayerPrefs.GetInt("GoldNum")).ToString();
        TXTMission[3].text = PlayerPrefs.GetInt("Task6Num").ToString();
        TXTCompleteMission[3].text = PlayerPrefs.GetInt("Task6").ToString();
        TXTMission[4].text = PlayerPrefs.GetInt("Task10Num").ToString();
        TXTCompleteMission[4].text = PlayerPrefs.GetInt("Task10").ToString();
        TXTMission[5].text = PlayerPrefs.GetInt("Task11Num").ToString();
        TXTCompleteMission[5].text = PlayerPrefs.GetInt("Task11").ToString();

        //---每日任务完成情况
        if ((PlayerPrefs.GetInt("Task1") >= PlayerPrefs.GetInt("Task1Num")) && PlayerPrefs.GetInt("Task1") != 0)
        {
            // The zero check means a task with no saved target (0) and no progress (0) is not
            // logged.
            Debug.Log("任务1完成");
        }
        // Tasks 2, 3, 7, 8 and 9 have no target; any positive value counts as done.
        if (PlayerPrefs.GetInt("Task2") > 0)
        {
            Debug.Log("任务2完成");
        }
        if (PlayerPrefs.GetInt("Task3") > 0)
        {
            Debug.Log("任务3完成");
        }
        // Spending is measured as the drop since the snapshot; zero never counts as done.
        if (((PlayerPrefs.GetInt("Task4") - PlayerPrefs.GetInt("DiamondNum")) >= PlayerPrefs.GetInt("Task4Num"))
            && ((PlayerPrefs.GetInt("Task4") - PlayerPrefs.GetInt("DiamondNum")) != 0))
        {
            Debug.Log("任务4完成");
        }
        if (((PlayerPrefs.GetInt("Task5") - PlayerPrefs.GetInt("GoldNum")) >= PlayerPrefs.GetInt("Task5Num"))
            && ((PlayerPrefs.GetInt("Task5") - PlayerPrefs.GetInt("GoldNum")) != 0))
        {
            Debug.Log("任务5完成");
        }
        if ((PlayerPrefs.GetInt("Task6") >= PlayerPrefs.GetInt("Task6Num")) && PlayerPrefs.GetInt("Task6") != 0)
        {
            Debug.Log("任务6完成");
        }
        if (PlayerPrefs.GetInt("Task7") > 0)
        {
            Debug.Log("任务7完成");
        }
        if (PlayerPrefs.GetInt("Task8") > 0)
        {
            Debug.Log("任务8完成");
        }
        if (PlayerPrefs.GetInt("Task9") > 0)
        {
            Debug.Log("任务9完成");
        }
        if ((PlayerPrefs.GetInt("Task10") >= PlayerPrefs.GetInt("Task10Num")) && PlayerPrefs.GetInt("Task10") != 0)
        {
            Debug.Log("任务10完成");
        }
        if ((PlayerPrefs.GetInt("Task11") >= PlayerPrefs.GetInt("Task11Num")) && PlayerPrefs.GetInt("Task11") != 0)
        {
            Debug.Log("任务11完成");
        }
    }

    /// <summary>
    /// The Count guard skips removal when the list is already empty.
    /// </summary>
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
        else if (go == achievedBtn.gameObject)
        {
            SetAchieved();
        }
        else if (go == unachieveBtn.gameObject)
        {
            SetUnachieve();
        }
    }

    //返回键        
    public void SetBack()
    {
        // Closes by panel type and leaves DataManager.uiPanels untouched, unlike
        // TurntablePanel.SetBack.
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.TaskPanel);
    }
    //已完成
    public void SetAchieved()
    {

    }
    //未完成
    public void SetUnachieve()
    {

    }
}
