/*
 * Plays one clip on a loop through the object's AudioSource and fades its volume, stopping
 * playback after a fade to zero. Each call stops any running fade first, so the latest call wins.
 */
using System.Collections;
using UnityEngine;

public class LoopAudio : MonoBehaviour {
	
	[SerializeField] private AudioClip itsClip = null;
	
	private AudioSource itsAudioSource = null;
	
	
	// .. MonoBehaviour
	private void Awake(){
		itsAudioSource = GetComponent<AudioSource>();
	}
	
	// .. Public Methods
	// ループ再生、theFadeTime秒でフェードイン
	public void PlayAudio(float theFadeTime){
		
		StopAllCoroutines();
		// Sound that is already playing is not restarted, so a PlayAudio during a fade-out fades
		// back up from the current volume.
		if(!itsAudioSource.isPlaying){
			itsAudioSource.clip = itsClip;
			itsAudioSource.loop = true;
			itsAudioSource.volume = 0;
			itsAudioSource.Play();
		}
		StartCoroutine(FadeSequence(1, theFadeTime));
	}
	
	// theFadeTime秒でフェードアウト後、停止
	public void StopAudio(float theFadeTime){
		
		StopAllCoroutines();
		StartCoroutine(FadeSequence(0, theFadeTime));
	}
	
	private IEnumerator FadeSequence(float theTargetVolume, float theFadeTime){
		
		float theStartVolume = itsAudioSource.volume;
		float theStartTime = Time.time;
		
		while(Time.time - theStartTime < theFadeTime){
			itsAudioSource.volume = Mathf.Lerp(theStartVolume, theTargetVolume, (Time.time - theStartTime) / theFadeTime);
			yield return null;
		}
		itsAudioSource.volume = theTargetVolume;
		if(0 == theTargetVolume) itsAudioSource.Stop();
	}
}
