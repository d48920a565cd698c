using UnityEngine;

/// <summary>
/// 크레디트 배경. StartCreditBack으로 나타나서 페이드 인된다.
/// </summary>
public class CreditBack : DirectionObject
{
	public void StartCreditBack()
	{
		gameObject.SetActive(true);
		SetAlpha(0f);
		StartAlpha(true, 0.01f);
	}
}
