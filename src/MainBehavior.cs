/*
 * Menu handler that draws a random color and name for the player. It tints the listed texts and
 * images, stores the color in GameManager, and recolors the Group0 leader. Start does this once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainBehavior : MonoBehaviour
{
    public List<Text> ColoredText;
    public List<Image> ColoredImg;
    public InputField NameUI;
    void Start()
    {
        OnClickColor();
    }

    public void OnClickColor()
    {
        var color = Singleton<GameManager>.Instance.RandomColorPool.RandomGet();

        foreach (var item in ColoredText)
        {
            item.color = color;
        }

        foreach (var item in ColoredImg)
        {
            item.color = color;
        }

        Singleton<GameManager>.Instance.SelectedColor = color;

        NameUI.text = Singleton<GameManager>.Instance.RandomNamePool.RandomGet();

        Singleton<GameManager>.Instance.ChangePlayerColor();
    }
}
