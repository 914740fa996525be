/*
 * Loads the main menu, game-over and dropdown sample scenes (0, 1 and 3) and clicks their buttons,
 * checking which panel shows and which scene's script is found after each load.
 */
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MainMenuSwitchesPanelsPlaysAndQuits()
    {
        Load(0);
        Do("click Credits");
        Assert.True(Shown("CreditsPanel"));
        Assert.False(Shown("Menu"));
        Do("click Back");
        Assert.True(Shown("Menu"));
        Assert.False(Shown("CreditsPanel"));
        Do("click Play");
        Assert.NotNull(Find<GridManager>());

        // The menu is loaded again because Play has already left it for the farm.
        Load(0);
        Do("click Quit");
        Assert.True(UnityEngine.PlayerLoop.quit);
    }

    [Fact]
    public void GameOverScreenLoadsTheMenuOrTheFarmAgain()
    {
        Load(1);
        Do("click Menu");
        Assert.NotNull(Find<MainMenuScript>());
        Load(1);
        Do("click Retry");
        Assert.NotNull(Find<GridManager>());
    }

    [Fact]
    public void DropdownSampleShowsAnErrorUntilBothAreChosen()
    {
        Load(3);
        Do("click Submit");
        Assert.Equal("Error: Please make a selection", Text("Result"));
        Do("pick Dropdown 1", "pick PlaceholderDropdown 2", "click Submit");
        Assert.Equal("Selected values:\n1 - 2", Text("Result"));
    }
}
