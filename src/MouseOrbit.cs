/*
 * Turns this object toward the active player each frame. Update refreshes the target from
 * PlayerController, and LateUpdate either slerps the rotation at the damping rate or snaps it
 * while easing alpha toward 0 when closer than minDistance and toward 1 otherwise.
 */
using UnityEngine;

public class MouseOrbit : MonoBehaviour
{	
	public Transform target;
    Color color;

	Transform _myTransform;
	public float damping = 6f;
	public bool smooth = true;
	public float minDistance = 10f;
	public string property = string.Empty;
	private float alpha = 1f;
	
	// Use this for initialization
	void Awake () {
		_myTransform = transform;
	}
	
	// Use this for initialization
	void Start () {
	}

    void Update()
    {
        target = PlayerController.instance.activePlayer.transform;
    }
	
	// Update is called once per frame
	void LateUpdate()
    {
        if (target)
        {
            if (smooth == true)
            {
                Quaternion rotation = Quaternion.LookRotation(target.position - _myTransform.position);
                // The blend is Time.deltaTime × damping, so at 0.016 s per frame and damping 6 the
                // rotation moves about a tenth of the way per frame.
                _myTransform.rotation = Quaternion.Slerp(_myTransform.rotation, rotation, Time.deltaTime * damping);
            }
            else
            {
                // Rotates so the object's backward axis, not its forward axis, points at the
                // target.
                _myTransform.rotation = Quaternion.FromToRotation(-Vector3.forward, (target.position - _myTransform.position).normalized);

                float distance = Vector3.Distance(target.position, _myTransform.position);
                if (distance < minDistance)
                {
                    // Eases by 2 × Time.deltaTime per frame, so the change is gradual rather than
                    // instant.
                    alpha = Mathf.Lerp(alpha, 0f, Time.deltaTime * 2);
                }
                else
                {
                    alpha = Mathf.Lerp(alpha, 1, Time.deltaTime * 2);
                }

            }
        }
	}
}
