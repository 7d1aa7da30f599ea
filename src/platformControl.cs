/*
 * Lays out five named platforms as a stepped chain, each with a random width and a random up or
 * down step. After a short delay the platform flagged is_1 positions platforms 2 to 5, and
 * PlatformPos places each platform relative to the one before it. MoveFirstPlatform puts the first
 * platform after the fifth. A static counter, raised by the left sign's sound trigger, narrows the
 * random width range as it grows.
 */
using UnityEngine;
using System.Collections;

public class platformControl : MonoBehaviour {
	
	public GameObject floor;
	public GameObject lSign;
	public GameObject rSign;
	
	public bool randSizeOn;
	public float size = 5;
	
	public Transform  platform_1;
	public Transform  platform_2;
	public Transform  platform_3;
	public Transform  platform_4;
	public Transform  platform_5;
	
	public bool is_1;
	public bool is_2;
	public bool is_3;
	public bool is_4;
	public bool is_5;
	
	public bool upOn;
	
	public bool moveFirstP;
	/// <summary>
	/// Shared by every instance, and reset to 0 by each instance's Start.
	/// </summary>
	static public int count;
	
	public bool countTrigger;
	
	// Use this for initialization
	void Start () {		
		count= 0;

		platform_1 = GameObject.Find("platform_1").transform;
		platform_2 = GameObject.Find("platform_2").transform;
		platform_3 = GameObject.Find("platform_3").transform;
		platform_4 = GameObject.Find("platform_4").transform;
		platform_5 = GameObject.Find("platform_5").transform;
		
		upOn = UpOrDown(transform);
		
        StartCoroutine(PlatformOrder());
	}
	
	// Update is called once per frame
	void Update () {
		if ( lSign.GetComponent<SoundCollider>().soundTrigger && !countTrigger)
		{
			countTrigger = true;
			count += 1;
			// countTrigger blocks further counts until ResetCount clears it 0.5 seconds later.
			StartCoroutine(ResetCount());
		}
	}

    public IEnumerator ResetCount()
    {
        yield return new WaitForSeconds(0.5f);
		countTrigger = false;
    }
	
	public IEnumerator PlatformOrder()
    {
        // The wait lets every platform's Start run first, so their upOn values are set before the
        // chain reads them.
        yield return new WaitForSeconds(0.15f);

        if (is_1)
        {			
            PlatformPos(platform_1, platform_2);
			PlatformPos(platform_2, platform_3);
			PlatformPos(platform_3, platform_4);			
			PlatformPos(platform_4, platform_5);			
        }

        
    }
	
	public void MoveFirstPlatform()
	{
		PlatformPos(platform_5, platform_1);
	}
	
	public void PlatformPos(Transform p1, Transform p2)
	{
		// Resizing comes first because the x gap below uses p2's new size.
		p2.GetComponent<platformControl>().RandomZise();
		
		if(p1.GetComponent<platformControl>().upOn)
		{			
			Vector3 posY = p2.position;
			posY.y = p1.position.y + 2.5f; // level of platform
			p2.position = posY;
			Vector3 posX = p2.position;
			// p1 at x 10 with size 5 and p2 with size 3 give 2 + 10 + 2.5 + 1.5 = 16; the down
			// step uses a gap of 3 instead.
			posX.x = 2 + p1.position.x + (p1.GetComponent<platformControl>().size / 2 + p2.GetComponent<platformControl>().size / 2);		
			p2.position = posX;
		}
		else
		{			
			Vector3 posY = p2.position;
			posY.y = p1.position.y - 2.5f; // level of platform
			p2.position = posY;
			Vector3 posX = p2.position;
			posX.x = 3 + p1.position.x + (p1.GetComponent<platformControl>().size / 2 + p2.GetComponent<platformControl>().size / 2);		
			p2.position = posX;
		}
		
		p2.GetComponent<platformControl>().upOn = UpOrDown(p2);

		StartCoroutine(p2.GetComponent<platformControl>().lSign.GetComponent<SidesOfPlatform>().SignsPosition());
		StartCoroutine(p2.GetComponent<platformControl>().rSign.GetComponent<SidesOfPlatform>().SignsPosition());
	}
	
	
	public void RandomZise()
    {
		// count / 10 is integer division: count 25 gives 9, so the width is random in 3 to 9, and
		// from count 80 on the range is 3 to 4.
		float randSize = 11 - count/10;
		
		if (randSize >= 4)
		{ size = Random.Range(3, randSize); }
		else
		{ size = Random.Range(3, 4F); }	
		
		Vector3 scale = floor.transform.localScale;
		scale.x = size;
		floor.transform.localScale = scale;
    }
	
	/// <summary>
	/// Hides the tutorial text, so from then on the signs are only heard.
	/// </summary>
	public void TutoText()
	{
		GameObject.Find("tutoText").GetComponent<GUIText>().enabled = false;
	}
	
	public bool UpOrDown(Transform p)
	{
		bool upOrDown;
		
		// Each direction has even odds, but local y is kept in a band: a down pick turns up once y
		// is at or below -2.5, and an up pick turns down above 15.
		if (Random.value > 0.5)
		{ if (p.localPosition.y > -2.5f)
			{ upOrDown = false; }// down position
		else
			{ upOrDown = true; }
		}
		else// up position
		{ if (p.localPosition.y <= 15)
			{ upOrDown = true; }
		else
			{ upOrDown = false; }
		}
		
		return upOrDown;
	}
}
