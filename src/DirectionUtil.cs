/*
 * Moves, fades and rotates its object from Update, one step per unpaused frame, without
 * coroutines. SetMover or SetMover2 places the object at the start point and stores the path, then
 * StartMove(true) enables stepping until IsMoveEnd reports the end. SetAlphaMode captures the
 * material color and direction before StartAlpha(true) runs the fade, and SetRotate spins the
 * object around pivot. When isPause is set, the whole of Update is skipped.
 */
using UnityEngine;

public class DirectionUtil : MonoBehaviour {
	bool isMover;
	bool isAlpha;
	float	posX;
	float posY;
	float targetPosX;
	float targetPosY;
	float goalPosX;
	float goalPosY;
	float distance;
	Vector3 posVec;
	float speed;
	float addSpeed = 0;
	
	Color color;
	float alpha;
	
	float alphaSpeed;
	bool isAlphaMode;
	
	public Transform	pivot;
	Transform rotateTr;
	float rotateDir = 0;
	float rotSpeed;
	bool isRotate;
	
	bool isLocalPos;
	bool isMover2;
	bool isPause;
	
	void OnPauseGame(){
		isPause = true;
	}
	
	void OnResumeGame(){
		isPause = false;
	}
	
	// The flags are cleared here, not in Start, so a SetMover/StartMove, StartAlpha or SetRotate
	// right after Instantiate is not undone when Start runs before the first Update.
	void Awake(){
		rotateTr = transform;
		isMover = false;
		isAlpha = false;
		isRotate = false;
		rotateDir = 0;
	}
	
	public float GetLinear(float v0, float v1, float t){
		return v0 + (t * (v1 - v0));
	}

	void Update () {
		if(isPause){
			return;
		}
		if (isMover2) {
			ProcessMover2 ();
		} else {
			ProcessMover ();
		}
		ProcessAlpha ();
		ProcessRotate ();
	}
	
	/// <summary>
	/// The start position is written at once and keeps the current world z. isMover is not set
	/// here, so nothing moves until StartMove(true).
	/// </summary>
	public void SetMover(float nowPosX, float nowPosY, float targetX, float targetY, float moveSpeed, float upSpeed, bool isLocal = false) {
		posX = nowPosX;
		posY = nowPosY;
		targetPosX = targetX;
		targetPosY = targetY;
		speed = moveSpeed;
		addSpeed = upSpeed;
		distance = 0;
		posVec.x = posX;
		posVec.y = posY;
		posVec.z = transform.position.z;
		if (!isLocal) {
			transform.position = posVec;
		} else {
			transform.localPosition = posVec;
		}
		isLocalPos = isLocal;
		isMover2 = false;
	}

	/// <summary>
	/// Same setup, but Update then runs ProcessMover2, which keeps going past the target.
	/// </summary>
	public void SetMover2(float nowPosX, float nowPosY, float targetX, float targetY, float moveSpeed, float upSpeed, bool isLocal = false) {
		posX = nowPosX;
		posY = nowPosY;
		targetPosX = targetX;
		targetPosY = targetY;
		speed = moveSpeed;
		addSpeed = upSpeed;
		distance = 0;
		posVec.x = posX;
		posVec.y = posY;
		posVec.z = transform.position.z;
		if (!isLocal) {
			transform.position = posVec;
		} else {
			transform.localPosition = posVec;
		}
		isLocalPos = isLocal;
		isMover2 = true;
	}

	/// <summary>
	/// The color is read only here, so this call must come before StartAlpha(true); alphamode true
	/// fades in, false fades out.
	/// </summary>
	public void SetAlphaMode(bool alphamode, float Speed) {
		color = transform.GetComponent<Renderer> ().material.color;
		isAlphaMode = alphamode;
		alphaSpeed = Speed;
	}
	
	void ProcessMover() {
		if (!isMover) {
			return;
		}
		
		if (distance >= 1.0f) {
			posVec.x = targetPosX;
			posVec.y = targetPosY;
			posVec.z = transform.position.z;
			if (!isLocalPos) {
				transform.position = posVec;

			} else {
				transform.localPosition = posVec;

			}
			isMover = false;
			return;
		}

		goalPosX = GetLinear (posX, targetPosX, distance);
		goalPosY = GetLinear (posY, targetPosY, distance);
		posVec.x = goalPosX;
		posVec.y = goalPosY;
		posVec.z = transform.position.z;

		if (!isLocalPos) {
			transform.position = posVec;
		} else {
			transform.localPosition = posVec;
		}


		// speed changes by addSpeed only while the result stays above 0.001. With speed 0.05 and
		// addSpeed -0.02 the steps are 0.03 and then 0.01, after which speed holds at 0.01.
		if (speed + addSpeed > 0.001f) {
			speed += addSpeed;
		}

		distance += speed;
	}

	void ProcessMover2() {
		if (!isMover) {
			return;
		}

		// Past the target the move does not end: speed drops to 0.0002 with no further change, and
		// GetLinear with t above 1 keeps extending the path beyond the target. isMover stays true
		// until StartMove(false).
		if (distance >= 1.0f) {
			speed = 0.0002f;
			addSpeed = 0f;
		}
		
		goalPosX = GetLinear (posX, targetPosX, distance);
		goalPosY = GetLinear (posY, targetPosY, distance);
		
		posVec.x = goalPosX;
		posVec.y = goalPosY;
		posVec.z = transform.position.z;		
		
		if (!isLocalPos) {
			transform.position = posVec;
		} else {
			transform.localPosition = posVec;
		}


		// Here the floor is 0, so speed can shrink to any positive value.
		if (speed + addSpeed > 0.0f) {
			speed += addSpeed;
		}

		distance += speed;
	}
	

			
	void ProcessAlpha() {
		if (!isAlpha) {
			return;
		}

		if (isAlphaMode) {
			color.a += alphaSpeed;
			// Alpha is clamped to the range 0 to 1, and the clamped value is written before the
			// run ends.
			if (color.a > 1f) {
				color.a = 1f;
				transform.GetComponent<Renderer>().material.color = color;
				isAlpha = false;
				return;
			}
			
		} else {
			color.a -= alphaSpeed;
			if (color.a < 0f) {
				color.a = 0f;
				transform.GetComponent<Renderer>().material.color = color;
				isAlpha = false;
				return;
			}
		}
		
		transform.GetComponent<Renderer>().material.color = color;
		
	}

	public void StartMove(bool isStart){
		isMover = isStart;
	}
	
	public void StartAlpha(bool isStart){
		isAlpha = isStart;
	}
	
	
	public void SetRotate(bool isStart, float speed) {
		isRotate = isStart;
		rotSpeed = speed;
	}
	
	void ProcessRotate() {
		if (!isRotate) {
			return;
		}
		
		// The angle passed grows each frame, so the spin speeds up: with rotSpeed 2, successive
		// frames turn by 2, 4 and 6 degrees. pivot must be assigned before rotation starts.
		rotateTr.RotateAround(pivot.position, Vector3.forward, rotateDir += rotSpeed);
		
	}
	

	/// <summary>
	/// True whenever isMover is false, including before any StartMove(true).
	/// </summary>
	public bool IsMoveEnd() {
		return isMover ? false : true;
	}
}
