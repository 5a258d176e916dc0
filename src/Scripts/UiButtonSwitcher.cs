/*
 * Keeps a Button's interactable state and the cursor type of a MouseClickReceiver on the same
 * object in step: the on cursor when interactable, the off cursor when not.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiButtonSwitcher : MonoBehaviour
{
	[SerializeField]
	private int itsOnCursor;
	[SerializeField]
	private int itsOffCursor;

	private Button itsButton;
	private MouseClickReceiver itsMouseClickReceiver;

	void Awake()
	{
		if (!itsButton)
		{
			Setup();
			if (itsMouseClickReceiver)
			{
				itsMouseClickReceiver.SetTargetType(itsButton.interactable ? itsOnCursor : itsOffCursor);
			}
		}
	}

	public void SetInteractable(bool theValue)
	{
		// Components are fetched on demand so this works before Awake; Awake then skips, since the
		// cursor has already been set here.
		if (!itsButton)
		{
			Setup();
		}
		itsButton.interactable = theValue;
		if (itsMouseClickReceiver)
		{
			itsMouseClickReceiver.SetTargetType(theValue ? itsOnCursor : itsOffCursor);
		}
	}

	public void Setup()
	{
		itsButton = GetComponent<Button>();
		itsMouseClickReceiver = GetComponent<MouseClickReceiver>();
	}
}
