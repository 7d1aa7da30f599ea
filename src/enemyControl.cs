/*
 * Runs an enemy through a repeating timed cycle. In invisible mode its particle effect is stopped
 * for timeOn seconds and played again for timeOff seconds. In motion mode its body is pushed one
 * way, then back. Start picks the particle child, normalises the direction and launches
 * TimeControl, which chains the phases by starting a new copy of itself after each wait;
 * EnemyMovement applies the capped push.
 */
using UnityEngine;
using System.Collections;

public class enemyControl : MonoBehaviour {

    public bool invisibleMode;	

	public bool motionMode;
	public bool motionUpDown;
    public bool motionLeftRight;
	/// <summary>
	/// In motion mode a value of 0 is replaced by 1. The sign picks the first push direction, and
	/// the magnitude also scales the force.
	/// </summary>
	public float motionDir = 1;
	float motionInv;
	public float timeOn; // time after the appers and moves
	public float timeOff;  // time before return
	public bool bossMode;
	
	public float moveForce = 200;	// forse
	public float maxSpeed = 3;	// spped
	
	float timeCount;
	ParticleSystem enemyPartc;

	// Use this for initialization
	void Start ()	
	{	
		// The child name depends on bossMode, and the lookup runs before any particle call, so the
		// named child has to exist.
		if (!bossMode)
		{ enemyPartc = transform.FindChild("particleEnemy01").particleSystem; }
		else
        { enemyPartc = transform.FindChild("particleBoss01").particleSystem; }

		if (motionMode && motionDir == 0)
		{ motionDir = 1; }
		
		motionInv = motionDir * (-1);
		
		// With timeOn 0 no cycle starts, and an invisible-mode enemy just stays without particles.
		if (timeOn == 0)
		{   if (invisibleMode && !motionMode)
            {
                enemyPartc.Stop();
                enemyPartc.Clear();
            }
			
			
			if (motionMode && !invisibleMode)
			{ timeOn = 4; }
        }
		else
        {
            StartCoroutine(TimeControl(true));
        }		
	}
		
	// Update is called once per frame
	void Update ()	
	{	
		
	}
	
	

	public IEnumerator TimeControl(bool on)	
	{
		if (on)
		{	
            // Stop followed by Clear also removes particles already emitted, not only new
            // emission.
            if (invisibleMode && !motionMode)
            {
                enemyPartc.Stop();
                enemyPartc.Clear();
            }


            if (motionMode && !invisibleMode)
            {
                transform.rigidbody2D.isKinematic = false;

                if (motionLeftRight)
                { EnemyMovement(motionDir, moveForce, maxSpeed, true); }

                if (motionUpDown)
                { EnemyMovement(motionDir, moveForce, maxSpeed, false); }

            }

            // With both flags set, or neither, only the waits keep running.
            yield return new WaitForSeconds(timeOn);
			
			if (motionMode && !invisibleMode)
            { transform.rigidbody2D.isKinematic = true; }
			
		    StartCoroutine(TimeControl(false));
		}
        else
        {
            if (invisibleMode && !motionMode)
            { enemyPartc.Play(); }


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
			// Moving left, mDir -1 with velocity.x -2 and mSpeed 3 gives 2 < 3, so force is added;
			// at -4 the speed is clamped to -3.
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
