using UnityEngine;

public class Screenshot : MonoBehaviour 
{
	
	// Use this for initialization
	public virtual void Start () 
	{
	
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		//Captura de pantalla
		if(Input.GetKeyDown(KeyCode.Menu))
			Application.CaptureScreenshot("Screenshots/BlindR_shot_" + 18 + ".png");
	}
}
