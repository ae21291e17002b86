/*
 * Base class for UI pages. On Awake each page registers itself in the game manager's PageMap under
 * its Name, replacing any earlier page that used the same name.
 */
using UnityEngine;
using NaughtyAttributes;

public abstract class AbstractPage : MonoBehaviour, IPage
{

    public abstract string Name { get; }

    [Button]
    public abstract void Hide();
    [Button]
    public abstract void Show();

    protected void Awake()
    {
        if (Singleton<GameManager>.Instance.PageMap.ContainsKey(Name))
        {
            Singleton<GameManager>.Instance.PageMap[Name] = this;
        }
        else
        {
            Singleton<GameManager>.Instance.PageMap.Add(Name, this);
        }
    }
}
