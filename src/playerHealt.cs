/*
 * Counts down the player's hit points on trigger contact, copies each loss into the Player-tagged
 * CharacterControl, and writes the result to the healtUI label.
 */
using UnityEngine;

public class playerHealt : MonoBehaviour {

    public int hitPoints = 3;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D (Collider2D other)
    {
        if (other.tag == "Enemy")
        {

            // At 0 no damage is taken, but the label is still rewritten.
            if (hitPoints > 0)
            {
                hitPoints -= 1;

                GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterControl>().healt =
                GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterControl>().healt - 1;
            }

            GameObject.Find("healtUI").GetComponent<GUIText>().text = "Healt: " + hitPoints;
        }
		
		 if (other.tag == "boss")
        {
            if (hitPoints > 0)
            {
				// A boss hit removes 3 points at once, so 2 points become -1.
				hitPoints -= 3;
				
				GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterControl>().healt =
                GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterControl>().healt - 3;
				
                
            }

            GameObject.Find("healtUI").GetComponent<GUIText>().text = "Healt: " + hitPoints;
        }
    }

}
