/*
 * Routes the text property to a TextMeshProUGUI on the same object, fetched on first access and
 * then cached.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TextProxyTmp : TextProxy
{
	private TextMeshProUGUI itsTextComponent;

	protected override string GetText()
	{
		if (itsTextComponent == null)
		{
			itsTextComponent = GetComponent<TextMeshProUGUI>();
		}
		return itsTextComponent.text;
	}
	protected override void SetText(string theValue)
	{
		if (itsTextComponent == null)
		{
			itsTextComponent = GetComponent<TextMeshProUGUI>();
		}
		itsTextComponent.text = theValue;
	}
}
