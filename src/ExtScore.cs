using UnityEngine;
using UnityEngine.UI;

public class ExtScore : MonoBehaviour
{
    Text Text;
    // Start is called before the first frame update
    void Start()
    {
        Text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        SetScore(GameManager.Instance.PlayerLeader.KillScore);
    }

    public void SetScore(int score)
    {
        // Covers SetScore being called from outside before Start has run.
        if (Text == null)
        {
            Text = GetComponent<Text>();
        }
        Text.text = string.Empty + score;
    }
}
