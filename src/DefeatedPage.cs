/*
 * The "Defeated" page: Show activates every GameObject in UIObj and Hide deactivates them.
 */
using System.Collections.Generic;
using UnityEngine;

public class DefeatedPage : AbstractPage
{
    public List<GameObject> UIObj;
    public override string Name => "Defeated";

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
