/*
 * Static helpers that put sprites from an array onto standard Unity UI Button, Slider and Toggle
 * objects, finding child images by their default child names.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiSpriteUtil
{
	/// <summary>
	/// Uses four sprites starting at theOffset, for normal and selected, highlighted, pressed, and
	/// disabled in that order, so theOffset+3 must be inside the array.
	/// </summary>
	public static void SetupButtonS(Transform theButton, Sprite[] theSprites, int theOffset = 0)
	{
		// ボタン画像の設定
		theButton.GetComponent<Image>().sprite = theSprites[theOffset];
		
		// ボタン内引数のスプライト設定
		SpriteState theState = new SpriteState();
		theState.selectedSprite = theSprites[theOffset + 0];
		theState.highlightedSprite = theSprites[theOffset + 1];
		theState.pressedSprite = theSprites[theOffset + 2];
		theState.disabledSprite = theSprites[theOffset + 3];
		theButton.GetComponent<Button>().spriteState = theState;
	}
	public static void SetupSliderT(Transform theSlider, Sprite[] theSprites)
	{
		// バーの背景、最大値、移動値、操作つまみの順でスプライト配列から当て込む
		theSlider.Find("Background").GetComponent<Image>().sprite = theSprites[0];
		theSlider.Find("Fill Area").Find("Fill").GetComponent<Image>().sprite = theSprites[1];
		theSlider.Find("Handle Slide Area").Find("Handle").GetComponent<Image>().sprite = theSprites[2];
	}
	public static void SetupTogglesT(Transform theGroup, Sprite[] theSprites)
	{
		// Passing true also includes toggles on inactive children.
		foreach (Toggle theToggle in theGroup.GetComponentsInChildren<Toggle>(true))
		{
			SetupToggleT(theToggle.transform, theSprites);
		}
	}
	public static void SetupToggleT(Transform theToggle, Sprite[] theSprites)
	{
		// チェックボックスの背景、チェックマーク画像の順でスプライト配列から当て込む
		Transform theBackground = theToggle.Find("Background");
		theBackground.GetComponent<Image>().sprite = theSprites[0];
		theBackground.Find("Checkmark").GetComponent<Image>().sprite = theSprites[1];
	}
}
