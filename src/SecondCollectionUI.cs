/*
 * Plays a two-stage UI animation as a frame-by-frame state machine driven by a coroutine.
 * StartSecondCollection launches it. The two pictures move along z, then two wing sprites widen
 * and narrow, and finally the pictures slide off in opposite x directions. InitDirection then
 * restores the widths and positions captured in Start, so the sequence can run again.
 */
using UnityEngine;
using System.Collections;

public class SecondCollectionUI : BaseObject {

	public Sprite_ m_leftWing;
	public Sprite_ m_rightWing;
	public DirectionObject m_mainPic;
	public DirectionObject m_subPic;

	/// <summary>
	/// Guards against starting a second run while one is active; the coroutine loop also ends once
	/// this is cleared.
	/// </summary>
	bool m_isStart = false;
	float m_wingWidth = 0;
	int m_state = 0;
	int m_waitFrame = 0;

	/// <summary>
	/// Resting positions recorded in Start and restored by InitDirection after each run.
	/// </summary>
	Vector3 m_mainPicPos;
	Vector3 m_subPicPos;
	Vector3 m_movePos;

	/// <summary>
	/// Wings begin at zero width so they are hidden until the animation widens them.
	/// </summary>
	void Start () {
		m_leftWing.SetSpriteSizeX(0);
		m_rightWing.SetSpriteSizeX(0);
		m_mainPicPos = m_mainPic.transform.position;
		m_subPicPos = m_subPic.transform.position;
	}

	public void StartSecondCollection(){
		if(m_isStart) return;
		m_isStart = true;
		m_state = 0;
		StartCoroutine(ProcessSecondCollection());
	}

	private void InitDirection(){
		StopCoroutine(ProcessSecondCollection());
		m_isStart = false;
		m_wingWidth = 0;
		m_waitFrame = 0;
		m_leftWing.SetSpriteSizeX(0);
		m_rightWing.SetSpriteSizeX(0);
		m_mainPic.gameObject.transform.position = m_mainPicPos;
		m_subPic.gameObject.transform.position = m_subPicPos;
	}

	IEnumerator ProcessSecondCollection(){
		while(m_isStart){
			yield return null;
			// While paused, frames pass without advancing the state.
			if(isPause) continue;
			switch(m_state){
			case 0:
				m_movePos = m_mainPicPos;
				m_movePos.z = 0;
				m_mainPic.StartMoveZ(m_movePos, 0.06f, true);
				m_movePos = m_subPicPos;
				m_movePos.z = 0;
				m_subPic.StartMoveZ(m_movePos, 0.05f, true);
				m_state ++;
				break;
			case 1:
				// Grows 25 per frame and clamps at 512: 500 becomes 525, then is clamped to 512,
				// so widening takes 21 frames.
				if(m_wingWidth < 512){
					m_wingWidth += 25;
					if(m_wingWidth > 512) m_wingWidth = 512;
					m_leftWing.SetSpriteSizeX(m_wingWidth);
					m_rightWing.SetSpriteSizeX(m_wingWidth);
				} else {
					m_state ++;
				}
				break;
			case 2:
				// m_waitFrame counts every frame in this state, so the wings hold full width for
				// about 40 frames before shrinking back to 0.
				if(m_waitFrame > 40){
					if(m_wingWidth > 0){
						m_wingWidth -= 25;
						if(m_wingWidth < 0) m_wingWidth = 0;
						m_leftWing.SetSpriteSizeX(m_wingWidth);
						m_rightWing.SetSpriteSizeX(m_wingWidth);
					} else {
						m_state ++;
					}
				}
				m_waitFrame ++;
				break;
			case 3:
				m_movePos = m_mainPic.transform.position;
				m_movePos.x = 15f;
				m_mainPic.StartMove(m_movePos, 0.07f, false);
				m_movePos = m_subPic.transform.position;
				m_movePos.x = -15f;
				m_subPic.StartMove(m_movePos, 0.07f, false);
				m_state ++;
				// Reset so case 4 can reuse the counter as a fresh 40-frame timer.
				m_waitFrame = 0;
				break;
			case 4:
				m_waitFrame ++;
				if(m_waitFrame > 40){
					m_mainPic.StopMove();
					m_subPic.StopMove();
					m_state ++;
					// Clears m_isStart, which ends the while loop after this frame.
					InitDirection();
				}
				break;
			}
		}
	}
}
