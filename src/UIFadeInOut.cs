/*
 * Runs a scene's fades and timed scene change. With fadeIn, alpha starts at 0 and after 1 s rises
 * 0.1 per second to 0.5, taking about 5 s. Then SceneTimer waits sceneTime and either loads
 * lvlToLoad or, with fadeOut, lowers alpha to 0 and loads it 1 s later.
 */
using UnityEngine;
using System.Collections;

public class UIFadeInOut : MonoBehaviour 
{
	public bool fadeIn;
	public bool fadeOut;

	public string lvlToLoad;

	public float sceneTime;

	GUITexture fader;

	bool fiStart;
	bool foStart;
	
	// Use this for initialization
	public virtual void Start () 
	{
		if(GetComponent(typeof(GUITexture)) != null)
			fader = (GUITexture)GetComponent(typeof(GUITexture));
		
		if(fadeIn)
		{

			fader.color = new Color(fader.color.r, fader.color.g, fader.color.b, 0);
		}

		if(fadeIn)
			StartCoroutine(FadeStart());
		else
			StartCoroutine(SceneTimer());
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if(fadeIn)
			if(fader.color.a < 0.5F && fiStart)
			{
				Color fadeColor = fader.color;
				fadeColor.a += 0.1F * Time.deltaTime;
				fader.color = fadeColor;
			}
		
		// Clearing fadeIn stops both fade-in blocks, so SceneTimer starts once.
		if(fadeIn)
			if(fader.color.a >= 0.5F && fiStart)
			{
				StartCoroutine(SceneTimer());

				fadeIn = false;
			}

		if(fadeOut)
			if(fader.color.a > 0 && foStart)
			{
				Color fadeColor = fader.color;
				fadeColor.a -= 0.1F * Time.deltaTime;
				fader.color = fadeColor;
			}
			
		// Clearing fadeOut starts SceneChange only once.
		if(fadeOut)
			if(fader.color.a <= 0 && foStart)
			{
				StartCoroutine(SceneChange());

				fadeOut = false;
			}
	}

	public virtual IEnumerator FadeStart()
	{
		yield return new WaitForSeconds(1);

		fiStart = true;
	}

	public virtual IEnumerator SceneChange()
	{
		yield return new WaitForSeconds(1);

		Application.LoadLevel(lvlToLoad);
	}

	public virtual IEnumerator SceneTimer()
	{	
		yield return new WaitForSeconds(sceneTime);

		if(!fadeOut)
			Application.LoadLevel(lvlToLoad);
		else
			foStart = true;
	}
}
