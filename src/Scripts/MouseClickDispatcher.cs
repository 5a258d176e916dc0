/*
 * Each Update while active, finds the MouseClickReceiver on the top UI raycast hit and tells the
 * old and new receiver when the pointer leaves or enters. It forwards down, hold and up for mouse
 * buttons 0 to 2, and sets the cursor image from the receiver's target type, or 0 when there is
 * none. Turning it off sends a leave to the current receiver.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

// マウスポインタの下にあるMouseClickReceiverへマウス操作を配る
public class MouseClickDispatcher : MonoBehaviour
{
	[SerializeField]
	private Texture2D[] itsCursorTextures;  // カーソル画像 (カーソル番号順)
	[SerializeField]
	private Vector2 itsCursorHotspot;

	private bool isActive;                  // 配信中か否かのフラグ
	private MouseClickReceiver itsReceiver; // ポインタの下にあるレシーバ
	/// <summary>
	/// Starts at -1, which no type equals, so the first SetCursor always sets an image.
	/// </summary>
	private int itsCursorType = -1;         // 現在のカーソル番号
	private List<RaycastResult> itsRaycastResults = new List<RaycastResult>();

	// 配信の可不可
	public void SetActive(bool theValue)
	{
		isActive = theValue;
		if (!isActive)
		{
			ChangeReceiver(null);
		}
	}

	void Update()
	{
		if (!isActive)
		{
			return;
		}
		ChangeReceiver(FindReceiver());
		if (itsReceiver)
		{
			for (int i = 0; i < 3; i++)
			{
				if (Input.GetMouseButtonDown(i))
				{
					itsReceiver.ReceiveDown(i);
				}
				if (Input.GetMouseButton(i))
				{
					itsReceiver.ReceiveHold(i);
				}
				if (Input.GetMouseButtonUp(i))
				{
					itsReceiver.ReceiveUp(i);
				}
			}
		}
		SetCursor(itsReceiver ? itsReceiver.RefTargetType() : 0);
	}

	// ポインタの下にあるレシーバを探す
	private MouseClickReceiver FindReceiver()
	{
		PointerEventData thePointer = new PointerEventData(EventSystem.current);
		thePointer.position = Input.mousePosition;
		itsRaycastResults.Clear();
		EventSystem.current.RaycastAll(thePointer, itsRaycastResults);
		if (0 < itsRaycastResults.Count)
		{
			// Only the topmost hit is checked, and only its own object, so a receiver behind
			// another UI element or on a parent is not found.
			return itsRaycastResults[0].gameObject.GetComponent<MouseClickReceiver>();
		}
		return null;
	}

	// レシーバが変わったら出入りを通知
	private void ChangeReceiver(MouseClickReceiver theReceiver)
	{
		if (theReceiver != itsReceiver)
		{
			if (itsReceiver)
			{
				itsReceiver.ReceiveInOut(false);
			}
			itsReceiver = theReceiver;
			if (itsReceiver)
			{
				itsReceiver.ReceiveInOut(true);
			}
		}
	}

	// カーソル番号が変わったらカーソル画像を変更
	private void SetCursor(int theType)
	{
		if (theType != itsCursorType)
		{
			itsCursorType = theType;
			// The type indexes itsCursorTextures, so every target type must be below that array's
			// length.
			Cursor.SetCursor(itsCursorTextures[theType], itsCursorHotspot, CursorMode.Auto);
		}
	}
}
