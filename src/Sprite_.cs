using UnityEngine;

/// <summary>
/// 画像アトラスの一部を切り出して表示するスプライト(UnityEngine.Sprite と名前がぶつかるので末尾に _)。
/// 切り出し範囲はピクセル単位で、左端 m_topLeftX から幅 m_sizeX。
/// 表示の大きさは 100 ピクセル = 1 ユニットで、幅を変えると左端を基準に横へ伸び縮みする
/// (BossHP の 712 ピクセルのバーは 7.12 ユニット)。
/// </summary>
public class Sprite_ : MonoBehaviour {

	private const float PIXEL_PER_UNIT = 100f;

	public float m_topLeftX = 0f;
	public float m_sizeX = 0f;

	private Vector3 m_scale;

	/// <summary>
	/// 幅をピクセルで指定。0 で見えなくなる。
	/// </summary>
	public void SetSpriteSizeX(float sizeX){
		m_sizeX = sizeX;
		m_scale = transform.localScale;
		m_scale.x = m_sizeX / PIXEL_PER_UNIT;
		transform.localScale = m_scale;
	}

	/// <summary>
	/// 切り出し範囲の左端をピクセルで指定(数字の絵の切り替えなど)。大きさは変わらない。
	/// </summary>
	public void SetSpriteTopLeftX(float topLeftX){
		m_topLeftX = topLeftX;
	}
}
