/*
 * Shows and hides a title layout made of four two-element groups of DirectionObject components:
 * flowers, clouds, symbols and other clouds. ShowMainUI first writes fixed targets into the two
 * move arrays, with index 0 at negative x and index 1 at positive x. It then either starts every
 * fade-in and move at once with speed 1, or runs a coroutine that reveals the groups in three
 * stages about half a second apart. ShowHalfUI keeps one side visible, and HideMainUI fades
 * everything out.
 */
using UnityEngine;
using System.Collections;

public class NewMainUI : MonoBehaviour {
	
	/// <summary>
	/// Every array below holds this many elements, and every loop walks indices 0 and 1.
	/// </summary>
	private const int UI_OBJECT_MAX_COUNT = 2;

	public DirectionObject[] m_flower = new DirectionObject[UI_OBJECT_MAX_COUNT];
	public DirectionObject[] m_cloud = new DirectionObject[UI_OBJECT_MAX_COUNT];
	public DirectionObject[] m_symbol = new DirectionObject[UI_OBJECT_MAX_COUNT];
	public DirectionObject[] m_otherCloud = new DirectionObject[UI_OBJECT_MAX_COUNT];
	/// <summary>
	/// InitPos writes only x and y, so z stays at the array default of zero.
	/// </summary>
	private Vector3[] m_cloudMovePos = new Vector3[UI_OBJECT_MAX_COUNT];
	private Vector3[] m_symbolMovePos = new Vector3[UI_OBJECT_MAX_COUNT];

	void Start () {

	}

	/// <summary>
	/// Runs at the start of every ShowMainUI, so the targets are set before any StartMove reads
	/// them.
	/// </summary>
	private void InitPos() {
		m_cloudMovePos[0].x = -5.15f;
		m_cloudMovePos[0].y = 4.23f;
		m_cloudMovePos[1].x = 5.12f;
		m_cloudMovePos[1].y = 4.14f;
		m_symbolMovePos[0].x = -5.14f;
		m_symbolMovePos[0].y = 0.63f;
		m_symbolMovePos[1].x = 5.12f;
		m_symbolMovePos[1].y = 0.63f;
	}

	/// <summary>
	/// Shows the main UI. isSmooth true = direction on / false = instant
	/// </summary>
	/// <param name="isSmooth">If set to <c>true</c> the UI is shown smoothly.</param>
	public void ShowMainUI(bool isSmooth = true) {
		InitPos();

		if (isSmooth) {
			StartCoroutine(ShowUICoroutine());
		} else {
			for (int i = 0; i < UI_OBJECT_MAX_COUNT; ++i) {
				m_flower[i].StartAlpha(true, 1);
				m_otherCloud[i].StartAlpha(true, 1);
				m_cloud[i].StartAlpha(true, 1);
				m_cloud[i].StartMove(m_cloudMovePos[i], 1);
				m_symbol[i].StartAlpha(true, 1);
				m_symbol[i].StartMove(m_symbolMovePos[i], 1);
			}
		}
	}

	private IEnumerator ShowUICoroutine() {
		bool loopFlag = true;
		float startTime = Time.time;
		int showState = 0;

		while (loopFlag) {
			yield return null;
			// startTime is reset after each stage, so flowers and other clouds start about 0.5 s
			// after the call, clouds about 1 s and symbols about 1.5 s.
			if ((startTime + 0.5f) < Time.time) {
				switch (showState) {
				case 0:
					for (int i = 0; i < UI_OBJECT_MAX_COUNT; ++i) {
						m_flower[i].StartAlpha(true, 0.02f);
						m_otherCloud[i].StartAlpha(true, 0.02f);
					}
					startTime = Time.time;
					showState++;
					break;
				case 1:
					for (int i = 0; i < UI_OBJECT_MAX_COUNT; ++i) {
						m_cloud[i].StartAlpha(true, 0.02f);
						m_cloud[i].StartMove(m_cloudMovePos[i], 0.005f);
					}
					startTime = Time.time;
					showState++;
					break;
				case 2:
					for (int i = 0; i < UI_OBJECT_MAX_COUNT; ++i) {
						m_symbol[i].StartAlpha(true, 0.02f);
						m_symbol[i].StartMove(m_symbolMovePos[i], 0.01f);
					}
					startTime = Time.time;
					showState++;
					loopFlag = false;
					break;
				}
			}
			
		}
	}

	public void ShowHalfUI(bool isLeft) {
		for (int i = 0; i < UI_OBJECT_MAX_COUNT; ++i) {
			// Example: isLeft true makes alphaFlag true only for i == 0, so the left side fades in
			// and the right fades out. The other clouds fade out on both sides.
			bool alphaFlag = false;
			if (isLeft) {
				if (i == 0) {
					alphaFlag = true;
				}
			} else {
				if (i == 1) {
					alphaFlag = true;
				}
			}
			m_flower[i].StartAlpha(alphaFlag, 0.01f);
			m_cloud[i].StartAlpha(alphaFlag, 0.01f);
			m_symbol[i].StartAlpha(alphaFlag, 0.01f);
			m_otherCloud[i].StartAlpha(false, 0.02f);
		}
	}

	public void HideMainUI() {
		// A show still running would fade these back in.
		StopAllCoroutines();
		for (int i = 0; i < UI_OBJECT_MAX_COUNT; ++i) {
			m_flower[i].StartAlpha(false, 0.02f);
			m_otherCloud[i].StartAlpha(false, 0.02f);
			m_cloud[i].StartAlpha(false, 0.02f);
			m_cloud[i].StartAlpha(false, 0.02f);
			m_symbol[i].StartAlpha(false, 0.02f);
			m_symbol[i].StartAlpha(false, 0.02f);
		}
	}
}
