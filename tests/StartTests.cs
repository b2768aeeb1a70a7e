/*
 * Checks that a fresh game opens in the MainUI state with the main menu visible, its title, play
 * label and version text set, and sound on.
 */
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartsOnTheMainMenu()
    {
        Assert.Equal(GameState.MainUI, GameCtrl.Instance.gameState);
        Assert.True(UI.mainUI.uiRoot.activeSelf);
        Assert.Equal("Brain Training", UI.mainUI.titleText.text);
        Assert.Equal("Play", UI.mainUI.playBtnText.text);
        Assert.Equal("v1.0.0", UI.mainUI.versionText.text);
        Assert.True(UI.mainUI.soundOpen.enabled);
    }
}
