/*
 * One row of the ranking. Awake finds the Name, Score and Logo children. SetRankGroup writes the
 * leader's name and the score as "X" followed by the number.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankItemUI : MonoBehaviour
{

    Leader _player;
    [HideInInspector] public Text PlayerNameUI;
    [HideInInspector] public Text PlayerScoreUI;
    Image _logo;
    Image _background;
    List<Text> _texts;
    public void Awake()
    {
        PlayerNameUI = transform.Find("Name").GetComponent<Text>();
        PlayerScoreUI = transform.Find("Score").GetComponent<Text>();
        _logo = transform.Find("Logo").GetComponent<Image>();

        _background = GetComponent<Image>();
        _texts = GetComponentsInChildren<Text>().ToList();
    }
    public void SetRankGroup(Leader leader)
    {
        if (_player == null || _player.GroupName != leader.GroupName)
        {
            _player = leader;
        }

        PlayerNameUI.text = leader.PlayerName;
        PlayerScoreUI.text = "X" + leader.Score;

        // Group0 gets its own color as the background, with white text and logo.
        if (leader.GroupName == "Group0")
        {
            _background.color = leader.PlayerColor;
            foreach (var item in _texts)
            {
                item.color = Color.white;
            }

            _logo.color = Color.white;
        }
        else
        {
            // Other groups get a translucent black background with text in _player's color and the
            // logo in the leader's color.
            _background.color = new Color(0, 0, 0, 70 / 255f);
            foreach (var item in _texts)
            {
                item.color = _player.PlayerColor;
            }
            _logo.color = leader.PlayerColor;
        }
    }
}
