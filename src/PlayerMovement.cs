/*
 * Moves the player by finger drag or by keyboard axes, as controllerType selects. A touch that
 * begins on a collider tagged Player picks it. Each later touch move shifts the picked object by
 * how far the touch's point on a plane through the player has moved since the last step. The ship
 * therefore keeps its offset from the finger instead of jumping under it.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class PlayerMovement : MonoBehaviour
{
    //Public fields to change movement controll type
    public enum ControllerType
    {
        TouchMove,Keyboard
    }

    public ControllerType controllerType;
    public float KeyboardSpeed;

    private Transform pickedObject = null;
    private Vector3 lastPlanePoint;

    // Touches are read every frame, so no began or ended phase is missed between fixed steps.
    private void Update()
    {
        //If touch controller is set
        if (controllerType == ControllerType.TouchMove)
        {
            Plane plane = new Plane(transform.up, transform.position);
            foreach (Touch touch in Input.touches)
            {
                Ray ray = Camera.main.ScreenPointToRay(touch.position);
                float rayDistance;
                plane.Raycast(ray, out rayDistance);
                Vector3 currentPlanePoint = ray.GetPoint(rayDistance);

                if (touch.phase == TouchPhase.Began)
                {
                    RaycastHit hit = new RaycastHit();
                    // A 3D raycast, matching the BoxCollider this script requires; a touch that
                    // begins over nothing drops the current pick.
                    if (Physics.Raycast(ray, out hit, 100f))
                    {
                        //Set up player
                        if (hit.transform.tag == "Player")
                        {
                            pickedObject = hit.transform;
                            lastPlanePoint = currentPlanePoint;
                        }
                    }
                    else
                        pickedObject = null;
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    //Move player, not while the game is paused
                    if (pickedObject != null && Time.timeScale > 0f)
                    {
                        // Delta only: a touch point moving from x 1.0 to 1.3 shifts the player by
                        // 0.3.
                        pickedObject.position += (currentPlanePoint - lastPlanePoint);

                        lastPlanePoint = currentPlanePoint;
                    }
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    // Any ending touch clears the pick, not only the one that made it.
                    pickedObject = null;
                }
            }
        }

        //Keyboard controller
        else
        {
            Vector3 moveDir = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0);
            // Axis input is scaled by KeyboardSpeed units per second in local space; through
            // deltaTime it stops at time scale 0.
            transform.Translate(moveDir * (KeyboardSpeed * Time.deltaTime));
        }
    }

}
