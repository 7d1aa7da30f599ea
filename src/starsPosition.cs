/*
 * When the player enters the trigger, waits 2 seconds, then shifts a star 134 units and a pitfall
 * 67 units along x.
 */
using UnityEngine;
using System.Collections;

public class starsPosition : MonoBehaviour {
	
	public Transform starToMove;
	public Transform pitfall;
	
	bool trigger;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter2D(Collider2D other) 
	{
		if (other.tag == "Player" && !trigger)
		{ 
			// Further entries are ignored until the move has run, and the trigger is then
			// re-armed.
			trigger = true;
			StartCoroutine(MoveStars());
		}
	}
	
	public IEnumerator MoveStars()
    {
		yield return new WaitForSeconds(2);
		
		Vector3 starPos = starToMove.position;
		starPos.x += 134;
		starToMove.position = starPos;
		Vector3 pitfallPos = pitfall.position;
		pitfallPos.x +=67;
		pitfall.position = pitfallPos;
		
		trigger = false;
	}
}
