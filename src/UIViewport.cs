/*
 * Fits this camera's viewport rect between two marker transforms, as seen from a source camera,
 * every frame. Start must run first: it caches this camera and falls back to the main camera when
 * no source is set. LateUpdate then projects both corners and rebuilds the rect and the
 * orthographic size. It does nothing until both corners are assigned.
 */
using UnityEngine;

/// <summary>
/// This script can be used to create viewport cameras, such as magnifying glasses, or the sight with the bow, etc.
/// </summary>

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// The source scene camera for the viewport to render.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// Top-left corner of the viewport, in screen coordinates.
	/// </summary>

	public Transform topLeft;

	/// <summary>
	/// Bottom-right corner of the viewport, in screen coordinates.
	/// </summary>

	public Transform bottomRight;

	/// <summary>
	/// Scaling factor applied to the camera's size -- less than one for higher magnification.
	/// </summary>

	public float fullSize = 1f;

	Camera mCam;

	/// <summary>
	/// Cache the camera.
	/// </summary>

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// Recalculate the camera's rect and size based on the specified corners, if possible.
	/// </summary>

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			// Screen coordinates start at the bottom-left, so the bottom-right corner supplies the
			// rect's y. For example, on an 800x600 screen with tl at (100,400) and br at
			// (300,200), the rect is (0.125, 0.333, 0.25, 0.333).
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Update the viewport rect with the new values
			Rect rect = new Rect(
				tl.x / Screen.width,
				br.y / Screen.height,
				(br.x - tl.x) / Screen.width,
				(tl.y - br.y) / Screen.height);

			// Set the magnification level
			float size = fullSize * rect.height;

			// Writes happen only when a value changed, so unchanged frames leave the camera
			// untouched.
			if (rect != mCam.rect)
			{
				mCam.rect = rect;
			}

			if (mCam.orthographicSize != size)
				mCam.orthographicSize = size;
		}
	}
}
