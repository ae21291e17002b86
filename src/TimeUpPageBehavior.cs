/*
 * Every frame it ranks all leaders from the GameManager's LeaderMap by score and fills the child
 * rank rows in order. Rows beyond the number of leaders are hidden. OnClick ends the game through
 * GameManager with "Main".
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TimeUpPageBehavior : MonoBehaviour
{
    public List<TimeUpRankItemUI> RankItems;

    void Awake()
    {
        RankItems = GetComponentsInChildren<TimeUpRankItemUI>().ToList();
    }

    void Update()
    {
        var sortedLeaders = Singleton<GameManager>.Instance.LeaderMap.Select(x=>x.Value).ToList();
        // Negating CompareTo sorts by score, highest first; List.Sort is not stable, so tied
        // scores may swap order.
        sortedLeaders.Sort((x, y)=>-1* x.Score.CompareTo(y.Score));
        for (int i = 0; i < RankItems.Count; i++)
        {
            if(i < sortedLeaders.Count)
            {
                RankItems[i].gameObject.SetActive(true);
                RankItems[i].SetRankGroup(i, sortedLeaders[i]);
            }
            else
            {
                RankItems[i].gameObject.SetActive(false);
            }
        }
    }

    public void OnClick()
    {
        Singleton<GameManager>.Instance.GameEnd("Main");
    }
}
