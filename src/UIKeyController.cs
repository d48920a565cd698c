/*
 * Turns held direction buttons into one-shot presses per axis. CheckNeutralAxis samples the
 * buttons once per frame and sets the four flags, which the Get…Key methods only read back. The
 * vertical and horizontal axes each keep a neutral flag, which is cleared when a press is accepted
 * and set again only once both keys on that axis are released.
 */
using UnityEngine;

/// <summary>
/// メニュー用のキー入力。方向キーは縦(Up/Down)と横(Left/Right)の軸ごとに、押した瞬間に1回だけ
/// 反応し、その軸が中立に戻る(両方離す)までは押しっぱなしでも次の入力にならない。
/// 使う側は毎フレーム CheckNeutralAxis() を呼んでから Get〇〇Key() で読む。
/// 決定は "Shoot" か Return、キャンセルは "SlowMove" か Escape で、押した瞬間に反応する。
/// </summary>
public class UIKeyController : MonoBehaviour {

	private bool m_isNeutralV = true;	//縦軸が中立か
	private bool m_isNeutralH = true;	//横軸が中立か

	private bool m_isUp;
	private bool m_isDown;
	private bool m_isLeft;
	private bool m_isRight;

	private int m_checkFrame = -1;		//同じフレームで2回読まないように

	/// <summary>
	/// このフレームの方向キーを決める。中立だった軸で押されたキーだけがこのフレーム有効になり、
	/// その軸は離されるまで中立でなくなる。同じフレームに何度呼んでも結果は変わらない。
	/// </summary>
	public void CheckNeutralAxis() {
		// Later calls in the same frame return without clearing the flags, so several readers in
		// one frame all see the same press.
		if (m_checkFrame == Time.frameCount) {
			return;
		}
		m_checkFrame = Time.frameCount;

		bool up = Input.GetButton("Up");
		bool down = Input.GetButton("Down");
		bool left = Input.GetButton("Left");
		bool right = Input.GetButton("Right");

		m_isUp = false;
		m_isDown = false;
		m_isLeft = false;
		m_isRight = false;

		//縦軸
		if (!up && !down) {
			m_isNeutralV = true;
		} else if (m_isNeutralV) {
			m_isUp = up;
			// When both keys on an axis are pressed together, Up (or Left) wins.
			m_isDown = !up;
			m_isNeutralV = false;
		}

		//横軸
		if (!left && !right) {
			m_isNeutralH = true;
		} else if (m_isNeutralH) {
			m_isLeft = left;
			m_isRight = !left;
			m_isNeutralH = false;
		}
	}

	public bool GetUpKey() {
		return m_isUp;
	}

	public bool GetDownKey() {
		return m_isDown;
	}

	public bool GetLeftKey() {
		return m_isLeft;
	}

	public bool GetRightKey() {
		return m_isRight;
	}

	public bool GetSelectKey() {
		// These are edge-triggered through GetButtonDown and GetKeyDown, unlike the direction
		// keys, and they ignore CheckNeutralAxis.
		return Input.GetButtonDown("Shoot") || Input.GetKeyDown(KeyCode.Return);
	}

	public bool GetCancelKey() {
		return Input.GetButtonDown("SlowMove") || Input.GetKeyDown(KeyCode.Escape);
	}
}
