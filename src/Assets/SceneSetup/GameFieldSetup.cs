/*
 * Builds a 3x3 board by keeping the GameFrame child as cell 0 and cloning it eight times into the
 * same parent, naming the cells GameFrame0 to GameFrame8, the names GameRule.Start looks up.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameFieldSetup : MonoBehaviour {
    private void Awake() {

        Transform theBoardField = transform;
        // テンプレート生成レコード"GameFrame"を探す
        GameObject theSource = theBoardField.Find("GameFrame").gameObject;
        string theName = theSource.name;
        // 生成レコード"GameFrame"のスプライトを設定
        theSource.GetComponent<Image>().sprite = GameSpriteProvider.GetGameFrame();
        // 生成レコード"GameFrame"を"GameFrame0"に変更
        theSource.name = theName + 0;

        // 9つの要素を配置
        for (int i = 1; i < 9; ++i) {
            GameObject theCopy = Instantiate(theSource, theBoardField);
            theCopy.name = theName + i.ToString("D1");
            // Column is i % 3 - 1 and row is 1 - i / 3, so i = 5 gives (156, 0) and i = 8 gives
            // (156, -156); cell 0 keeps the template's own position.
            theCopy.transform.localPosition = new Vector3((i % 3 - 1) * 156, (1 - i / 3) * 156, 0);
            // Aspectは156px点とする
            //  <bottom left> -156, -156
            //  <upper  left> -156,  156
            //  <bottom right> 156, -156
        }
        Destroy(this);  // 実行後消えます
    }
}
