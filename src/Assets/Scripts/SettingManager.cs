/*
 * Runs the settings panel, which shows either the audio volume page or the window size page: Awake
 * skins the panel, dial and buttons with shared sprites, and OpenSetting and CloseSetting switch
 * one page and its controls on or off, then hand control back through the stored callback.
 */
using System;
using UnityEngine;

public class SettingManager : MonoBehaviour {
	
	[SerializeField] private UiButtonSwitcher itsCloseButtonA  = null;
	[SerializeField] private UiButtonSwitcher itsCloseButtonW  = null;
	
	private GameObject   itsPanel  				 = null;
	private GameObject	 itsAudio 	 		     = null;
	private GameObject   itsWinSize          = null;
  private AudioVolumeSettingDl itsAudioVolumeSetting = null;
  private ScreenSizeSelectorTg itsScreenSizeSelector = null;
	
	private Action			 itsDoneSignal   = null;
	
	
	// .. MonoBehaviour
	private void Awake(){
		
		Transform 	theTab		= transform.Find("SettingPanel");
		Transform		theBase 	= theTab.Find("SettingBase");
		Transform		theFrameA	= theBase.Find("SettingA");
		// The panel expects this child hierarchy by name; AudioVolumeSettingDl and
		// ScreenSizeSelectorTg must sit on this GameObject.
		Transform		theAudioVolumeDl = theFrameA.Find("AudioDial");;
		Transform		theFrameW = theBase.Find("SettingW");
		Sprite[]		theSprites = GameSpriteProvider.GetButton();
		Sprite[]    theDialSprites = GameSpriteProvider.GetDial();
		
		itsPanel = theTab.gameObject;
		itsAudio = theFrameA.gameObject;
		itsWinSize = theFrameW.gameObject;
		
		theTab.GetComponent<UnityEngine.UI.Image>().sprite  = GameSpriteProvider.GetPlane();
		theBase.GetComponent<UnityEngine.UI.Image>().sprite  = GameSpriteProvider.GetPlane();
		
		theAudioVolumeDl.GetComponent<UnityEngine.UI.Image>().sprite = theDialSprites[0];
    theAudioVolumeDl.Find("DnBtn").GetComponent<UnityEngine.UI.Image>().sprite = theDialSprites[1];
    theAudioVolumeDl.Find("UpBtn").GetComponent<UnityEngine.UI.Image>().sprite = theDialSprites[2];
    theAudioVolumeDl.Find("Pointer").GetComponent<UnityEngine.UI.Image>().sprite = theDialSprites[3];

    UiSpriteUtil.SetupTogglesT(theFrameW, GameSpriteProvider.GetToggle());

    UiSpriteUtil.SetupButtonS(theFrameA.Find("CloseButtonA"), theSprites, 20);
		UiSpriteUtil.SetupButtonS(theFrameW.Find("CloseButtonW"), theSprites, 20);
		itsAudioVolumeSetting  = GetComponent<AudioVolumeSettingDl>();
    itsScreenSizeSelector  = GetComponent<ScreenSizeSelectorTg>();
  }
	
	// .. Public Methods
	public void OpenSetting(int theType, Action theDoneSignal){
		
		itsDoneSignal   = theDoneSignal;
		itsPanel.SetActive(true);
		// Type 0 opens the audio page; every other value opens the window size page, so
		// CloseSetting must be passed the same type to undo the right page.
		if(0 == theType){
			itsAudio.SetActive(true);
      itsAudioVolumeSetting.SetOperationAvail(true);
      itsCloseButtonA.SetInteractable(true);
		}else{
			itsWinSize.SetActive(true);
      itsScreenSizeSelector.SetOperationAvail(true);
      itsCloseButtonW.SetInteractable(true);
		}
	}
	public void CloseSetting(int theType){
		// Closing runs the opening steps in reverse: the button and controls are disabled before
		// their page is hidden.
		if(0 == theType){
			itsCloseButtonA.SetInteractable(false);
      itsAudioVolumeSetting.SetOperationAvail(false);
      itsAudio.SetActive(false);
		}else{
			itsCloseButtonW.SetInteractable(false);
      itsScreenSizeSelector.SetOperationAvail(false);
      itsWinSize.SetActive(false);
		}
		itsPanel.SetActive(false);
		// The callback runs last, after the whole panel is hidden, and must be non-null.
		itsDoneSignal();
	}
}
