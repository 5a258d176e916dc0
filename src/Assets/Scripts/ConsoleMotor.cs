/*
 * Slides the console panel, the main panel and a settings panel sideways on each press of the
 * "Tab" input, toggling between two resting layouts. Start records each panel's starting local x
 * as its base and the negation of that x as the opposite end. Update reacts only in the two
 * resting states, so a press during a slide is ignored; each accepted press starts one coroutine
 * that interpolates over three seconds, snaps to the end positions and then sets the new resting
 * state.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ConsoleMotor : MonoBehaviour {
    [SerializeField]
    private Image itsConsoleBack;
    [SerializeField]
    private Transform itsSettingPanel;

    private Transform itsConsolePanel;
    private Transform itsMainPanel;
    private Vector3 itsConsolePosition;
    private Vector3 itsMainPosition;
    private Vector3 itsSettingPosition;

    private float itsConsolePosX;
    private float itsMainPosX;
    private float itsConsoleBase;
    private float itsConsoleOpposite;
    private float itsMainBase;
    private float itsMainOpposite;

    /// <summary>
    /// RIGHT means the panels rest at their base positions and LEFT at their opposites; MOVELEFT
    /// and MOVERIGHT cover a running slide.
    /// </summary>
    private enum enumConsoleStatus { INIT, RIGHT, MOVELEFT, LEFT, MOVERIGHT };
    private enumConsoleStatus itsConsoleStatus;

    private void Start() {
        Transform theTransform = transform;

        itsConsolePanel = theTransform.Find("ConsolePanel");
        itsConsolePosition = itsConsolePanel.localPosition;
        itsConsolePosX = itsConsolePosition.x;
        itsConsoleBase = itsConsolePosX;
        // The opposite end mirrors the base across x = 0, e.g. a base of 400 gives -400.
        itsConsoleOpposite = -itsConsoleBase;

        itsMainPanel = theTransform.Find("MainPanel");
        itsMainPosition = itsMainPanel.localPosition;
        itsMainPosX = itsMainPosition.x;
        itsMainBase = itsMainPosX;
        itsMainOpposite = -itsMainBase;

        // Only the settings panel's y and z are kept from here; its x is taken from the console's
        // x during each slide.
        itsSettingPosition = itsSettingPanel.localPosition;

        itsConsoleStatus = enumConsoleStatus.RIGHT;
    }

    private void Update() {
        if (itsConsoleStatus == enumConsoleStatus.RIGHT) {
            if (Input.GetButtonDown("Tab") && !Input.GetButtonDown("void")) {
                // メインパネルを左移動
                itsConsoleStatus = enumConsoleStatus.MOVELEFT;
                StartCoroutine(MoveLeftSequence());
            }
        } else if (itsConsoleStatus == enumConsoleStatus.LEFT) {
            if (Input.GetButtonDown("Tab") && !Input.GetButtonDown("void")) {
                // メインパネルを右移動
                itsConsoleStatus = enumConsoleStatus.MOVERIGHT;
                StartCoroutine(MoveRightSequence());
            }
        }
    }

    private IEnumerator MoveLeftSequence() {
        float theStartTime = Time.time;
        float theTime = 0;

        // The first frame after starting is skipped before the backdrop image is shown.
        yield return null;
        itsConsoleBack.enabled = true;
        while (true) {
            // Progress is elapsed seconds divided by 3, so 1.5 s gives 0.5 and each panel sits
            // halfway between its two ends.
            theTime = (Time.time - theStartTime) / 3f;
            if (theTime < 1.0f) {
                // コンソールは左に移動（右から出現）
                itsConsolePosX = Mathf.Lerp(itsConsoleBase, itsConsoleOpposite, theTime);
                itsConsolePosition.x = itsConsolePosX;
                itsConsolePanel.localPosition = itsConsolePosition;
                // メインは右に移動（左に退場）
                itsMainPosX = Mathf.Lerp(itsMainBase, itsMainOpposite, theTime);
                itsMainPosition.x = itsMainPosX;
                itsMainPanel.localPosition = itsMainPosition;
                // 設定パネルはコンソールに連動
                itsSettingPosition.x = itsConsolePosX;
                itsSettingPanel.localPosition = itsSettingPosition;
            } else {
                // Once progress reaches 1, the panels are placed exactly at their end positions,
                // since the last interpolated frame usually stops short of them.
                itsConsolePosition.x = itsConsoleOpposite;
                itsConsolePanel.localPosition = itsConsolePosition;
                itsMainPosition.x = itsMainOpposite;
                itsMainPanel.localPosition = itsMainPosition;
                itsSettingPosition.x = itsConsoleOpposite;
                itsSettingPanel.localPosition = itsSettingPosition;
                break;
            }
            yield return null;
        }
        // The backdrop is shown only while the panels move; the resting state is set one frame
        // after the slide ends, and only then does Update accept Tab again.
        itsConsoleBack.enabled = false;
        yield return null;

        itsConsoleStatus = enumConsoleStatus.LEFT;
    }

    /// <summary>
    /// Mirror of MoveLeftSequence with the same timing and snapping, each panel moving from its
    /// opposite back to its base and the state ending at RIGHT.
    /// </summary>
    private IEnumerator MoveRightSequence() {
        float theStartTime = Time.time;
        float theTime = 0;

        yield return null;
        itsConsoleBack.enabled = true;
        while (true) {
            theTime = (Time.time - theStartTime) / 3f;
            if (theTime < 1.0f) {
                // コンソールは右に移動（左から出現）
                itsConsolePosX = Mathf.Lerp(itsConsoleOpposite, itsConsoleBase, theTime);
                itsConsolePosition.x = itsConsolePosX;
                itsConsolePanel.localPosition = itsConsolePosition;
                // メインは左に移動（右に退場）
                itsMainPosX = Mathf.Lerp(itsMainOpposite, itsMainBase, theTime);
                itsMainPosition.x = itsMainPosX;
                itsMainPanel.localPosition = itsMainPosition;
                // 設定パネルはコンソールに連動
                itsSettingPosition.x = itsConsolePosX;
                itsSettingPanel.localPosition = itsSettingPosition;
            } else {
                itsConsolePosition.x = itsConsoleBase;
                itsConsolePanel.localPosition = itsConsolePosition;
                itsMainPosition.x = itsMainBase;
                itsMainPanel.localPosition = itsMainPosition;
                itsSettingPosition.x = itsConsoleBase;
                itsSettingPanel.localPosition = itsSettingPosition;
                break;
            }
            yield return null;
        }
        itsConsoleBack.enabled = false;
        yield return null;

        itsConsoleStatus = enumConsoleStatus.RIGHT;
    }
}
