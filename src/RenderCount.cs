using UnityEngine;

/// <summary>
/// 描画順の目印として UI の部品に付けるだけのコンポーネント(GrazeUI が取得する)。中身はない。
/// </summary>
public class RenderCount : MonoBehaviour {
}
