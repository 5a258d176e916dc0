/*
 * Watches the window size from a coroutine and keeps every registered ScreenManagerCamera's
 * viewport in the proportions of the serialized base size, while this object's own camera draws
 * the surrounding frame. Awake fills the shared static state: the base size, a unit size (the base
 * reduced by its greatest common divisor) and the ratio of current to base aspect. The static
 * helpers switch between windowed and fullscreen and snap sizes to whole multiples of that unit,
 * so Awake must run before any of them. Once a resize has settled for 0.5 s, a counter is bumped
 * and one registered scene callback is invoked.
 */
using System.Collections;
using UnityEngine;

// 画面サイズ制御管理クラス
public class ScreenManager : MonoBehaviour
{
	[SerializeField]
	private Vector2Int itsStandardSize;		// 作成基準となる画面サイズ

	/// <summary>
	/// Current aspect divided by base aspect: above 1 the window is wider than the base, below 1
	/// taller, exactly 1 when the proportions match.
	/// </summary>
	private static float itsAspectScale = 0;	// アスペクトスケール
	/// <summary>
	/// Incremented once per settled resize so UI code can compare it with a stored value.
	/// </summary>
	private static int itsCheckCount = 0;		// サイズ変更通知カウンタ

	private static int itsBaseWidth;			// 画面幅(基準)
	private static int itsBaseHeight;			// 画面高さ(基準)
	/// <summary>
	/// Smallest whole size with the base proportions, and the step that fit sizes are rounded to.
	/// </summary>
	private static int itsUnitWidth;			// 画面幅単位
	private static int itsUnitHeight;			// 画面高さ単位
	private static int itsCurrentWidth;			// 現在の画面幅
	private static int itsCurrentHeight;		// 現在の画面高さ
	private static int itsFitScale = 1;			// フィットさせる場合のスケール倍率
	/// <summary>
	/// Set when this class requests fullscreen, so the loop requests it only once per entry into
	/// fullscreen.
	/// </summary>
	private static bool itsFullscreenFlag = false;	// フルスクリーンモードフラグ
	private static Resolution itsScreenResolution;  // 画面解像度(縦＋横サイズ、リフレッシュレート)

	private static System.Action itsUpdateSignal = null;		// シーン側更新通知デリゲート
	private Camera itsCamera;				// 自身の持つカメラコンポーネント
	private float itsCurrentAspect;			// 現在のアスペクト比
	private float itsBaseAspect;			// 作成基準のアスペクト比

	void Awake()
	{
		// 自身がCameraを持っていたら取得
		itsCamera = GetComponent<Camera>();
		// 作成基準の画面サイズ
		itsBaseWidth = itsStandardSize.x;
		itsBaseHeight = itsStandardSize.y;
		// The factor 90 appears in both aspects and cancels in their ratio; e.g. base 1280x720
		// gives 160, and a 1920x720 window gives 240, a scale of 1.5.
		itsBaseAspect = 90f * itsBaseWidth / itsBaseHeight;
		// 作成基準単位からGCMを算出し、画面サイズの単位を確定
		int theGCM = GCM(itsBaseHeight, itsBaseWidth);
		itsUnitWidth = itsBaseWidth / theGCM;
		itsUnitHeight = itsBaseHeight / theGCM;
		// 画面サイズ初期設定
		itsCurrentWidth = itsStandardSize.x;
		itsCurrentHeight = itsStandardSize.y;
		// 画面解像度の設定
		itsScreenResolution = Screen.currentResolution;
		// アスペクト比セットアップ
		SetupAspect();
		// カメラテーブルのリセット
		ScreenManagerCamera.ResetCameras();
	}

	IEnumerator Start()
	{
		// チェック間隔初期値
		float theCheckInterval = 0.1f;
		// チェック終了時刻を無限に設定…サイズ変更なし
		float theCheckTime = float.PositiveInfinity;

		// 自身のカメラの深度を明示的に減らす
		if (itsCamera && Camera.main.depth <= itsCamera.depth)
		{
			itsCamera.depth = Camera.main.depth - 1;
			if (Application.isEditor)
			{
				print("ScreenManager: Depth adjusted.");
			}
		}

		// 起動時の不正を検知
		if (Screen.width < itsBaseWidth / 2 || Screen.height < itsBaseHeight / 2)
		{
			ResetWindow();
		}

		// Fullscreen entry is checked before size changes, so its new size is picked up on the
		// next tick. Each size change polls every 0.05 s and pushes the timeout 0.5 s ahead, so
		// the callback fires only after the size stops changing.
		while (true)
		{
			// フルスクリーン移行検知
			if (Screen.fullScreen && !itsFullscreenFlag)
			{
				FullScreenWindow();
			}
			// 画面サイズを比較して変更を検知
			else if (itsCurrentWidth != Screen.width || itsCurrentHeight != Screen.height)
			{
				itsCurrentWidth = Screen.width;
				itsCurrentHeight = Screen.height;
				// アスペクト比セットアップ
				SetupAspect();
				// カメラへアスペクトを反映
				ScreenManagerCamera.ChangeAllAspect(itsAspectScale);
				// 0.5秒間はチェック間隔0.05秒に変更
				theCheckInterval = 0.05f;
				theCheckTime = Time.time + 0.5f;
			}
			// 0.5秒経過したら更新通知してチェック間隔を戻す
			else if (theCheckTime < Time.time)
			{
				itsCheckCount++;
				theCheckInterval = 0.1f;
				theCheckTime = float.PositiveInfinity;
				// シーン側更新通知
				itsUpdateSignal?.Invoke();
			}
			// Kept current for FullScreenWindow, which sizes fullscreen from it.
			itsScreenResolution = Screen.currentResolution;
			yield return new WaitForSeconds(theCheckInterval);
		}
	}

	// アスペクト比をセット、枠表示非表示の切り替え
	private void SetupAspect()
	{
		// 現在のアスペクト比
		itsCurrentAspect = 90f * itsCurrentWidth / itsCurrentHeight;
		// 現在アスペクト比 / 基準アスペクト比
		itsAspectScale = itsCurrentAspect / itsBaseAspect;
		// 比率が1の時は枠表示せず
		if (itsAspectScale == 1)
		{
			// The exact comparison means the frame camera is hidden only when the proportions
			// match exactly.
			if (itsCamera)
			{
				itsCamera.enabled = false;
			}
		}
		else
		{
			if (itsCamera)
			{
				itsCamera.enabled = true;
			}
		}
	}

	// チェックカウンタを返す (UI側リセット処理用)
	public static int RefCheckCount()
	{
		return itsCheckCount;
	}
	// スケールを返す (カメラをリサイズする時用)
	public static float GetAspectScale()
	{
		return itsAspectScale;
	}
	// 現在の画面サイズを返す (ウィンドウサイズ連動用)
	public static Vector2Int GetCurrentSize()
	{
		return new Vector2Int(itsCurrentWidth, itsCurrentHeight);
	}
	// フルスクリーンフラグを返す (フルスクリーン表示の連動用)
	public static bool RefFullScreen()
	{
		return Screen.fullScreen;
	}

	// ウィンドウをフルスクリーンにする (フレームが消えているので注意)
	public static void FullScreenWindow()
	{
		FullScreenWindow(itsFitScale);
	}
	public static void FullScreenWindow(int theFitScale)
	{
		// フルスクリーン時をフィットさせる
		if (theFitScale == -1)
		{
			// -1 takes the whole screen resolution, 0 takes the base size, and any other value
			// snaps to the unit grid.
			Screen.SetResolution(itsScreenResolution.width, itsScreenResolution.height, true);
			itsFullscreenFlag = true;
		}
		// ウィンドウモード時と同じサイズでフルスクリーン表示
		else if (theFitScale == 0)
		{
			Screen.SetResolution(itsBaseWidth, itsBaseHeight, true);
			itsFullscreenFlag = true;
		}
		// ウィンドウモード時をフィットさせてフルスクリーン表示
		else
		{
			// Width and height are snapped separately, e.g. 1920x1080 with unit 16x9 and fit scale
			// 7 gives 119 units, or 1904x1071; a screen with other proportions gives a size that
			// no longer matches the unit's.
			int theWRatio = (itsScreenResolution.width / itsUnitWidth) / theFitScale * theFitScale;
			int theHRatio = (itsScreenResolution.height / itsUnitHeight) / theFitScale * theFitScale;
			Screen.SetResolution(itsUnitWidth * theWRatio, itsUnitHeight * theHRatio, true);
			itsFullscreenFlag = true;
		}
	}
	// 指定サイズのウィンドウモードにする (フレームが復活)
	public static void ResizeWindow(Vector2Int theValue)
	{
		Screen.SetResolution(theValue.x, theValue.y, false);
		itsFullscreenFlag = false;
	}
	// リセット (ウィンドウモードの初期状態にする)
	public static void ResetWindow()
	{
		Screen.SetResolution(itsBaseWidth, itsBaseHeight, false);
		itsFullscreenFlag = false;
	}
	// 最大のウィンドウモードにする
	public static void FitWindow()
	{
		FitWindow(itsFitScale);
	}
	public static void FitWindow(int theFitScale)
	{
		// 実行必要あり
		if (itsAspectScale != 1 || 1 < theFitScale)
		{
			int theRatio;
			// The tighter side decides, e.g. 1920x720 with a 16x9 unit is wider, so 720/9 = 80
			// units, giving 1280x720 and keeping the current fullscreen state.
			if (1 < itsAspectScale)
			{
				theRatio = itsCurrentHeight / itsUnitHeight;
			}
			else
			{
				theRatio = itsCurrentWidth / itsUnitWidth;
			}
			// フィットさせる
			theRatio = (theRatio / theFitScale) * theFitScale;
			Screen.SetResolution(itsUnitWidth * theRatio, itsUnitHeight * theRatio, Screen.fullScreen);
		}
	}
	// ウィンドウサイズがフィットしているか否かを返す
	public static bool GetFitState()
	{
		return GetFitState(itsFitScale);
	}
	public static bool GetFitState(int theFitScale)
	{
		bool theValue = true;

		// 比率が1じゃない = 単位同士が正確に重なっていないのでフィットしていない
		if (itsAspectScale != 1)
		{
			theValue = false;
		}
		// フィットスケールが1以上
		else if (1 < theFitScale)
		{
			if (0 < (itsCurrentWidth % theFitScale) || 0 < (itsCurrentHeight % theFitScale))
			{
				theValue = false;
			}
		}
		return theValue;
	}
	
	// 最大公約数を算出
	private static int GCM(int theValue1, int theValue2)
	{
		// Euclid's method: the swap keeps theValue1 the smaller, and each call recurses on the
		// remainder until it is zero.
		int theValue = 0;
		// 大小が逆なら入れ替える
		if (theValue2 < theValue1)
		{
			int theBuffer = theValue1;
			theValue1 = theValue2;
			theValue2 = theBuffer;
		}

		// 余りを計算
		int theAmari = theValue2 % theValue1;
		// 余りが0を超える
		if (0 < theAmari)
		{
			// 再帰呼び出し
			theValue = GCM(theAmari, theValue1);
		}
		else
		{
			theValue = theValue1;
		}
		return theValue;
	}

	// 画面スナップのスケール倍率を設定
	public static void SetFitScale(int theValue)
	{
		// Becomes the default for FullScreenWindow, FitWindow and GetFitState.
		itsFitScale = theValue;
	}

	// シーン側サイズ変更通知処理デリゲートを登録
	public static void SetUpdateDelegate(System.Action theUpdateSignal)
	{
		// Only one callback is held; registering replaces the previous one.
		itsUpdateSignal = theUpdateSignal;
	}

	void OnDestroy()
	{
		// The static delegate would otherwise keep the scene's callback after this instance is
		// gone.
		itsUpdateSignal = null;
	}
}
