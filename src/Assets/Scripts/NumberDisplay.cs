/*
 * Shows a value on four digit images using sprites handed in by SetDigitSprites, which must be
 * called before SetValue, and can blink the digits off and on.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NumberDisplay : MonoBehaviour {
    // 4桁の数字画像(上の桁から、3桁目と4桁目の間に"Dot")
    [SerializeField]
    private Image[] itsDigitImages;

    private Sprite[] itsDigitSprites;

    public void SetDigitSprites(Sprite[] theDigitSprites) {
        itsDigitSprites = theDigitSprites;
    }

    // 0-9999を表示(100ミリ秒単位で"999.9"と読む)
    public void SetValue(int theValue) {
        // Digits are filled from the last image backwards; for example, 1234 gives 1, 2, 3, 4 and
        // 57 gives 0, 0, 5, 7. Above 9999, only the last four digits show.
        for (int i = itsDigitImages.Length - 1; 0 <= i; --i) {
            itsDigitImages[i].sprite = itsDigitSprites[theValue % 10];
            theValue /= 10;
        }
    }

    // 点滅
    public void Blink(int theCount) {
        StopAllCoroutines();
        StartCoroutine(BlinkSequence(theCount));
    }

    private IEnumerator BlinkSequence(int theCount) {
        // Each blink is 0.2 s off then 0.2 s on, so the digits end shown.
        for (int i = 0; i < theCount; ++i) {
            SwitchDigits(false);
            yield return new WaitForSeconds(0.2f);
            SwitchDigits(true);
            yield return new WaitForSeconds(0.2f);
        }
    }

    private void SwitchDigits(bool theValue) {
        foreach (Image theImage in itsDigitImages) {
            theImage.enabled = theValue;
        }
    }
}
