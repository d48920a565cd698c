/*
 * Base for title-screen parts: Init finds the shared sound player and key controller by object
 * name, and subclasses override the two hooks.
 */
using UnityEngine;

public class TitleBase : MonoBehaviour {

	protected FxSoundPlayer sfx;
	protected UIKeyController m_keyControl;

	public virtual void Init() {
		sfx = GameObject.Find("SFXPlayer").GetComponent<FxSoundPlayer>();
		m_keyControl = GameObject.Find("UIController").GetComponent<UIKeyController>();
	}
	
	public virtual void ProcessKey() {}
	public virtual void StartTitle() {}
}
