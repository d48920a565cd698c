using UnityEngine;
using System.Collections;

/// <summary>
/// One leaf of the boss charge-up effect, pooled by LeafEffectManager. StartLeaf flies it from
/// where the manager placed it to the boss, turning as it goes, and hides it on arrival.
/// </summary>
public class LelfMove : BaseObject {

	public float m_rotateSpeed = 6.0f;

	private Renderer m_renderer;
	private Vector3 m_startPos;
	private Vector3 m_targetPos;
	private Vector3 m_nowPos;
	private float m_speed = 0.0f;
	private float m_moveDistance = 0.0f;

	void Awake(){
		m_renderer = GetComponent<Renderer> ();
		m_renderer.enabled = false;
	}

	public void StartLeaf(Vector3 pos, float speed){
		m_startPos = transform.position;
		m_targetPos = pos;
		m_targetPos.z = m_startPos.z;
		m_speed = speed;
		m_moveDistance = 0.0f;
		isStart = true;
		m_renderer.enabled = true;
	}

	void Update(){
		if (isPause || !isStart) {
			return;
		}
		m_moveDistance += m_speed;
		if (m_moveDistance >= 1.0f) {
			// ボスに着いたら消える
			transform.position = m_targetPos;
			m_renderer.enabled = false;
			isStart = false;
			return;
		}
		m_nowPos.x = m_startPos.x + (m_targetPos.x - m_startPos.x) * m_moveDistance;
		m_nowPos.y = m_startPos.y + (m_targetPos.y - m_startPos.y) * m_moveDistance;
		m_nowPos.z = m_startPos.z;
		transform.position = m_nowPos;
		transform.Rotate (0.0f, 0.0f, m_rotateSpeed);
	}
}
