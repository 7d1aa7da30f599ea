/*
 * Places a GUIText at a screen anchor chosen by flags and shifted by pixel offsets, and centres
 * any GUITexture on the same object, all once in Start. The anchor comes from the main camera's
 * pixel size. The sign of the offset is chosen per axis by plusXOffset and plusYOffset.
 */
using UnityEngine;

public class UIposition : MonoBehaviour
{
    public bool plusXOffset;
    public bool plusYOffset;

    public bool center;
    public bool topRight;
    public bool topCenter;
    public bool topLeft;
    public bool bottom;

    public float xOffset;
    public float yOffset;

    float screenXPos;
    float screenYPos;


	void Start ()	
	{
        if (GetComponent(typeof(GUIText)) != null)
        {
            // Flags are checked in order and each later one overwrites the earlier, so bottom wins
            // over all the others; with no flag set the anchor stays at 0,0.
            if (center)
            {
                // This is integer division, so a width of 1025 gives 512.
                screenXPos = Camera.main.pixelWidth / 2;
                screenYPos = Camera.main.pixelHeight / 2;
            }

            if (topCenter)
            {				
                screenXPos = Camera.main.pixelWidth / 2;
                screenYPos = Camera.main.pixelHeight;
            }

            if (topRight)
            {				
				screenXPos = Camera.main.pixelWidth;
                screenYPos = Camera.main.pixelHeight;
			}

            if (topLeft)
            {				
                screenXPos = 0;
                screenYPos = Camera.main.pixelHeight ;
			}
			
			if (bottom)
			{				
				screenXPos = 0;
				screenYPos = 0;
			}
			
			
            // An 800x600 camera with topRight, xOffset 50 and plusXOffset false gives x = 800 - 50
            // = 750.
            if (!plusXOffset)
            {
                Vector2 offset = GetComponent<GUIText>().pixelOffset;
                offset.x = screenXPos - xOffset;
                GetComponent<GUIText>().pixelOffset = offset;
            }
            else
            {
                Vector2 offset = GetComponent<GUIText>().pixelOffset;
                offset.x = screenXPos + xOffset;
                GetComponent<GUIText>().pixelOffset = offset;
            }


            if (!plusYOffset)
            {
                Vector2 offset = GetComponent<GUIText>().pixelOffset;
                offset.y = screenYPos - yOffset;
                GetComponent<GUIText>().pixelOffset = offset;
            }
            else
            {
                Vector2 offset = GetComponent<GUIText>().pixelOffset;
                offset.y = screenYPos + yOffset;
                GetComponent<GUIText>().pixelOffset = offset;
            }
        }
        

        if (GetComponent(typeof(GUITexture)) != null)
        {
			// The texture's inset corner goes to the screen centre whatever the flags or offsets
			// are.
			screenXPos = Camera.main.pixelWidth / 2;
            Rect insetX = GetComponent<GUITexture>().pixelInset;
            insetX.x = screenXPos;
            GetComponent<GUITexture>().pixelInset = insetX;

			screenYPos = Camera.main.pixelHeight / 2;
            Rect insetY = GetComponent<GUITexture>().pixelInset;
            insetY.y = screenYPos;
            GetComponent<GUITexture>().pixelInset = insetY;
        }
	}
	

	void Update ()	
	{

	}
}
