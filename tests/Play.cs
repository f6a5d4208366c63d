using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the scene from a clean store and plays it through the engine stand-in's host class.
public static class Play
{
    /// <summary>
    /// Each test starts from a cleared PlayerPrefs store and reset statics, because tests share one
    /// process and, by the assembly attribute above, run one at a time.
    /// </summary>
    public static MainGameController Load(int launches = 1, int bestScore = 0)
    {
        // Reading GameInfo runs its static setup, if it has any, now, before the store is cleared
        // rather than after.
        _ = GameInfo.LaunchTimes;
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("LaunchTimes", launches);
        PlayerWarehouse.BestScoreRecord = bestScore;
        HomePanel.startedGames = 0;
        ColorDoor.scoreAddition = 0;
        AdManager.Instance.CloseAdmobBanner(false);
        // A fixed seed makes door places, coin places and bonus rolls repeat from run to run.
        Random.InitState(7);
        Scene.Load();
        Frames(30);
        return MainGameController.Instance;
    }

    /// <summary>
    /// Takes the player's own path: start from home, tap, then land on the road, which leaves the
    /// game in Gaming.
    /// </summary>
    public static MainGameController Start(int launches = 1, int bestScore = 0)
    {
        var game = Load(launches, bestScore);
        All<HomePanel>()[0].StartGame();
        Frames(1);
        Engine.SetInput(true, null);
        Frames(1);
        Engine.Contact(Ball<Collider>(), All<Collider>().First(c => c.CompareTag("Road")));
        return game;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // A fixed 1/30 s step ties frame counts to time, so 30 frames are one second.
            Engine.Frame(1 / 30f);
        }
    }

    public static T Ball<T>()
    {
        return MainGameController.Instance.player.GetComponent<T>();
    }

    public static T[] All<T>()
    {
        return Object.FindObjectsOfType<T>();
    }

    public static void Touch(Component item)
    {
        Engine.Contact(Ball<Collider>(), item.GetComponent<Collider>());
    }

    public static string Mark()
    {
        return Ball<PlayerColorMark>().ColorMark.colorMark;
    }
}
