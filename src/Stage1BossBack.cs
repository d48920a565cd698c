/*
 * Makes the boss backdrop and floor visible, then fades both in from transparent through
 * DirectionObject.
 */
using UnityEngine;

/// <summary>
/// ステージ1のボス戦背景. StartBossBack で背景と床をフェードインし、HideFloor で床だけ消す（覚醒時）.
/// </summary>
public class Stage1BossBack : MonoBehaviour
{
	public DirectionObject m_back;		//ボス戦背景
	public DirectionObject m_floor;		//床

	public void StartBossBack()
	{
		gameObject.SetActive(true);
		m_back.gameObject.SetActive(true);
		m_floor.gameObject.SetActive(true);
		// Both alphas are forced to 0 first, so the fade always starts from transparent, even if
		// the objects were already showing.
		m_back.SetAlpha(0f);
		m_floor.SetAlpha(0f);
		m_back.StartAlpha(true, 0.01f);
		m_floor.StartAlpha(true, 0.01f);
	}

	public void HideFloor()
	{
		m_floor.StartAlpha(false, 0.01f);
	}
}
