/*
 * Plays a random melody from eight note objects in a self-restarting coroutine. Notes come in
 * phrases: randCount notes at fast gaps, then one slow gap and a new phrase length. A note may
 * repeat; the repeat is replayed from this object's AudioSource, which holds the last note's clip.
 */
using UnityEngine;
using System.Collections;

public class MusicGenerator : MonoBehaviour 
{
	public GameObject Do, Re, Mi, Fa, Sol, La, Si, Do2;

	/// <summary>
	/// x is the minimum and y the maximum gap in seconds.
	/// </summary>
	public Vector2 fastMinMax;
	public Vector2 slowMinMax;

	public float randTimer;

	public int noteCount;

	public int randCount;
	public int nextCount;

	public int randNote;
	public int nextNote;

	public bool sameNote;

	public int count;
	
	// Use this for initialization
	public virtual void Start () 
	{
		randNote = Random.Range(0, 8);

		randTimer = Random.Range(fastMinMax.x, fastMinMax.y);

		// The first phrase is 2–5 notes; later phrases are 1–5 (RandomDifCount).
		randCount = Random.Range(2, 6);

		PlayNote();

		RandomDifNote();

		StartCoroutine(MusicBox());
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
	
	}

	public virtual IEnumerator MusicBox()
	{
		yield return new WaitForSeconds(randTimer);

		if(!sameNote)
			PlayNote();

		if(sameNote)
		{
			audio.Play();
			sameNote = false;
		}

		RandomDifNote();

		if(noteCount < randCount)
			randTimer = Random.Range(fastMinMax.x, fastMinMax.y);

		if(noteCount >= randCount)
		{
			randTimer = Random.Range(slowMinMax.x, slowMinMax.y);

			RandomDifCount();

			noteCount = 0;
		}

		StartCoroutine(MusicBox());
	}

	/// <summary>
	/// A different note always counts; the same note counts with 50% chance and sets sameNote,
	/// otherwise another note is drawn.
	/// </summary>
	public virtual void RandomDifNote()
	{
		nextNote = Random.Range(0, 8);

		if(nextNote != randNote)
		{
			noteCount ++;
			randNote = nextNote;
		}
		else if(Random.value >= 0.5F)
		{
			noteCount ++;
			sameNote = true;
		}
		else
			RandomDifNote();

	}

	/// <summary>
	/// The new phrase length always differs from the last.
	/// </summary>
	public virtual void RandomDifCount()
	{
		nextCount = Random.Range(1, 6);

		if(nextCount != randCount)
			randCount = nextCount;
		else
			RandomDifCount();
	}

	public virtual void PlayNote()
	{
		switch(randNote)
		{
			case 0:
				Do.audio.Play();
				// Copying the clip lets MusicBox replay a repeated note.
				audio.clip = Do.audio.clip;
				break;

			case 1:
				Re.audio.Play();
				audio.clip = Re.audio.clip;
				break;

			case 2:
				Mi.audio.Play();
				audio.clip = Mi.audio.clip;
				break;

			case 3:
				Fa.audio.Play();
				audio.clip = Fa.audio.clip;
				break;

			case 4:
				Sol.audio.Play();
				audio.clip = Sol.audio.clip;
				break;

			case 5:
				La.audio.Play();
				audio.clip = La.audio.clip;
				break;

			case 6:
				Si.audio.Play();
				audio.clip = Si.audio.clip;
				break;

			case 7:
				Do2.audio.Play();
				audio.clip = Do2.audio.clip;
				break;

		}
	}
}
