/*
UIの属性として「Raycast Target」がありますが、
そのターゲットを子単位または孫の単位で細かく設定したいとなったとき、
手動でだと設定する項目が一つ一つ確認しないといけないのでやってられません。

それを解決するスクリプトでCanvasRaycastFilterを使用しています。
*/
using UnityEngine;
 
/// <summary>
/// Returns false for every screen point, so Unity's UI raycast rejects the graphics on this object
/// and on its children.
/// </summary>
public class CanvasRaycastFilter : MonoBehaviour, ICanvasRaycastFilter {
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) {
        return false;
    }
}
