using UnityEngine;

/// <summary>
/// Orbits the active player's piece: a mouse drag or a one-finger touch drag turns the orbit,
/// unless a message is showing.
/// </summary>
public class WowCamera : MonoBehaviour
{
    public float distance = 10f;
    public float xSpeed = 5f;
    public float ySpeed = 5f;
    public float touchXSpeed = 0.5f;
    public float touchYSpeed = 0.5f;

    /// <summary>
    /// GameInfoManager turns this off while messages show.
    /// </summary>
    public static bool switchView = true;

    private float x = 0f;
    private float y = 30f;

    void Start()
    {
        switchView = true;
    }

    void LateUpdate()
    {
        Transform target = PlayerController.instance.activePlayer.transform;

        if (switchView)
        {
            if (Input.GetMouseButton(0) || Input.GetMouseButton(1))
            {
                x += Input.GetAxis("Mouse X") * xSpeed;
                y -= Input.GetAxis("Mouse Y") * ySpeed;
            }
            if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                x += Input.GetTouch(0).deltaPosition.x * touchXSpeed;
                y -= Input.GetTouch(0).deltaPosition.y * touchYSpeed;
            }
        }

        Quaternion rotation = Quaternion.Euler(y, x, 0);
        transform.rotation = rotation;
        transform.position = rotation * new Vector3(0f, 0f, -distance) + target.position;
    }
}
