/*
 * The "TimeUp" page: Show and Hide toggle the active state of the objects in UIObj.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimeUpPage : AbstractPage
{
    public List<GameObject> UIObj;
    public override string Name => "TimeUp";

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
