/*
 * Chooses the CanvasScaler match mode against a 1334x750 reference (ratio about 1.779): screens
 * narrower than that match width (0), the rest match height (1). Example: 1024x768 (1.333) matches
 * width; 2340x1080 (2.17) matches height.
 */
using UnityEngine;

public class shipei : MonoBehaviour {

	// Use this for initialization
	void Start () {

		float standardWidth = 1334;
		float standardHeight = 750;

		float curWidth = 0;
		float curHeight = 0;
		
		float curMatchFactor = 0;

		curWidth = Screen.width;
		curHeight = Screen.height;
		
		float standardAspectRatio = standardWidth / standardHeight;
		float curAspectRatio = curWidth / curHeight;
		
		if (curAspectRatio < standardAspectRatio){ 
			
			curMatchFactor = standardAspectRatio / curAspectRatio;
		}
		UnityEngine.UI.CanvasScaler cs = transform.GetComponent < UnityEngine.UI.CanvasScaler> ();
		
		if (curMatchFactor == 0) {
			
			cs.matchWidthOrHeight = 1f;
			
		} else {
			cs.matchWidthOrHeight = 0f;
			
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
