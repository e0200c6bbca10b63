/*
 * Handles a valve that, when used, turns its own third transform and sends "rotate" to the
 * ActionHolder on boundObject, such as a Mirror. With no bound holder, it shows a stuck message
 * instead, and Start logs the missing binding.
 */
using UnityEngine;

public class Valve: ActionHolder
{
	public GameObject boundObject;

	// Use this for initialization
	void Start () 
	{
		if(boundObject == null) {
			Debug.Log("Valve is not bound to any object.");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public override void Do(object param)
	{
		Transform[] transforms = GetComponentsInChildren<Transform>(false);
		if(gameObject != null && boundObject != null && boundObject.GetComponent<ActionHolder>() != null)
		{
			// Only active transforms are counted here, so index 2 depends on which children are
			// active.
			transforms[2].gameObject.transform.Rotate(0, 0, 0.65f, Space.Self);
			boundObject.GetComponent<ActionHolder>().Do("rotate");
		} else {
			Subtext.GetInstance().Display("This valve is stucked.", 1.2f);
		}
	}
}
