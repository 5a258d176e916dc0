/*
 * Keeps a Toggle's interactable state and a MouseClickReceiver's cursor type in step, and sets the
 * on state without raising events.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiToggleSwitcher : MonoBehaviour
{
	[SerializeField]
	private int itsOnCursor;
	[SerializeField]
	private int itsOffCursor;

	private Toggle itsToggle;
	private MouseClickReceiver itsMouseClickReceiver;

	void Awake()
	{
		if (!itsToggle)
		{
			Setup();
			if (itsMouseClickReceiver)
			{
				itsMouseClickReceiver.SetTargetType(itsToggle.interactable ? itsOnCursor : itsOffCursor);
			}
		}
	}

	public void SetInteractable(bool theValue)
	{
		if (!itsToggle)
		{
			Setup();
		}
		itsToggle.interactable = theValue;
		if(itsMouseClickReceiver)
		{
			itsMouseClickReceiver.SetTargetType(theValue ? itsOnCursor : itsOffCursor);
		}
	}
	public void SetIsOn(bool theValue)
	{
		if (!itsToggle)
		{
			Setup();
		}
		// Calling SetIsOnWithoutNotify leaves the toggle's onValueChanged listeners uncalled.
		itsToggle.SetIsOnWithoutNotify(theValue);
	}

	public bool RefIsOn()
	{
		// Reads the cached Toggle, so Setup must have run through Awake or another method first.
		return itsToggle.isOn;
	}

	public void Setup()
	{
		itsToggle = GetComponent<Toggle>();
		itsMouseClickReceiver = transform.GetComponent<MouseClickReceiver>();
		if(!itsMouseClickReceiver)
		{
			// When the toggle itself has no receiver, the one on its child named "Background" is
			// used.
			itsMouseClickReceiver = transform.Find("Background").GetComponent<MouseClickReceiver>();
		}
	}
}
