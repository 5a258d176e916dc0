/*
 * Links a dial control to the audio volume manager on the same GameObject: the dial shows the
 * stored volume divided by ten, each dial step writes the volume back times ten, a looping sound
 * plays while the dial is held, and prefs are saved only when it is released.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioVolumeSettingDl : MonoBehaviour {
  
  [SerializeField] private UiDialControll 		itsUiDial	= null;
  [SerializeField] private Text 		      	itsAudioVolumeDisplay = null;

  private AudioVolumeManager  itsAudioVolumeManager = null;
  private LoopAudio           itsLoopAudio  = null;
  private int itsPosition = 0;
  private bool isOperationAvail = false;

  private void Awake(){

    itsAudioVolumeManager = GetComponent<AudioVolumeManager>();
    itsLoopAudio = GetComponent<LoopAudio>();
  }

  private void Start(){
    
    itsUiDial.SetDelegate(OnDialStart, OnDialStop, OnDialValue);
    // Rounds to dial steps: a stored volume of 47 shows 5, and moving the dial then writes 50.
    itsPosition = Mathf.RoundToInt(itsAudioVolumeManager.RefVolumePosition() * 0.1f);
    itsUiDial.SetValue(itsPosition);
    if(itsAudioVolumeDisplay) itsAudioVolumeDisplay.text = itsPosition.ToString("N0");
  }

  // .. Public Functions
  public void SetOperationAvail(bool theValue){
    isOperationAvail = theValue;
    itsUiDial.SetActive(isOperationAvail);
  }

  private void OnDialStart(){
    itsLoopAudio.PlayAudio(0.1f);
  }

  private void OnDialStop(){
    itsAudioVolumeManager.SavePrefs();
    itsLoopAudio.StopAudio(0.1f);
  }
  
  private void OnDialValue(int theValue){
    itsPosition = theValue;
    itsAudioVolumeManager.SetVolumePosition(itsPosition * 10);
    if(itsAudioVolumeDisplay) itsAudioVolumeDisplay.text = itsPosition.ToString("N0");
  }
}
