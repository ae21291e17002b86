/*
 * A neutral bot that joins whichever group touches it. When Eat accepts the contact, it copies the
 * eater's tag to itself and its collect circle and takes the leader's color. Any exception in the
 * handler is swallowed.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class NeutralBotBehaviour : MonoBehaviour
{
    public BehaviorTree Tree;
    public GameObject CollectCircle;
    Renderer render;

    public GameObject follower { get; private set; }
    void Start()
    {
        render = GetComponentInChildren<Renderer>();
        CollectCircle = Instantiate(CollectCircle, transform);
        CollectCircle.tag = gameObject.tag;
    }

    private void OnTriggerEnter(Collider other)
    {
        try
        {
            // A collider with no parent throws here, and the catch ignores that contact.
            if (other.transform.parent.gameObject == gameObject)
                return;

            if (other.CompareTag(gameObject.tag))
            {
                return;
            }
            // Once the bot is owned, a collider from another group takes it only if that group's
            // leader has a higher score.
            if (Singleton<GameManager>.Instance.Eat(other.tag, gameObject))
            {
                follower = other.gameObject;
                gameObject.tag = other.tag;
                CollectCircle.tag = gameObject.tag;
                var leader = Singleton<GameManager>.Instance.LeaderMap[other.tag];
                render.material.color = leader.PlayerColor;
                // When the tree is enabled, sets HasFollower and spawns a replacement bot.
                if (Tree.enabled)
                {
                    Tree.SetVariableValue("HasFollower", true);
                    Singleton<GameManager>.Instance.SpawnBot();
                }

            }
        }
        catch
        {
            return;
        }
    }
}
