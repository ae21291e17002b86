/*
 * Keeps a list of gathered objects. Add reparents each one under this transform, while Remove only
 * drops it from the list and leaves its parent unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CollectedBot : MonoBehaviour
{
    public List<GameObject> CollectedBots { get; private set; }
    // Start is called before the first frame update
    public void Start()
    {
        this.CollectedBots = new List<GameObject>();
    }

    public void Add(GameObject target)
    {
        target.transform.parent = this.transform;
        this.CollectedBots.Add(target);
    }

    public void Remove(GameObject target)
    {
        this.CollectedBots.Remove(target);
    }

    public bool CanCheng(GameObject belongTo)
    {
        return true;
    }
}
