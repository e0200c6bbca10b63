/*
 * Handles a mirror that can be turned or made to emit a shine. Do("rotate"), as sent by Valve,
 * turns its last two transforms slightly. Any other parameter clones its last child as a new
 * active shine, then waits shineTimer seconds before it can shine again. An interactable shine
 * that hits the mirror is destroyed and makes the mirror shine in turn.
 */
using UnityEngine;
using System.Collections;

public class Mirror: ActionHolder
{
	public float shineTimer = 1.2f;
	
	private bool canShine = true;
	
	private void OnTriggerEnter(Collider other)
	{
		if(other.tag.Equals("Shine") && other.GetComponent<MirrorShine>().interactable)
		{
			Destroy(other.gameObject);
			Do("default");
		}
	}
	
	public override void Do(object param)
	{
		if(param.ToString().Equals("rotate"))
		{
			Transform[] transforms = GetComponentsInChildren<Transform>(true);
			// Each call turns the pieces by only 0.65 degrees, so a continued valve action is
			// needed for a visible turn.
			transforms[transforms.Length - 2].gameObject.transform.Rotate(0, 0, 0.65f, Space.Self);
			transforms[transforms.Length - 1].gameObject.transform.Rotate(0, 0, 0.65f, Space.Self);
		} else if(canShine) {
			Transform[] transforms = GetComponentsInChildren<Transform>(true);
			// The last transform is used as a template, which may be inactive, so the clone is
			// activated explicitly.
			GameObject shine = transforms[transforms.Length - 1].gameObject;
			GameObject spawned_shine = (GameObject) Instantiate(shine, shine.transform.position, shine.transform.rotation);
			spawned_shine.SetActive(true);
			
			canShine = false;
			StartCoroutine(ShineTimer());
		}
	}
		
	IEnumerator ShineTimer()
	{
		yield return new WaitForSeconds(shineTimer);
		canShine = true;
	}
}
