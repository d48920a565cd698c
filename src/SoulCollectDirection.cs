/*
 * Animates the soul-collect mode banner with positions and alpha changes on DirectionObject and
 * DirectionUtil helpers. Init places the pictures at their start positions and hides the wings.
 * StartSoulCollect then lets Update run ProcessSoulCollectMode each frame. That step machine
 * slides the pictures in and fades the wings in, holds, then fades the wings out and slides the
 * pictures off in opposite directions. After a final wait it calls Init again, which stops the
 * updates. The fade-out and ready-banner methods run separately through coroutines.
 */
using UnityEngine;
using System.Collections;

public class SoulCollectDirection : MonoBehaviour {

	private DirectionUtil soulColAlpha;
	private DirectionObject soulColReady;
	public DirectionObject m_soulColPic;
	public DirectionObject m_modePic;
	public DirectionObject m_leftWing;
	public DirectionObject m_rightWing;

	private bool isStart;
	private bool isFadeBlack;
	private bool isSoulColReady;
	private int directionStep;
	private int m_waitFrame = 0;
	private FxSoundPlayer sfxPlayer;

	/// <summary>
	/// Shared target vector; only x and y are ever set, so z keeps its default of 0.
	/// </summary>
	private Vector3 movePos;

	/// <summary>
	/// The named children and the SFXPlayer object must exist, or these lookups fail before Init
	/// runs.
	/// </summary>
	void Start () {
		soulColAlpha = transform.FindChild("SoulColAlpha").GetComponent<DirectionUtil>();
		soulColReady = transform.FindChild("soulcolReady").GetComponent<DirectionObject>();
		sfxPlayer = GameObject.Find("SFXPlayer").GetComponent<FxSoundPlayer>();
		Init();
	}

	/// <summary>
	/// Also serves as the reset at the end of each run, because it clears isStart and
	/// directionStep.
	/// </summary>
	void Init(){
		movePos.x = -6.45f;
		movePos.y = 5.69f;
		soulColReady.StartMove(movePos, 1f, true);
		soulColAlpha.SetAlphaMode(true, 0.006f);
		m_leftWing.StartAlpha(false, 1f, false);
		m_rightWing.StartAlpha(false, 1f, false);
		movePos.x = -8.3f;
		movePos.y = 3.85f;
		m_soulColPic.StartMove(movePos, 1f, true);
		movePos.x = 7.44f;
		movePos.y = 2.22f;
		m_modePic.StartMove(movePos, 1f, true);
		
		directionStep = 0;
		isStart = false;
	}

	void Update () {
		if(!isStart) return;
		ProcessSoulCollectMode();
	}

	public void StartSoulCollect()
	{
		isStart = true;
		// Sound index 4 plays once per start; repeated calls replay it.
		sfxPlayer.PlayFxSound(4);
	}

	public void StartSoulFadeOut()
	{
		soulColAlpha.StartAlpha(true);
		isFadeBlack = true;
		StartCoroutine(FadeOutBack());
	}

	/// <summary>
	/// Slides the ready banner in to x -3.49, and OutSoulColReady returns it to its Init position
	/// of -6.45 three seconds later.
	/// </summary>
	public void StartSoulColReady()
	{
		movePos.x = -3.49f;
		movePos.y = 5.69f;
		soulColReady.StartMove(movePos, 0.04f, true);

		StartCoroutine(OutSoulColReady());
	}

	IEnumerator OutSoulColReady()
	{
		yield return new WaitForSeconds(3);
		movePos.x = -6.45f;
		movePos.y = 5.69f;
		soulColReady.StartMove(movePos, 0.03f, true);
	}

	/// <summary>
	/// Polls the renderer's alpha every frame. Once it reaches 0.6, it reconfigures the alpha mode,
	/// restarts the alpha change and ends the loop.
	/// </summary>
	IEnumerator FadeOutBack(){
		while(isFadeBlack){
			yield return null;
			if(soulColAlpha.GetComponent<Renderer>().material.color.a >= 0.6f){
				soulColAlpha.SetAlphaMode(false, 1.0f);
				soulColAlpha.StartAlpha(true);
				isFadeBlack = false;
			}
		}
	}

	void ProcessSoulCollectMode(){
		switch(directionStep){
		case 0:
			movePos.x = 0.16f;
			movePos.y = 3.85f;
			m_soulColPic.StartMove(movePos, 0.08f, true);
			movePos.x = -0.23f;
			movePos.y = 2.22f;
			m_modePic.StartMove(movePos, 0.08f, true);

			m_leftWing.StartAlpha(true, 0.15f, false);
			m_rightWing.StartAlpha(true, 0.15f, false);

			directionStep ++;

			break;
		case 1:
			// The counter starts at 0, so the pictures stay centred for about 100 frames before
			// leaving.
			if(m_waitFrame > 100){
				m_leftWing.StartAlpha(false, 0.15f, false);
				m_rightWing.StartAlpha(false, 0.15f, false);
				movePos.x = 8.83f;
				movePos.y = 3.85f;
				m_soulColPic.StartMove(movePos, 0.08f, true);
				movePos.x = -8.19f;
				movePos.y = 2.22f;
				m_modePic.StartMove(movePos, 0.08f, true);
				directionStep ++;
				m_waitFrame = 0;
			}else{
				m_waitFrame ++;
			}
			break;
		case 2:
			// Waits about 80 more frames so the exit moves can finish before Init snaps everything
			// back.
			if(m_waitFrame > 80){
				m_waitFrame = 0;
				directionStep = 0;
				Init();
			}else{
				m_waitFrame ++;
			}
			break;
		}
	}
}
