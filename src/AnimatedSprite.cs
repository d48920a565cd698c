/*
 * Drives a strip animation on the Sprite_ attached to the same object. StartAni records the
 * sprite's starting left edge and launches a coroutine, which counts only unpaused frames and
 * moves that edge to the next cell every m_frameWait frames. The offset is always measured from
 * the saved start, so the sprite never drifts.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 横に並んだコマを順に切り替えるアニメーション。同じオブジェクトの Sprite_ の切り出し左端を
/// m_frameWait フレームごとに m_cellWidth ずつずらし、m_frameCount コマで最初に戻る(ループ)。
/// ポーズ中は止まる。
/// </summary>
public class AnimatedSprite : BaseObject {

	public int m_frameCount = 1;		//コマ数
	public int m_frameWait = 4;			//1コマのフレーム数
	public float m_cellWidth = 0f;		//1コマの幅(ピクセル)

	private Sprite_ m_sprite;
	private float m_startTopLeftX;
	private int m_nowCell = 0;
	private int m_waitFrame = 0;

	public void StartAni(){
		// A second call while the animation is running is ignored, so it does not restart at cell
		// 0 and does not start a second coroutine.
		if(isStart) return;

		m_sprite = GetComponent<Sprite_>();
		// Every cell offset is added to this saved edge, not to the current one, so wrapping back
		// to cell 0 lands exactly on the first cell.
		m_startTopLeftX = m_sprite.m_topLeftX;
		m_nowCell = 0;
		m_waitFrame = 0;
		isStart = true;
		StartCoroutine(ProcessAni());
	}

	IEnumerator ProcessAni(){
		while(isStart){
			yield return null;
			if(isPause) continue;

			m_waitFrame++;
			if(m_waitFrame >= m_frameWait){
				m_waitFrame = 0;
				m_nowCell++;
				if(m_nowCell >= m_frameCount){
					m_nowCell = 0;
				}
				// Example: with m_frameWait 4, m_cellWidth 32 and m_frameCount 3, the edge goes
				// start, start+32, start+64, start, and changes once every 4 unpaused frames. If
				// m_frameCount is 1 or less, the edge stays at start.
				m_sprite.SetSpriteTopLeftX(m_startTopLeftX + m_nowCell * m_cellWidth);
			}
		}
	}
}
