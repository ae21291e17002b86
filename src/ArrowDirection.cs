/*
 * Each frame, in edit mode too, places this arrow on a circle around BoardOffset and turns it
 * toward a direction. For the player's board the direction runs from the score board toward the
 * followed object's screen point. For other boards it runs outward from the screen centre. The z
 * rotation is the signed angle that turns screen-left onto that direction.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ArrowDirection : MonoBehaviour
{
    public Transform BoardOffset;
    public ScoreBoard ScoreBoard;
    public float Radius;
    public float MyRadius;
    // Update is called once per frame
    void Update()
    {
        if (BoardOffset == null)
        {
            return;
        }

        if (ScoreBoard.IsPlayer)
        {
            var screenPoint = (Vector2)Camera.main.WorldToScreenPoint(ScoreBoard.follow.position);

            var vect = -((Vector2)ScoreBoard.transform.position - screenPoint).normalized;

            var finalPosition = (Vector2)this.BoardOffset.position + (vect * MyRadius);

            this.transform.position = finalPosition;

            var direction = Vector2.SignedAngle(new Vector2(-1, 0), vect);

            this.transform.eulerAngles = new Vector3(0, 0, direction);
        }
        else
        {
            var offsetPos = (Vector2)this.BoardOffset.position;

            var vect = ((Vector2)this.BoardOffset.position - new Vector2(Screen.width / 2f, Screen.height / 2f)).normalized;

            // Radius is scaled by screen width over 1080, so a Radius of 100 on a 2160-wide screen
            // gives 200.
            var finalPos = offsetPos + vect * (Radius / 1080 * Screen.width);
            this.transform.position = finalPos;

            var direction = Vector2.SignedAngle(new Vector2(-1, 0), vect);

            this.transform.eulerAngles = new Vector3(0, 0, direction);
        }
    }
}
