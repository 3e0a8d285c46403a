/*
 * Moves the main camera after the active player, either top-down at a fixed height or behind and
 * above it. Update casts a ray from the player toward the camera and turns any hit within
 * distanceAway + 0.5 into distanceOffset, and LateUpdate pulls the third-person goal that much
 * closer so a wall does not sit between them.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour
{
    public Transform target;

    Camera camera;
    Vector3 targetPos;

    public float dampTime = 0.15f;
    private Vector3 velocity = Vector3.zero;
    bool isEnabled = true;

    private float distanceOffset;
    public bool isThirdPersonCam = true;

    float fpHeight = 10f;
    float fpDistance = 5f;
    float defaultDistanceAway = 5f;
    float defaultDistanceUp = 3f;

    public float distanceAway = 5f;
    public float distanceUp = 3f;
    public float smooth = 5;
    public float raycastDistance = 3f;

    void Awake() {        
        camera = Camera.main;
    }

    void Update()
    {
        target = PlayerController.instance.activePlayer.transform;   

        Vector3 camPos = transform.position - target.position;        
        
        RaycastHit hit;
        // Example: with distanceAway 5, a hit at 5.2 gives 5 − 5.2 + 0.8 = 0.6, and a hit at 0.5
        // gives 5.3, clamped to 5, which leaves no backward distance at all.
        if (Physics.Raycast(target.position, camPos, out hit, distanceAway + 0.5f))
        {
            Debug.DrawLine(target.position, hit.point);
            distanceOffset = distanceAway - hit.distance + 0.8f;
            distanceOffset = Mathf.Clamp(distanceOffset, 0f, distanceAway);
        }
        else
        {
            distanceOffset = 0;
        }
    }

    void LateUpdate()
    {
        target = PlayerController.instance.activePlayer.transform;
        
        if (target && isEnabled == true)
        {
            // Top down camera
            if (isThirdPersonCam == false)
            {
                // Top-down view holds a fixed world height of fpHeight directly above the target.
                transform.position = new Vector3(target.position.x, fpHeight, target.position.z);
                transform.LookAt(target);
            }
            else // Third person camera
            {
                // With distanceUp 3, distanceAway 5 and an offset of 3.8, the goal is 3 up and 1.2
                // behind the target, in front of what blocks the view.
                targetPos = target.position + Vector3.up * distanceUp - target.forward * (distanceAway - distanceOffset);

                // The blend is Time.deltaTime × smooth, so at 0.02 s and smooth 5 the camera
                // covers a tenth of the remaining gap each frame.
                transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime * smooth);

                transform.LookAt(target);
            }
        }
        
    }
}
