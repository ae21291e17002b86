/*
 * Controls one group's leader. It holds the followers its behavior tree works with, keeps the
 * score shown on a spawned score board, shows a crown when surrounded, and dies when touched at
 * score zero. GameManager.Eat calls AddFollower and RemoveFollower, which keep Score equal to
 * followers gained minus followers lost and pass the list back to the tree. Start subscribes to
 * GameManager.GameStarted, which resets this state when a round starts or ends.
 */
using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner.Runtime;

public class Leader : MonoBehaviour
{
    /// <summary>
    /// Created in Start. Until then AddFollower and RemoveFollower do nothing.
    /// </summary>
    public List<GameObject> follower { get; set; }
    public LayerMask SurroundLayerMask;
    public Crown Crown;
    public ScoreBoard ScoreBoard;
    public ExtScore ExtScore;

    public BehaviorTree Tree;
    public int Score { get; private set; }
    public int AddOnScore { get; private set; }
    public int KillScore { get; set; }

    public string GroupName => gameObject.tag;

    public bool Defeated;

    public string PlayerName;

    public Color PlayerColor = Color.black;

    /// <summary>
    /// Number of the eight rays that hit SurroundLayerMask within 3 units, recomputed every frame.
    /// </summary>
    private int Surround;

    void Start()
    {
        follower = new List<GameObject>();
        Tree.SetVariableValue("Leader", gameObject);
        Tree.SetVariableValue("followers", follower);
        Tree.EnableBehavior();

        // Instantiate replaces the prefab references with the clones, so OnDestroy destroys these
        // scene copies.
        ScoreBoard = Instantiate(ScoreBoard, FindObjectOfType<ScoreBoardParent>().transform);
        ScoreBoard.Follow(transform, GroupName == "Group0");
        Crown = Instantiate(Crown, FindObjectOfType<CrownParent>().transform);

        Crown.Follow(transform);

        Singleton<GameManager>.Instance.GameStarted += started;
    }

    void Update()
    {
        // Rays start half a unit up. Ray normalizes its direction, so the diagonal rays also reach
        // the full 3 units.
        var ray0 = new Ray(transform.position + Vector3.up * 0.5f, Vector3.forward);
        var ray1 = new Ray(transform.position + Vector3.up * 0.5f, Vector3.back);
        var ray2 = new Ray(transform.position + Vector3.up * 0.5f, Vector3.left);
        var ray3 = new Ray(transform.position + Vector3.up * 0.5f, Vector3.right);

        var ray4 = new Ray(transform.position + Vector3.up * 0.5f, new Vector3(0.5f, 0, 0.5f));
        var ray5 = new Ray(transform.position + Vector3.up * 0.5f, new Vector3(0.5f, 0, -0.5f));
        var ray6 = new Ray(transform.position + Vector3.up * 0.5f, new Vector3(-0.5f, 0, 0.5f));
        var ray7 = new Ray(transform.position + Vector3.up * 0.5f, new Vector3(-0.5f, 0, -0.5f));
        Surround = 0;
        foreach (var ray in new Ray[] { ray0, ray1, ray2, ray3, ray4, ray5, ray6, ray7 })
        {
            Debug.DrawRay(ray.origin, ray.direction, Color.black);
            if (Physics.Raycast(ray, 3, SurroundLayerMask)) Surround++;
        }

        // The crown shows from 3 blocked directions. OnTriggerEnter kills at 4 or more.
        if (Surround >= 3)
            Crown.Show();
        else Crown.Hide();
    }

    void OnDestroy()
    {
        Singleton<GameManager>.Instance.GameStarted -= started;
        follower.Clear();
        Destroy(Crown.gameObject);
        Destroy(ScoreBoard.gameObject);
    }

    /// <summary>
    /// Ignores neutral colliders and this leader's own children, and acts only while Score is 0.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Neutral"))
            return;

        if (transform == other.transform.parent)
            return;

        if (Score == 0)
        {
            if (Surround >= 4)
            {
                dead(other.gameObject.tag);
            }

            // Dies if the touching collider belongs to a player or enemy whose group scores above
            // zero. A kill by the player's group increments the player leader's KillScore.
            if (other.transform.parent != null && (other.transform.parent.name == "Player" || other.transform.parent.name.Contains("Enemy")))
                if (Singleton<GameManager>.Instance.GetScore(other.tag) > 0)
                {
                    dead(other.gameObject.tag);
                    if (other.transform.parent.name == "Player")
                        Singleton<GameManager>.Instance.PlayerLeader.KillScore++;
                }
        }
    }

    /// <summary>
    /// The player's death plays the sound, shows Defeated, freezes time and shows the killer's
    /// leader. Any other leader stops its tree, deactivates, and is flagged Defeated so that
    /// follower changes are ignored.
    /// </summary>
    private void dead(string group)
    {
        if (gameObject.name == "Player")
        {
            Singleton<GameManager>.Instance.Dead.Play();
            Singleton<GameManager>.Instance.ShowPage("Defeated");
            Time.timeScale = 0;
            Singleton<GameManager>.Instance.DefeatedPageBehavior.Show(Singleton<GameManager>.Instance.LeaderMap[group]);
        }
        else
        {
            Tree.DisableBehavior();
            gameObject.SetActive(false);
            Defeated = true;
        }
    }

    /// <summary>
    /// A round start resets everything, including KillScore and Defeated. A round end keeps
    /// KillScore and Defeated.
    /// </summary>
    private void started(bool started)
    {
        if (started)
        {
            follower.Clear();
            Score = 0;
            AddOnScore = 0;
            KillScore = 0;
            Tree.EnableBehavior();
            Defeated = false;
        }
        else
        {
            Tree.DisableBehavior();
            follower.Clear();
            Score = 0;
            AddOnScore = 0;
        }
        refreshScore();
    }

    public void AddFollower(GameObject obj)
    {
        if (follower == null || Defeated)
        {
            return;
        }
        follower.Add(obj);
        // RemoveFollower lowers only Score, so AddOnScore counts the total number of followers
        // gained.
        Score++;
        AddOnScore++;
        refreshScore();
        Tree.SetVariableValue("followers", follower);
        if (gameObject.name == "Player")
        {
            Singleton<GameManager>.Instance.EatSound.Play();
        }
    }

    public void RemoveFollower(GameObject obj)
    {
        if (follower == null || Defeated)
        {
            return;
        }
        follower.Remove(obj);
        Score--;
        refreshScore();
        Tree.SetVariableValue("followers", follower);
    }

    /// <summary>
    /// Either display may be absent, and it is then skipped.
    /// </summary>
    private void refreshScore()
    {
        if (ScoreBoard != null)
        {
            ScoreBoard.SetScore(Score, PlayerColor);
        }

        if (ExtScore != null)
        {
            ExtScore.SetScore(KillScore);
        }
    }
}
