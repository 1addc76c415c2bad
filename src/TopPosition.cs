using UnityEngine;

public class TopPosition : MonoBehaviour {

    // Use this for initialization
    void Start () {
      Vector3 topRight =  Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));

      // A right edge at world x 3.33 gives scale 1; at 6.66 the x position doubles.
      float scale= topRight.x/3.33f;
      Vector3 Trans = transform.position;
      transform.position = new Vector3(Trans.x*scale,Trans.y,Trans.z);  
	}

	
	// Update is called once per frame
	void Update () {
	    	
	}  //-- Update() --/
	
}// end class --/
