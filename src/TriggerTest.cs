/*
 * Prints the name of any collider entering, staying in or leaving this trigger, except the
 * parent's own object. OnTriggerStay prints on every physics step while they overlap.
 */
using UnityEngine;

public class TriggerTest : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        // Needs a parent transform; on a root object transform.parent is null and this line
        // throws.
        if (other.gameObject == transform.parent.gameObject)
            return;
        print(other.name);
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject == transform.parent.gameObject)
            return;
        print(other.name);
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject == transform.parent.gameObject)
            return;
        print(other.name);
    }
}
