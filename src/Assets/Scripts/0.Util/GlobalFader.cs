/*
 * Fades a full-screen Image: the scene starts opaque, and Start runs a stored start action, fades
 * to transparent over a stored time, then calls a stored done action. FadeOut fades back to opaque
 * through the static instance set in Awake. The start settings are static, so they can be set
 * before the fader wakes, and Start clears them so they apply once.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GlobalFader : MonoBehaviour {
	
	private static GlobalFader itsInstance = null;
	private static float  itsStartTime = 0;
	private static Action itsStartAction = null;
	private static Action itsStartDone = null;
	
	private Image itsImage = null;
	
	
	// .. MonoBehaviour
	private void Awake(){
		
		itsInstance = this;
		itsImage = GetComponent<Image>();
		SetAlpha(1);
	}
	
	private void Start(){
		
		Action theStartAction = itsStartAction;
		Action theStartDone = itsStartDone;
		itsStartAction = null;
		itsStartDone = null;
		
		theStartAction?.Invoke();
		StartCoroutine(FadeSequence(0, itsStartTime, theStartDone));
	}
	
	// .. Public Static
	// シーン開始時: theStartを実行、不透明から透明へフェード、theDoneを実行 (フェーダーのAwakeより前でも可)
	public static void SetStartAction(float theTime, Action theStart, Action theDone){
		
		itsStartTime = theTime;
		itsStartAction = theStart;
		itsStartDone = theDone;
	}
	
	// 透明から不透明へフェード、theDoneを実行
	public static void FadeOut(float theTime, Action theDone){
		
		itsInstance.StopAllCoroutines();
		itsInstance.StartCoroutine(itsInstance.FadeSequence(1, theTime, theDone));
	}
	
	private IEnumerator FadeSequence(float theTargetAlpha, float theFadeTime, Action theDone){
		
		// A fade starts from the current alpha, so a FadeOut that cuts off the start fade
		// continues from where it stopped. A time of 0 skips the loop and sets the target at once.
		float theStartAlpha = itsImage.color.a;
		float theStartTime = Time.time;
		
		while(Time.time - theStartTime < theFadeTime){
			SetAlpha(Mathf.Lerp(theStartAlpha, theTargetAlpha, (Time.time - theStartTime) / theFadeTime));
			yield return null;
		}
		SetAlpha(theTargetAlpha);
		theDone?.Invoke();
	}
	
	private void SetAlpha(float theAlpha){
		
		Color theColor = itsImage.color;
		theColor.a = theAlpha;
		itsImage.color = theColor;
	}
}
