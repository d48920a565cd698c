/*
 * Fades in eleven child clouds one after another and moves each to its own fixed target point,
 * then fades them all out when HideCloud is called. Start fills both arrays, so it must run before
 * StartCloud or HideCloud. StartCloud runs ProcessShowCloud, which starts one cloud every fifth
 * frame.
 */
using UnityEngine;
using System.Collections;

public class ResultCloud : MonoBehaviour {

	private const int CLOUD_NUM = 11;

	private DirectionObject[] m_cloudArray = new DirectionObject[CLOUD_NUM];
	private Vector3[] m_targetPosArray = new Vector3[CLOUD_NUM];

	// Use this for initialization
	void Start () {

		// Children must be named Cloud0 through Cloud10; index i in m_cloudArray and
		// m_targetPosArray refers to the same cloud.
		for(int i=0;i<CLOUD_NUM;i++){
			string strName = "Cloud"+i;
			m_cloudArray[i]=transform.FindChild(strName).GetComponent<DirectionObject>();
		}

		//pos set
		m_targetPosArray [0].x = 0.49f;
		m_targetPosArray [0].y = 5.87f;
		// Only x and y are set, so every target keeps z = 0 from the default Vector3 values of the
		// new array.
		m_targetPosArray [1].x = -4.35f;
		m_targetPosArray [1].y = -2.95f;
		m_targetPosArray [2].x = -5.8f;
		m_targetPosArray [2].y = 4.22f;
		m_targetPosArray [3].x = -1.41f;
		m_targetPosArray [3].y = 5.63f;
		m_targetPosArray [4].x = 1.2f;
		m_targetPosArray [4].y = 5.46f;
		m_targetPosArray [5].x = 3.91f;
		m_targetPosArray [5].y = 6.9f;
		m_targetPosArray [6].x = 1.54f;
		m_targetPosArray [6].y = -2.44f;
		m_targetPosArray [7].x = 5.29f;
		m_targetPosArray [7].y = -4.12f;
		m_targetPosArray [8].x = 6.76f;
		m_targetPosArray [8].y = -3.54f;
		m_targetPosArray [9].x = 7.83f;
		m_targetPosArray [9].y = -1.06f;
		m_targetPosArray [10].x = 9.71f;
		m_targetPosArray [10].y = -3.6f;
	}

	public void StartCloud(){
		StartCoroutine (ProcessShowCloud ());
	}

	public void HideCloud(){
		for(int i=0;i<CLOUD_NUM;i++)
			m_cloudArray [i].StartAlpha (false, 0.015f, false);
	}

	IEnumerator ProcessShowCloud(){
		bool isStart = true;		
		
		int nextShowFrame = 5;
		int nowFrame = 0;
		int nowCloudIndex = 0;
		
		while(isStart){
			yield return null;
			
			// nowFrame is checked before it is incremented, so cloud k starts when nowFrame is 5k,
			// counting from the first resumed frame; cloud 0 starts at once and cloud 10 starts at
			// nowFrame 50.
			if(nowFrame%nextShowFrame==0){
				m_cloudArray[nowCloudIndex].StartAlpha(true, 0.05f, false);
								
				m_cloudArray[nowCloudIndex].StartMove(m_targetPosArray[nowCloudIndex], 0.02f, true);
				
				nowCloudIndex++;
				
				// Clearing isStart ends the while loop, and so the coroutine, right after the
				// eleventh cloud starts.
				if(nowCloudIndex==CLOUD_NUM){
					isStart = false;
					StopCoroutine(ProcessShowCloud());
				}
			}
			
			nowFrame++;
		}	
	}
}
