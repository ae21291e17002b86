/*
 * Runs one round of play. It keeps the page registry, maps each group tag to its Leader, places
 * the player, enemy leaders and neutral bots at scaled spawn points, and counts down the round
 * timer. StartGame rebuilds LeaderMap from the scene, applies the chosen name and color to the
 * Group0 leader, spawns bots and then the player and enemies, starts CountDown and raises
 * GameStarted(true). GameEnd stops the timer, raises GameStarted(false), shows the given page,
 * destroys spawned bots and enemies and puts the player back at its start. Eat decides by score
 * whether a leader takes over a touched object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using NaughtyAttributes;

[ExecuteInEditMode]
public class GameManager : Singleton<GameManager>
{
    public AudioSource EatSound;
    public AudioSource Dead;

    /// <summary>
    /// Key of the page now shown. Awake indexes PageMap with it directly, so it must name a page
    /// that has already registered.
    /// </summary>
    public string CurrentPage;
    public Dictionary<string, IPage> PageMap = new Dictionary<string, IPage>();

    public ColorPool RandomColorPool;
    public NamePool RandomNamePool;

    public TimeShower TimeShower;

    public Transform Target;
    public Transform Player;
    public Leader PlayerLeader;
    public Transform EnemyParent;
    public GameObject Enemy;

    public Transform RandomBotParent;
    public GameObject Bot;

    /// <summary>
    /// Player's scene position, captured in Awake. RestStart moves both Player and Target back to
    /// it.
    /// </summary>
    public Vector3 PlayerPositon;

    /// <summary>
    /// Spawn points are stored as x/z pairs and scaled by PointScale on every use. For example,
    /// (10, 20) with a scale of 0.5 becomes world (5, y, 10).
    /// </summary>
    [ReorderableList]
    public List<Vector2> PlayerSpawnPoints;
    public List<Vector2> BotSpawnPoints;

    [ReorderableList]
    public List<Material> MaterialsOfGroup;

    /// <summary>
    /// Keyed by the tag of each Leader's GameObject. If two leaders share a tag, Add throws while
    /// the map is being built.
    /// </summary>
    public Dictionary<string, Leader> LeaderMap;

    [NonSerialized]
    public Action AdCallback;

    [NonSerialized]
    public Action<bool> GameStarted;

    [NonSerialized]
    public int time;

    public Color SelectedColor;
    public InputField SelectedName;

    public DefeatedPageBehavior DefeatedPageBehavior;

    public int MaxBot = 15;
    public bool IsSpawnBot = true;

    /// <summary>
    /// SpawnPlayer caps this at 9. Enemies are tagged Group1 up to GroupMaxEnemy.
    /// </summary>
    public int MaxEnemy = 6;
    public bool SpawnEnemy = true;

    public float PointScale = 0.5f;

    /// <summary>
    /// Hides every registered page, shows CurrentPage, and builds LeaderMap from the Leaders found
    /// in the scene.
    /// </summary>
    void Awake()
    {
        PlayerPositon = Player.position;
        foreach (var page in PageMap.Values)
        {
            page.Hide();
        }

        PageMap[CurrentPage].Show();

        LeaderMap = new Dictionary<string, Leader>();
        Leader[] data = FindObjectsOfType<Leader>();
        foreach (var item in data)
        {
            LeaderMap.Add(item.gameObject.tag, item);
        }

        PlayerLeader = Player.GetComponent<Leader>();
    }

    /// <summary>
    /// Depends on LeaderMap holding "Group0". It recolors that leader's mesh and score board.
    /// </summary>
    public void ChangePlayerColor()
    {
        LeaderMap["Group0"].GetComponentInChildren<SkinnedMeshRenderer>().material.color = SelectedColor;
        LeaderMap["Group0"].ScoreBoard.SetColor(SelectedColor);
    }

    /// <summary>
    /// Creates the list on first use. PointPicker's editor buttons call this.
    /// </summary>
    public void AddToPlayerPoint(Vector2 point)
    {
        if (PlayerSpawnPoints == null)
        {
            PlayerSpawnPoints = new List<Vector2>();
        }
        PlayerSpawnPoints.Add(point);
    }

    public void AddToBotPoint(Vector2 point)
    {
        if (BotSpawnPoints == null)
        {
            BotSpawnPoints = new List<Vector2>();
        }
        BotSpawnPoints.Add(point);
    }

    /// <summary>
    /// Draws player points in blue and bot points in red at height 0, after scaling.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        if (PlayerSpawnPoints != null)
            foreach (var point in PlayerSpawnPoints)
            {
                Gizmos.DrawSphere(new Vector3(point.x * PointScale, 0, point.y * PointScale), 2f);
            }
        Gizmos.color = Color.red;
        if (BotSpawnPoints != null)
            foreach (var point in BotSpawnPoints)
            {
                Gizmos.DrawSphere(new Vector3(point.x * PointScale, 0, point.y * PointScale), 2f);
            }
    }

    public void StartGame()
    {
        ShowPage("Game");

        // Rebuilt from the scene so that entries for enemies destroyed by GameEnd are dropped.
        // Otherwise CreateEnemy's Add would throw on a tag that is already present.
        LeaderMap = new Dictionary<string, Leader>();
        Leader[] data = FindObjectsOfType<Leader>();
        foreach (var item in data)
        {
            LeaderMap.Add(item.gameObject.tag, item);
        }

        LeaderMap["Group0"].PlayerName = SelectedName.text;
        LeaderMap["Group0"].PlayerColor = SelectedColor;
        LeaderMap["Group0"].GetComponentInChildren<SkinnedMeshRenderer>().material.color = SelectedColor;

        // Set before SpawnPlayer runs, because CreateEnemy draws each enemy's color from this
        // pool.
        RandomColorPool.SetCurrent(new List<Color>{
            SelectedColor
        });
        if (IsSpawnBot)
            for (int i = 0; i < MaxBot; i++)
            {
                SpawnBot();
            }
        SpawnPlayer();

        StartCoroutine(CountDown());

        if (GameStarted != null)
        {
            GameStarted(true);
        }
    }

    public void GameEnd(string page)
    {
        // Stops CountDown, so the TimeUp page cannot appear after the round has ended.
        StopAllCoroutines();

        if (GameStarted != null)
        {
            GameStarted(false);
        }
        ShowPage(page);

        // Destroy takes effect at the end of the frame. childCount therefore stays the same during
        // the loop, and every child is reached by index.
        for (int i = 0; i < RandomBotParent.childCount; i++)
        {
            Destroy(RandomBotParent.GetChild(i).gameObject);
        }
        for (int i = 0; i < EnemyParent.childCount; i++)
        {
            Destroy(EnemyParent.GetChild(i).gameObject);
        }

        RestStart();
    }

    public void RestStart()
    {
        Player.position = PlayerPositon;
        Target.position = PlayerPositon;
    }

    /// <summary>
    /// Picks a random player point at height 0.5 and moves Target onto the player.
    /// </summary>
    public void RestPlayerPosition()
    {
        var index = UnityEngine.Random.Range(0, PlayerSpawnPoints.Count);
        var point = PlayerSpawnPoints[index];
        Player.position = new Vector3(point.x * PointScale, 0.5f, point.y * PointScale);
        Target.position = Player.position;
    }

    /// <summary>
    /// Stores the callback, then calls "relive" on the current Android activity. relive_success
    /// runs the callback once and clears it.
    /// </summary>
    public void ShowReverseAd(Action success)
    {
        AdCallback = success;
        using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call<string>("relive");
    }

    public void relive_success()
    {
        if (AdCallback != null)
        {
            AdCallback();
        }
        AdCallback = null;
    }

    /// <summary>
    /// Puts the player on a random point, then the enemies on the following points in order,
    /// wrapping at the end of the list. Example: with 4 points, a random index of 2 and MaxEnemy of
    /// 3, the player goes to point 2 and enemies Group1 to Group3 go to points 3, 0 and 1.
    /// </summary>
    public void SpawnPlayer()
    {
        var index = UnityEngine.Random.Range(0, PlayerSpawnPoints.Count);
        var point = PlayerSpawnPoints[index];
        Player.position = new Vector3(point.x * PointScale, 0.5f, point.y * PointScale);
        index++;
        if (index == PlayerSpawnPoints.Count)
        {
            index = 0;
        }

        if (!SpawnEnemy)
            return;
        // Each enemy index also selects MaterialsOfGroup[index] through its tag, so that list
        // needs entries up to MaxEnemy.
        if (MaxEnemy > 9)
        {
            MaxEnemy = 9;
        }
        //Enemy
        for (int i = 1; i < MaxEnemy + 1; i++)
        {
            point = PlayerSpawnPoints[index];
            CreateEnemy(new Vector3(point.x * PointScale, 0.5f, point.y * PointScale), i);
            index++;
            if (index == PlayerSpawnPoints.Count)
            {
                index = 0;
            }
        }
    }

    /// <summary>
    /// A missing key is logged instead of thrown. With setCurrent false, CurrentPage is unchanged,
    /// so the next call hides the old page rather than this one.
    /// </summary>
    public void ShowPage(string name, bool setCurrent = true)
    {
        try
        {
            PageMap[CurrentPage].Hide();
        }
        catch
        {
            Debug.LogError("can not find page " + CurrentPage);
        }

        try
        {
            PageMap[name].Show();
        }
        catch
        {
            Debug.LogError("can not find page " + name);
        }

        if (setCurrent)
        {
            CurrentPage = name;
        }
    }

    /// <summary>
    /// Tags the instance and its direct children "Group" plus the index, so contacts on the
    /// children resolve to this leader. It then gives the leader a random name and color and
    /// registers it in LeaderMap.
    /// </summary>
    private void CreateEnemy(Vector3 position, int index)
    {
        var instance = Instantiate(Enemy, position, Quaternion.identity, EnemyParent);
        instance.tag = "Group" + index;

        var mat = GetGroupMaterial(instance.tag);
        instance.GetComponentInChildren<Renderer>().material = mat;
        for (int i = 0; i < instance.transform.childCount; i++)
        {
            instance.transform.GetChild(i).tag = instance.tag;
        }

        var leader = instance.GetComponent<Leader>();
        leader.PlayerName = RandomNamePool.RandomGet();
        leader.PlayerColor = RandomColorPool.RandomGet();
        mat.color = leader.PlayerColor;
        LeaderMap.Add(instance.tag, leader);
    }

    /// <summary>
    /// Bots go under RandomBotParent, which is where GameEnd destroys them.
    /// </summary>
    public void SpawnBot()
    {
        var index = UnityEngine.Random.Range(0, BotSpawnPoints.Count);
        var point = BotSpawnPoints[index];
        Instantiate(Bot, new Vector3(point.x * PointScale, 0.5f, point.y * PointScale), Quaternion.identity, RandomBotParent);
    }

    /// <summary>
    /// l is the tag of the touching object and r is the object to take over. "Neutral" never eats.
    /// A neutral r always joins l's leader. An owned r moves from its leader to l's only when
    /// CanEat holds.
    /// </summary>
    public bool Eat(string l, GameObject r)
    {
        if (l == "Neutral")
        {
            return false;
        }
        var leader = LeaderMap[l];
        if (r.tag != "Neutral")
        {
            var enemy = LeaderMap[r.tag];
            if (CanEat(leader, enemy))
            {
                leader.AddFollower(r);
                enemy.RemoveFollower(r);
                return true;
            }
        }
        else
        {
            leader.AddFollower(r);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Strictly greater, so two leaders with 5 points each cannot take each other's followers.
    /// </summary>
    public bool CanEat(Leader l, Leader r)
    {
        return l.Score > r.Score;
    }

    /// <summary>
    /// like "Group1" to Group1 of mat
    /// </summary>
    public Material GetGroupMaterial(string name)
    {
        // Substring(5) strips the leading "Group". A suffix that is not a number makes int.Parse
        // throw.
        return MaterialsOfGroup[int.Parse(name.Substring(5))];
    }

    public int GetScore(string name)
    {
        return LeaderMap[name].Score;
    }

    /// <summary>
    /// Starts at 120 and ticks once per scaled second. WaitForSeconds uses scaled time, so the
    /// countdown pauses while Leader.dead holds timeScale at 0. At zero it shows TimeUp and stops
    /// every leader's behavior tree.
    /// </summary>
    IEnumerator CountDown()
    {
        time = 120;
        TimeShower.SetTime(time);
        while (time > 0)
        {
            yield return new WaitForSeconds(1);
            time--;
            TimeShower.SetTime(time);
        }
        ShowPage("TimeUp");

        foreach (var item in Singleton<GameManager>.Instance.LeaderMap)
        {
            item.Value.Tree.DisableBehavior();
        }
    }
}

public class Group
{
    public string Name;
    public int Count;
}
