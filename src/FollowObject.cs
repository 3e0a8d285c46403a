using UnityEngine;

public class FollowObject : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;

    // Use this for initialization
    void Start ()
    {
        // Only show when the target is shown
        if (target.gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void LateUpdate ()
    {
        // Runs in LateUpdate so the target has already moved this frame; offset is subtracted.
        transform.position = target.position - offset;
    }
}
