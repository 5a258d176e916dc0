/*
 * Each camera carrying this component registers in a static table and sets its viewport to a
 * centred rectangle with the base proportions, using bars at the sides or at the top and bottom.
 * ScreenManager empties the table in its Awake and pushes the new scale to every entry after a
 * resize. A serialized base rectangle other than the full screen is placed inside that centred
 * area.
 */
using UnityEngine;

// 各カメラのビューポートを解像度に合わせて変更する
public class ScreenManagerCamera : MonoBehaviour
{
	// ScreenManagerCameraの管理テーブル
	private static ScreenManagerCamera[] itsInstances = new ScreenManagerCamera[10];
	// 管理中のScreenManagerCameraの数
	private static int itsInstanceCount = 0;

	private Camera itsCamera;			// 自身の持つカメラコンポーネント
	private Rect itsCameraRect;			// ビューポート
	private Rect itsBaseRect;			// 作成基準のビューポート
	private float itsAspectScale;		// アスペクトスケール

	void Awake()
	{
		// カメラを取得
		itsCamera = GetComponent<Camera>();
		// カメラRectをAspectチェック用に記憶
		itsCameraRect = itsCamera.rect;
		// 画面基準Rectを記憶
		itsBaseRect = itsCameraRect;
	}

	void Start()
	{
		// Registering in Start lets ScreenManager.Awake clear the table first for objects loaded
		// together; the table holds ten entries.
		itsInstances[itsInstanceCount] = this;
		itsInstanceCount++;
		itsAspectScale = ScreenManager.GetAspectScale();
		ChangeAspect(itsAspectScale);
	}

	// 画面基準Rectを変更
	public void ChangeRect(Rect theValue)
	{
		itsBaseRect = theValue;
		ChangeAspect(itsAspectScale);
	}

	// 登録済み全カメラのRect変更(ScreenManagerから呼ばれる)
	public static void ChangeAllAspect(float theScale)
	{
		if (0 < itsInstanceCount)
		{
			for (int i = 0; i < itsInstanceCount; i++)
			{
				// Unity's null check skips cameras that have been destroyed.
				if (itsInstances[i])
				{
					itsInstances[i].ChangeAspect(theScale);
				}
			}
		}
	}

	// カメラのRectを変更する
	private void ChangeAspect(float theScale)
	{
		itsAspectScale = theScale;
		// 画面比率が作成基準と同じ場合カメラ画面基準Rectをそのまま適用
		if (itsAspectScale == 1)
		{
			itsCameraRect = itsBaseRect;
		}
		else
		{
			// 画面比率が横広の時
			if (1 < itsAspectScale)
			{
				// 縦幅100%にして、横幅を画面比率から算出、位置は中心になるようにスライド
				itsCameraRect.y = 0;
				itsCameraRect.height = 1;
				// Scale 1.5 gives width 0.667 and x 0.167, centring the image with bars at the
				// sides.
				itsCameraRect.width = 1 / itsAspectScale;
				itsCameraRect.x = (1 - itsCameraRect.width) / 2;
			}
			// 画面比率が縦長の時
			else
			{
				// 横幅100%にして、縦幅を画面比率から算出、位置は中心になるようにスライド
				itsCameraRect.x = 0;
				itsCameraRect.width = 1;
				// Scale 0.75 gives height 0.75 and y 0.125.
				itsCameraRect.height = itsAspectScale;
				itsCameraRect.y = (1 - itsCameraRect.height) / 2;
			}
			// 引数のRectが{0, 0, 1, 1}以外なら、座標が示す部分に縮小再配置する
			if (itsBaseRect != (new Rect(0, 0, 1, 1)))
			{
				// 自身のRect全体の中で、引数Rectの座標が示す位置
				itsCameraRect.x += itsBaseRect.x * itsCameraRect.width;
				itsCameraRect.y += itsBaseRect.y * itsCameraRect.height;
				// 引数Rectのサイズの大きさに縮小再配置
				itsCameraRect.width *= itsBaseRect.width;
				itsCameraRect.height *= itsBaseRect.height;
			}

		}
		itsCamera.rect = itsCameraRect;
	}

	// カメラテーブルをリセット
	public static void ResetCameras()
	{
		if (0 < itsInstanceCount)
		{
			for (int i = 0; i < itsInstanceCount; i++)
			{
				itsInstances[i] = null;
			}
			itsInstanceCount = 0;
		}
	}
}
