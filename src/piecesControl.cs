using UnityEngine;
using System.Collections;

public class piecesControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(DestroyPiece());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Removes the piece 1.9 seconds after it spawns.
    /// </summary>
    public IEnumerator DestroyPiece()
    {
        yield return new WaitForSeconds(1.9f);

        Destroy(gameObject);
    }
}
