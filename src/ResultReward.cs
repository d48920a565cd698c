/*
 * Shows an end-of-stage reward screen where the player picks a bomb or a life bonus, then loads
 * the next stage. Start reads the stage number and the life and bomb counts from PlayerPrefs and
 * finds the stage background. ShowReward dims that background while a timed sequence fades in text
 * and UI one piece at a time, then hands control to key input. Confirming a choice raises the
 * chosen count and writes it back, then starts a black fade. Once the fade is opaque, STAGENUM is
 * incremented and gameScene is loaded.
 */
using UnityEngine;
using System.Collections;

public class ResultReward : MonoBehaviour {

	/// <summary>
	/// Step index for ShowRewardCoroutine; it advances from 0 to 6 and is never reset, so a second
	/// ShowReward call jumps straight to step 6.
	/// </summary>
	private int m_showState = 0;
	/// <summary>
	/// Starts as REWARD_BOMB, so confirming without pressing a direction gives the bomb reward,
	/// matching the highlight shown in step 6.
	/// </summary>
	private int m_selectReward = 0;
	private int m_lifeCount = 0;
	private int m_bombCount = 0;

	public DirectionObject m_textReward;
	public DirectionObject m_textOr;
	public DirectionObject m_textSoulAttack;
	public DirectionObject m_textLife;
	public DirectionObject m_blackBack;
	public GameObject m_uiBomb;
	public GameObject m_uiLife;
	public DirectionObject m_selectLife;
	public DirectionObject m_selectSoulAttack;

	public SpriteRenderer m_back;
	public UIKeyController m_control;

	private Color m_backColor;

	private const int REWARD_LIFE = 1;
	private const int REWARD_BOMB = 0;

	// Use this for initialization
	void Start () {
		int stageNum = PlayerPrefs.GetInt ("STAGENUM");
		var backName = "StageBack" + stageNum.ToString ();
		// The child must be named StageBack plus the stage number, e.g. StageBack2 for stage 2;
		// m_backColor caches its colour so the coroutines can change it a step at a time.
		m_back = transform.FindChild (backName).GetComponent<SpriteRenderer> ();
		m_backColor = m_back.color;
		m_lifeCount = PlayerPrefs.GetInt ("LIFECOUNT");
		m_bombCount = PlayerPrefs.GetInt ("BOMBCOUNT");
	}

	public void ShowReward(){
		StartCoroutine (ChangeBackColorCoroutine ());
		StartCoroutine (ShowRewardCoroutine ());
	}
	public void ShowBack(){
		StartCoroutine (ShowBackCoroutine ());
	}

	IEnumerator ShowRewardCoroutine(){

		bool isLoop = true;
		float nextTime = 0.0f;
		float eventTime = Time.time;
		while (isLoop) {
			yield return null;
			// Each step waits for the delay set by the step before it, measured from when that
			// step ran; e.g. "or" appears about 0.4 s after the reward text. The check runs once
			// per frame, so delays round up to frame boundaries.
			if (eventTime + nextTime < Time.time) {
				switch (m_showState) {
				case 0:
					m_textReward.StartAlpha (true);
					m_showState ++;
					nextTime = 0.4f;
					break;
				case 1:
					m_textOr.StartAlpha (true);
					m_showState +=1 ;
					nextTime = 0.3f;
					break;
				case 2:
					m_textSoulAttack.StartAlpha (true);
					m_showState +=1 ;
					nextTime = 0.1f;
					break;
				case 3:
					m_uiBomb.SetActive (true);
					m_showState +=1 ;
					nextTime = 0.3f;
					break;
				case 4:
					m_textLife.StartAlpha (true);
					m_showState +=1 ;
					nextTime = 0.1f;
					break;
				case 5:
					m_uiLife.SetActive (true);
					m_showState ++;
					nextTime = 0.7f;
					break;	
				case 6:
					// The last step highlights the bomb option to match the initial
					// m_selectReward, ends this loop and starts input handling.
					m_selectSoulAttack.StartAlpha (true);
					isLoop = false;
					StartCoroutine (KeyCoroutine ());
					break;
				}
				eventTime = Time.time;
			}
		}
	}

	IEnumerator KeyCoroutine(){
		bool isLoop = true;
		while (isLoop) {
			yield return null;
			m_control.CheckNeutralAxis ();
			// Up or right selects life, and down or left selects bomb; if both groups register in
			// one frame, the later block wins and bomb is selected.
			if (m_control.GetUpKey () || m_control.GetRightKey ()) {
				m_selectSoulAttack.StartAlpha (false);
				m_selectLife.StartAlpha (true);
				m_selectReward = REWARD_LIFE;
			}
			if (m_control.GetDownKey () || m_control.GetLeftKey ()) {
				m_selectSoulAttack.StartAlpha (true);
				m_selectLife.StartAlpha (false);
				m_selectReward = REWARD_BOMB;
			}
			if (m_control.GetSelectKey ()) {
				isLoop = false;
				m_blackBack.StartAlpha (true, 0.01f);
				if (m_selectReward == REWARD_BOMB) {
					// Counts below 4 are raised to 4, counts of 4 and 5 go up by one, and 6 or
					// more are capped at 6: 2 becomes 4, 5 becomes 6, 7 becomes 6.
					if (m_bombCount < 4) {
						m_bombCount = 4;
					} else if (m_bombCount >= 6) {
						m_bombCount = 6;
					} else {
						m_bombCount++;
					}
					PlayerPrefs.SetInt ("BOMBCOUNT", m_bombCount);
				} else {
					if (m_lifeCount < 4) {
						m_lifeCount = 4;
					} else if (m_lifeCount >= 6) {
						m_lifeCount = 6;
					} else {
						m_lifeCount++;
					}	
					PlayerPrefs.SetInt ("LIFECOUNT", m_lifeCount);
				}
				StartCoroutine (StartGameScene());
			}
		}
	}

	IEnumerator StartGameScene(){
		bool isLoop = true;
		int stageNum = PlayerPrefs.GetInt ("STAGENUM");

		while (isLoop) {
			yield return null;
			// The scene load waits until the black overlay's sprite alpha reaches 1, which the
			// StartAlpha call on selection drives.
			if (m_blackBack.GetComponent<SpriteRenderer> ().color.a >= 1.0f) {
				stageNum++;
				PlayerPrefs.SetInt ("STAGENUM",stageNum);
				PlayerPrefs.SetInt ("BOSSFIGHT",0);
				Application.LoadLevel ("gameScene");
			}
		}
	}


	IEnumerator ChangeBackColorCoroutine(){
		bool isLoop = true;
		while (isLoop) {
			// Each frame subtracts 0.02 from r, g and b while red is above 0.2; from white this
			// takes about 40 frames and ends near 0.2 grey. Only red is tested, so g and b move by
			// the same amount from whatever values they started at.
			if (m_backColor.r > 0.2f) {
				m_backColor.r -= (0.02f);
				m_backColor.g -= (0.02f);
				m_backColor.b -= (0.02f);
				m_back.color = m_backColor;
			} else {
				isLoop = false;
			}
			yield return null;
		}
	}
	IEnumerator ShowBackCoroutine(){
		bool isLoop = true;
		while (isLoop) {
			// Adds 0.005 alpha per frame, so going from 0 to 1 takes about 200 frames; it shares
			// m_backColor with the dimming coroutine, so running both at once combines their
			// changes.
			if (m_backColor.a < 1.0f) {
				m_backColor.a += (0.005f);
				m_back.color = m_backColor;
			} else {
				isLoop = false;
			}
			yield return null;
		}
	}
}
