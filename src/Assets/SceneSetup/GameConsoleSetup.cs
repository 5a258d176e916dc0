/*
 * Dresses the console panel at startup: it looks up child objects by fixed names, assigns each
 * Image a sprite from GameSpriteProvider, configures five buttons through UiSpriteUtil and gives
 * the score and record displays their digit sprites. It then turns the single TurnFrame child into
 * a row of ten frames by cloning it, collects each frame's TurnDot object in order and passes that
 * array to the TurnDisplay, after which the component removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameConsoleSetup : MonoBehaviour {
    [SerializeField]
    private TurnDisplay itsTurnDisplay;

    private void Awake() {
        Transform theConsolePanel = transform;

        Transform theScoreDisplay = theConsolePanel.Find("GameScore");
        Transform theRecordDisplay = theConsolePanel.Find("GameRecord");
        Sprite[] theButton = GameSpriteProvider.GetButton();
        Sprite[] theDigit = GameSpriteProvider.GetDigit();

        // console
        theConsolePanel.GetComponent<Image>().sprite = GameSpriteProvider.GetPlane();
        // console frame
        theConsolePanel.Find("ConsoleFrame").GetComponent<Image>().sprite = GameSpriteProvider.GetGameFrame();
        // title
        theConsolePanel.Find("GameTitle").GetComponent<Image>().sprite = GameSpriteProvider.GetTitle();
        // seperator line2本
        theConsolePanel.Find("ConsoleLine1").GetComponent<Image>().sprite = GameSpriteProvider.GetConsoleLine();
        theConsolePanel.Find("ConsoleLine2").GetComponent<Image>().sprite = GameSpriteProvider.GetConsoleLine();
        // label
        theConsolePanel.Find("ScoreLabel").GetComponent<Image>().sprite = GameSpriteProvider.GetScoreLabel();
        theConsolePanel.Find("RecordLabel").GetComponent<Image>().sprite = GameSpriteProvider.GetRecordLabel();
        // abort for display
        theConsolePanel.Find("AbortDisplay").GetComponent<Image>().sprite = GameSpriteProvider.GetAbort();
        // game guide
        theConsolePanel.Find("GameGuide").GetComponent<Image>().sprite = GameSpriteProvider.GetGameGuide();

        // button
        UiSpriteUtil.SetupButtonS(theConsolePanel.Find("QuitButton"), theButton, 0);
        UiSpriteUtil.SetupButtonS(theConsolePanel.Find("HelpButton"), theButton, 4);
        UiSpriteUtil.SetupButtonS(theConsolePanel.Find("StartButton"), theButton, 8);
        UiSpriteUtil.SetupButtonS(theConsolePanel.Find("AudioButton"), theButton, 12);
        UiSpriteUtil.SetupButtonS(theConsolePanel.Find("WinSizeButton"), theButton, 16);
        // score
        theScoreDisplay.GetComponent<NumberDisplay>().SetDigitSprites(theDigit);
        theScoreDisplay.Find("Dot").GetComponent<Image>().sprite = theDigit[10];
        // record
        theRecordDisplay.GetComponent<NumberDisplay>().SetDigitSprites(theDigit);
        theRecordDisplay.Find("Dot").GetComponent<Image>().sprite = theDigit[10];

        Transform theTurnDisplay = theConsolePanel.Find("TurnDisplay");
        GameObject theTurnFrame = theTurnDisplay.Find("TurnFrame").gameObject;

        // Keep the template's bare name, because the template is renamed to name + "0" below and
        // every copy's name is built from this saved value.
        string theName = theTurnFrame.name;
        // 複製の前に座標を得る
        Vector3 thePosition = theTurnFrame.transform.localPosition;
        GameObject theCopy;
        Sprite[] theTurnDigit = GameSpriteProvider.GetTurnDisplay();
        Sprite theDotZero = theTurnDigit[0];
        Sprite theDotOne = theTurnDigit[1];

        GameObject[] theDots = new GameObject[10];

        // 初めに基本部分を設定
        theTurnFrame.GetComponent<Image>().sprite = theDotZero;
        theTurnFrame.transform.Find("TurnDot").GetComponent<Image>().sprite = theDotOne;
        theTurnFrame.name = theName + "0"; // ターンに置き換え
        // Slot 0 holds the template's own dot; slots 1 to 9 are filled from the copies in creation
        // order.
        theDots[0] = theTurnFrame.transform.Find("TurnDot").gameObject;

        for (int i = 1; i < 10; ++i) {
            // 親としてコピーしているインスタンス
            theCopy = Instantiate(theTurnFrame, theTurnDisplay);

            // 名前はソース＋連番を新規付与
            theCopy.name = theName + i.ToString("D1");

            theDots[i] = theCopy.transform.Find("TurnDot").gameObject;

            // 座標は10ピクセル(10のオフセット)ずつ右へずらして配置
            thePosition.x += 10;
            theCopy.transform.localPosition = thePosition;
        }
        itsTurnDisplay.SetDisplayDot(theDots);

        // Destroy(this) removes only this component; the panel and its children remain.
        Destroy(this);  // 実行後消えます
    }
}
