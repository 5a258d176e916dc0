/*
 * Base text accessor with empty defaults that subclasses route to a concrete text component.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextProxy : MonoBehaviour
{
	public string text
	{
		get { return GetText(); }
		set { SetText(value); }
	}
	protected virtual string GetText()
	{
		return "";
	}
	protected virtual void SetText(string theValue)
	{
	}
}
