using System;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's scene on the Main page, as the start command does.
/// </summary>
public abstract class SceneTest
{
    protected readonly Scene scene = Scene.Build();

    protected GameManager Game => scene.Manager;

    protected SceneTest()
    {
        Engine.Play();
    }

    protected static void Frames(float seconds)
    {
        for (int i = 0; i < Math.Max(1, Math.Round(seconds * 16)); i++)
            Engine.Frame(1 / 16f);
    }

    protected Leader Crowd(int group) => Game.LeaderMap["Group" + group];

    protected Transform Walker(int index) => Game.RandomBotParent.GetChild(index);

    // Stands in for the steering of the behaviour trees, as the example's put command does.
    protected static void Put(Component who, float x, float z)
    {
        who.transform.position = new Vector3(x, 0.5f, z);
    }

    protected void StartRound()
    {
        Game.StartGame();
        Frames(0);
    }

    /// <summary>
    /// Puts the walker next to the leader, which collects it.
    /// </summary>
    protected void Feed(Leader leader, int walker)
    {
        Put(Walker(walker), leader.transform.position.x + 1, leader.transform.position.z);
        Frames(0);
    }

    /// <summary>
    /// Every enemy gets one follower, then Group1 touches the player, who has none.
    /// </summary>
    protected void KnockOutPlayer()
    {
        StartRound();
        for (int i = 1; i <= Game.MaxEnemy; i++)
            Feed(Crowd(i), i - 1);
        Put(Crowd(1), Game.Player.position.x + 0.5f, Game.Player.position.z);
        Frames(0);
    }

    protected static Vector3 Spawn(Vector2 point) => new Vector3(point.x * 0.5f, 0.5f, point.y * 0.5f);

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 1e-3f, $"expected {expected}, got {actual}");
    }

    /// <summary>
    /// The page is current and only its UI is shown.
    /// </summary>
    protected void OnPage(string page)
    {
        Assert.Equal(page, Game.CurrentPage);
        Assert.Equal(page == "Main", scene.Main.gameObject.activeSelf);
        Assert.Equal(page == "Game", scene.RankList.transform.parent.gameObject.activeSelf);
        Assert.Equal(page == "Defeated", Game.DefeatedPageBehavior.gameObject.activeSelf);
        Assert.Equal(page == "TimeUp", scene.TimeUp.gameObject.activeSelf);
    }
}
