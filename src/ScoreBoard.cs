/*
 * Keeps a score label in screen space over a followed world object. Each frame it projects the
 * target with the main camera, adds an offset and clamps the result inside the screen by a margin,
 * using separate pairs for the player's board and the others. SetScore writes the number and tints
 * the Images, and Follow sets the target and which pair to use.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ScoreBoard : MonoBehaviour
{
    Text Score;
    public Transform follow;
    public bool IsPlayer;
    public Vector2 Offset = Vector2.zero;
    public Vector2 Append = Vector2.zero;
    public Vector2 MyOffset = Vector2.zero;
    public Vector2 MyAppend = Vector2.zero;
    public List<Image> ImageUIs = new List<Image>();
    void Start()
    {
        if (Score == null)
        {
            Score = GetComponentInChildren<Text>();
        }
        // GetComponentsInChildren also returns an Image on this object itself.
        ImageUIs = GetComponentsInChildren<UnityEngine.UI.Image>().ToList();
        Score.text = "0";
    }

    void Update()
    {
        // follow must be assigned before the first Update.
        var point = Camera.main.WorldToScreenPoint(follow.position);

        // Append acts as a margin: with Screen.width 1920 and Append.x 50, x stays between 50 and
        // 1870.
        if (!IsPlayer)
            transform.position = new Vector3(Mathf.Clamp(point.x + Offset.x, Append.x, Screen.width - Append.x), Mathf.Clamp(point.y + Offset.y, Append.y, Screen.height - Append.y), 0);
        else
            transform.position = new Vector3(Mathf.Clamp(point.x + MyOffset.x, MyAppend.x, Screen.width - MyAppend.x), Mathf.Clamp(point.y + MyOffset.y, MyAppend.y, Screen.height - MyAppend.y), 0);
    }

    public void SetColor(Color color)
    {
        // SetColor can run before Start, so the Image list is filled on demand.
        if (ImageUIs.Count == 0)
            ImageUIs = GetComponentsInChildren<UnityEngine.UI.Image>().ToList();

        foreach (var item in ImageUIs)
        {
            item.color = color;
        }
    }

    public void SetScore(int score, Color color)
    {
        if (Score == null)
            Score = GetComponentInChildren<Text>();
        
        Score.text = string.Empty + score;
        SetColor(color);
    }
    public void Follow(Transform follow, bool isPlayer)
    {
        this.follow = follow;
        IsPlayer = isPlayer;
    }
}
