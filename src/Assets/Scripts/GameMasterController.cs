/*
 * Drives the top-level phase of the game: the opening fade, a standby phase that accepts commands,
 * and the game, help, settings and quit modes. Every command method acts only in STANDBY, moves
 * the phase away from it and disables the five console buttons, so just one mode runs at a time.
 * Each mode hands back control through a callback (GameDone, HelpClosed, SettingClosed) that
 * re-enables the buttons and returns to STANDBY; quitting does not return.
 */
using System.Collections;
using UnityEngine;

public class GameMasterController : MonoBehaviour {
    [SerializeField]
    private GameRule itsGameRule;
    [SerializeField]
    private CameraBackgroundFader itsBackgroundFader;
    [SerializeField]
    UiButtonSwitcher itsQuitButton;
    [SerializeField]
    UiButtonSwitcher itsStartButton;
    [SerializeField]
    UiButtonSwitcher itsHelpButton;
    [SerializeField]
    UiButtonSwitcher itsAudioButton;
    [SerializeField]
    UiButtonSwitcher itsWinSizeButton;
    [SerializeField]
    HelpManager itsHelpManager;
    [SerializeField]
    SettingManager itsSettingManager;

    private enum enumMasterPhase {
        INIT,
        OPENING,
        STANDBY,    // 準備
        RUN,        // ゲーム実行中
        HELP,       // ヘルプ表示中
        SETTING,    // 設定パネル表示中
        ENDING,
        QUIT
    };
    private enumMasterPhase itsMasterPhase;

    private void Awake() {
        itsMasterPhase = enumMasterPhase.OPENING;
        // GameRule calls the registered GameDone when a game finishes, so it is set here before
        // any command can start a game.
        itsGameRule.SetDelegate(GameDone);
        GlobalFader.SetStartAction(0.5f, OpeningStart, () => StartCoroutine(OpeningSequence()));
    }

    private void OpeningStart() {
        itsBackgroundFader.FadeColor(new Color32(51, 51, 51, 255), 0.5f);
    }

    private IEnumerator OpeningSequence() {
        // After a 0.1 s pause mouse clicks and buttons are enabled, and only then does STANDBY let
        // commands through.
        yield return new WaitForSeconds(0.1f);
        GetComponent<MouseClickDispatcher>().SetActive(true);
        SwitchButtons(true);
        itsMasterPhase = enumMasterPhase.STANDBY;
    }

    private void SwitchButtons(bool theValue) {
        itsQuitButton.SetInteractable(theValue);
        itsStartButton.SetInteractable(theValue);
        itsHelpButton.SetInteractable(theValue);
        itsAudioButton.SetInteractable(theValue);
        itsWinSizeButton.SetInteractable(theValue);
    }

    private void Update() {
        if (itsMasterPhase == enumMasterPhase.STANDBY) {
            // Keys are read only in STANDBY; Submit, Help and Cancel are checked in that order, so
            // just the first pressed one acts in a frame, and each goes through the same guarded
            // command method as its button.
            if (!Input.GetButtonDown("void")) {
                if (Input.GetButtonDown("Submit")) {
                    CommandStart();
                } else if (Input.GetButtonDown("Help")) {
                    CommandHelp();
                } else if (Input.GetButtonDown("Cancel")) {
                    CommandQuit();
                }
            }
        }
    }

    // アプリ終了
    public void CommandQuit() {
        if (itsMasterPhase == enumMasterPhase.STANDBY) {
            // ENDING is set at once, so further quit requests are ignored while the fade runs.
            itsMasterPhase = enumMasterPhase.ENDING;
            StartCoroutine(QuitSequence1());
        }
    }

    private IEnumerator QuitSequence1() {
        yield return null;
        SwitchButtons(false);
        yield return new WaitForSeconds(0.1f);
        // The global fade and the background fade to black run together; QuitSequence2 starts from
        // the global fader's callback.
        GlobalFader.FadeOut(0.5f, () => StartCoroutine(QuitSequence2()));
        itsBackgroundFader.FadeColor(Color.black, 0.5f);
    }

    private IEnumerator QuitSequence2() {
        yield return new WaitForSeconds(0.2f);
        itsMasterPhase = enumMasterPhase.QUIT;
        // Application.Quit has no effect in the Editor, so there the request is only logged.
        if (Application.isEditor) {
            print("QUIT");
        } else {
            Application.Quit();
        }
    }

    // ゲーム開始
    public void CommandStart() {
        if (itsMasterPhase == enumMasterPhase.STANDBY) {
            SwitchButtons(false);
            itsMasterPhase = enumMasterPhase.RUN;
            itsGameRule.StartGame();
        }
    }

    // ゲーム終了
    private void GameDone() {
        SwitchButtons(true);
        itsMasterPhase = enumMasterPhase.STANDBY;
    }

    //ヘルプ表示
    public void CommandHelp() {
        if (itsMasterPhase == enumMasterPhase.STANDBY) {
            itsMasterPhase = enumMasterPhase.HELP;
            SwitchButtons(false);
            itsHelpManager.OpenHelp(HelpClosed);
        }
    }

    // ヘルプ終了
    private void HelpClosed() {
        SwitchButtons(true);
        itsMasterPhase = enumMasterPhase.STANDBY;
    }

    // 音量設定表示
    public void CommandAudio() {
        if (itsMasterPhase == enumMasterPhase.STANDBY) {
            itsMasterPhase = enumMasterPhase.SETTING;
            SwitchButtons(false);
            // OpenSetting takes 0 here and 1 from CommandWinSize, and both share SettingClosed as
            // their return path.
            itsSettingManager.OpenSetting(0, SettingClosed);
        }
    }

    // 表示サイズ設定表示
    public void CommandWinSize() {
        if (itsMasterPhase == enumMasterPhase.STANDBY) {
            itsMasterPhase = enumMasterPhase.SETTING;
            SwitchButtons(false);
            itsSettingManager.OpenSetting(1, SettingClosed);
        }
    }

    // 設定終了
    private void SettingClosed() {
        SwitchButtons(true);
        itsMasterPhase = enumMasterPhase.STANDBY;
    }
}
