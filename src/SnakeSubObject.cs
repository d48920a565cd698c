using UnityEngine;
using System.Collections;

/// <summary>
/// A small object the snake boss spawns above itself (its prefab is the bosses' m_subObject).
/// SetSubObjectState gives it a place: it rises there and stays, and the snake's patterns fire
/// from where it is. OutScreen sends it up and off the screen, where it destroys itself.
/// </summary>
public class SnakeSubObject : MonoBehaviour {

	private Vector3 m_targetPos;
	private bool m_isOut = false;
	private bool isPause = false;

	void OnPauseGame(){
		isPause = true;
	}
	void OnResumeGame(){
		isPause = false;
	}

	/// <summary>
	/// 1-2: the pair of SEPatternSnakeCircle, 3-8: the six of SEPatternSnakeSubCircle (an arc over
	/// the snake's head), 11-12: the pair of the awake snake's SEPatternSnakeDownUp.
	/// </summary>
	public void SetSubObjectState(int state){
		m_targetPos = transform.position;
		switch (state) {
		case 1:
		case 2:
			m_targetPos.x = (state == 1) ? -2.6f : 2.6f;
			m_targetPos.y += 2.0f;
			break;
		case 3: case 4: case 5: case 6: case 7: case 8:
			// 15, 45 ... 165 degrees on an arc of radius 3 around the spawn point.
			float rad = (15 + (state - 3) * 30) * Mathf.PI / 180f;
			m_targetPos.x += Mathf.Cos(rad) * 3.0f;
			m_targetPos.y += Mathf.Sin(rad) * 3.0f;
			break;
		case 11:
		case 12:
			m_targetPos.x = (state == 11) ? -3.6f : 3.6f;
			m_targetPos.y += 1.5f;
			break;
		}
		StartCoroutine (MoveCoroutine ());
	}

	public void OutScreen(){
		m_isOut = true;
	}

	IEnumerator MoveCoroutine(){
		float outSpeed = 0.05f;
		while (true) {
			yield return null;
			if (isPause) {
				continue;
			}
			Vector3 pos = transform.position;
			if (m_isOut) {
				// Speeds up while going off the top of the screen (about 20 frames from y 5).
				pos.y += outSpeed;
				outSpeed += 0.01f;
				transform.position = pos;
				if (pos.y > 8.0f) {
					Destroy (gameObject);
					yield break;
				}
			} else {
				// Closes 6% of the distance each frame: mostly there after 60 frames.
				pos.x += (m_targetPos.x - pos.x) * 0.06f;
				pos.y += (m_targetPos.y - pos.y) * 0.06f;
				transform.position = pos;
			}
		}
	}
}
