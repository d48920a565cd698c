using UnityEngine;

/// <summary>
/// 背景レイヤー（星、雲）. フェードは DirectionObject.StartAlpha、表示の切り替えは SetActive.
/// </summary>
public class BackRoad : DirectionObject
{
	public void SetActive(bool isActive)
	{
		gameObject.SetActive(isActive);
	}
}
