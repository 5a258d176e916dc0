/*
 * Times a game as a score in tenths of a second and keeps the lowest finished score as the record,
 * saved through UserDataManager. GameRule calls TryReset, then TryStart, then TryEnd or TryAbort;
 * the last two only change the status, and the running timer coroutine notices on its next frame
 * and either updates the record or shows the abort marker.
 */
using System.Collections;
using UnityEngine;

public class ScoreManager : MonoBehaviour {
    [SerializeField]
    private NumberDisplay itsScoreDisplay;
    [SerializeField]
    private NumberDisplay itsRecordDisplay;
    [SerializeField]
    private GameObject itsAbortDisplay;

    private UserDataManager itsUserDataManager;

    // ゲーム実行中のスコア(現在は100ミリ秒単位)
    private int itsScore = 9999;
    // 記録
    private int itsRecord = 9999;

    private enum enumTimerStatus { INIT, STOP, RUN, END, ABORT };
    private enumTimerStatus itsTimerStatus;

    private void Start() {
        itsUserDataManager = GetComponent<UserDataManager>();
        RestoreRecord();

        itsScoreDisplay.SetValue(itsScore);
        itsRecordDisplay.SetValue(itsRecord);
        itsTimerStatus = enumTimerStatus.STOP;
    }

    // スコア表示を0にセット
    public void TryReset() {
        itsScore = 0;
        itsScoreDisplay.SetValue(itsScore);
        if (itsTimerStatus == enumTimerStatus.ABORT) {
            itsAbortDisplay.SetActive(false);
        }
        itsTimerStatus = enumTimerStatus.STOP;
    }

    // タイマー開始
    public void TryStart() {
        itsTimerStatus = enumTimerStatus.RUN;
        StartCoroutine(TimerSequence());
    }

    // タイマーシーケンス
    private IEnumerator TimerSequence() {
        float theStartTime = Time.time;
        while (itsTimerStatus == enumTimerStatus.RUN) {
            // Elapsed time in tenths of a second, e.g. 12.34 s gives 123; values of 10000 and up
            // are not stored, so the score tops out at 9999.
            int theTime = Mathf.FloorToInt((Time.time - theStartTime) * 10.0f);
            if (itsScore < theTime) {
                if (theTime < 10000) {
                    itsScore = theTime;
                    itsScoreDisplay.SetValue(itsScore);
                }
            }
            yield return null;
        }
        if (itsTimerStatus == enumTimerStatus.END) {
            // A lower score is better, so the record is replaced only by a strictly smaller
            // finished score.
            if (itsScore < itsRecord) {
                // 記録の更新（最小値の更新）である場合
                itsRecord = itsScore;
                itsRecordDisplay.SetValue(itsRecord);
                itsRecordDisplay.Blink(5);  // 5回点滅
                SaveRecord();
            }
        } else {
            // 無効な記録（ゲーム中断）
            itsScore = 9999;
            itsScoreDisplay.SetValue(itsScore);
            itsAbortDisplay.SetActive(true);    // 「中断」を表示
        }
    }

    // ストップウォッチ停止（記録のある終了）
    public void TryEnd() {
        itsTimerStatus = enumTimerStatus.END;
    }

    // ストップウォッチ停止（記録のない終了）
    public void TryAbort() {
        itsTimerStatus = enumTimerStatus.ABORT;
    }

    // スコアの記録保存
    private void SaveRecord() {
        byte[] theBytes = new byte[2];
        theBytes[0] = 0;
        theBytes[1] = 0;
        // The record is packed into 14 bits of two zeroed bytes; 14 bits hold up to 16383, enough
        // for 9999.
        BitArrayUtil.SetInt(theBytes, 0, 14, itsRecord);
        itsUserDataManager.WriteBytes(theBytes);
    }

    // スコア記録の記録の復元
    private void RestoreRecord() {
        byte[] theBytes = itsUserDataManager.ReadBytes();
        // Missing data or data of the wrong length leaves the record at 9999, and larger stored
        // values are clamped to 9999.
        if (theBytes != null && theBytes.Length == 2) {
            itsRecord = BitArrayUtil.GetInt(theBytes, 0, 14);
            // スコアは4桁なので、9999より大きい値は修正
            if (9999 < itsRecord) {
                itsRecord = 9999;
            }
        } else {
            itsRecord = 9999;
        }
    }
}
