/*
 * Turns a single character into a new sprite object by instantiating the matching prefab from the
 * letter or digit array.
 */
using UnityEngine;

public class TextGenerator : MonoBehaviour {

	public GameObject[] m_alphabetObject = new GameObject[26];
	public GameObject[] m_numberObject = new GameObject[10];

	const int ALPHABET_START_INDEX = 97;
	const int NUMBER_START_INDEX = 48;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Characters above '9' are mapped from ASCII 'a' (97), so 'c' gives index 2 and only lowercase
	/// a to z succeed. Digits are mapped from '0' (48), so '7' gives 7, and anything below '0'
	/// returns null. Each call creates a new object that the caller owns.
	/// </summary>
	public SpriteRenderer GetText(char text){
		GameObject renderObject;
		int charIndex = 0;
		if (text > '9') {
			charIndex = text - ALPHABET_START_INDEX;
			if (charIndex < 0 || charIndex >= 26) {
				return null;
			}
			renderObject = (GameObject)Instantiate(m_alphabetObject[charIndex]);
			return renderObject.GetComponent<SpriteRenderer> ();
		} else {
			charIndex = text - NUMBER_START_INDEX;
			if (charIndex < 0 || charIndex >= 10) {
				return null;
			}
			renderObject = (GameObject)Instantiate(m_numberObject[charIndex]);
			return renderObject.GetComponent<SpriteRenderer> ();
		}
	}
}
