/*
 * Publishes itself as instance on Awake and, each frame Escape goes down, runs the most recently
 * registered entry in UIManager.PanelAction.
 */
using UnityEngine;

public enum GameState
{
    ChooseGun
}

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public GameState gamestate;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        // 返回键：执行最后注册的界面返回方法
        if (Input.GetKeyDown(KeyCode.Escape) && UIManager.Instance.PanelAction.Count > 0)
        {
            UIManager.Instance.PanelAction[UIManager.Instance.PanelAction.Count - 1]();
        }
    }
}
