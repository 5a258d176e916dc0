/*
 * Cuts one base texture into the game's UI sprites during Awake and keeps them in static fields,
 * so any script can fetch them through the static getters without a reference to this component.
 * Every sprite uses a centred pivot, 200 pixels per unit and a full-rect mesh; rects are in
 * texture pixels from the bottom-left corner. The getters return null entries until an instance
 * has run Awake, and a later instance's Awake replaces the shared sprites, so scripts that read
 * them in their own Awake depend on this one waking first.
 */
using UnityEngine;

public class GameSpriteProvider : MonoBehaviour {
	
	/// <summary>
	/// Source atlas for every sprite; all rects below must fit inside it.
	/// </summary>
	[SerializeField] private Texture2D itsBaseTexture  = null;
	
	// .. Sprite Arrey
	private static Sprite[] itsDigitSprites  = new Sprite[12];
	private static Sprite[] itsButtonSprites = new Sprite[24];
	private static Sprite[] itsTabFrameSprites = new Sprite[5];
	private static Sprite[] itsSliderSprites = new Sprite[3];
	private static Sprite[] itsToggleSprites = new Sprite[2];
	private static Sprite[] itsDialSprites   = new Sprite[4];
	private static Sprite[] itsTurnDisplaySprites = new Sprite[2];
	
	// .. Sprite Object
	private static Sprite	itsUiFrameSprite    = null;
	private static Sprite  itsGameFrameSprite  = null;
	private static Sprite	itsConsoleLineSprite= null;
	private static Sprite	itsScoreLabelSprite = null;
	private static Sprite  itsRecordLabelSprite= null;
	
	private static Sprite  itsAbortSprite      = null;
	private static Sprite  itsGameGuideSprite  = null;
	private static Sprite  itsTitleSprite      = null;
  private static Sprite itsPlaneSprite     = null;

	
	// .. MonoBehavioure
	private void Awake(){

		Vector2 theSpritePivot = new Vector2(0.5f, 0.5f);
		// Shared border passed to the bordered Create calls; each such call uses whichever value
		// was last set, so the order of the Set calls below decides each sprite's nine-slice
		// border.
		Vector4 theSpriteBorder = Vector4.zero;
		float thePPU  = 200;
		uint  theMeshPadding = 0;
		SpriteMeshType theMeshType = SpriteMeshType.FullRect;
		Rect  theContentRect = new Rect();
		
		// Digit
		theContentRect.width  = 108;
		theContentRect.height = 148;
		theContentRect.x = 6;
		theContentRect.y = 6;
		// Digits sit in a 4 by 3 grid of 120 by 160 cells with a 6 pixel margin; index Y*4+X
		// numbers them row by row from the top row, e.g. X=2, Y=1 gives index 6 at x=246, y=166.
		for(int X=0;X<4;X++){
			theContentRect.x = 6+X*120;
			for(int Y=0;Y<3;Y++){
				theContentRect.y = 326 - Y*160;
				itsDigitSprites[Y*4+X] = Sprite.Create(itsBaseTexture, theContentRect, theSpritePivot, thePPU, theMeshPadding, theMeshType);
			}
		}

		theContentRect.width  = 60;
		theContentRect.height = 60;
		theContentRect.x = 1;
		theContentRect.y = 1;
		// Buttons sit in a 6 by 4 grid at a 64 pixel pitch, but index X*4+Y numbers them column by
		// column: X=5, Y=0 gives index 20, the top cell at x=962, y=194, the index the close
		// buttons in the help and setting panels pass.
		for(int X=0;X<6;X++){
			theContentRect.x = 642 + X * 64;
			for(int Y=0;Y<4;Y++){
				theContentRect.y = 194 - Y * 64;
				itsButtonSprites[X*4+Y] = Sprite.Create(itsBaseTexture, theContentRect, theSpritePivot, thePPU, theMeshPadding, theMeshType);
			}
		}
		
		theContentRect.width  = 28;
		theContentRect.height = 28;
		theContentRect.y = 82;
		// This 12 pixel border also applies to the slider track and UI frame, until it is changed
		// for the game frame.
		theSpriteBorder.Set(12, 12, 12, 12);

		for(int X=0;X < 5;X++){
			theContentRect.x = 482 + X*32;
			itsTabFrameSprites[X] = Sprite.Create(itsBaseTexture, theContentRect, theSpritePivot, thePPU, theMeshPadding, theMeshType, theSpriteBorder);
		}

		theContentRect.width = 36;
		theContentRect.height = 36;
		theContentRect.x = 482;
		theContentRect.y = 114;
		itsSliderSprites[0] = Sprite.Create(itsBaseTexture, theContentRect, theSpritePivot, thePPU, theMeshPadding, theMeshType, theSpriteBorder);
		// Both slider entries refer to the same sprite object.
		itsSliderSprites[1] = itsSliderSprites[0];
		
		theContentRect.width  = 32;
		theContentRect.height = 32;
		theContentRect.x = 524;
		theContentRect.y = 116;
		itsSliderSprites[2] = Sprite.Create(itsBaseTexture, theContentRect, theSpritePivot, thePPU, theMeshPadding, theMeshType);

		theContentRect.width = 32;
		theContentRect.height = 32;
		theContentRect.x = 564;
		theContentRect.y = 116;
		itsToggleSprites[0] = Sprite.Create(itsBaseTexture, theContentRect, theSpritePivot, thePPU, theMeshPadding, theMeshType);

		theContentRect.width  = 16;
		theContentRect.height = 16;
		theContentRect.x = 612;
		theContentRect.y = 124;
		itsToggleSprites[1] = Sprite.Create(itsBaseTexture, theContentRect, theSpritePivot, thePPU, theMeshPadding, theMeshType);

		theContentRect.width = 28;
		theContentRect.height = 28;
		theContentRect.x = 482;
		theContentRect.y = 154;
		itsUiFrameSprite = Sprite.Create(itsBaseTexture, theContentRect, theSpritePivot, thePPU, theMeshPadding, theMeshType, theSpriteBorder);

		theContentRect.width  = 156;
		theContentRect.height = 156;
		theContentRect.x = 836;
		theContentRect.y = 258;
		itsDialSprites[0] = Sprite.Create(itsBaseTexture, theContentRect, theSpritePivot, thePPU, theMeshPadding, theMeshType);

		// Only width and x change, so the two side pieces keep the 156 pixel height and the y of
		// 258.
		theContentRect.width = 26;
		theContentRect.x = 806;
		itsDialSprites[1] = Sprite.Create(itsBaseTexture, theContentRect, theSpritePivot, thePPU, theMeshPadding, theMeshType);

		theContentRect.x = 996;
		itsDialSprites[2] = Sprite.Create(itsBaseTexture, theContentRect, theSpritePivot, thePPU, theMeshPadding, theMeshType);

		theContentRect.width = 16;
		theContentRect.height = 16;
		theContentRect.x = 786;
		theContentRect.y = 398;
		// The fourth dial sprite is a 16 by 16 cut; SettingManager puts index 3 on the dial's
		// Pointer child.
		itsDialSprites[3] = Sprite.Create(itsBaseTexture, theContentRect, theSpritePivot, thePPU, theMeshPadding, theMeshType);

		theContentRect.width = 18;
		theContentRect.height = 28;
		theContentRect.x = 546;
		theContentRect.y = 154;
		itsTurnDisplaySprites[0] = Sprite.Create(itsBaseTexture, theContentRect, theSpritePivot, thePPU, theMeshPadding, theMeshType);
		
		theContentRect.width  = 10;
		theContentRect.height = 20;
		theContentRect.x = 564;
		theContentRect.y = 158;
		itsTurnDisplaySprites[1] = Sprite.Create(itsBaseTexture, theContentRect, theSpritePivot, thePPU, theMeshPadding, theMeshType);
		
		theContentRect.width = 60;
		theContentRect.height = 60;
		theContentRect.x = 482;
		theContentRect.y = 2;
		// From here the border is 20, then 2 for the console line, and 12 again for the plane
		// sprite.
		theSpriteBorder.Set(20, 20, 20, 20);
		itsGameFrameSprite = Sprite.Create(itsBaseTexture, theContentRect, theSpritePivot, thePPU, theMeshPadding, theMeshType, theSpriteBorder);

		theContentRect.width = 60;
		theContentRect.height = 12;
		theContentRect.x = 482;
		theContentRect.y = 66;
		theSpriteBorder.Set(2, 2, 2, 2);
		itsConsoleLineSprite = Sprite.Create(itsBaseTexture, theContentRect, theSpritePivot, thePPU, theMeshPadding, theMeshType, theSpriteBorder);

		theContentRect.width = 80;
		theContentRect.height = 40;
		theContentRect.x = 560;
		theContentRect.y = 40;
		itsScoreLabelSprite = Sprite.Create(itsBaseTexture, theContentRect, theSpritePivot, thePPU, theMeshPadding, theMeshType);
		
		// The record label reuses the score label's size and x, one 40 pixel row lower.
		theContentRect.y = 0;
		itsRecordLabelSprite = Sprite.Create(itsBaseTexture, theContentRect, theSpritePivot, thePPU, theMeshPadding, theMeshType);

		theContentRect.width = 188;
		theContentRect.height = 60;
		theContentRect.x = 642;
		theContentRect.y = 450;
		itsAbortSprite = Sprite.Create(itsBaseTexture, theContentRect, theSpritePivot, thePPU, theMeshPadding, theMeshType);

		// Keeps the abort sprite's width and x; only height and y change.
		theContentRect.height = 28;
		theContentRect.y = 418;
		itsGameGuideSprite= Sprite.Create(itsBaseTexture, theContentRect, theSpritePivot, thePPU, theMeshPadding, theMeshType);

		theContentRect.width = 188;
		theContentRect.height = 92;
		theContentRect.x = 834;
		theContentRect.y = 418;
		itsTitleSprite = Sprite.Create(itsBaseTexture, theContentRect, theSpritePivot, thePPU, theMeshPadding, theMeshType);

    theContentRect.width = 28;
    theContentRect.height = 28;
    theContentRect.x = 514;
    theContentRect.y = 154;
    theSpriteBorder.Set(12, 12, 12, 12);
    itsPlaneSprite = Sprite.Create(itsBaseTexture, theContentRect, theSpritePivot, thePPU, theMeshPadding, theMeshType, theSpriteBorder);
  }

	// .. Public Static
	public static Sprite[] GetDigit(){
		return itsDigitSprites;
	}
	public static Sprite[] GetButton(){
		return itsButtonSprites;
	}
	public static Sprite[] GetTabFrame(){
		return itsTabFrameSprites;
	}
	public static Sprite[] GetSlider(){
		return itsSliderSprites;
	}
	public static Sprite[] GetToggle(){
		return itsToggleSprites;
	}
	public static Sprite[] GetDial(){
		return itsDialSprites;
	}
	public static Sprite[] GetTurnDisplay(){
		return itsTurnDisplaySprites;
	}
	
	public static Sprite GetUiFrame(){
		return itsUiFrameSprite;
	}
	public static Sprite GetGameFrame(){
		return itsGameFrameSprite;
	}
	public static Sprite GetConsoleLine(){
		return itsConsoleLineSprite;
	}
	public static Sprite GetScoreLabel(){
		return itsScoreLabelSprite;
	}
	public static Sprite GetRecordLabel(){
		return itsRecordLabelSprite;
	}
	public static Sprite GetAbort(){
		return itsAbortSprite;
	}
	public static Sprite GetGameGuide(){
		return itsGameGuideSprite;
	}
	public static Sprite GetTitle(){
		return itsTitleSprite;
	}
	public static Sprite GetPlane(){
		return itsPlaneSprite;
	}
}
