/*
 * Fades this object's DirectionObject in at speed 0.05 as soon as it starts.
 */
using UnityEngine;

public class TitleTest : MonoBehaviour {

	private DirectionObject m_direction;
	// Use this for initialization
	void Start () {
		m_direction = GetComponent<DirectionObject>();
		m_direction.StartAlpha(true, 0.05f, false);
	}
}
