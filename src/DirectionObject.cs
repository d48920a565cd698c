/*
 * Moves a GameObject toward a target position and fades its SpriteRenderer, each as a coroutine
 * that steps once per frame. A StartMove or StartMoveZ overload records the start position in
 * nowPosVec and the target in targetPosVec, resets moveDistance and starts one of four loops. Each
 * loop places the object at the linear mix of start and target by moveDistance, adds the speed,
 * and snaps to the target once moveDistance passes 1. StartAlpha runs ProcessAlpha, which steps
 * color.a until it reaches m_maxAlpha or 0. Callers poll IsMove and IsAlphaStart to learn when a
 * run has ended, and the pause messages freeze every loop except ProcessMoveNoPause and
 * ProcessAlpha.
 */
using UnityEngine;
using System.Collections;

public class DirectionObject : MonoBehaviour {
	Vector3 nowPosVec;
	Vector3 targetPosVec;
	Vector3 goalPosVec;
	
	bool isStartMove	 = false;
	float moveDistance = 0f;
	
	/// <summary>
	/// Screen rectangle in world units for the percentage overload: x runs from -10.3 to 10.3 and y
	/// from -4.9 to 6.7.
	/// </summary>
	const float SCREEN_START_X = -10.3f;
	const float SCREEN_START_Y = -4.9f;

	const float SCREEN_WIDTH = 20.6f;
	const float SCREEN_HEIGHT = 11.6f;
	
	float speed;
	float changeSpeed;

	float alphaSpeed;
	
	bool isAlphaStart;
	bool isAlphaShow;
	bool isLocalPos = false;
	bool isNoPauseMode = false;
	
	Color color;
	SpriteRenderer sRenderer;
	Renderer renderer;
	bool isPause;

	public bool isSpriteRenderer = true;

	/// <summary>
	/// While isPause is set, ProcessMove, ProcessMoveZ and ProcessMoveChangeSpeed keep yielding
	/// each frame without stepping.
	/// </summary>
	void OnPauseGame(){
		isPause = true;
	}
	
	void OnResumeGame(){
		isPause = false;
	}

	/// <summary>
	/// Only one of the two renderer fields is fetched, and StartAlpha, SetAlpha and ProcessAlpha
	/// use sRenderer, so they need isSpriteRenderer to be true when Awake runs.
	/// </summary>
	void Awake(){
		if (isSpriteRenderer) {
			sRenderer = GetComponent<SpriteRenderer> ();
		} else {
			renderer = GetComponent<Renderer> ();
		}
	}

	/// <summary>
	/// True from a StartMove call until the loop snaps to the target or StopMove runs.
	/// </summary>
	public bool IsMove(){
		return isStartMove;
	}

	/// <summary>
	/// xPer and yPer are percentages of the screen rectangle; for example 50 and 50 give a target
	/// of (-10.3 + 20.6 * 0.5, -4.9 + 11.6 * 0.5) = (0, 0.9). Only x and y of the start position
	/// are recorded.
	/// </summary>
	public void StartMove(float xPer, float yPer, float moveSpeed, bool isLocal = false){
		isStartMove = true;
		moveDistance = 0f;
		targetPosVec.x = SCREEN_START_X + SCREEN_WIDTH * (xPer / 100f);
		targetPosVec.y = SCREEN_START_Y + SCREEN_HEIGHT * (yPer / 100f);
		targetPosVec.z = 0f;
		
		isLocalPos = isLocal;
		speed = moveSpeed;
		
		if(!isLocalPos){
			nowPosVec.x = transform.position.x;
			nowPosVec.y = transform.position.y;
		}else{
			nowPosVec.x = transform.localPosition.x;
			nowPosVec.y = transform.localPosition.y;
		}
		
		// Each call starts another loop, so a loop still running from an earlier call keeps
		// stepping the same shared fields, and both add speed to moveDistance every frame.
		StartCoroutine (ProcessMove());
	}

	public void StartMove(Vector3 pos, float moveSpeed, bool isLocal = false, bool isNoPause = false){
		isStartMove = true;
		moveDistance = 0f;
		targetPosVec = pos;
		speed = moveSpeed;
		isLocalPos = isLocal;

		if(!isLocalPos){
			nowPosVec.x = transform.position.x;
			nowPosVec.y = transform.position.y;
		}else{
			nowPosVec.x = transform.localPosition.x;
			nowPosVec.y = transform.localPosition.y;
		}

		// isNoPause picks ProcessMoveNoPause, which keeps moving while the game is paused.
		if (isNoPause) {
			StartCoroutine (ProcessMoveNoPause ());
		} else {
			StartCoroutine (ProcessMove ());
		}
	}
	
	/// <summary>
	/// endSpeed replaces moveSpeed as the step once moveDistance reaches 0.9, so the last tenth of
	/// the path can run slower or faster than the rest.
	/// </summary>
	public void StartMove(Vector3 pos, float moveSpeed, float endSpeed, bool isLocal = false){
		isStartMove = true;
		moveDistance = 0f;
		targetPosVec = pos;
		speed = moveSpeed;
		changeSpeed = endSpeed;
		isLocalPos = isLocal;
		
		if(!isLocalPos){
			nowPosVec.x = transform.position.x;
			nowPosVec.y = transform.position.y;
		}else{
			nowPosVec.x = transform.localPosition.x;
			nowPosVec.y = transform.localPosition.y;
		}
		
		StartCoroutine (ProcessMoveChangeSpeed());
		
	}
	
	/// <summary>
	/// Unlike the other overloads, this one records the start z as well, so ProcessMoveZ can
	/// interpolate depth.
	/// </summary>
	public void StartMoveZ(Vector3 pos, float moveSpeed, bool isLocal = false){
		isStartMove = true;
		moveDistance = 0f;
		targetPosVec = pos;
		speed = moveSpeed;
		isLocalPos = isLocal;
		
		if(!isLocalPos){
			nowPosVec.x = transform.position.x;
			nowPosVec.y = transform.position.y;
			nowPosVec.z = transform.position.z;
		}else{
			nowPosVec.x = transform.localPosition.x;
			nowPosVec.y = transform.localPosition.y;
			nowPosVec.z = transform.localPosition.z;

		}
		
		StartCoroutine (ProcessMoveZ());
		
	}

	//--------------------------------------
	// Aplha
	//--------------------------------------
	float m_maxAlpha = 1.0f;
	/// <summary>
	/// sRenderer is only set when isSpriteRenderer was true in Awake, so this needs a
	/// SpriteRenderer. speed defaults to 0.05, the step the result screens fade their texts with.
	/// </summary>
	public void StartAlpha(bool isShow, float speed = 0.05f, bool isPauseMode = false, float maxAlpha = 1.0f){
		isAlphaStart = true;
		m_maxAlpha = maxAlpha;
		isAlphaShow = isShow;
		alphaSpeed = speed;
		color = sRenderer.color;
		StartCoroutine (ProcessAlpha());
	}

	/// <summary>
	/// Sets alpha at once; a ProcessAlpha run that is still going writes its own cached color back
	/// on the next frame.
	/// </summary>
	public void SetAlpha(float alpha) { 
		color = sRenderer.color;
		color.a = alpha;
		sRenderer.color = color;
	}

	/// <summary>
	/// color.a is not clamped, so the last step can pass the bound: fading in from 0 with speed 0.3
	/// writes 0.3, 0.6, 0.9 and then 1.2 before stopping.
	/// </summary>
	IEnumerator ProcessAlpha(){
		while (isAlphaStart) {
			yield return null;
			if(isAlphaShow){ 
				color.a += alphaSpeed;
				sRenderer.color = color;

				if(color.a >= m_maxAlpha){
					isAlphaStart = false;
				}
			}else{
				color.a -= alphaSpeed;
				sRenderer.color = color;
				
				if(color.a <= 0f){ 
					isAlphaStart = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Trace with speed 0.25: successive frames place the object at t = 0, 0.25, 0.5 and 0.75. The
	/// fifth frame places it at t = 1, raises moveDistance to 1.25 and snaps, so the move takes
	/// five unpaused frames. A speed of 0 or below never ends the loop.
	/// </summary>
	IEnumerator ProcessMove(){
		while (isStartMove) {
			yield return null;
			
			if(!isPause){
			// Setting the start to the target makes the interpolation below yield the target for
			// any moveDistance.
			if(moveDistance > 1f){
					nowPosVec = targetPosVec;
					nowPosVec.z = transform.position.z;
					transform.position = nowPosVec;
			}
			
			// goalPosVec.z is not written here, so the z placed on the transform is whatever
			// goalPosVec last held.
			goalPosVec.x = GetLinear (nowPosVec.x, targetPosVec.x, moveDistance);
			goalPosVec.y = GetLinear (nowPosVec.y, targetPosVec.y, moveDistance);
			
			if(!isLocalPos){
				transform.position = goalPosVec;
			}else{
				transform.localPosition = goalPosVec;
			}
			
			moveDistance += speed;
				if (moveDistance > 1f) {
					// The final snap uses the target's x and y but keeps the current z of
					// whichever position space is in use.
					nowPosVec = targetPosVec;
					if(!isLocalPos){
						nowPosVec.z = transform.position.z;
						transform.position = nowPosVec;
					}else{
						nowPosVec.z = transform.localPosition.z;
						transform.localPosition = nowPosVec;
					}
					isStartMove = false;
				}
			}
		}
	}

	/// <summary>
	/// The running loop has already passed its while check, so on its next unpaused frame it still
	/// runs one body. With moveDistance at 1 it places the object at the target, then passes 1 and
	/// exits. If that frame is paused, it exits without moving.
	/// </summary>
	public void StopMove(){
		moveDistance = 1f;
		isStartMove = false;
	}
	
	/// <summary>
	/// Same steps as ProcessMove, without the isPause check.
	/// </summary>
	IEnumerator ProcessMoveNoPause(){
		while (isStartMove) {
			yield return null;
			

				if(moveDistance > 1f){
					nowPosVec = targetPosVec;
					nowPosVec.z = transform.position.z;
					transform.position = nowPosVec;
				}
				
				goalPosVec.x = GetLinear (nowPosVec.x, targetPosVec.x, moveDistance);
				goalPosVec.y = GetLinear (nowPosVec.y, targetPosVec.y, moveDistance);
				
				if(!isLocalPos){
					transform.position = goalPosVec;
				}else{
					transform.localPosition = goalPosVec;
				}
				
				moveDistance += speed;
				if (moveDistance > 1f) {
					nowPosVec = targetPosVec;
					if(!isLocalPos){
						nowPosVec.z = transform.position.z;
						transform.position = nowPosVec;
					}else{
						nowPosVec.z = transform.localPosition.z;
						transform.localPosition = nowPosVec;
					}
					isStartMove = false;
				}
		}
	}
	
	/// <summary>
	/// Interpolates z as well, and writes the local position when isLocal was passed.
	/// </summary>
	IEnumerator ProcessMoveZ(){
		while (isStartMove) {
			yield return null;
			
			if(!isPause){
			
			if(moveDistance > 1f){
					nowPosVec = targetPosVec;
					transform.position = nowPosVec;
			}
			
			goalPosVec.x = GetLinear (nowPosVec.x, targetPosVec.x, moveDistance);
			goalPosVec.y = GetLinear (nowPosVec.y, targetPosVec.y, moveDistance);
			goalPosVec.z = GetLinear (nowPosVec.z, targetPosVec.z, moveDistance);
			
			if(!isLocalPos){
				transform.position = goalPosVec;
			}else{
				transform.localPosition = goalPosVec;
			}
			
			
			moveDistance += speed;
			if (moveDistance > 1f) {
					// Here z also comes from the target, since z is part of the interpolated path.
					nowPosVec = targetPosVec;
					if(!isLocalPos){
						transform.position = nowPosVec;
					}else{
						transform.localPosition = nowPosVec;
					}
						isStartMove = false;
					}
			}
		}
	}
	
	/// <summary>
	/// Trace with speed 0.3 and changeSpeed 0.05: moveDistance runs 0, 0.3, 0.6 and about 0.9, then
	/// grows by 0.05 a frame until it passes 1.
	/// </summary>
	IEnumerator ProcessMoveChangeSpeed(){
		while (isStartMove) {
			yield return null;
			
			if(!isPause){
			if(moveDistance > 1f){
					nowPosVec = targetPosVec;
					nowPosVec.z = transform.position.z;
					transform.position = nowPosVec;
			}
			
			goalPosVec.x = GetLinear (nowPosVec.x, targetPosVec.x, moveDistance);
			goalPosVec.y = GetLinear (nowPosVec.y, targetPosVec.y, moveDistance);
			
			if(!isLocalPos){
				transform.position = goalPosVec;
			}else{
				transform.localPosition = goalPosVec;
			}
			
				// The 0.9 check runs before the add, so the step that first reaches 0.9 still uses
				// speed.
				if(moveDistance >= 0.9f){
					moveDistance += changeSpeed;
				}else{
			moveDistance += speed;
					
				}
			if (moveDistance > 1f) {
				nowPosVec = targetPosVec;
				if(!isLocalPos){
					nowPosVec.z = transform.position.z;
					transform.position = nowPosVec;
				}else{
					nowPosVec.z = transform.localPosition.z;
					transform.localPosition = nowPosVec;
				}
				isStartMove = false;
			}
			}
		}
	}
	
	/// <summary>
	/// t = 0 gives v0 and t = 1 gives v1; for example (2, 6, 0.25) gives 3.
	/// </summary>
	private float GetLinear(float v0, float v1, float t){
		return v0 + (t * (v1 - v0));
	}
	
	/// <summary>
	/// True from StartAlpha until the fade reaches its bound.
	/// </summary>
	public bool IsAlphaStart(){
		return isAlphaStart;
	}
	
}
