/*
 * Checks the conditions that play rests on: when Eat refuses, which touches knock a leader out, a
 * leader ringed by walkers, a missing page, the cap on enemies, MouseTarget's held-button mode and
 * the crown's timing. It uses the same SceneTest helpers as PlayTests and captures Console.Error
 * wherever a test must show that an error was or was not written.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that play rests on.
/// </summary>
public class RuleTests : SceneTest
{
    [Fact]
    public void EatTakesNothingForANeutralToucherATieOrASmallerCrowd()
    {
        StartRound();
        Feed(Game.PlayerLeader, 0);
        Feed(Crowd(1), 1);
        // Player 1, Group1 1, Group2 0: Eat refuses a neutral toucher, refuses Group1 taking the
        // player's member at a tie of 1 to 1, and refuses Group2, with 0, taking Group1's member,
        // so no score changes.
        Assert.False(Game.Eat("Neutral", Walker(2).gameObject));
        Assert.False(Game.Eat("Group1", Walker(0).gameObject));
        Assert.False(Game.Eat("Group2", Walker(1).gameObject));
        Assert.Equal(new[] { 1, 1, 0 }, new[] { 0, 1, 2 }.Select(i => Crowd(i).Score));
    }

    [Fact]
    public void OnlyALeaderWithoutFollowersIsKnockedOutByALeaderWithFollowers()
    {
        StartRound();
        // Neither has followers.
        Put(Crowd(1), Game.Player.position.x + 0.5f, Game.Player.position.z);
        Frames(0);
        OnPage("Game");
        Assert.True(Crowd(1).gameObject.activeSelf);

        // An object at the scene's root touching it does nothing and fails nothing.
        var errors = new StringWriter();
        var console = Console.Error;
        Console.SetError(errors);
        var post = new GameObject("Post");
        post.AddComponent<Collider>().isTrigger = true;
        Put(post.transform, Crowd(1).transform.position.x, Crowd(1).transform.position.z);
        Frames(0);
        Console.SetError(console);
        // Nothing was written to the error output.
        Assert.Equal("", errors.ToString());
        Assert.True(Crowd(1).gameObject.activeSelf);

        // The player has followers now, so touching does nothing to it; a member that is not a
        // leader knocks out nobody.
        Feed(Game.PlayerLeader, 0);
        Feed(Crowd(2), 1);
        Feed(Crowd(2), 2);
        // On the side away from the player's member, which it would take.
        Put(Crowd(2), Game.Player.position.x - 0.5f, Game.Player.position.z);
        Put(Walker(1), Crowd(3).transform.position.x + 1, Crowd(3).transform.position.z);
        Frames(0);
        OnPage("Game");
        // Group3, touched only by another crowd's member, stays.
        Assert.True(Crowd(3).gameObject.activeSelf);

        // An enemy knocks out another: no kill for the player.
        Put(Crowd(2), Crowd(3).transform.position.x, Crowd(3).transform.position.z + 0.5f);
        Frames(0);
        Assert.False(Crowd(3).gameObject.activeSelf);
        Assert.False(Crowd(3).Tree.isRunning);
        Assert.True(Crowd(3).Defeated);
        Assert.Equal(0, Game.PlayerLeader.KillScore);

        // The player knocks out Group4, and its list is frozen.
        Put(Game.Player, Crowd(4).transform.position.x, Crowd(4).transform.position.z + 0.5f);
        Frames(0);
        Assert.False(Crowd(4).gameObject.activeSelf);
        Assert.Equal(1, Game.PlayerLeader.KillScore);
        // A follower added after the knock-out is not counted: the score stays 0.
        Crowd(4).AddFollower(new GameObject());
        Assert.Equal(0, Crowd(4).Score);
    }

    [Fact]
    public void ALeaderSurroundedByFourIsKnockedOut()
    {
        StartRound();
        for (int i = 0; i < 4; i++)
            Feed(Crowd(1), i);
        var at = Crowd(2).transform.position;
        // Four of Group1's walkers 2.5 units out do not knock Group2's leader out; bringing one of
        // them to 1.2 does.
        Put(Walker(0), at.x + 2.5f, at.z);
        Put(Walker(1), at.x - 2.5f, at.z);
        Put(Walker(2), at.x, at.z + 2.5f);
        Put(Walker(3), at.x, at.z - 2.5f);
        Frames(0);
        Assert.True(Crowd(2).gameObject.activeSelf);
        Put(Walker(0), at.x + 1.2f, at.z);
        Frames(0);
        Assert.False(Crowd(2).gameObject.activeSelf);
    }

    [Fact]
    public void AMissingPageIsLoggedAndSkipped()
    {
        var errors = new StringWriter();
        var console = Console.Error;
        Console.SetError(errors);
        // The missing page is logged, yet CurrentPage takes its name and Main is hidden.
        Game.ShowPage("Shop");
        Assert.Equal("Shop", Game.CurrentPage);
        Assert.False(scene.Main.gameObject.activeSelf);
        // Shop appears in both logged lines, so this call, made while Shop was current, reports it
        // again.
        Game.ShowPage("Main");
        // With false, the game page's rank list is shown but CurrentPage stays Main.
        Game.ShowPage("Game", false);
        Console.SetError(console);
        Assert.Equal("can not find page Shop\ncan not find page Shop\n", errors.ToString().Replace("\r", ""));
        Assert.Equal("Main", Game.CurrentPage);
        Assert.True(scene.RankList.transform.parent.gameObject.activeSelf);
        Assert.False(scene.Main.gameObject.activeSelf);
    }

    [Fact]
    public void AtMostNineEnemiesTakeTheSpawnPointsInTurn()
    {
        // Twelve asked for is cut to nine; with three points the enemies wrap, so a player on
        // point 0 puts enemies 1 to 9 on points 1, 2, 0, 1, 2, 0, 1, 2, 0.
        Game.MaxEnemy = 12;
        Game.PlayerSpawnPoints = Game.PlayerSpawnPoints.Take(3).ToList();
        StartRound();
        Assert.Equal(9, Game.MaxEnemy);
        Assert.Equal(10, Game.LeaderMap.Count);
        var index = Game.PlayerSpawnPoints.FindIndex(p => (Spawn(p) - Game.Player.position).magnitude < 1e-3f);
        for (int i = 1; i <= 9; i++)
            Near(Spawn(Game.PlayerSpawnPoints[(index + i) % 3]), Crowd(i).transform.position);
    }

    [Fact]
    public void AHeldButtonMovesTheTargetUntilReleasedWithin100Units()
    {
        // In KeepDown mode the target keeps moving while the button is held.
        Game.Target.GetComponent<MouseTarget>().moveMode = MouseTarget.MoveMode.KeepDown;
        StartRound();
        Input.mousePosition = new Vector3(640, 1060, 0);
        Input.buttonDown = true;
        Frames(0);
        Input.mousePosition = new Vector3(740, 1060, 0);
        Frames(0);
        // 100 pixels further right is 10 more units: x goes from 10 to 20.
        Near(new Vector3(20, 0, 10), Game.Target.position);
        Input.mousePosition = new Vector3(840, 1060, 0);
        // Released in this frame, so the move to 840 is not followed.
        Input.buttonUp = true;
        Frames(0);
        Frames(0);
        Near(new Vector3(20, 0, 10), Game.Target.position);

        // From 150 units up, every ground point is more than 100 units away, so a press no longer
        // moves the target.
        Camera.main.transform.position = new Vector3(0, 150, 0);
        Input.buttonDown = true;
        Frames(0);
        Near(new Vector3(20, 0, 10), Game.Target.position);
    }

    [Fact]
    public void TheCrownNeedsThreeAndHoldsForTwoSeconds()
    {
        StartRound();
        var at = Crowd(1).transform.position;
        var around = new[] { new Vector2(2, 0), new Vector2(-2, 0), new Vector2(0, 2) };
        for (int i = 0; i < 3; i++)
            Put(Walker(i), at.x + around[i].x, at.z + around[i].y);
        at = Crowd(2).transform.position;
        for (int i = 0; i < 2; i++)
            Put(Walker(i + 3), at.x + around[i].x, at.z + around[i].y);
        // Steps frames until the crown shows, giving up after 40.
        for (int frame = 0; frame < 40 && !Crowd(1).Crown.Shown.activeSelf; frame++)
            Frames(0);
        Assert.True(Crowd(1).Crown.Shown.activeSelf);

        for (int i = 0; i < 3; i++)
            Put(Walker(i), 0, 0);
        // With the walkers gone, the crown still shows at 1.9 seconds and is gone by 2.1.
        Frames(1.9f);
        Assert.True(Crowd(1).Crown.Shown.activeSelf);
        Frames(0.2f);
        Assert.False(Crowd(1).Crown.Shown.activeSelf);
        Assert.False(Crowd(2).Crown.Shown.activeSelf);
    }
}
