/*
 * Opens the turntable from gun selection, presses escape and expects only the turntable to close,
 * leaving the menu and gun selection on the panel stack.
 */
using Xunit;

public class BackKeyTest : SceneTest
{
    [Fact]
    public void EscapeRunsTheBackOfThePanelThatRegisteredLast()
    {
        Start();
        Act("open:SelectGunPanel", "SelecetGunPanel/turntableBtn");
        Assert.True(Shown(EnumUIType.TurntablePanel));

        Act("escape");

        Assert.False(Shown(EnumUIType.TurntablePanel));
        Assert.True(Shown(EnumUIType.SelectGunPanel));
        Assert.Equal(new[] { EnumUIType.PanelMain, EnumUIType.SelectGunPanel }, DataManager.Instance.uiPanels);
    }
}
