/*
 * Clicks ten times after a one-second wait and expects the eight blood icons to break one per
 * click, from the last, until all are broken.
 */
using Xunit;

public class BloodManagerTest : SceneTest
{
    void AssertBroken(int broken)
    {
        BloodManager blood = scene.Get<BloodManager>();
        for (int i = 0; i < 8; i++)
        {
            // For broken = 3, slots 0 to 4 stay whole and 5 to 7 show broken.
            Assert.Equal(i < 8 - broken, blood.bloodList[i].activeSelf);
            Assert.Equal(i >= 8 - broken, blood.boomBloodList[i].activeSelf);
        }
    }

    [Fact]
    public void IconsBreakFromTheEndDownToNoneThenNothingChanges()
    {
        Start();
        Act("wait:1");
        AssertBroken(0);
        for (int k = 1; k <= 10; k++)
        {
            Act("mouse");
            AssertBroken(System.Math.Min(k, 8));
        }
    }
}
