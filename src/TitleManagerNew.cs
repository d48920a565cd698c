/*
 * A title-screen controller that finds all its scene objects by name in Start and times everything
 * with frame counters and coroutines. While titleState differs from OPTION_STATE_IDLE, Update
 * calls ProcessTitleIn, which moves through the logo, door, title and menu steps until the cursor
 * appears, then sets idle and calls control.SetKey(false). SetTitle closes the doors and starts a
 * coroutine that waits for them to close, then returns to the main menu, sets up character
 * selection or loads gameScene. MoveCursor places the cursor and, during character select, moves
 * the camera too.
 */
using UnityEngine;
using System.Collections;

public class TitleManagerNew : MonoBehaviour {

	/// <summary>
	/// ProcessSelectChar activates this and the kangrim object, and ProcessFirstTitleStep
	/// deactivates them again.
	/// </summary>
	private GameObject girl;

	private GameObject kangrim;

	/// <summary>
	/// A CameraShake on this same object. Both character-select paths move it through
	/// StartMoveCamera.
	/// </summary>
	private CameraShake camera;

	private TitleHero hero;
	private DirectionObject leftBack;
	private DirectionObject rightBack;
	private DirectionObject title;
	private DirectionObject gameStart;
	private DirectionObject option;
	private DirectionObject exit;
	private DirectionObject logo;
	private DirectionObject cursor;
	private DirectionObject selectChar;
	private DirectionObject grim;
	private FxSoundPlayer sfxPlayer;
	private CloudUI cloudUI;
	private TitleControl control;

	/// <summary>
	/// Scratch vector shared by door targets, cursor positions and menu slide targets. Each use
	/// sets the fields it needs, and Vector3 is copied by value into each call.
	/// </summary>
	private Vector3 movePos;
	/// <summary>
	/// Only the character-select paths and the return to the main menu write this. The return
	/// resets it to (0, 1, -10).
	/// </summary>
	private Vector3 cameraPos;
	private BgmSoundPlayer lobbyBGM;

	/// <summary>
	/// Read by Update and by each coroutine's while loop. A coroutine runs only while titleState
	/// equals the value it set, so a state change ends that loop.
	/// </summary>
	private int titleState;
	
	private int step;
	private int charStep;
	/// <summary>
	/// Shared by ProcessTitleIn and all three coroutines. SetTitle does not reset it, so a
	/// coroutine's 60-frame wait counts from the value the previous phase left.
	/// </summary>
	private int eventFrame;

	/// <summary>
	/// Values of MoveCursor's menuState argument. Any other value moves nothing.
	/// </summary>
	private const int MENU_STATE_MAIN = 0;
	private const int MENU_STATE_CHAR_SELECT = 1;

	void Start () {

		// Every delay here counts frames, so at 60 fps a wait of more than 60 frames lasts about
		// one second.
		Application.targetFrameRate = 60;
		sfxPlayer = GameObject.Find("SFXPlayer").GetComponent<FxSoundPlayer>();
		leftBack = GameObject.Find("leftBack").GetComponent<DirectionObject>();
		rightBack = GameObject.Find("rightBack").GetComponent<DirectionObject>();
		title = GameObject.Find("title").GetComponent<DirectionObject>();
		gameStart = GameObject.Find("startGame").GetComponent<DirectionObject>();
		option = GameObject.Find("option").GetComponent<DirectionObject>();
		exit = GameObject.Find("exit").GetComponent<DirectionObject>();
		logo = GameObject.Find("logo").GetComponent<DirectionObject>();
		cloudUI = GameObject.Find("UICloud").GetComponent<CloudUI>();
		cursor = GameObject.Find("Cursor").GetComponent<DirectionObject>();
		hero = GameObject.Find("TitleHero").GetComponent<TitleHero>();
		selectChar = GameObject.Find("SelectCharacter").GetComponent<DirectionObject>();
		grim = GameObject.Find("GrimReaper").GetComponent<DirectionObject>();
		// Searches only this object's children, not the whole scene.
		lobbyBGM = transform.FindChild("LobbyBGM").GetComponent<BgmSoundPlayer>();
		control = GetComponent<TitleControl>();
		camera = GetComponent<CameraShake>();
		girl = GameObject.Find("PlayerGirl");
		kangrim = GameObject.Find("PlayerKangrim");
	}
	// Update is called once per frame
	void Update () {
		switch (titleState) {
		case TitleDefine.OPTION_STATE_IDLE:
			break;
		default:
			ProcessTitleIn();
			break;
		}
	}

	public int GetTitleState() {
		return titleState;
	}

	/// <summary>
	/// Moves the panels past the ±11.1 open position, to -15.98 and 16.1.
	/// </summary>
	public void FullOpen() {
		movePos.x = -15.98f;
		movePos.y = 1.02f;
		leftBack.StartMove(movePos, 0.02f, false, false);
		movePos.x = 16.1f;
		movePos.y = 1.02f;
		rightBack.StartMove(movePos, 0.02f, false, false);
	}

	private void CloseBackUI(float speed = 0.02f) {
		movePos.x = -5.7f;
		movePos.y = 1.02f;
		leftBack.StartMove(movePos, speed, false, false);
		movePos.x = 5.8999996f;
		movePos.y = 1.02f;
		rightBack.StartMove(movePos, speed, false, false);
	}

	private void OpenBackUI(float speed = 0.01f) {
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
	private void CloseBack(float speed = 0.01f, int index = 0) {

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

	/// <summary>
	/// Only the left door is tested. It counts as closed once it reaches the -5.7 target that
	/// CloseBackUI gives it.
	/// </summary>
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
		return leftBack.IsMove();
	}

	/// <summary>
	/// FIRST_STEP closes the doors and returns to the main menu. SELECT_CHAR also fades out the
	/// lobby music and loads the game scene. GAME_START closes the doors and runs character select.
	/// </summary>
	public void SetTitle(int state) {
		switch (state) {
		case TitleDefine.TITLE_FIRST_STEP:
			CloseBackUI(0.05f);
			hero.SetMove(TitleDefine.HERO_ACT_MOVE_LOBBY);
			grim.StartAlpha(false, 0.1f, false);
			selectChar.StartAlpha(false, 0.1f, false);
			// The doors start closing now. The coroutine swaps the visible objects only after
			// IsCloseEnd reports the left panel closed.
			StartCoroutine(ProcessFirstTitleStep());
			break;
		case TitleDefine.TITLE_SELECT_CHAR:
			CloseBackUI(0.05f);
			hero.SetMove(TitleDefine.HERO_ACT_MOVE_LOBBY);
			grim.StartAlpha(false, 0.1f, false);
			selectChar.StartAlpha(false, 0.1f, false);
			lobbyBGM.FadeOut();
			StartCoroutine(ProcessGameStart());
			break;
		case TitleDefine.TITLE_GAME_START:
			CloseBackUI(0.05f);
			StartCoroutine(ProcessSelectChar());
			break;
		}
	}

	private IEnumerator ProcessGameStart() {
		titleState = TitleDefine.TITLE_SELECT_CHAR;
		while (titleState == TitleDefine.TITLE_SELECT_CHAR) {
			yield return null;
			// Both must hold: the shared counter past 60 and the left panel at -5.7 or beyond.
			if (eventFrame > 60) {
				if (IsCloseEnd()) {
					// scene change
					Application.LoadLevel("gameScene");
				}
			}
			eventFrame++;
		}
	}

	private IEnumerator ProcessSelectChar() {
		titleState = TitleDefine.TITLE_CHARACTERSELECT;
		charStep = 0;
		while (titleState == TitleDefine.TITLE_CHARACTERSELECT) {
			yield return null;
			switch (charStep) {
			// Once the doors are closed, the menu is hidden with speed 1, the character objects
			// are enabled and select fades in. The cursor goes to (-1, 3.88), the same spot
			// SetCursorPosChar uses for SELECT_GIRL, and then the doors reopen.
			case 0:
				if (eventFrame > 60) {
					if (IsCloseEnd()) {
						title.StartAlpha(false, 1f, false);
						gameStart.StartAlpha(false, 1f, false);
						option.StartAlpha(false, 1f, false);
						exit.StartAlpha(false, 1f, false);
						selectChar.StartAlpha(true, 0.01f, false);
						girl.gameObject.SetActive(true);
						kangrim.gameObject.SetActive(true);
						movePos.x = -1f;
						movePos.y = 3.88f;
						cursor.transform.position = movePos;
						charStep++;
						eventFrame = 0;
						OpenBackUI();
					}
				}
				// This also runs on the frame a stage fires, so the next stage counts from 1 and
				// waits about 60 frames.
				eventFrame += 1;
				break;
			case 1:
				// Stage 1 moves the camera toward (-1.43, 0, -5.82) at speed 0.01.
				if (eventFrame > 60) {
					cameraPos.x = -1.43f;
					cameraPos.y = 0f;
					cameraPos.z = -5.82f;
					camera.StartMoveCamera(TitleDefine.CAMERA_MOVE_PART, cameraPos, 0.01f);
					charStep++;
					eventFrame = 0;
				}
				eventFrame += 1;
				break;
			case 2:
				if (eventFrame > 60) {
					charStep++;
					eventFrame = 0;
					// Only the right panel moves, to 9.08, while grim fades in.
					CloseBack(0.01f, 1);
					hero.SetMove(1);
					grim.StartAlpha(true, 0.01f, false);
					// A state other than TITLE_CHARACTERSELECT ends this loop after the third
					// stage.
					titleState = TitleDefine.TITLE_SELECT_CHAR;
				}
				eventFrame += 1;
				break;
			}
		}
	}

	private IEnumerator ProcessFirstTitleStep() {
		titleState = TitleDefine.TITLE_OPTION_IN_BACK;
		while (titleState == TitleDefine.TITLE_OPTION_IN_BACK) {
			yield return null;
			if (eventFrame > 60) {
				// After the doors close, the menu returns at once and the characters are hidden.
				// The cursor goes back to (-1.45, -0.16), the STATE_GAME_START spot in
				// SetCursorPosMain, and the camera moves to (0, 1, -10) at speed 1 before the
				// doors reopen.
				if (IsCloseEnd()) {
					title.StartAlpha(true, 1f, false);
					gameStart.StartAlpha(true, 1f, false);
					option.StartAlpha(true, 1f, false);
					exit.StartAlpha(true, 1f, false);
					girl.gameObject.SetActive(false);
					kangrim.gameObject.SetActive(false);
					movePos.x = -1.45f;
					movePos.y = -0.16f;
					cursor.transform.position = movePos;
					cameraPos.x = 0f;
					cameraPos.y = 1f;
					cameraPos.z = -10f;
					camera.StartMoveCamera(TitleDefine.CAMERA_MOVE_PART, cameraPos, 1f);
					titleState = TitleDefine.OPTION_STATE_IDLE;
					eventFrame = 0;
					OpenBackUI();
				}
			}
			eventFrame++;
		}
	}

	/// <summary>
	/// Runs one step per Update call. Most steps return right after firing, so the zeroed counter
	/// skips that frame's increment, while the title fade-in step adds 1 before the next wait.
	/// Example: the logo fade-out waits for eventFrame &gt; 120, about two seconds at 60 fps.
	/// </summary>
	private void ProcessTitleIn() {
		switch (step) {
		case TitleDefine.DIRECTION_LOGO_FADEIN:
			logo.StartAlpha(true, 0.03f, false);
			step++;
			break;
		case TitleDefine.DIRECTION_LOGO_FADEOUT:
			if (eventFrame > 120) {
				logo.StartAlpha(false, 0.02f, false);
				cloudUI.SetCloudPos(1, 0.01f, 20);
				eventFrame = 0;
				step++;
				return;
			}
			eventFrame++;
			break;
		case TitleDefine.DIRECTION_DOOR_OPEN:
			if (eventFrame > 120) {
				OpenBackUI();
				eventFrame = 0;
				step++;
				return;
			}
			eventFrame++;
			break;
		case TitleDefine.DIRECTION_TITLE_FADEIN:
			if (eventFrame > 120) {
				title.StartAlpha(true, 0.03f, false);
				eventFrame = 0;
				step++;
			}
			eventFrame++;
			break;
		case TitleDefine.DIRECTION_GAME_START:
			if (eventFrame > 60) {
				// The target is 0.5 units right of wherever the item currently sits, read fresh at
				// this step.
				movePos = gameStart.transform.position;
				movePos.x += 0.5f;
				gameStart.StartMove(movePos, 0.02f, false);
				gameStart.StartAlpha(true, 0.015f, false);
				eventFrame = 0;
				step++;
				return;
			}
			eventFrame ++;
			break;
		case TitleDefine.DIRECTION_OPTION:
			if (eventFrame > 20) {
				movePos = option.transform.position;
				movePos.x += 0.5f;
				option.StartMove(movePos, 0.02f, false);
				option.StartAlpha(true, 0.015f, false);
				eventFrame = 0;
				step++;
				return;
			}
			eventFrame ++;
			break;
		case TitleDefine.DIRECTION_EXIT:
			if (eventFrame > 20) {
				movePos = exit.transform.position;
				movePos.x += 0.5f;
				exit.StartMove(movePos, 0.02f, false);
				exit.StartAlpha(true, 0.015f, false);
				step++;
				eventFrame = 0;
				return;
			}
			eventFrame ++;
			break;
		// This step has no wait. It ends the intro by setting idle, which stops Update from
		// calling this method.
		case TitleDefine.DIRECTION_CURSOR_IN:
			cursor.StartAlpha(true, 0.02f, false);
			step++;
			titleState = TitleDefine.OPTION_STATE_IDLE;
			control.SetKey(false);
			break;
		}

	}

	public void MoveCursor(int menuState, int menuIndex) {
		switch (menuState) {
		case MENU_STATE_MAIN:
			SetCursorPosMain(menuIndex);
			break;
		case MENU_STATE_CHAR_SELECT:
			SetCursorPosChar(menuIndex);
			break;
		}
	}

	/// <summary>
	/// An unmatched state leaves movePos at its last value, and the cursor is still moved there.
	/// </summary>
	private void SetCursorPosMain(int state) {
		switch (state) {
		case TitleDefine.STATE_GAME_START:
			movePos.x = -1.45f;
			movePos.y = -0.16f;
			break;
		case TitleDefine.STATE_OPTION:
			movePos.x = -1f;
			movePos.y = -1.23f;
			break;
		case TitleDefine.STATE_EXIT:
			movePos.x = -0.88f;
			movePos.y = -2.15f;
			break;
		}
		cursor.transform.position = movePos;
	}

	/// <summary>
	/// Both choices also move the camera at speed 0.03 to a point with z at -7.6. An unmatched
	/// state reuses the last cameraPos.
	/// </summary>
	private void SetCursorPosChar(int state) {
		switch (state) {
		case TitleDefine.SELECT_GIRL:
			movePos.x = -1f;
			movePos.y = 3.88f;
			cameraPos.x = -1.22f;
			cameraPos.y = 0.23f;
			cameraPos.z = -7.6f;
			break;
		case TitleDefine.SELECT_KANGRIM:
			movePos.x = 1.18f;
			movePos.y = 4.54f;
			cameraPos.x = 1.34f;
			cameraPos.y = 1.51f;
			cameraPos.z = -7.6f;
			break;
		}
		camera.StartMoveCamera(TitleDefine.CAMERA_MOVE_PART, cameraPos, 0.03f);
		cursor.transform.position = movePos;
	}
}
