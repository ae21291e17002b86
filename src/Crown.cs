/*
 * Keeps this transform at the followed object's screen point plus Offset and switches the crown
 * object on or off. Update reads follow every frame, so Follow must be called before the first
 * Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Crown : MonoBehaviour
{
    public GameObject Shown;
    public Vector2 Offset = Vector2.zero;
    Transform follow;
    private bool canDo = true;
    // Update is called once per frame
    void Update()
    {
        var localPoint = Camera.main.WorldToScreenPoint(follow.position);
        this.transform.position = new Vector3(localPoint.x + Offset.x, localPoint.y + Offset.y, 0);
    }

    void Start()
    {
        Shown.SetActive(false);
    }

    public void Follow(Transform follow)
    {
        this.follow = follow;
    }

    public void Show()
    {
        if (!canDo)
        {
            return;
        }

        // Starting wait blocks both Show and Hide for two seconds, and any call made during that
        // window is ignored.
        StartCoroutine(wait());
        Shown.SetActive(true);
    }

    public void Hide()
    {
        if (!canDo)
        {
            return;
        }

        StartCoroutine(wait());
        Shown.SetActive(false);
    }

    public IEnumerator wait()
    {
        this.canDo = false;
        yield return new WaitForSeconds(2);
        this.canDo = true;
    }
}
