// The start: builds the scene, enters play on the Main page, then reads commands, one a line, and
// prints what the screen shows after each. The commands do only what a user or the engine would.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Each simulated frame is 1/16 second, so "wait 1" runs Math.Round(1 / 0.0625) = 16 frames,
    /// and "wait 0.02" rounds 0.32 to no frames at all.
    /// </summary>
    const float FrameLength = 1 / 16f;
    const string Usage = "usage: start | color | click X Y | put player|GroupN|N X Z | wait S | revive | giveup | ok | ad";

    /// <summary>
    /// Reads until input ends and skips blank lines. When Run rejects a line, the usage text is
    /// printed instead of the screen.
    /// </summary>
    static void Main()
    {
        var scene = Scene.Build();
        Engine.Play();
        Print(scene);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            if (Run(scene, words))
                Print(scene);
            else
                Console.WriteLine(Usage);
        }
    }

    /// <summary>
    /// Returns false for an unknown command, for a wrong count of numbers, or when any number word
    /// fails to parse as an invariant-culture float. Every accepted command except wait then gets
    /// one more frame at the end.
    /// </summary>
    static bool Run(Scene scene, string[] words)
    {
        var game = scene.Manager;
        // For put, the second word names who to move, so parsing starts at the third word: "put 2
        // 4 -3" gives [4, -3]. A bare "put" gives no numbers and falls to the default case.
        var numbers = words.Skip(words[0] == "put" ? 2 : 1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : float.NaN).ToArray();
        if (numbers.Any(float.IsNaN))
            return false;
        switch (words[0])
        {
            case "start" when numbers.Length == 0:
                game.StartGame();
                break;
            case "color" when numbers.Length == 0:
                scene.Main.OnClickColor();
                break;
            case "click" when numbers.Length == 2:
                // The button goes down in one frame and up in the next.
                Input.mousePosition = new Vector3(numbers[0], numbers[1], 0);
                Input.buttonDown = true;
                Engine.Frame(FrameLength);
                // The release is seen in the shared frame that runs after the switch.
                Input.buttonUp = true;
                break;
            // The name picks the player, a walker by its index under RandomBotParent, or a leader
            // by its LeaderMap key. An index out of range or an unknown key gives null, and the
            // command is refused.
            case "put" when numbers.Length == 2:
                // Stands in for the steering that the crowds' behaviour trees do in the game.
                var who = words[1] == "player" ? game.Player : int.TryParse(words[1], out var i) ? (i >= 0 && i < game.RandomBotParent.childCount ? game.RandomBotParent.GetChild(i) : null) : game.LeaderMap.TryGetValue(words[1], out var leader) ? leader.transform : null;
                if (who == null)
                    return false;
                // Only x and z come from the command; height 0.5 is the one Scene gives each
                // leader at creation.
                who.position = new Vector3(numbers[0], 0.5f, numbers[1]);
                break;
            // Wait returns before the shared frame below, so "wait 0" runs no frame and only
            // reprints the screen.
            case "wait" when numbers.Length == 1:
                for (int frame = 0; frame < Math.Round(numbers[0] / FrameLength); frame++)
                    Engine.Frame(FrameLength);
                return true;
            case "revive" when numbers.Length == 0:
                game.DefeatedPageBehavior.Reverse();
                break;
            case "giveup" when numbers.Length == 0:
                game.DefeatedPageBehavior.GiveUp();
                break;
            case "ok" when numbers.Length == 0:
                scene.TimeUp.OnClick();
                break;
            case "ad" when numbers.Length == 0:
                game.relive_success();
                break;
            default:
                return false;
        }
        // Gives the engine one frame to react to the command before Print reads the screen.
        Engine.Frame(FrameLength);
        return true;
    }

    /// <summary>
    /// Only reads state. The main, ranking and defeat panels print only while their objects are
    /// active in the hierarchy.
    /// </summary>
    static void Print(Scene scene)
    {
        var game = scene.Manager;
        Console.WriteLine($"page {game.CurrentPage} | time {scene.Time.text} | target {game.Target.position}");
        if (scene.Main.gameObject.activeInHierarchy)
            Console.WriteLine($"  name {scene.Main.NameUI.text}, colour {game.SelectedColor}");
        // Null entries in LeaderMap are skipped. "out" marks a leader whose own object is
        // inactive, and the board text prints empty when no active Text is found under the board.
        foreach (var leader in game.LeaderMap.Values.Where(l => l != null).OrderBy(l => l.GroupName))
            Console.WriteLine($"  {leader.GroupName} {leader.PlayerName} at {leader.transform.position}: board {leader.ScoreBoard.GetComponentInChildren<Text>()?.text} kills {leader.KillScore} {(leader.gameObject.activeSelf ? "active" : "out")}{(leader.Crown.Shown.activeSelf ? " crown" : "")}");
        if (scene.RankList.gameObject.activeInHierarchy)
        {
            Console.WriteLine("  ranking: " + string.Join(" | ", scene.RankList.RankItems.Select(r => r.PlayerNameUI.text + " " + r.PlayerScoreUI.text)));
            if (scene.RankList.MyRank.gameObject.activeSelf)
                Console.WriteLine("  my rank: " + scene.RankList.MyRank.PlayerNameUI.text + " " + scene.RankList.MyRank.PlayerScoreUI.text);
        }
        var defeated = game.DefeatedPageBehavior;
        if (defeated.gameObject.activeInHierarchy)
            Console.WriteLine($"  defeated by {defeated.EatPlayerNameUI.text}, your rank {defeated.NoUI.text}");
        // Only active time-up rows print; a row whose number text is hidden prints "defeated" in
        // its place.
        foreach (var row in scene.TimeUp.RankItems.Where(r => r.gameObject.activeInHierarchy))
            Console.WriteLine($"  {(row.NoUI.gameObject.activeSelf ? row.NoUI.text : "defeated")} {row.PlayerNameUI.text} {row.PlayerScoreUI.text}");
    }
}
