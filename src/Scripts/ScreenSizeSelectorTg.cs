/*
 * Keeps a row of window-size toggles in step with the size and full-screen state reported by
 * ScreenManager, and turns user clicks into ScreenManager resize, full-screen, fit and reset
 * calls. Awake reads the known sizes from the toggle labels. Start then polls ScreenManager every
 * frame and calls SetToggles whenever its check counter rises or its full-screen flag changes.
 * SetToggles marks the matching entry as on and locked, and shows the Unknown entry when nothing
 * matches. Click handlers only ask ScreenManager for a change, so the toggles are redrawn later by
 * the polling loop, not by the click itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// 画面サイズ選択Toggle管理クラス
public class ScreenSizeSelectorTg : MonoBehaviour
{
	/// <summary>
	/// Layout by index: entries 0 to Length-3 are fixed sizes read from their labels, Length-2 is
	/// full screen, and Length-1 is the Unknown entry, so at least two toggles are needed.
	/// </summary>
	[SerializeField]
	private Toggle[] itsWindowSizeToggle;
	[SerializeField]
	private Button itsFitWindowButton;
	/// <summary>
	/// Initial value handed to SetOperationAvail in Start; other scripts can change it later
	/// through the same method.
	/// </summary>
	[SerializeField]
	private bool isSelfAvail;

	[SerializeField]
	private int itsFitScale = 1;			// フィットさせる画面スケール倍率

	private UiToggleSwitcher[] itsToggleSwitcher;
	private UiButtonSwitcher itsFitButtonSwitcher;

	/// <summary>
	/// Only the current entry is ever true; the Unknown slot is never written after Awake.
	/// </summary>
	private bool[] itsToggleStatus;			// トグルの状態記憶
	private int itsEntryCount;				// 画面サイズ項目数
	/// <summary>
	/// -1 means no entry has been chosen yet, so the first click on any size passes the check in
	/// ResizeWindow.
	/// </summary>
	private int itsCurrentEntry = -1;		// 現在の項目
	private TextProxy itsUnknownText;		// Unknownのテキスト要素
	private Vector2Int[] itsWindowSizeTable;	// 選択肢画面サイズを記録したテーブル

	private bool isUnknownSize;			// Unknown画面サイズ状態か否かのフラグ
	private bool isOperationAvail;		// ユーザ操作が可能か否かのフラグ
	private bool isFullScreen;			// フルスクリーン状態か否かのフラグ

	void Awake()
	{
		// Labels may use either the multiplication sign or a plain lowercase x between width and
		// height.
		char[] theDivisorTable = { '×', 'x' };
		itsEntryCount = itsWindowSizeToggle.Length;
		itsToggleSwitcher = new UiToggleSwitcher[itsEntryCount];
		itsToggleStatus = new bool[itsEntryCount];
		for (int i = 0; i < itsEntryCount; i++)
		{
			itsToggleSwitcher[i] = itsWindowSizeToggle[i].GetComponent<UiToggleSwitcher>();
			itsToggleStatus[i] = false;
		}
		// Full-screen and Unknown have no fixed size, which is why this table is two shorter than
		// the toggle array.
		itsWindowSizeTable = new Vector2Int[(itsEntryCount - 2)];
		for (int i = 0; i < (itsEntryCount - 2); i++)
		{
			Transform theLabel = itsWindowSizeToggle[i].transform.Find("Label");
			// For example, "1280×720" splits into "1280" and "720", giving (1280, 720); a label
			// that does not hold two numbers makes int.Parse throw.
			string[] theXX = theLabel.GetComponent<TextProxy>().text.Split(theDivisorTable);
			int theX = int.Parse(theXX[0]);
			int theY = int.Parse(theXX[1]);
			itsWindowSizeTable[i] = new Vector2Int(theX, theY);
		}
		Transform theUnknownPos = itsWindowSizeToggle[itsEntryCount - 1].transform.Find("Label");
		itsUnknownText = theUnknownPos.GetComponent<TextProxy>();
		
		// The Unknown entry stays hidden but is drawn checked and locked, so it can show a size
		// but never be picked.
		itsWindowSizeToggle[itsEntryCount - 1].gameObject.SetActive(false);
		SetStatus(itsEntryCount - 1, true);
		SetInteractable(itsEntryCount - 1, false);
	}

	IEnumerator Start()
	{
		// Starts at -1 so the first poll always refreshes the toggles when the counter is 0 or
		// more.
		int theCheckCount = -1;

		// スクリーンマネージャにフィットスケールをセット
		ScreenManager.SetFitScale(itsFitScale);
		// Must run before SetOperationAvail below; if this switcher is missing, the plain Button
		// is driven directly.
		itsFitButtonSwitcher = itsFitWindowButton?.GetComponent<UiButtonSwitcher>();

		// ユーザ操作が可能か否かをセット
		SetOperationAvail(isSelfAvail);

		while (true)
		{
			// スクリーンマネージャのチェックカウンタ値を取得して、
			int theRefCount = ScreenManager.RefCheckCount();
			// チェックカウンタに変化があれば
			if (theCheckCount < theRefCount)
			{
				// 現在の画面サイズに相当するトグルを検査してセット
				SetToggles();
				// 最新化
				theCheckCount = theRefCount;
			}
			// フルスクリーンフラグに変化あれば
			else if(isFullScreen != ScreenManager.RefFullScreen())
			{
				// A switch into or out of full screen may not bump the counter, so it triggers its
				// own refresh.
				SetToggles();
			}
			// Polls once per frame for as long as the coroutine runs.
			yield return null;
		}
	}

	// 他のスクリプトからこのスクリプトのユーザ操作が可能か否かをセットしてもらう(UiActivatorで切り替える為)
	public void SetOperationAvail(bool theValue)
	{
		isOperationAvail = theValue;
		int i;
		// Skips the Unknown entry, which stays non-interactable; the current entry stays locked
		// even when operation is allowed.
		for(i = 0; i < (itsEntryCount - 1); i++)
		{
			SetInteractable(i, theValue && !itsToggleStatus[i]);
		}
		// The fit button is offered only while operation is allowed, the size is unknown, and the
		// window is not already fitted.
		bool theFlag = theValue && isUnknownSize && !ScreenManager.GetFitState();
		if (itsFitButtonSwitcher)
		{
			itsFitButtonSwitcher.SetInteractable(theFlag);
		}
		else if (itsFitWindowButton)
		{
			itsFitWindowButton.interactable = theFlag;
		}
	}

	// スクリーンマネージャの持っている画面サイズを参照して、トグルを検索する
	private void SetToggles()
	{
		Vector2Int theCurrentSize = ScreenManager.GetCurrentSize();
		isFullScreen = ScreenManager.RefFullScreen();
		int theRefEntry;
		// フルスクリーン状態
		if (isFullScreen)
		{
			// Full screen wins over any size match.
			theRefEntry = (itsEntryCount - 2);
		}
		else
		{
			// 不明
			theRefEntry = (itsEntryCount - 1);
			// The first table entry equal to the current size is chosen; with no match the Unknown
			// entry stays selected.
			for (int i = 0; i < (itsEntryCount - 2); i++)
			{
				// 既知サイズと比較して一致
				if (itsWindowSizeTable[i] == theCurrentSize)
				{
					// そのトグルが現在の項目
					theRefEntry = i;
					break;
				}
			}
		}
		// 選択したトグルを記録して、
		itsCurrentEntry = theRefEntry;
		// 現在のトグル状態を記録する
		
		//  選択したトグルはNotOn&noInteractable、その他トグルは On&Interactable
		for (int i = 0; i < (itsEntryCount - 1); i++)
		{
			// The selected entry is turned on and made non-interactable, so clicking it again
			// cannot re-trigger a resize.
			itsToggleStatus[i] = (i == itsCurrentEntry);
			SetStatus(i, itsToggleStatus[i]);
			SetInteractable(i, isOperationAvail && !itsToggleStatus[i]);
		}
		
		// 選択したトグルが Unknown
		if (itsCurrentEntry == itsEntryCount - 1)
		{
			// Unknown画面サイズ状態フラグを立てる
			if (!isUnknownSize)
			{
				isUnknownSize = true;
				itsWindowSizeToggle[itsEntryCount - 1].gameObject.SetActive(true);
			}
			// For an unmatched 1000×700 window this shows "1000×700*".
			itsUnknownText.text = theCurrentSize[0] + "×" + theCurrentSize[1] + "*";
			// 画面サイズフィット要選択
			bool theFlag = !ScreenManager.GetFitState();
			if (itsFitButtonSwitcher)
			{
				itsFitButtonSwitcher.SetInteractable(theFlag);
			}
			else if(itsFitWindowButton)
			{
				itsFitWindowButton.interactable = theFlag;
			}
		}
		// それ以外が選択中
		else
		{
			// Unknown画面サイズ状態をやめたらフラグを下ろす
			if (isUnknownSize)
			{
				isUnknownSize = false;
				itsUnknownText.text = "";
				itsWindowSizeToggle[itsEntryCount - 1].gameObject.SetActive(false);
			}
			// 画面サイズフィット非選択
			if (itsFitButtonSwitcher)
			{
				itsFitButtonSwitcher.SetInteractable(false);
			}
			else if (itsFitWindowButton)
			{
				itsFitWindowButton.interactable = false;
			}
		}
	}

	// ===== 以降はOnValueChangedから呼ばれるもの =====
	// 項目名トグルのOnValueChangedに登録されたメソッド (0〜(itsEntryCount - 2)、(itsEntryCount - 1)は
	// 画面サイズ不明状態の項目なので呼べないようにしておく)
	public void ResizeWindow(int theIndex)
	{
		// Reacts only when a different toggle is switched on while operation is allowed; switching
		// a toggle off does nothing here.
		if (isOperationAvail && itsWindowSizeToggle[theIndex].isOn && theIndex != itsCurrentEntry)
		{
			// Turns the clicked toggle back off at once; it is turned on again by SetToggles only
			// once ScreenManager reports the new size.
			SetStatus(theIndex, false);
			// エディターの場合
			if (Application.isEditor)
			{
				print("Resize Window " + itsCurrentEntry + " to " + theIndex);
			}
			// エディター外の場合
			else
			{
				// 既知の画面サイズリサイズ
				if (theIndex < (itsEntryCount - 2))
				{
					// Indexes at or beyond Length-1 (the Unknown entry) fall through both branches
					// and request nothing.
					ScreenManager.ResizeWindow(itsWindowSizeTable[theIndex]);
				}
				// フルスクリーン
				else if (theIndex == (itsEntryCount - 2))
				{
					ScreenManager.FullScreenWindow();
				}
			}
		}
	}
	// 画面サイズ最大化ボタンのOnValueChangedに登録されたメソッド
	public void FitWindow()
	{
		if (isOperationAvail)
		{
			if (Application.isEditor)
			{
				print("FitWindow");
			}
			else
			{
				ScreenManager.FitWindow();
			}
		}
	}
	// 画面サイズリセットボタンのOnValueChangedに登録されたメソッド
	public void ResetWindow()
	{
		if (isOperationAvail)
		{
			if (Application.isEditor)
			{
				print("ResetWindow");
			}
			else
			{
				ScreenManager.ResetWindow();
			}
		}
	}
	// ======
	// エントリ、トリガの有効化
	private void SetInteractable(int theIndex, bool theValue)
	{
		// Uses the UiToggleSwitcher when the toggle has one, otherwise sets the Toggle itself.
		if (itsToggleSwitcher[theIndex])
		{
			itsToggleSwitcher[theIndex].SetInteractable(theValue);
		}
		else
		{
			itsWindowSizeToggle[theIndex].interactable = theValue;
		}
	}
	// エントリ、トリガの選択状態セット
	private void SetStatus(int theIndex, bool theValue)
	{
		// The plain-Toggle path uses SetIsOnWithoutNotify so a programmatic change does not fire
		// OnValueChanged and call ResizeWindow again.
		if(itsToggleSwitcher[theIndex])
		{
			itsToggleSwitcher[theIndex].SetIsOn(theValue);
		}
		else
		{
			//  Toggleを選択…isOn = true
			//  Toggleの選択解除…isOn = false
			itsWindowSizeToggle[theIndex].SetIsOnWithoutNotify(theValue);
		}
	}
}
