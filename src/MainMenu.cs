using UnityEngine;

public class MainMenu : MonoBehaviour 
{
	int level;
	
	// Use this for initialization
	public virtual void Start () 
	{
		// Defaults to level 1 so the scene name below is always "blindLvl_1" on a first run.
		if(!PlayerPrefs.HasKey("level"))
			PlayerPrefs.SetInt("level", 1);
		
		level = PlayerPrefs.GetInt("level");
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if(Input.GetButtonDown("Fire1"))
			Application.LoadLevel("blindLvl_" + level);
	
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
	}
}
