using UnityEngine;

[ExecuteInEditMode]
public class AutoBackgroundSize : MonoBehaviour
{
    public RectTransform UI;
    public float ExpandSize;
    private RectTransform _selfRect;
    // Start is called before the first frame update
    void Start()
    {
        _selfRect = this.transform as RectTransform;
    }

    // Update is called once per frame
    void Update()
    {
        if(UI == null)
        {
            return;
        }

        // Width is the UI's width plus ExpandSize; height is copied unchanged.
        var size = UI.sizeDelta;
        size.x += ExpandSize;
        _selfRect.sizeDelta = size;

        // Offset right by half the UI's width. For example, width 200 gives 100.
        _selfRect.anchoredPosition =  UI.anchoredPosition + new Vector2(UI.sizeDelta.x / 2, 0);
    }
}
