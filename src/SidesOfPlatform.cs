/*
 * After 0.2 s, moves this object along x so it sits just inside one edge of platform, and draws
 * editor gizmos at that edge. For a platform at x 10, scale 4, and a sign of scale 1 on the right
 * side: 10 + 2 - 0.5 = 11.5.
 */
using UnityEngine;
using System.Collections;

public class SidesOfPlatform : MonoBehaviour 
{
	public Transform platform;
	
	public bool rightSide;
	
	// Use this for initialization
	public virtual void Start () 
	{
		StartCoroutine(SignsPosition());
	}

	public virtual IEnumerator SignsPosition()
	{
		yield return new WaitForSeconds(0.2F);

		if(rightSide)
			transform.position = 
				new Vector3(platform.position.x + platform.localScale.x / 2 - transform.localScale.x / 2, transform.position.y, transform.position.z);
		else
		 transform.position = 
		 	new Vector3(platform.position.x - platform.localScale.x / 2 + transform.localScale.x / 2, transform.position.y, transform.position.z);

	}
	
	// Update is called once per frame
	public virtual void Update () 
	{

	}
	
	/// <summary>
	/// Blue: vertical line at the edge from 0.5 to 3 units above the platform. Red: 1.5 units
	/// outward at height 0.5. Both are drawn at z 1.
	/// </summary>
	public virtual void OnDrawGizmos()
	{
		Vector3 startRay = new Vector3();
		Vector3 endRay = new Vector3();
		
		Vector3 frontStartRay = new Vector3();
		Vector3 frontEndRay = new Vector3();
		
		
		if(rightSide)
		{
			startRay = new Vector3(platform.position.x + platform.localScale.x / 2, platform.position.y + 0.5F, 1);
			endRay = new Vector3(platform.position.x + platform.localScale.x / 2, platform.position.y + 3, 1);
			
			frontStartRay = new Vector3(platform.position.x + platform.localScale.x / 2, platform.position.y + 0.5F, 1);
			frontEndRay = new Vector3(platform.position.x + platform.localScale.x / 2 + 1.5F, platform.position.y + 0.5F, 1);
		}
		else
		{
			startRay = new Vector3(platform.position.x - platform.localScale.x / 2, platform.position.y + 0.5F, 1);
			endRay = new Vector3(platform.position.x - platform.localScale.x / 2, platform.position.y + 3, 1);
			
			frontStartRay = new Vector3(platform.position.x - platform.localScale.x / 2, platform.position.y + 0.5F, 1);
			frontEndRay = new Vector3(platform.position.x - platform.localScale.x / 2 - 1.5F, platform.position.y + 0.5F, 1);
		}
		
		
		Gizmos.color = Color.blue;
		Gizmos.DrawLine(startRay, endRay);
		
		Gizmos.color = Color.red;
		Gizmos.DrawLine(frontStartRay, frontEndRay);
	}
}
