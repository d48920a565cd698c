/*
 * Shows life icons one at a time, one step every 0.2 s, with a running score of soul count times
 * icons shown, and ends on soul count times life count. Start finds the UILife children and reads
 * both counts from PlayerPrefs, so it must run before StartLifeScore. For example, with 4 souls
 * and 3 lives the score shows 4, then 8, then 12.
 */
using UnityEngine;
using System.Collections;

public class ResultLife : MonoBehaviour {

	private const int LIFE_RESULT_LAST_INDEX = 100;
	private const int LIFE_COUNT = 6;

	public NewNumbers m_lifeScore;

	private int m_lifeCount;
	private int m_soulCount;
	private ulong m_totalLifeScore;
	private Transform[] m_lifeArray = new Transform[LIFE_COUNT];

	// Use this for initialization
	void Start () {

		for(int i=0;i<LIFE_COUNT;i++){
			string lifeName = "UILife"+i;
			m_lifeArray[i]=transform.FindChild(lifeName);
		}

		m_soulCount = PlayerPrefs.GetInt ("SCOREITEMCOUNT");

		m_lifeCount = PlayerPrefs.GetInt ("LIFECOUNT");

		// A stored count of zero or less is raised to 1, so the final total is never below one
		// soul count.
		if(m_lifeCount<=0){
			m_lifeCount=1;
		}
	}

	public void StartLifeScore(){
		StartCoroutine (ProcessLifeScore ());
	}

	IEnumerator ProcessLifeScore(){
		bool isLoop = true;

		int lifeState = 0;

		float nextStepTime = 0.2f;
		float stepTime = Time.time;

		int lifeIndex = 0;

		while(isLoop){
			yield return null;

			// At most one step runs per frame, and only once more than 0.2 s have passed since the
			// previous step.
			if(Time.time> stepTime+nextStepTime){
				switch(lifeState){
				case 0:
					m_lifeArray[lifeIndex].gameObject.SetActive(true);
					m_lifeScore.gameObject.SetActive(true);
					lifeIndex++;
					break;
				case 1:
					m_lifeScore.SetNumber((ulong)m_soulCount);
					// Both factors are cast to ulong before they are multiplied, so the product is
					// computed in 64 bits.
					m_totalLifeScore = (ulong)m_soulCount *(ulong)lifeIndex;
					break;
				case 2:
				case 3:
				case 4:
				case 5:
				case 6:
					// Trace with 3 lives: state 2 shows icon 1 (total 8 for 4 souls) and state 3
					// shows icon 2 (total 12). At state 4 lifeIndex equals 3, so the branch below
					// is taken.
					if(lifeIndex==m_lifeCount){
						// This is set to 99 because the lifeState++ after the switch turns it into
						// LIFE_RESULT_LAST_INDEX (100), which makes the next step show the final
						// total.
						lifeState = LIFE_RESULT_LAST_INDEX-1;
						break;
					}
					// lifeIndex is the index of the icon about to be shown, so lifeIndex+1 is the
					// number of icons that will be visible.
					m_totalLifeScore = (ulong)m_soulCount *((ulong)lifeIndex+1);
					m_lifeArray[lifeIndex].gameObject.SetActive(true);
					m_lifeScore.SetNumber(m_totalLifeScore);
					lifeIndex++;
					break;
				default:
					if(lifeState==LIFE_RESULT_LAST_INDEX){
						m_lifeScore.gameObject.SetActive(true);
						m_lifeScore.SetNumber(m_totalLifeScore);
						isLoop = false;
						StopCoroutine(ProcessLifeScore());
					}
					break;
				}
				stepTime = Time.time;
				lifeState++;
			}
		}
	}
}
