/*
 * Attaches as a component but does nothing, since Start is empty.
 */
using UnityEngine;

public class ParticleSpriteBack : MonoBehaviour {
	
	void Start () {
		
	}
}
