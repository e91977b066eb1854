/*
 * Publishes itself on Awake and loads the scene named Level plus the number, e.g. Level3 for 3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 加载关卡对应的游戏场景
    /// </summary>
    public void loadGameLevel(int level)
    {
        SceneManager.LoadScene("Level" + level);
    }
}
