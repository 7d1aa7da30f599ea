/*
 * Drives a GUIText through a repeating on/off cycle. In invisible mode the text is shown for
 * timeOn seconds and hidden for timeOff seconds. In motion mode the body gets a push one way, then
 * the opposite way. Start normalises the direction and launches TimeControl. TimeControl
 * alternates the phases by starting a fresh copy of itself after each wait, and EnemyMovement
 * applies the capped push.
 */
using UnityEngine;
using System.Collections;

public class UIcontrol : MonoBehaviour
{    
	public bool invisibleMode;	
	
	public bool motionMode;
	public bool motionUpDown;
    public bool motionLeftRight;
	public float motionDir = 1;
	float motionInv;
	public float timeOn; // time after the appers and moves
	public float timeOff;  // time before return
	float moveForce = 200;	// forse
	float maxSpeed = 3;	// spped
	float timeCount;
			
	void Start ()	
	{
        if (GetComponent(typeof(GUIText)) == null)
        { Debug.LogError("no GUIText found"); }

		if (motionMode && motionDir == 0)
		{ motionDir = 1; }
		
		// Reverse direction used by the off phase; motionDir 1 gives -1 here.
		motionInv = motionDir * (-1);
		
		// With timeOn 0 no cycle starts: a motion-mode text is only hidden, and timeOn is set to 4
		// for later use.
		if (timeOn == 0)
		{   if (motionMode && !invisibleMode)
			{ GetComponent<GUIText>().enabled = false; }									
			
			if (motionMode && !invisibleMode)
			{ timeOn = 4; }
       	}		
		else
       	{ StartCoroutine(TimeControl(true)); }		
	}
		
	void Update ()	
	{
		
	}
	
	public IEnumerator TimeControl(bool on)	
	{
		if (on)
		{	
            if (invisibleMode && !motionMode)
			{ GetComponent<GUIText>().enabled = true; }
			
            if (motionMode && !invisibleMode)
            {
                // The body moves only while non-kinematic, and it is set back to kinematic after
                // the wait, which freezes it until the next phase.
                transform.rigidbody2D.isKinematic = false;

                if (motionLeftRight)
                { EnemyMovement(motionDir, moveForce, maxSpeed, true); }

                if (motionUpDown)
                { EnemyMovement(motionDir, moveForce, maxSpeed, false); }
                
            }

            yield return new WaitForSeconds(timeOn);
			
			if (motionMode && !invisibleMode)
            { transform.rigidbody2D.isKinematic = true; }
			
		    StartCoroutine(TimeControl(false));
			
       	}
        else
        {
            if (invisibleMode && !motionMode)
            { GetComponent<GUIText>().enabled = false; }
			
			if (motionMode && !invisibleMode)
            {
                transform.rigidbody2D.isKinematic = false;

                if (motionLeftRight)
                { EnemyMovement(motionInv, moveForce, maxSpeed, true); }

                if (motionUpDown)
                { EnemyMovement(motionInv, moveForce, maxSpeed, false); }
            }

            yield return new WaitForSeconds(timeOff);
			
			if (motionMode && !invisibleMode)
            { transform.rigidbody2D.isKinematic = true; }
			
			StartCoroutine(TimeControl(true));
		}

	}
	
	public void EnemyMovement(float mDir, float force, float mSpeed, bool horiz)
	{
		if (horiz)
        {
			// Pushes only while the speed along mDir is under the cap, then clamps the axis speed.
			// With mDir 1, mSpeed 3 and velocity.x 3.5, no force is added and x is cut to 3.
			if (mDir*rigidbody2D.velocity.x < mSpeed)
            { rigidbody2D.AddForce(Vector2.right * mDir * force); }
            
            if (Mathf.Abs(rigidbody2D.velocity.x) > mSpeed)
            { rigidbody2D.velocity = new Vector2(Mathf.Sign(rigidbody2D.velocity.x) * mSpeed, rigidbody2D.velocity.y); }
        }

        if (!horiz)
        {
            if (mDir*rigidbody2D.velocity.y < mSpeed)
            { rigidbody2D.AddForce(Vector2.up * mDir * force); }
            
            if (Mathf.Abs(rigidbody2D.velocity.y) > mSpeed)
            { rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, Mathf.Sign(rigidbody2D.velocity.y) * mSpeed); }
        }
	}
}
