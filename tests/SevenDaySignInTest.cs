/*
 * Opens the seven-day sign-in from gun selection and expects isSevendayClose false while it is
 * open, then its back button to close it, reshow the closed gun selection and set the flag true.
 */
using Xunit;

public class SevenDaySignInTest : SceneTest
{
    [Fact]
    public void OpeningMarksItOpenAndBackReopensThePanelBelow()
    {
        Start();
        Act("open:SelectGunPanel", "SelecetGunPanel/sevensDayBtn");
        Assert.True(Shown(EnumUIType.SevenDaySignInPagePanel));
        Assert.False(DataManager.Instance.isSevendayClose);

        // Hidden here so that its reopening shows.
        UIManager.Instance.CloseUI(EnumUIType.SelectGunPanel);
        Act("SevensDaySignInPagePanel/backBtn");

        Assert.False(Shown(EnumUIType.SevenDaySignInPagePanel));
        Assert.True(Shown(EnumUIType.SelectGunPanel));
        Assert.Equal(new[] { EnumUIType.PanelMain, EnumUIType.SelectGunPanel }, DataManager.Instance.uiPanels);
        Assert.True(DataManager.Instance.isSevendayClose);
    }
}
