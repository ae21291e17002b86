/*
 * The "Game" page: Show activates and Hide deactivates each object listed in UIObj.
 */
using System.Collections.Generic;
using UnityEngine;

public class GamePage : AbstractPage
{
    public List<GameObject> UIObj;
    public override string Name => "Game";

    public override void Hide()
    {
        foreach (var item in UIObj)
        {
            item.SetActive(false);
        }
    }

    public override void Show()
    {
        foreach (var item in UIObj)
        {
            item.SetActive(true);
        }
    }
}
