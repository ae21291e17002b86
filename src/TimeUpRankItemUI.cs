/*
 * One row of the time-up ranking. Awake finds the named child Text and Image parts and stores the
 * row's starting anchored position, and SetRankGroup fills them from a Leader. The group "Group0"
 * gets a background in the leader's colour with white text and icons, and any other group gets a
 * black background with coloured text and icons. Defeated leaders show the defeated image, hide
 * the rank number and move the row away from its stored position.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TimeUpRankItemUI : MonoBehaviour
{
    private Leader _player;

    [HideInInspector]
    public Text PlayerNameUI;
    [HideInInspector]
    public Text PlayerScoreUI;
    [HideInInspector]
    public Text NoUI;
    private Image _background;
    private Image _logo;
    private Image _defeatedImg;

    private List<Text> _texts;
    private Vector2 _originPos;
    private RectTransform _rectTr;

    public void Awake()
    {
        _rectTr = transform as RectTransform;
        // Children named Name, Score, No, Logo and DefeatedImg must exist; otherwise Find returns
        // null and GetComponent throws.
        PlayerNameUI = transform.Find("Name").GetComponent<Text>();
        PlayerScoreUI = transform.Find("Score").GetComponent<Text>();
        NoUI = transform.Find("No").GetComponent<Text>();
        _logo = transform.Find("Logo").GetComponent<Image>();
        _defeatedImg = transform.Find("DefeatedImg").GetComponent<Image>();

        _background = GetComponent<Image>();
        _texts = GetComponentsInChildren<Text>().ToList();
        _originPos = _rectTr.anchoredPosition;
    }

    public void SetRankGroup(int rank, Leader leader)
    {
        // _player is replaced only when the group name differs, so for the same group the text and
        // defeated image keep the colour of the earlier leader, while the logo uses the new one.
        if (_player == null || _player.GroupName != leader.GroupName)
        {
            _player = leader;
        }

        // rank is zero-based, so 0 shows "No.1".
        NoUI.text = "No." + (rank+1);
        PlayerNameUI.text = leader.PlayerName;
        PlayerScoreUI.text = "X" + leader.Score;

        if (leader.GroupName == "Group0")
        {
            _background.color = leader.PlayerColor;
            foreach (var text in _texts)
            {
                text.color = Color.white;
            }
            _logo.color = Color.white;
            _defeatedImg.color = Color.white;
        }
        else
        {
            _background.color = Color.black;
            _logo.color = leader.PlayerColor;
            foreach (var text in _texts)
            {
                text.color = _player.PlayerColor;
            }
            _defeatedImg.color = _player.PlayerColor;
        }
        if (leader.Defeated)
        {
            _defeatedImg.gameObject.SetActive(true);
            NoUI.gameObject.SetActive(false);
            // Subtracting (30,-120) moves the row 30 left and 120 up, always measured from
            // _originPos, so repeated calls do not add up.
            _rectTr.anchoredPosition = _originPos - new Vector2(30, -120);
        }
        else
        {
            _defeatedImg.gameObject.SetActive(false);
            NoUI.gameObject.SetActive(true);
            _rectTr.anchoredPosition = _originPos;
        }
    }
}
