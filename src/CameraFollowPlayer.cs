/*
 * Keeps the main camera behind the active player in LateUpdate, reading the player again from
 * PlayerController on each call. In third-person mode it builds a pivot above the target, turned
 * by the camera's yaw. It then steps the camera's back offset toward the target until
 * DoubleViewingPosCheck finds a spot with clear rays both ways. Both offsets ease toward their
 * targets each frame, so the camera glides instead of jumping. In the other mode it puts this
 * object above the target and aims it down at the target.
 */
using UnityEngine;

public class CameraFollowPlayer : MonoBehaviour
{
   public Transform target;
	Vector3 targetPos;
	public Vector3 pivotOffset = new Vector3(0f, 1f, 0f);
	public Vector3 camOffset = new Vector3(0.0f, 0.7f, -3.0f);
	public float dampTime = 0.15f;

	private Vector3 velocity = Vector3.zero;
	Vector3 relCameraPos;

	private float relCameraPosMag;
	float angleH = 0.0f;
	public static float distanceUp = 3.0f;

	private bool isEnabled = true;
	private bool isThirdPersonCam = true;

	private Camera camera;
	private Vector3 targetPivotOffset;
	private Vector3 targetCamOffset;
	private Vector3 smoothPivotOffset;
	private Vector3 smoothCamOffset;

	private float fpHeight = 10.0f;
	private float fpDistance = 5.0f;

	private float defaultDistanceAway = 5.0f;
	private float defaultDistanceUp = 3.0f;

	public float distanceAway = 5.0f;
	public float smooth = 5.0f;

	private float defaultTimer = 2.0f;
	private float timer = 2.0f;


	void Start ()
	{
		camera = Camera.main;
		target = PlayerController.instance.activePlayer.transform;
		relCameraPos = transform.position - target.position;
		// This is the ray length for the view checks: the starting camera-to-target distance less
		// 0.5. A camera that starts 5 units away gives 4.5.
		relCameraPosMag = relCameraPos.magnitude - 0.5f;

		targetPivotOffset = pivotOffset;
		targetCamOffset = camOffset;
		smoothPivotOffset = pivotOffset;
		smoothCamOffset = camOffset;
	}

	void LateUpdate()
	{
      // Re-read each frame so the camera follows whichever player PlayerController has active.
      target = PlayerController.instance.activePlayer.transform;
      // The camera's heading alone, so the pivot and the occlusion checks turn with it.
      Quaternion camYRotation = Quaternion.Euler(0, camera.transform.eulerAngles.y, 0);
		if(target && isEnabled)
		{
			if(!isThirdPersonCam)
         {
               // Top-down mode moves this component's own transform to height 10 over the target
               // and points it at the target.
               transform.position = new Vector3(target.position.x,10,target.position.z);
               transform.LookAt(target);
         }
         else
         {
            Vector3 pivotPos = target.position + camYRotation * targetPivotOffset;
            Vector3 camPos = targetCamOffset;

            // Walks z toward zero in 0.5 steps until a spot sees the target both ways, e.g. -3
            // tries -3, -2.5 … -0.5. The walk starts from the configured z, so the camera goes
            // back out once the view clears.
            for (float zOffset = camOffset.z; zOffset < 0; zOffset += 0.5f)
            {
               camPos.z = zOffset;
               if (DoubleViewingPosCheck(pivotPos + camYRotation * camPos))
               {
                  //target not occluded
                  targetCamOffset.z = camPos.z;
                  break;
               }
            }
            // Each frame closes smooth * deltaTime of the remaining gap. For example, 5 * 0.02 =
            // 0.1, a tenth per frame at 50 frames a second.
            smoothPivotOffset = Vector3.Lerp(smoothPivotOffset, targetPivotOffset, smooth * Time.deltaTime);
            smoothCamOffset = Vector3.Lerp(smoothCamOffset, targetCamOffset, smooth * Time.deltaTime);

            // The pivot turns with the camera's yaw only, while the back offset turns with the
            // camera's full rotation.
            camera.transform.position = target.position + camYRotation * smoothPivotOffset + camera.transform.rotation * smoothCamOffset;
         }
		}
	}

	/// <summary>
	/// Both directions are checked because a raycast does not report a collider it starts inside,
	/// so a spot inside a wall fails the reverse ray.
	/// </summary>
	bool DoubleViewingPosCheck (Vector3 checkPos)
	{
		return ViewingPosCheck (checkPos) && ReverseViewingPosCheck (checkPos);
	}

	bool ViewingPosCheck (Vector3 checkPos)
	{
		RaycastHit hit;
		// A hit blocks the view only if it is neither the target nor a trigger. No hit within
		// relCameraPosMag counts as clear.
		if(Physics.Raycast(checkPos, target.position - checkPos, out hit, relCameraPosMag))
			if(hit.transform != target && !hit.collider.isTrigger)
				return false;
		return true;
	}

	bool ReverseViewingPosCheck (Vector3 checkPos)
	{
		RaycastHit hit;
		if(Physics.Raycast(target.position, checkPos - target.position, out hit, relCameraPosMag))
			if(hit.transform != target && !hit.collider.isTrigger)
				return false;
		return true;
	}
}
