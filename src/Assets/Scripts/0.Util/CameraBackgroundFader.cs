/*
 * Fades the background colour of this GameObject's Camera toward a target, restarting from the
 * current colour when a fade is already running.
 */
using System.Collections;
using UnityEngine;

public class CameraBackgroundFader : MonoBehaviour {
	
	private bool itsBusyFlag;
	
	public void FadeColor(Color theTargetColor, float theFadeTime){
		
		if(itsBusyFlag) StopAllCoroutines();
		else			itsBusyFlag   = true;
		
		// Times of 0.02 seconds or less set the colour at once.
		if(0.02f < theFadeTime) StartCoroutine(FadeSequence(theTargetColor, theFadeTime));
		else GetComponent<Camera>().backgroundColor = theTargetColor;
	}
	
	private IEnumerator FadeSequence(Color theTargetColor, float theFadeTime){
		
		Camera theCamera = GetComponent<Camera>();
		Color  theStartColor;
		float theStartTime;
		
		theStartColor = theCamera.backgroundColor;
		theStartTime  = Time.time;
		
		yield return null;
		yield return null;
		while(true){
			yield return null;
			// Elapsed time counts from before the two skipped frames; with a 1 s fade, 0.25 s
			// gives a 25% blend.
			float theDeltaTime= Time.time - theStartTime;
			
			if(theDeltaTime < theFadeTime){
				theCamera.backgroundColor = Color.Lerp(theStartColor, theTargetColor, (theDeltaTime / theFadeTime));
			}else{
				break;
			}
		}
		
		theCamera.backgroundColor = theTargetColor;
		itsBusyFlag   = false;
	}
}
