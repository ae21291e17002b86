/*
 * Show stops every leader's behaviour tree and displays the player's rank and the name and colour
 * of the leader given to it. Reverse asks GameManager for a reverse ad. On success, reverseSuccess
 * resets the player, restores time scale, shows the Game page and re-enables the tree of every
 * Leader found in the scene. GiveUp restores time scale and ends the game toward Main.
 */
using UnityEngine;
using DarkTonic.PoolBoss;
using System.Linq;
using UnityEngine.UI;

public class DefeatedPageBehavior : MonoBehaviour {
    public Text EatPlayerNameUI;
    public Text NoUI;
    public void Show (Leader eatYou) {
        foreach (var item in GameManager.Instance.LeaderMap) {
            item.Value.Tree.DisableBehavior ();
        }

        var sortedLeaders = GameManager.Instance.LeaderMap.Select (x => x.Value).ToList ();
        // Negating CompareTo puts the highest score first, and ties may come out in any order.
        sortedLeaders.Sort ((x, y) => -1 * x.Score.CompareTo (y.Score));

        // Position in descending score order counted from 1, as on the TimeUp page. LeaderMap must
        // contain the key "Group0".
        NoUI.text = "" + (sortedLeaders.IndexOf (GameManager.Instance.LeaderMap["Group0"]) + 1);
        EatPlayerNameUI.text = eatYou.PlayerName;
        EatPlayerNameUI.color = eatYou.PlayerColor;
    }

    public void Reverse () {
        GameManager.Instance.ShowReverseAd (reverseSuccess);
    }

    private void reverseSuccess () {
        GameManager.Instance.RestPlayerPosition ();
        Time.timeScale = 1;
        GameManager.Instance.ShowPage ("Game", true);
        activeAllBehaviour ();
    }

    public void GiveUp () {
        Time.timeScale = 1;
        GameManager.Instance.GameEnd ("Main");
    }

    private void activeAllBehaviour () {
        var leaders = FindObjectsOfType<Leader> ();
        foreach (var item in leaders) {
            item.Tree.EnableBehavior ();
        }
    }
}
