using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on the scene the host loads, with no saved progress and a fixed random seed.
/// </summary>
public abstract class GameTest
{
    /// <summary>
    /// Every test starts with no saved progress and seed 7, so the random rounds and the unlocked
    /// levels do not depend on which test ran before.
    /// </summary>
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        Scene.Load();
        // Lets the freshly loaded scene run its first frames before a test touches it.
        Engine.Run(0.2f);
    }

    protected static UICtrl UI
    {
        get { return UICtrl.Instance; }
    }

    protected static LevelManager Levels
    {
        get { return LevelManager.Instance; }
    }

    /// <summary>
    /// Clicks as the player does, then runs a frame.
    /// </summary>
    protected static void Click(Component button)
    {
        // The message names the button when it is hidden, disabled or not interactable, so a
        // failure does not look like a wrong assertion.
        Assert.True(Engine.Click(button.GetComponent<Button>()), "button not clickable: " + button.name);
        Engine.Step();
    }

    /// <summary>
    /// Starts a level the way its LevelItem does.
    /// </summary>
    protected static T StartLevel<T>(int id) where T : LevelBase
    {
        Levels.StartLevel(id, UI.levelUI.gameModeDic[id], UI.levelUI.levelTypeDic[id]);
        // Half a second lets the level appear before it is looked up. FindObjectOfType gives the
        // first active one, so only one level may be showing.
        Engine.Run(0.5f);
        return Object.FindObjectOfType<T>();
    }
}
