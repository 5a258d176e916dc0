/*
 * Runs the help panel: Awake skins the panel and buttons with shared sprites and registers page
 * changes with the tab button, OpenHelp builds the four help pages from an alpha mask on first use
 * and shows the panel, and CloseHelp hides it and reports back through the callback given to
 * OpenHelp.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HelpManager : MonoBehaviour {

	[SerializeField] private Texture2D 	 itsAlphaTexture = null;
	[SerializeField] private UiButtonSwitcher itsCloseButton = null;
	
	private GameObject itsPanel	   = null;
	private Image	    itsContent   = null;
	private Sprite[]  itsHelpContents= null;
	private int		    itsCurrentPage;
	
	private Action	 itsDoneSignal = null;
	
	
	// .. MonoBehaviour
	private void Awake(){
		
		// The child names HelpPanel, HelpFrame and the buttons and labels found below must exist,
		// and GameSpriteProvider must have woken first, or these sprites are null.
		Transform   theTab    = transform.Find("HelpPanel");
		Transform   theFrame  = theTab.Find("HelpFrame");
		Sprite[] 	  theSprites= GameSpriteProvider.GetTabFrame();

		itsPanel = theTab.gameObject;
		theTab.GetComponent<Image>().sprite  =  GameSpriteProvider.GetPlane();

		theFrame.GetComponent<Image>().sprite=  GameSpriteProvider.GetUiFrame();

		UiSpriteUtil.SetupButtonS(theFrame.Find("PageButton1"), theSprites, 0);
		UiSpriteUtil.SetupButtonS(theFrame.Find("PageButton2"), theSprites, 0);
		UiSpriteUtil.SetupButtonS(theFrame.Find("PageButton3"), theSprites, 0);
		UiSpriteUtil.SetupButtonS(theFrame.Find("PageButton4"), theSprites, 0);

		UiSpriteUtil.SetupButtonS(theTab.Find("CloseButton"), GameSpriteProvider.GetButton(), 20);
		
		itsContent = theFrame.Find("HelpContent").GetComponent<Image>();
		
		GetComponent<UiTabButton>().SetDelegate(PageMove);
	}
	
	/// <summary>
	/// Remembers the page even before the pages exist, so MakeSprites can show the chosen page when
	/// it first builds them.
	/// </summary>
	private void PageMove(int thePage){

		itsCurrentPage = thePage;
		if(null != itsHelpContents)	itsContent.sprite     = itsHelpContents[thePage];
	}
	
	private void MakeSprites(){

		Texture2D 	theWhiteTexture;
		Vector2	  	thePivot       = new Vector2(0.5f, 0.5f);
		float 	    thePPU 	 	 	   = 100;
		uint 	      theMeshPadding = 0;
		SpriteMeshType theMeshType 	 = SpriteMeshType.FullRect;
		Rect 		    theContentRect = new Rect(0.0f, 0.0f, 510, 398);

    // Built once: after this itsHelpContents is non-null, so OpenHelp never calls MakeSprites
    // again, and the mask field is cleared.
    itsHelpContents = new Sprite[4];
    theWhiteTexture = AlphaTextureUtil.MakeWhiteTexture(itsAlphaTexture);
    itsAlphaTexture = null;
    // Pages form a 2 by 2 grid of 510 by 398 rects on a 512 by 400 pitch, upper row first: Y=0,
    // X=1 gives page 1 at x=513, y=625.
    for (int Y = 0; Y < 2; Y++) {

      theContentRect.y = 625 - (Y * 400);
      for (int X = 0; X < 2; X++) {

        theContentRect.x = 1 + (X * 512);
        itsHelpContents[(Y * 2) + X] = Sprite.Create(theWhiteTexture, theContentRect, thePivot, thePPU, theMeshPadding, theMeshType);
      }
    }

    itsContent.sprite = itsHelpContents[itsCurrentPage];
    Transform theFrame = transform.Find("HelpPanel").Find("HelpFrame");
    // The four page labels are 120 by 60 strips side by side along the bottom edge of the same
    // texture.
    theContentRect = new Rect(0.0f, 0.0f, 120, 60);
    theFrame.Find("PageLabel1").GetComponent<Image>().sprite = Sprite.Create(theWhiteTexture, theContentRect, thePivot, thePPU, theMeshPadding, theMeshType);
    theContentRect = new Rect(120, 0.0f, 120, 60);
    theFrame.Find("PageLabel2").GetComponent<Image>().sprite = Sprite.Create(theWhiteTexture, theContentRect, thePivot, thePPU, theMeshPadding, theMeshType);
    theContentRect = new Rect(240, 0.0f, 120, 60);
    theFrame.Find("PageLabel3").GetComponent<Image>().sprite = Sprite.Create(theWhiteTexture, theContentRect, thePivot, thePPU, theMeshPadding, theMeshType);
    theContentRect = new Rect(360, 0.0f, 120, 60);
    theFrame.Find("PageLabel4").GetComponent<Image>().sprite = Sprite.Create(theWhiteTexture, theContentRect, thePivot, thePPU, theMeshPadding, theMeshType);
  }
		
	// .. Public Methods
	public void OpenHelp(Action theDoneSignal){

		itsDoneSignal  = theDoneSignal;
		if(null == itsHelpContents) MakeSprites();
		itsPanel.SetActive(true);
		itsCloseButton.SetInteractable(true);
	}
	public void CloseHelp(){
		itsCloseButton.SetInteractable(false);
		itsPanel.SetActive(false);
		// OpenHelp must have been given a non-null action, since it is invoked directly.
		itsDoneSignal();
	}
}
