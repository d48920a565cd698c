/*
 * Slides two background door panels, found by name in Start, to fixed x positions and plays door
 * sounds. CloseBackUI moves both panels inward and starts a coroutine that polls each frame for
 * the left panel to arrive. OpenBackUI moves them out to ±11.1, and FullOpen moves them further,
 * to -15.98 and 16.1.
 */
using UnityEngine;
using System.Collections;

public class TitleDoor : MonoBehaviour {

	private DirectionObject leftBack;
	private DirectionObject rightBack;
	/// <summary>
	/// Vector3 is a struct, so each StartMove call gets its own copy. Overwriting this field for
	/// the right panel leaves the left target unchanged.
	/// </summary>
	private Vector3 movePos;
	protected FxSoundPlayer sfx;
	private bool isCheckCloseDoor;


	void Start () {
		leftBack = GameObject.Find("leftBack").GetComponent<DirectionObject>();
		rightBack = GameObject.Find("rightBack").GetComponent<DirectionObject>();
		sfx = GameObject.Find("SFXPlayer").GetComponent<FxSoundPlayer>();
	}

	void Update () {
	
	}

	public void FullOpen() {
		sfx.PlayFxSound((int)KoreannaFxSoundDefine.FX_SLIDE_DOOR_OPEN_01);
		movePos.x = -15.98f;
		movePos.y = 1.02f;
		leftBack.StartMove(movePos, 0.02f, false, false);
		movePos.x = 16.1f;
		movePos.y = 1.02f;
		rightBack.StartMove(movePos, 0.02f, false, false);
	}
	
	public void CloseBackUI(float speed = 0.02f) {
		movePos.x = -5.7f;
		movePos.y = 1.02f;
		leftBack.StartMove(movePos, speed, false, false);
		movePos.x = 5.8999996f;
		movePos.y = 1.02f;
		rightBack.StartMove(movePos, speed, false, false);
		// CheckCloseDoor reads this flag and plays the close sound once, when the left door reaches
		// its closed position, -5.7.
		isCheckCloseDoor = true;
		StartCoroutine(CheckCloseDoor());
	}
	
	public void OpenBackUI(float speed = 0.01f) {
		// The open sound plays only when speed is at least 0.02, so the default of 0.01 opens
		// silently.
		if (speed >= 0.02f) {
			sfx.PlayFxSound((int)KoreannaFxSoundDefine.FX_SLIDE_DOOR_OPEN_01);
		}
		movePos.x = -11.1f;
		movePos.y = 1.02f;
		leftBack.StartMove(movePos, speed, false, false);
		movePos.x = 11.1f;
		movePos.y = 1.02f;
		rightBack.StartMove(movePos, speed, false, false);
	}
	
	/// <summary>
	/// Index 0 moves only the left panel to -11.1. Any other index moves only the right panel to
	/// 9.08.
	/// </summary>
	public void CloseBack(float speed = 0.01f, int index = 0) {
		
		if (index == 0) {
			movePos.x = -11.1f;
			movePos.y = 1.02f;
			leftBack.StartMove(movePos, speed, false, false);
		} else {
			movePos.x = 9.08f;
			movePos.y = 1.02f;
			rightBack.StartMove(movePos, speed, false, false);
		}
	}
	
	private bool IsCloseEnd() {
		if (leftBack.transform.position.x >= -5.7f) {
			return true;
		}
		return false;
	}
	
	private bool IsOpenEnd() {
		if (leftBack.transform.position.x <= 11f) {
			return true;
		}
		return false;
	}
	
	public bool IsDoorMove() {
		// The left panel's movement state stands for both doors.
		return leftBack.IsMove();
	}

	private IEnumerator CheckCloseDoor() {
		while (isCheckCloseDoor) {
			yield return null;
			if (IsCloseEnd()) {
				sfx.PlayFxSound((int)KoreannaFxSoundDefine.FX_SLIDE_DOOR_CLOSE_01);
				// Clearing the flag ends the while loop after this frame.
				isCheckCloseDoor = false;
				StopCoroutine(CheckCloseDoor());
			}
		}
	}


}
