/*
 * Makes a trigger that plays one of two clips when an object tagged tagName enters. Start can
 * rename it jumpSign or dontJumpSign, names CharacterControl checks, and dontJumpSign swaps in
 * sound3 and sound4.
 */
using UnityEngine;
using System.Collections;

public class SoundCollider : MonoBehaviour 
{
	public AudioClip sound;
	public AudioClip sound2;
	public AudioClip sound3;
	public AudioClip sound4;

	public bool secondPlatform;
	public bool lastPlatform;
	public bool secondSound;

	public bool changeName;
	public bool nameJump;
	public bool nameDontJump;

	public bool soundTrigger;
	public float soundTimer;

	public string tagName = "Player";

	// Use this for initialization
	public virtual void Start () 
	{
		if(changeName)
		{
			if(nameJump)
				gameObject.name = "jumpSign";

			if(nameDontJump)
			{
				gameObject.name = "dontJumpSign";

				sound = sound3;
				sound2 = sound4;
			}
		}
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
	
	}

	public virtual void OnTriggerEnter2D(Collider2D other)
	{
		// No new sound while one plays or within 0.5 s of the last start.
		if(other.tag == tagName)
			if(!audio.isPlaying && !soundTrigger)
			{
				if(!secondSound)
					audio.clip = sound;
				else
					audio.clip = sound2;

				audio.Play();

				soundTrigger = true;
	
				StartCoroutine(SoundTimer());
			}
	}

	public virtual IEnumerator SoundTimer()
	{
		yield return new WaitForSeconds(0.5F);
		
		soundTrigger = false;
	}
}
