/*
 * Declares a MonoBehaviour with no members, so it adds only its type.
 */
using UnityEngine;

public class CrownParent : MonoBehaviour
{
}
