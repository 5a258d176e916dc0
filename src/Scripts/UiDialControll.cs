/*
 * Runs a rotary dial with up and down buttons that changes an integer between 0 and a set range
 * while a button is held. The first press steps by 1. Later steps come at shorter and shorter
 * intervals until the dial moves smoothly at a fixed rate per second. A pointer is rotated to
 * match the value, and the scene is told through callbacks when moving starts, when the rounded
 * value changes, and when the hold ends. SetDelegate must be called before any button is held,
 * because these callbacks are invoked without null checks.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiDialControll : MonoBehaviour
{
	/// <summary>
	/// Upper bound of the value; must be non-zero, because the pointer angle divides by it.
	/// </summary>
	[SerializeField]
	private int itsRange;
	/// <summary>
	/// Units per second once the dial moves smoothly; also sets when the stepping phase ends.
	/// </summary>
	[SerializeField]
	private float itsSpeed;

	[SerializeField]
	private GameObject itsUpButton;
	[SerializeField]
	private GameObject itsDownButton;
	[SerializeField]
	private Transform itsPointer;
	[SerializeField]
	private bool isSelfActive;

	// コールバック
	private System.Action itsStartSignal;
	private System.Action itsStopSignal;
	private System.Action<int> itsValueSignal;

	// パーツ
	private Image itsImageU;
	private Image itsImageD;
	private MouseClickReceiver itsMouseReceiverU;
	private MouseClickReceiver itsMouseReceiverD;

	// 数値
	private int itsValueD;			// 決まった数値
	private float itsValueA;		// 動く途中の数値
	private float itsValueMin;		// 数値の下限
	/// <summary>
	/// -1 marks "not yet set", so SetValue called before Awake still picks up the range.
	/// </summary>
	private float itsValueMax = -1;	// 数値の上限
	private float itsStartTime;		// 動き始めた時間
	private float itsWaitTime;		// 移動速度調整用
	/// <summary>
	/// Frame of the last hold callback; LateUpdate treats a frame without one as a release.
	/// </summary>
	private int itsButtonFrame;		// ボタンが押されたフレーム数

	// 制御
	private int itsMoveCount;		// 目的値までの移動回数
	private bool itsMovingFlag;		// 現在動いている最中か
	private bool itsActiveFlag;		// 操作可能か

	void Awake()
	{
		itsValueMax = itsRange;
		// ユーザ操作設定
		SetActive(isSelfActive);
	}

	void Start()
	{
		itsImageU = itsUpButton.GetComponent<Image>();
		itsImageD = itsDownButton.GetComponent<Image>();
		itsMouseReceiverU = itsUpButton.GetComponent<MouseClickReceiver>();
		itsMouseReceiverD = itsDownButton.GetComponent<MouseClickReceiver>();
		itsMouseReceiverU.SetDelegate(null, null, UpButtonInOut, UpButtonHold);
		itsMouseReceiverD.SetDelegate(null, null, DownButtonInOut, DownButtonHold);
	}

	void LateUpdate()
	{
		// 調整中増減が止まったら
		if (itsMovingFlag && itsButtonFrame < Time.frameCount)
		{
			itsValueA = itsValueD;
			itsMovingFlag = false;
			itsStopSignal();
		}
	}

	// シーン側から最大、最小を動かした時と、数値決定を受け取るコールバックを登録
	public void SetDelegate(System.Action theStartSignal, System.Action theStopSignal, System.Action<int> theValueSignal)
	{
		itsStartSignal = theStartSignal;
		itsStopSignal = theStopSignal;
		itsValueSignal = theValueSignal;
	}
	// ユーザ操作の可不可
	public void SetActive(bool theValue)
	{
		itsActiveFlag = theValue;
		itsUpButton.SetActive(itsActiveFlag);
		itsDownButton.SetActive(itsActiveFlag);
	}
	// 数値をセットする
	public void SetValue(int theValue)
	{
		itsValueD = theValue;
		itsValueA = itsValueD;
		if (itsValueMax < 0)
		{
			itsValueMax = itsRange;
		}
		// 0 puts the pointer at 150°, itsValueMax at -150°, and half the range at 0°.
		itsPointerEuler.z = 150 - (itsValueA * 300 / itsValueMax);
		itsPointer.localEulerAngles = itsPointerEuler;
	}
	// 現在の数値を返す
	public int GetValue()
	{
		return itsValueD;
	}

	// 上キー押下状態
	private void UpButtonHold(int theButton)
	{
		// The sum is capped at itsValueMax, so fast movement cannot overshoot the range.
		if (itsActiveFlag && itsValueA < itsValueMax)
		{
			itsValueA = Mathf.Min((itsValueA + MakeMoveDelta()), itsValueMax);
			SetPointer();
		}
		itsButtonFrame = Time.frameCount;
	}
	// 下キー押下状態
	private void DownButtonHold(int theButton)
	{
		if (itsActiveFlag && itsValueMin < itsValueA)
		{
			itsValueA = Mathf.Max(itsValueA - MakeMoveDelta(), itsValueMin);
			SetPointer();
		}
		itsButtonFrame = Time.frameCount;
	}

	// 増減処理間隔制御
	private float MakeMoveDelta()
	{
		float theDelta;
		float theTime = Time.time;
		// 調整作業中
		if (itsMovingFlag)
		{
			// 繰り返し処理中
			if (0 < itsMoveCount)
			{
				// 待ち時間を超えていたら
				if (itsWaitTime <= theTime)
				{
					itsMoveCount++;
					// Step intervals shrink as 0.2/count: with speed 10, the second step comes
					// 0.1s after the previous one, and on the third the interval 0.067 drops below
					// 1/10, so movement turns continuous.
					float theInterval = (0.2f / itsMoveCount);
					// speedの指定間隔よりも短い場合
					if (theInterval < (1 / itsSpeed))
					{
						theDelta = itsSpeed * Time.deltaTime;
						itsMoveCount = 0;
					}
					else
					{
						itsWaitTime = Time.time + theInterval;
						theDelta = 1;
					}
				}
				else
				{
					// Held between steps, nothing moves until the wait time passes.
					theDelta = 0;
				}
			}
			else
			{
				theDelta = itsSpeed * Time.deltaTime;
			}
		}
		else
		{
			// The first press always moves exactly 1 and starts a 0.2s wait before the next step.
			theDelta = 1;
			itsMoveCount = 1;
			itsMovingFlag = true;
			itsStartTime = theTime;
			itsWaitTime = itsStartTime + 0.2f;
			itsStartSignal();
		}
		return theDelta;
	}

	// ポインタの調整
	private void SetPointer()
	{
		// ポインタ回転
		itsPointerEuler.z = 150 - (itsValueA * 300 / itsValueMax);
		itsPointer.localEulerAngles = itsPointerEuler;
		// The callback fires only when the rounded value changes, for example going from 2.4 to
		// 2.6 reports 3.
		int theValue = Mathf.RoundToInt(itsValueA);
		// 小数整数化した数値が記録されたものと異なったら
		if (theValue != itsValueD)
		{
			// 数値を記録
			itsValueD = theValue;
			// シーンにコールバック
			itsValueSignal(itsValueD);
		}
	}

	// ボタンがマウスポインタの上にある時、反応させる見た目用
	private void UpButtonInOut(bool theDirection)
	{
		itsImageU.enabled = theDirection;
	}
	// ボタンがマウスポインタの上にある時、反応させる見た目用
	private void DownButtonInOut(bool theDirection)
	{
		itsImageD.enabled = theDirection;
	}
	// ポインタ角度はここ経由で指定する
	private Vector3 itsPointerEuler = Vector3.zero;
}
