/*
 * Pans the main camera with a left-button drag and zooms it with the scroll wheel, all in
 * LateUpdate. Dragging moves the camera by the change in mouse position since the last frame.
 * Zooming changes orthographicSize on an orthographic camera and fieldOfView on any other camera.
 */
using UnityEngine;

public class CameraDrag : MonoBehaviour {
	private Vector3 lastPos;
	private float cameraZoom;

	// camera zoom limits
	private float mouseSensitivity = 0.03f;
	private float zoomMin = 4f;
	private float zoomMax = 15f;
	private float zoomSpeed = 1000f;

	// camera zoom limits
	private float minFov = 35f;
	private float maxFov = 120f;
	private float sensitivity = 20f;


	void Start() {
		cameraZoom = Camera.main.orthographicSize;
	}

	void LateUpdate() {
		if(Input.GetMouseButtonDown(0)) {
			lastPos = Input.mousePosition;
		}
		if(Input.GetMouseButton(0)) {
			// The change is negated so the view moves against the drag. At 0.03 per pixel, a 100
			// px drag moves the camera 3 units.
			Vector3 delta = -(Input.mousePosition - lastPos);
			Camera.main.transform.Translate(delta.x * mouseSensitivity, delta.y * mouseSensitivity, 0);
			lastPos = Input.mousePosition;
		}
		if(Camera.main.orthographic) {
			// Scrolling up lowers the target size, which is clamped to 4..15.
			cameraZoom -= Input.GetAxis("Mouse ScrollWheel");
			cameraZoom = Mathf.Clamp (cameraZoom, zoomMin, zoomMax);
			Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, cameraZoom, zoomSpeed/Time.deltaTime/3);
		} else {
			var fov = Camera.main.fieldOfView;
			// A scroll of 0.1 times 20 narrows the view by 2 degrees, clamped to 35..120.
			fov -= Input.GetAxis("Mouse ScrollWheel") * sensitivity;
			fov = Mathf.Clamp(fov, minFov, maxFov);
			Camera.main.fieldOfView = fov;
		}
	}
}
