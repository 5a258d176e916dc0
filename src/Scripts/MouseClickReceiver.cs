/*
 * Holds a cursor number and up to four callbacks that a dispatcher drives. SetDelegate stores the
 * callbacks, and each Receive method forwards its argument to the matching one, doing nothing when
 * that callback is null. The cursor number comes from the inspector or SetTargetType and is read
 * back through RefTargetType.
 */
using UnityEngine;

// マウス操作の受け取り (MouseClickDispatcherから呼ばれる)
public class MouseClickReceiver : MonoBehaviour
{
	[SerializeField]
	private int itsTargetType;      // ポインタが上にある時のカーソル番号

	// コールバック (引数はマウスボタン番号、InOutは入った時true)
	private System.Action<int> itsDownSignal;
	private System.Action<int> itsUpSignal;
	private System.Action<bool> itsInOutSignal;
	private System.Action<int> itsHoldSignal;

	// カーソル番号をセット
	public void SetTargetType(int theValue)
	{
		itsTargetType = theValue;
	}
	// カーソル番号を返す
	public int RefTargetType()
	{
		return itsTargetType;
	}

	// コールバックを登録 (不要なものはnull)
	public void SetDelegate(System.Action<int> theDownSignal, System.Action<int> theUpSignal, System.Action<bool> theInOutSignal, System.Action<int> theHoldSignal)
	{
		// Every call replaces all four callbacks, so passing null here drops one that was
		// registered before.
		itsDownSignal = theDownSignal;
		itsUpSignal = theUpSignal;
		itsInOutSignal = theInOutSignal;
		itsHoldSignal = theHoldSignal;
	}

	// ===== 以降はMouseClickDispatcherから呼ばれるもの =====
	public void ReceiveDown(int theButton)
	{
		// The null-conditional call lets a receiver ignore any event it registered no callback
		// for.
		itsDownSignal?.Invoke(theButton);
	}
	public void ReceiveUp(int theButton)
	{
		itsUpSignal?.Invoke(theButton);
	}
	public void ReceiveInOut(bool theDirection)
	{
		itsInOutSignal?.Invoke(theDirection);
	}
	public void ReceiveHold(int theButton)
	{
		itsHoldSignal?.Invoke(theButton);
	}
}
