/*
 * At start, sets the attached orthographic camera's size to defaultSize by copying the private
 * size field onto the camera in AdjustSize.
 */
using UnityEngine;

public class CameraZoom: MonoBehaviour
{
	public float maximumSize = 21.0f;
	public float minimumSize = 13.0f;
	public float defaultSize = 16.0f;	
	public float delta = 0.05f;	// The change in the view.
	
	private float size;
	
	private Camera attachedCam;

	void Start()
	{
		size = defaultSize;
		attachedCam = GetComponent<Camera>();
		AdjustSize();
	}
	
	void Update()
	{
	}
	
	private void AdjustSize()
	{
		attachedCam.orthographicSize = size;
	}
}
