/*
 * Runs one game of ten turns. Each round shuffles two RandomOrder sequences, shows nine left and
 * nine right digits on the board frames and waits for Update to record a number or Cancel key,
 * which is turned into an index through the right sequence's Invert. Index 9 ends the turn with a
 * hit, 10 aborts the game, and 0 to 8 is a fail that briefly shows that frame alone and repeats
 * the turn with a new shuffle. At the end it stops the score timer and turn display and calls the
 * delegate given to SetDelegate.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameRule : MonoBehaviour {
    [SerializeField]
    private TurnDisplay itsTurnDisplay;
    [SerializeField]
    private ScoreManager itsScoreManager;
    [SerializeField]
    private GameObject itsGameGuide;

    private Sprite[] itsDigitSprite;

    // ゲーム進行毎に更新
    private Image[] itsDigitL = new Image[9];
    private Image[] itsDigitR = new Image[9];
    private RandomOrder itsNumberL = new RandomOrder(9);
    private RandomOrder itsNumberR = new RandomOrder(10);

    private readonly string[] itsNumTable = new string[] { "Num0", "Num1", "Num2", "Num3", "Num4",
        "Num5", "Num6", "Num7", "Num8", "Num9", "Cancel" };

    private int itsCheckIndex;

    private enum enumGamePhase { INIT, STANDBY, RUN, END };
    private enumGamePhase itsGamePhase;

    private Action itsDoneSignal;

    private void Start() {
        Transform theGameFrame = transform;
        Transform theFrameFind;
        // 数字画像を列挙
        for (int i = 0; i < 9; ++i) {
            theFrameFind = theGameFrame.Find("GameFrame" + i.ToString("D1"));
            itsDigitL[i] = theFrameFind.Find("GameDigitL").GetComponent<Image>();
            itsDigitR[i] = theFrameFind.Find("GameDigitR").GetComponent<Image>();
        }

        itsDigitSprite = GameSpriteProvider.GetDigit();
        itsGamePhase = enumGamePhase.STANDBY;
    }

    // Masterからのディスパッチ
    public void StartGame() {
        itsGamePhase = enumGamePhase.RUN;
        StartCoroutine(GameSequence());
    }

    // ゲーム進行シーケンス
    private IEnumerator GameSequence() {
        // false：規定ターンを遂行、true: 中断判定
        bool theAbortFlag = false;

        // Score reset, turn reset and a one-second pause come before the guide and timer start, so
        // the pause is not timed.
        itsScoreManager.TryReset();

        itsTurnDisplay.ResetTurn();
        yield return new WaitForSeconds(1);
        itsGameGuide.SetActive(true);
        itsScoreManager.TryStart();

        // ゲーム進行《ターンループ》
        for (int theTurn = 0; theTurn < 10; ++theTurn) {
            itsTurnDisplay.SetTurn(theTurn);
            while (true) {
                // それぞれの配列をシャッフル、数字配置画像に反映
                itsNumberL.ShuffleOrder();
                itsNumberR.ShuffleOrder();
                for (int j = 0; j < 9; ++j) {
                    // Only positions 0 to 8 are shown, though the right sequence is built with 10.
                    itsDigitL[j].sprite = itsDigitSprite[itsNumberL[j] + 1];    // ※ +1:10(背景青数字画像)を飛ばす
                    itsDigitR[j].sprite = itsDigitSprite[itsNumberR[j]];
                    itsDigitL[j].enabled = true;
                    itsDigitR[j].enabled = true;
                }
                // Reset to -1 so key presses made during the previous feedback pauses are
                // discarded and the wait ends only on a new press.
                itsCheckIndex = -1;
                // ユーザの決定入力を待つ
                yield return new WaitWhile(() => itsCheckIndex < 0);

                int theOutIndex;
                // 0-8が不一致で退場する番号、9がターン終了、10が中断
                if (itsCheckIndex < 10) {
                    // ここで変換する
                    theOutIndex = itsNumberR.Invert(itsCheckIndex);
                } else {
                    theOutIndex = 10;
                }

                // 不一致の数字以外を非表示
                for (int j = 0; j < 9; ++j) {
                    if (j != theOutIndex) {
                        itsDigitL[j].enabled = false;
                        itsDigitR[j].enabled = false;
                    }
                }
                if (theOutIndex == 9) {
                    // 最後まで不一致で終了
                    AudioClipPlayer.PlayHit();
                    yield return new WaitForSeconds(0.5f);
                    break;  // 《ターンループ》に戻り継続
                }
                if (theOutIndex == 10) {
                    yield return new WaitForSeconds(0.1f);
                    theAbortFlag = true;    // ゲーム中断
                    break;  // 《ターンループ》を抜ける
                }

                // 不一致でターンを継続
                AudioClipPlayer.PlayFail();
                yield return new WaitForSeconds(0.8f);
                // The failed frame is hidden after 0.8 s, and after a further 0.2 s the while loop
                // reshuffles within the same turn.
                itsDigitL[theOutIndex].enabled = false;
                itsDigitR[theOutIndex].enabled = false;
                yield return new WaitForSeconds(0.2f);
            }

            if (theAbortFlag) {
                // ループを抜ける
                break;
            }
        }

        // フィールド下部のゲーム案内を消す
        itsGameGuide.SetActive(false);

        // An aborted game stops the timer without a record and marks the turn display aborted; a
        // finished game stops it with a record and plays the end sound after 0.5 s.
        if (theAbortFlag) {
            // 記録のないストップウォッチを停止
            itsScoreManager.TryAbort();
            itsTurnDisplay.AbortTurn();
            yield return new WaitForSeconds(0.1f);
        } else {
            // 記録のあるストップウォッチを停止
            itsScoreManager.TryEnd();
            itsTurnDisplay.StopTurn();
            yield return new WaitForSeconds(0.5f);
            AudioClipPlayer.PlayEnd();
        }
        itsGamePhase = enumGamePhase.STANDBY;
        itsDoneSignal();
    }

    private void Update() {
        if (itsGamePhase == enumGamePhase.RUN) {
            if (!Input.GetButtonDown("void")) {
                // Keys are checked from Num0 up to Cancel, so with several pressed in one frame
                // the lowest index wins.
                for (int k = 0; k < 11; ++k) {
                    if (Input.GetButtonDown(itsNumTable[k])) {
                        itsCheckIndex = k;
                        break;
                    }
                }
            }
        }
    }

    public void SetDelegate(Action theDoneSignal) {
        itsDoneSignal = theDoneSignal;
    }
}
