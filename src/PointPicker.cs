/*
 * Editor buttons that record this object's x/z position as a player or bot spawn point in
 * GameManager.
 */
using UnityEngine;
using NaughtyAttributes;

[ExecuteInEditMode]
public class PointPicker : MonoBehaviour
{
    [Button]
    public void PickToPlayer()
    {
        Singleton<GameManager>.Instance.AddToPlayerPoint(new Vector2(transform.position.x, transform.position.z));
    }

    [Button]
    public void PickToBot()
    {
        Singleton<GameManager>.Instance.AddToBotPoint(new Vector2(transform.position.x, transform.position.z));
    }
}
