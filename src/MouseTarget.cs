/*
 * Once the game has started, moves this object to where a ray from the mouse cursor hits the
 * masked layers, either on a click or while the left button stays held.
 */
using UnityEngine;

public class MouseTarget : MonoBehaviour
{
    public LayerMask LayerMask;
    public MoveMode moveMode = MoveMode.OnDown;
    private bool move = false;

    void Start()
    {
        // The flag follows every value the event passes, so a later false stops movement again.
        Singleton<GameManager>.Instance.GameStarted += flg => started = flg;
    }

    bool started = false;
    public void Update()
    {
        if (!started) return;
        checkMove();
        if (move)
        {
            //check what game objects are on the defined layer:
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // A miss beyond 100 units, or one off the mask, leaves the position as it was.
            if (Physics.Raycast(ray, out hit, 100f, LayerMask))
            {
                transform.position = hit.point;
            }
        }
    }

    private void checkMove()
    {
        // OnDown moves only on the frame of the click; KeepDown keeps moving until the button is
        // released.
        if (moveMode == MoveMode.OnDown)
        {
            move = Input.GetMouseButtonDown(0);
        }
        else if (move)
            move = !Input.GetMouseButtonUp(0);
        else
            move = Input.GetMouseButtonDown(0);
    }
    public enum MoveMode
    {
        OnDown, KeepDown
    };
}
