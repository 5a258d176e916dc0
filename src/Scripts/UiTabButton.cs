/*
 * Makes a row of tab buttons act as one choice: the selected tab's button is disabled, and the
 * scene callback is given the new index on each change.
 */
using UnityEngine;

public class UiTabButton : MonoBehaviour
{
	[SerializeField]
	private UiButtonSwitcher[] itsTabButton;
	[SerializeField]
	private int itsInitTab;

	private int itsCurrentTab;
	private int itsTabCount;

	// シーン側PageへのコールバックとしてActivatorのSetActiveをもらう
	private System.Action<int> itsSelectSignal;

	void Awake()
	{
		itsTabCount = itsTabButton.Length;
		itsCurrentTab = itsInitTab;
	}
	void Start()
	{
		for (int i = 0; i < itsTabCount; i++)
		{
			// The current tab cannot be clicked again.
			itsTabButton[i].SetInteractable((i != itsCurrentTab));
		}
	}

	// タブボタンのOnClickに登録される
	public void TabClick(int theTab)
	{
		if(theTab != itsCurrentTab)
		{
			itsTabButton[itsCurrentTab].SetInteractable(true);
			itsTabButton[theTab].SetInteractable(false);
			itsCurrentTab = theTab;
			// ActivatorのSetActiveでPageを切り替え
			itsSelectSignal(itsCurrentTab);
		}
	}
	
	public void SetDelegate(System.Action<int> theSelectSignal)
	{
		itsSelectSignal = theSelectSignal;
		// Invoked at once so the scene shows the page for the initial tab.
		itsSelectSignal(itsCurrentTab);
	}
}
