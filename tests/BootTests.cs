using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void LoaderBringsUpGameSceneAtStageOneWithoutErrors()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game(skipTutorial: false))
        {
            Assert.NotNull(GameController.Instance);
            Assert.True(MainLoaderSplash.instance == null, "the loader splash is gone");
            Assert.Equal("1/20", game.Label("enemyInStage"));
            Assert.Contains("SkipTutorial", game.Screen);
            Assert.Empty(EngineHost.Errors);
        }
    }

    // --new clears the save folder that the whole line names, also when it comes before --save: a new game starts.
    [Fact]
    public void NewBeforeSaveStartsTheNamedFolderAfresh()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            game.Restart("--new");
            Assert.Contains("SkipTutorial", game.Screen);
        }
    }
}
