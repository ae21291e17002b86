/*
 * Each frame sorts all leaders by score, highest first, and fills the rank rows in that order. The
 * separate MyRank row shows Group0 only when the player did not land in a visible row. Example:
 * with five rows and the player in sixth place, MyRank shows the player's entry.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RankListUI : MonoBehaviour
{

    public List<RankItemUI> RankItems;
    public RankItemUI MyRank;
    private void Update()
    {
        var sortedLeaders = Singleton<GameManager>.Instance.LeaderMap.Select(x => x.Value).ToList();
        sortedLeaders.Sort((x, y) => -1 * x.Score.CompareTo(y.Score));
        bool rank0 = false;
        for (int i = 0; i < sortedLeaders.Count; i++)
        {
            if (i < RankItems.Count)
            {
                RankItems[i].SetRankGroup(sortedLeaders[i]);
                if (sortedLeaders[i].GroupName == "Group0")
                    rank0 = true;
            }
        }

        if (rank0)
        {
            MyRank.gameObject.SetActive(false);
        }
        else
        {
            MyRank.gameObject.SetActive(true);
            MyRank.SetRankGroup(Singleton<GameManager>.Instance.LeaderMap["Group0"]);
        }
    }
}
