/*
 * At Awake, fits an orthographic camera to the background sprite's height and centres it on the
 * sprite.
 */
using UnityEngine;

[RequireComponent (typeof(Camera))]
public class ResizeCamera : MonoBehaviour 
{
	public SpriteRenderer bgResize;
	private Camera mCamera;
	void Awake ()
	{
		mCamera = GetComponent<Camera> ();
		Resize ();
	}

	private void Resize () 
	{
		float cameraHeight = mCamera.orthographicSize;
		Vector2 targetSize = bgResize.bounds.size;
		float targetWidth = targetSize.x;
		float targetHeight = targetSize.y;
		float cameraWidth = targetHeight * mCamera.aspect;
		// Orthographic size is half the visible height, so the view matches the background
		// exactly.
		mCamera.orthographicSize = targetHeight / 2.0f;
		Vector3 cameraPos = mCamera.transform.position;
		// For a background at y=2 with height 10, delta is -3, and step is (3-5)·-1 = 2, which is
		// the sprite's centre.
		float delta = bgResize.transform.position.y - targetSize.y / 2.0f;
		float step =  Mathf.Abs(delta) - mCamera.orthographicSize;
		step *= Mathf.Sign(delta);
		mCamera.transform.position = new Vector3(bgResize.transform.position.x, step, cameraPos.z);
	}
}
