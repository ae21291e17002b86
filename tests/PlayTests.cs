/*
 * Plays rounds through the SceneTest helpers and checks what they leave in the scene: the pages,
 * the spawns, the round clock, clicks that move the target, crowds taking walkers and each other,
 * the ranking pages, the score boards, the crown and the cameras. Time only moves through Frames,
 * whose argument the clock checks read as seconds. A click is made by setting Input fields before
 * a frame. OwnSceneTests builds small scenes itself after Engine.Reset: it feeds hand-made vertex
 * streams to the text effects, calls editor buttons through reflection and captures Console output
 * to read the logger.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BehaviorDesigner.Runtime;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// What the player, the UI and the Android side do in the scene that example/ builds, one test each.
/// </summary>
public class PlayTests : SceneTest
{
    [Fact]
    public void MainMenuPicksAColourAndTheButtonPicksAgain()
    {
        // Sorted before comparing, so the check does not depend on the order in which PageMap
        // yields its keys.
        Assert.Equal(new[] { "Defeated", "Game", "Main", "TimeUp" }, Game.PageMap.Keys.OrderBy(k => k));
        OnPage("Main");
        var first = Game.SelectedColor;
        Assert.Contains(first, Game.RandomColorPool.Colors);
        Assert.Equal(first, scene.Main.ColoredText[0].color);
        Assert.Contains(scene.Main.NameUI.text, Game.RandomNamePool.Colors);

        // A second pick must differ from the first and reach every place that shows the colour:
        // the coloured images, the player's skinned mesh and each Image on the player's score
        // board.
        scene.Main.OnClickColor();
        Assert.NotEqual(first, Game.SelectedColor);
        Assert.Equal(Game.SelectedColor, scene.Main.ColoredImg[0].color);
        Assert.Equal(Game.SelectedColor, Game.Player.GetComponentInChildren<SkinnedMeshRenderer>().material.color);
        Assert.All(Game.PlayerLeader.ScoreBoard.GetComponentsInChildren<Image>(), i => Assert.Equal(Game.SelectedColor, i.color));
    }

    [Fact]
    public void StartSpawnsWalkersPlayerAndEnemies()
    {
        // These are set to values a new round must undo, so the asserts at the end can see
        // KillScore reset to 0 and the tree running again.
        Game.PlayerLeader.KillScore = 2;
        Game.PlayerLeader.Tree.DisableBehavior();
        StartRound();
        OnPage("Game");
        Assert.Equal(Game.MaxBot, Game.RandomBotParent.childCount);
        // Finds which spawn point the player took, within 1e-3 of the spawned position; the
        // enemies' places are counted from it.
        var index = Game.PlayerSpawnPoints.FindIndex(p => (Spawn(p) - Game.Player.position).magnitude < 1e-3f);
        Assert.True(index >= 0);
        // One entry more than MaxEnemy, for the player's own crowd.
        Assert.Equal(Game.MaxEnemy + 1, Game.LeaderMap.Count);
        for (int i = 1; i <= Game.MaxEnemy; i++)
        {
            var enemy = Crowd(i);
            // Enemy i stands i points after the player's point, wrapping around: with 5 points and
            // the player on index 3, enemy 1 is on 4 and enemy 2 on 0.
            Near(Spawn(Game.PlayerSpawnPoints[(index + i) % Game.PlayerSpawnPoints.Count]), enemy.transform.position);
            Assert.All(enemy.GetComponentsInChildren<Transform>(), t => Assert.Equal("Group" + i, t.tag));
            // Same, not Equal: the renderer must hold the group's shared material object itself,
            // which the stub's materials getter passes through without copying.
            Assert.Same(Game.MaterialsOfGroup[i], enemy.GetComponentInChildren<Renderer>().materials[0]);
            Assert.Equal(enemy.PlayerColor, Game.MaterialsOfGroup[i].color);
            Assert.NotEqual(Game.SelectedColor, enemy.PlayerColor);
            Assert.Contains(enemy.PlayerName, Game.RandomNamePool.Colors);
            Assert.True(enemy.Tree.isRunning);
        }
        Assert.Equal(scene.Main.NameUI.text, Game.PlayerLeader.PlayerName);
        // A two-minute round, shown as minutes and two-digit seconds.
        Assert.Equal("2:00", scene.Time.text);
        Assert.Equal(0, Game.PlayerLeader.KillScore);
        Assert.True(Game.PlayerLeader.Tree.isRunning);
    }

    [Fact]
    public void TimerCountsDownPausesAndEndsTheRound()
    {
        StartRound();
        // 120 seconds less 1 is 119, shown as 1:59.
        Frames(1);
        Assert.Equal("1:59", scene.Time.text);
        // With time stopped, three seconds of frames leave the clock where it was; the scale goes
        // back to 1 before the count resumes.
        Time.timeScale = 0;
        Frames(3);
        Assert.Equal("1:59", scene.Time.text);
        Time.timeScale = 1;
        // 119 - 54 = 65 seconds, which is 1:05; 65 more reach 0:00 and end the round.
        Frames(54);
        Assert.Equal("1:05", scene.Time.text);
        Frames(65);
        Assert.Equal("0:00", scene.Time.text);
        OnPage("TimeUp");
        Assert.All(Game.LeaderMap.Values, l => Assert.False(l.Tree.isRunning));
    }

    [Fact]
    public void AClickDuringARoundMovesTheTargetToTheGround()
    {
        // Before StartRound a click leaves the target on PlayerPositon.
        Input.mousePosition = new Vector3(640, 1060, 0);
        Input.buttonDown = true;
        Frames(0);
        Near(Game.PlayerPositon, Game.Target.position);

        StartRound();
        Input.buttonDown = true;
        Frames(0);
        // The point 100 pixels right of and 100 above the screen's centre lands at (10, 0, 10) on
        // the ground.
        Near(new Vector3(10, 0, 10), Game.Target.position);
        // Under the screen's centre the wall is hit first, but it is not on the ground layer.
        Input.mousePosition = new Vector3(540, 960, 0);
        // The mouse moves without a new press and the target stays, so a press set before one
        // frame does not carry into the next; that is why each click sets buttonDown again.
        Frames(0);
        Near(new Vector3(10, 0, 10), Game.Target.position);
        Input.buttonDown = true;
        Frames(0);
        Near(Vector3.zero, Game.Target.position);
    }

    [Fact]
    public void AMemberTouchingAWalkerCollectsIt()
    {
        StartRound();
        var walker = Walker(0);
        // Once walker 0 joins the player's crowd, the score, the follower list, both tags, the
        // colour and the tree's HasFollower flag must all agree.
        Feed(Game.PlayerLeader, 0);
        Assert.Equal(1, Game.PlayerLeader.Score);
        Assert.Contains(walker.gameObject, Game.PlayerLeader.follower);
        Assert.Equal("Group0", walker.tag);
        Assert.Equal("Group0", walker.GetComponent<NeutralBotBehaviour>().CollectCircle.tag);
        Assert.Equal(Game.SelectedColor, walker.GetComponentInChildren<Renderer>().material.color);
        Assert.Equal(true, walker.GetComponent<BehaviorTree>().GetVariable("HasFollower"));
        // One child more than the MaxBot that the round started with.
        Assert.Equal(Game.MaxBot + 1, Game.RandomBotParent.childCount);
        Assert.True(Game.EatSound.isPlaying);
        Assert.Equal("1", Game.PlayerLeader.ScoreBoard.GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void ALargerCrowdTakesAWalker()
    {
        StartRound();
        // The player's crowd gets two followers and Group1 one, so the player's crowd is the
        // larger.
        Feed(Game.PlayerLeader, 0);
        Feed(Game.PlayerLeader, 1);
        Feed(Crowd(1), 2);
        Assert.Equal(1, Crowd(1).Score);

        // Group1's member, put one unit from the player, changes sides: the player's score goes
        // from 2 to 3 and Group1's from 1 to 0.
        Put(Walker(2), Game.Player.position.x, Game.Player.position.z + 1);
        Frames(0);
        Assert.Equal(3, Game.PlayerLeader.Score);
        Assert.Equal(0, Crowd(1).Score);
        Assert.Equal("Group0", Walker(2).tag);
        Assert.DoesNotContain(Walker(2).gameObject, Crowd(1).follower);
    }

    [Fact]
    public void ThePlayerKnockedOutSeesTheDefeatedPage()
    {
        KnockOutPlayer();
        Assert.True(Game.Dead.isPlaying);
        OnPage("Defeated");
        // The defeated page stops time.
        Assert.Equal(0, Time.timeScale);
        var defeated = Game.DefeatedPageBehavior;
        // The page names the crowd that took the player, in that crowd's colour.
        Assert.Equal(Crowd(1).PlayerName, defeated.EatPlayerNameUI.text);
        Assert.Equal(Crowd(1).PlayerColor, defeated.EatPlayerNameUI.color);
        // Every enemy has a follower, so the player is the last of seven.
        Assert.Equal("7", defeated.NoUI.text);
        Assert.All(Game.LeaderMap.Values, l => Assert.False(l.Tree.isRunning));
    }

    [Fact]
    public void ReviveAfterTheRewardedAd()
    {
        KnockOutPlayer();
        // Asking to revive only makes the Android call relive; the page stays until relive_success
        // comes back.
        Game.DefeatedPageBehavior.Reverse();
        Assert.Equal(new[] { "relive" }, AndroidJavaObject.calls);
        OnPage("Defeated");

        // The callback puts the player and the target on one spawn point, restarts time and every
        // leader's tree, and shows the game page.
        Game.relive_success();
        Assert.Contains(Game.PlayerSpawnPoints, p => (Spawn(p) - Game.Player.position).magnitude < 1e-3f);
        Assert.Equal(Game.Player.position, Game.Target.position);
        Assert.Equal(1, Time.timeScale);
        OnPage("Game");
        Assert.All(Game.LeaderMap.Values, l => Assert.True(l.Tree.isRunning));

        // A second callback while the player is in play leaves it where it was put.
        Put(Game.Player, 5, 5);
        Game.relive_success();
        Near(new Vector3(5, 0.5f, 5), Game.Player.position);
    }

    [Fact]
    public void GiveUpGoesBackToTheMenuAndANewRoundStarts()
    {
        KnockOutPlayer();
        // Giving up plus one frame must empty both parents and put the player and the target back
        // on PlayerPositon, so that the next round spawns the full counts again and not on top of
        // leftovers.
        Game.DefeatedPageBehavior.GiveUp();
        Frames(0);
        OnPage("Main");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, Game.RandomBotParent.childCount);
        Assert.Equal(0, Game.EnemyParent.childCount);
        Assert.Equal(Game.PlayerPositon, Game.Player.position);
        Assert.Equal(Game.PlayerPositon, Game.Target.position);

        StartRound();
        OnPage("Game");
        Assert.Equal(Game.MaxEnemy + 1, Game.LeaderMap.Count);
        Assert.Equal(Game.MaxBot, Game.RandomBotParent.childCount);
    }

    [Fact]
    public void TimeUpRanksTheCrowds()
    {
        StartRound();
        Feed(Game.PlayerLeader, 0);
        Feed(Game.PlayerLeader, 1);
        Feed(Crowd(1), 2);
        // Group2, which has no followers, is put half a unit from the player, whose crowd has
        // followers, so Group2 is knocked out.
        Put(Crowd(2), Game.Player.position.x, Game.Player.position.z + 0.5f);
        // 120 seconds run out the round's clock.
        Frames(120);
        OnPage("TimeUp");
        var rows = scene.TimeUp.RankItems;
        // Row 0 is first place: the player, with two followers shown as X2.
        Assert.Equal(new[] { "No.1", Game.PlayerLeader.PlayerName, "X2" }, new[] { rows[0].NoUI.text, rows[0].PlayerNameUI.text, rows[0].PlayerScoreUI.text });
        Assert.Equal(Game.SelectedColor, rows[0].GetComponent<Image>().color);
        Assert.Equal(Color.white, rows[0].PlayerNameUI.color);
        Assert.Equal(new[] { "No.2", Crowd(1).PlayerName, "X1" }, new[] { rows[1].NoUI.text, rows[1].PlayerNameUI.text, rows[1].PlayerScoreUI.text });
        Assert.Equal(Crowd(1).PlayerColor, rows[1].PlayerNameUI.color);
        // A row other than the player's keeps a black background and shows its name in the crowd's
        // colour instead.
        Assert.Equal(new Color(0, 0, 0, 1), rows[1].GetComponent<Image>().color);

        var out2 = rows.Single(r => r.PlayerNameUI.text == Crowd(2).PlayerName);
        // The knocked-out crowd's row shows the defeated mark and hides its rank number.
        Assert.True(out2.transform.Find("DefeatedImg").gameObject.activeSelf);
        Assert.False(out2.NoUI.gameObject.activeSelf);
        var index = rows.IndexOf(out2);
        // Rows stand 150 apart, starting 120 up and shifted 30 left: the row at index 3 is at
        // (-30, -330).
        Assert.Equal(new Vector2(-30, -150 * index + 120), ((RectTransform)out2.transform).anchoredPosition);
        // Only as many rows as there are crowds are active; the list has spare rows, the last one
        // among them, left hidden.
        Assert.Equal(Game.LeaderMap.Count, rows.Count(r => r.gameObject.activeSelf));
        Assert.False(rows.Last().gameObject.activeSelf);
    }

    [Fact]
    public void RankListShowsTheTopAndMyRankOnlyBelowIt()
    {
        StartRound();
        for (int i = 1; i <= 3; i++)
            Feed(Crowd(i), i);
        var rows = scene.RankList.RankItems;
        Assert.Equal(new[] { 1, 2, 3 }.Select(i => Crowd(i).PlayerName).OrderBy(n => n), rows.Select(r => r.PlayerNameUI.text).OrderBy(n => n));
        Assert.All(rows, r => Assert.Equal("X1", r.PlayerScoreUI.text));
        // The player, with 0, is not among the three rows, so MyRank shows the player below them.
        Assert.True(scene.RankList.MyRank.gameObject.activeSelf);
        Assert.Equal(Game.PlayerLeader.PlayerName, scene.RankList.MyRank.PlayerNameUI.text);

        // With two followers the player leads the list, so MyRank hides.
        Feed(Game.PlayerLeader, 4);
        Feed(Game.PlayerLeader, 5);
        Assert.Equal(Game.PlayerLeader.PlayerName, rows[0].PlayerNameUI.text);
        Assert.Equal("X2", rows[0].PlayerScoreUI.text);
        Assert.False(scene.RankList.MyRank.gameObject.activeSelf);
    }

    [Fact]
    public void ScoreBoardsFollowTheirLeadersInsideTheScreen()
    {
        StartRound();
        Feed(Crowd(1), 0);
        // Group1, with a follower, is put 200 units to the side; the assert expects its board held
        // at the right edge, Append.x in from it and Offset.y above the middle.
        Put(Crowd(1), 200, 0);
        // KillScore is set by hand, and after one frame the kills text shows it.
        Game.PlayerLeader.KillScore = 3;
        Frames(0);
        var board = Crowd(1).ScoreBoard;
        Near(new Vector3(Screen.width - board.Append.x, Screen.height / 2 + board.Offset.y, 0), board.transform.position);
        Assert.All(board.GetComponentsInChildren<Image>(), i => Assert.Equal(Crowd(1).PlayerColor, i.color));
        var arrow = board.GetComponentInChildren<ArrowDirection>();
        // The direction from the screen's centre to the board; the arrow sits Radius along it and
        // turns by the signed angle from (-1, 0) to it.
        var outward = ((Vector2)board.transform.position - new Vector2(Screen.width / 2f, Screen.height / 2f)).normalized;
        Near((Vector2)board.transform.position + outward * arrow.Radius, arrow.transform.position);
        Assert.Equal(Vector2.SignedAngle(new Vector2(-1, 0), outward), arrow.transform.eulerAngles.z, 3);

        var mine = Game.PlayerLeader.ScoreBoard;
        // The player's own board follows the player's screen point, offset by MyOffset.
        var screen = Camera.main.WorldToScreenPoint(Game.Player.position);
        Near(new Vector3(screen.x + mine.MyOffset.x, screen.y + mine.MyOffset.y, 0), mine.transform.position);
        Assert.Equal("3", scene.Kills.text);
    }

    [Fact]
    public void CrownShowsOverALeaderHemmedInByThree()
    {
        StartRound();
        var leader = Crowd(1);
        var at = leader.transform.position;
        // Three walkers two units from Group1's leader, kept there for 2.1 seconds, raise its
        // crown; Group2, with none near, shows none.
        Put(Walker(0), at.x + 2, at.z);
        Put(Walker(1), at.x - 2, at.z);
        Put(Walker(2), at.x, at.z + 2);
        Frames(2.1f);
        Assert.True(leader.Crown.Shown.activeSelf);
        Assert.False(Crowd(2).Crown.Shown.activeSelf);
        var screen = Camera.main.WorldToScreenPoint(at);
        // The crown sits Offset.y above the leader's screen point.
        Near(new Vector3(screen.x, screen.y + leader.Crown.Offset.y, 0), leader.Crown.transform.position);
    }

    [Fact]
    public void CamerasFollowScoreOrbitAndSeeThroughWalls()
    {
        var protect = Game.Player.GetComponent<PlayerViewProtect>().ProtectMaterial;
        var wallMaterial = scene.Wall.materials[0];
        var menu = scene.MenuCamera.position;
        // In the menu, one second of frames sets the distance to 35, swaps the wall's material for
        // the player's protect material and turns the menu camera -75 degrees about the up axis at
        // an unchanged distance from the origin.
        Frames(1);
        Assert.Equal(35, scene.Transposer.m_CameraDistance);
        Assert.Same(protect, scene.Wall.materials[0]);
        Assert.Equal(menu.magnitude, scene.MenuCamera.position.magnitude, 3);
        // Clockwise seen from above, as Unity turns about the up axis.
        Assert.Equal(-75, Vector2.SignedAngle(new Vector2(menu.x, menu.z), new Vector2(scene.MenuCamera.position.x, scene.MenuCamera.position.z)), 2);

        StartRound();
        // A round puts the wall's own material back.
        Assert.Same(wallMaterial, scene.Wall.materials[0]);
        // The distance steps up with the follower count: 45 after 40 followers, 60 after 120.
        for (int i = 0; i < 40; i++)
            Game.PlayerLeader.AddFollower(new GameObject());
        Frames(0);
        Assert.Equal(45, scene.Transposer.m_CameraDistance);
        for (int i = 0; i < 80; i++)
            Game.PlayerLeader.AddFollower(new GameObject());
        Frames(0);
        Assert.Equal(60, scene.Transposer.m_CameraDistance);
    }

}

/// <summary>
/// The text effects, the editor helpers, the pools and the collected list, each from a small
/// scene of its own.
/// </summary>
public class OwnSceneTests
{
    public OwnSceneTests()
    {
        // xUnit makes a new instance for each test, so each test starts from a reset engine.
        Engine.Reset();
    }

    /// <summary>
    /// Two triangles for one quad 10 high, from left to right, white with uv1 (1, 1), so that
    /// outline copies, which take the effect colour and a zero uv1, can be told apart from it.
    /// </summary>
    static List<UIVertex> Glyph(float left, float right)
    {
        var corners = new[] { new Vector3(left, 0, 0), new Vector3(left, 10, 0), new Vector3(right, 10, 0), new Vector3(right, 10, 0), new Vector3(right, 0, 0), new Vector3(left, 0, 0) };
        return corners.Select(c => new UIVertex { position = c, color = Color.white, uv1 = new Vector2(1, 1) }).ToList();
    }

    /// <summary>
    /// The vertices go in as a triangle stream and are read back as one after ModifyMesh.
    /// </summary>
    static List<UIVertex> Modify(BaseMeshEffect effect, List<UIVertex> verts)
    {
        var vh = new VertexHelper();
        vh.AddUIVertexTriangleStream(verts);
        effect.ModifyMesh(vh);
        var result = new List<UIVertex>();
        vh.GetUIVertexStream(result);
        return result;
    }

    [Fact]
    public void OutlineCurveAndBackground()
    {
        var label = new GameObject("Label", typeof(RectTransform), typeof(Text));
        var outline = label.AddComponent<BetterOutline>();
        outline.effectDistance = new Vector2(2, 2);
        label.GetComponent<Text>().material = new Material(Shader.Find("Text Effects/Fancy Text"));
        var outlined = Modify(outline, Glyph(0, 10));
        // Eight offset copies of the glyph's six vertices come first, then the glyph itself as the
        // last six.
        Assert.Equal(9 * 6, outlined.Count);
        Assert.Equal(Glyph(0, 10), outlined.Skip(48));
        // The first vertex of each copy is the glyph's (0, 0) corner, so its position is that
        // copy's offset.
        var offsets = outlined.Take(48).Where((v, i) => i % 6 == 0).Select(v => (Math.Round(v.position.x, 2), Math.Round(v.position.y, 2))).ToList();
        // Eight points at distance 2: the diagonals first, at 2 / √2 ≈ 1.41 on each axis, then the
        // four points on the axes.
        Assert.Equal(new[] { (-1.41, -1.41), (-1.41, 1.41), (1.41, -1.41), (1.41, 1.41), (-2.0, 0.0), (2.0, 0.0), (0.0, -2.0), (0.0, 2.0) }, offsets);
        Assert.All(outlined.Take(48), v => Assert.Equal((outline.effectColor, Vector2.zero), (v.color, v.uv1)));

        var curve = label.AddComponent<CurveEffect>();
        var curved = Modify(curve, Glyph(0, 50).Concat(Glyph(100, 200)).ToList());
        // Index 2 is the first glyph's corner (50, 10), 6 is the second glyph's (100, 0) and 10
        // its (200, 0); only their heights are checked.
        Assert.Equal(10.375f, curved[2].position.y, 4);
        Assert.Equal(0.5f, curved[6].position.y, 4);
        Assert.Equal(0, curved[10].position.y, 4);

        var background = new GameObject("Background", typeof(RectTransform)).AddComponent<AutoBackgroundSize>();
        background.UI = (RectTransform)label.transform;
        background.UI.sizeDelta = new Vector2(200, 50);
        background.UI.anchoredPosition = new Vector2(10, 20);
        background.ExpandSize = 20;
        Engine.Play();
        Engine.Frame(0.1f);
        var self = (RectTransform)background.transform;
        // The label's width of 200 plus ExpandSize 20 gives 220, with the height unchanged; x 110
        // is the label's 10 plus half its width.
        Assert.Equal(new Vector2(220, 50), self.sizeDelta);
        Assert.Equal(new Vector2(110, 20), self.anchoredPosition);
    }

    [Fact]
    public void EditorButtonsPickSpawnPointsAndGizmosShowThem()
    {
        var editor = Scene.Build();
        editor.Manager.PlayerSpawnPoints = null;
        editor.Manager.BotSpawnPoints = null;
        var picker = new GameObject("Picker").AddComponent<PointPicker>();
        picker.transform.position = new Vector3(10, 0, 20);
        // Every method marked Button is called; both lists are null beforehand, so each button
        // must create its list holding the picker's x and z.
        foreach (var button in typeof(PointPicker).GetMethods().Where(m => m.GetCustomAttribute<ButtonAttribute>() != null))
            button.Invoke(picker, null);
        Assert.Equal(new[] { new Vector2(10, 20) }, editor.Manager.PlayerSpawnPoints);
        Assert.Equal(new[] { new Vector2(10, 20) }, editor.Manager.BotSpawnPoints);
        Engine.DrawGizmos();
        // Both spheres are at (5, 0, 10) with radius 2, blue before red; the expected list fixes
        // the drawing order too.
        Assert.Equal(new[] { (new Vector3(5, 0, 10), 2f, Color.blue), (new Vector3(5, 0, 10), 2f, Color.red) }, Gizmos.drawn);

        foreach (var type in new[] { typeof(NaughtyComponent), typeof(NaughtyScriptableObject) })
        {
            // The field named by each dropdown attribute must exist as a non-public instance field
            // of that type.
            var dropdown = type.GetField("dropdown").GetCustomAttribute<DropdownAttribute>();
            Assert.NotNull(type.GetField(dropdown.ValuesFieldName, BindingFlags.Instance | BindingFlags.NonPublic));
        }
        // A repeated label keeps both entries in order, and the list converts to
        // DropdownList<object> with its values boxed.
        var list = new DropdownList<int> { { "one", 1 }, { "one", 11 } };
        Assert.Equal(new[] { ("one", (object)1), ("one", 11) }, ((DropdownList<object>)list).Select(p => (p.Key, p.Value)));
    }

    [Fact]
    public void PoolsDrawWithoutRepeats()
    {
        var pools = new GameObject("Pools");
        // The object is inactive while the assets are set, and is activated after Engine.Play.
        pools.SetActive(false);
        var names = pools.AddComponent<NamePool>();
        // Commas and both kinds of line break separate the names and the blank line yields none,
        // which gives four names.
        names.NameAsset = new TextAsset("Ann,Bo\r\nCy\n\nDee");
        var colors = pools.AddComponent<ColorPool>();
        colors.Colors = new List<Color> { Color.red, Color.blue, Color.white };
        Engine.Play();
        pools.SetActive(true);
        // Four draws give each name once; a fifth must repeat one of them.
        var drawn = Enumerable.Range(0, 4).Select(_ => names.RandomGet()).ToList();
        Assert.Equal(new[] { "Ann", "Bo", "Cy", "Dee" }, drawn.OrderBy(n => n));
        Assert.Contains(names.RandomGet(), drawn);

        // The candidates left after the pick, not the caller's list, become the pool.
        for (int i = 0; i < 10; i++)
        {
            var given = new List<Color> { Color.red };
            var next = colors.RandomNext(given);
            var after = colors.RandomGet();
            Assert.Equal(new[] { Color.red }, given);
            Assert.Equal(new[] { Color.blue, Color.white }.OrderBy(c => c.r), new[] { next, after }.OrderBy(c => c.r));
        }
    }

    [Fact]
    public void CollectedListAndTriggerLogger()
    {
        var group = new GameObject("Group").AddComponent<CollectedBot>();
        var bot = new GameObject("Bot");
        var parent = new GameObject("Parent");
        parent.AddComponent<Collider>().isTrigger = true;
        var sensor = new GameObject("Sensor");
        sensor.transform.parent = parent.transform;
        sensor.AddComponent<Collider>().isTrigger = true;
        sensor.AddComponent<TriggerTest>();
        var visitor = new GameObject("Visitor");
        visitor.AddComponent<Collider>();
        Engine.Play();

        // Adding parents the bot under the group and lists it; removing it empties the list.
        group.Add(bot);
        Assert.Same(group.transform, bot.transform.parent);
        Assert.Equal(new[] { bot }, group.CollectedBots);
        group.Remove(bot);
        Assert.Empty(group.CollectedBots);

        // Console output is captured to read the logger and the real writer is restored before the
        // assert; \r is dropped so the line ends do not depend on the platform.
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        Engine.Frame(0.1f);
        Engine.Frame(0.1f);
        // The visitor is logged on each of three frames, the last one after it has moved 5 units
        // away.
        visitor.transform.position = new Vector3(5, 0, 0);
        Engine.Frame(0.1f);
        Console.SetOut(console);
        Assert.Equal("Visitor\nVisitor\nVisitor\n", log.ToString().Replace("\r", ""));
    }
}
