/*
 * Each frame, moves the main camera to this object's position on the axes whose follow flags are
 * set, keeping the camera's own depth and its position on any axis left unfollowed.
 */
using UnityEngine;

public class CameraFollow: MonoBehaviour
{
	private Camera cam;
	
	public bool verticalFollow = true;
	public bool horizontalFollow = true;

	void Start() 
	{
		cam = Camera.mainCamera;
	}
	
	void Update()
	{
		if(horizontalFollow || verticalFollow)
		{
			float x = horizontalFollow ? transform.position.x : cam.transform.position.x;
			float y = verticalFollow ? transform.position.y : cam.transform.position.y;
			
			cam.transform.position = new Vector3(x, y, cam.transform.position.z);
		}
	}
}
