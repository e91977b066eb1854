using UnityEngine;
using Xunit;

// The scripts share statics (managers, PlayerPrefs, the engine stand-in), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from clean PlayerPrefs and the services' defaults; Start builds the example's
/// menu scene (after the test has set the saved data it needs) and runs its first frames.
/// </summary>
public abstract class SceneTest
{
    protected MenuScene scene;

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        GMGSDK.videoFails = false;
        Payment.Instance.AnswerPaidInTest(false);
    }

    protected MenuScene Start()
    {
        scene = MenuScene.Build();
        scene.Run(MenuScene.AfterAction);
        return scene;
    }

    protected void Act(params string[] actions)
    {
        foreach (string action in actions)
        {
            Assert.True(scene.Act(action), action + " was not shown");
        }
    }

    protected static bool Shown(EnumUIType type)
    {
        return MenuScene.Panel(type).activeSelf;
    }
}
