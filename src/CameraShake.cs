using UnityEngine;

/// <summary>
/// Runs shake, depth zoom and moves on Camera.main, which is looked up on every access. Progress
/// advances per frame, not per second.
/// </summary>
public class CameraShake : BaseObject
{
    private bool bOn = false;
    private bool isLongShake = false;

    private Vector3 nowPosVec;
    private Vector3 zoomPosVec;

    private Vector3 movePos;
    private Vector3 orgPos;
    private Vector3 newMovePos;

    private Vector3 posCamera;
    private Vector3 posCamera2;

    private Vector3 posLeft;
    private Vector3 posRight;

    private Vector3 setPos;

    public bool isCheckCamera = false;

    private float shakeTime = 0.0f;
    private float lastTime = 0.0f;

    private float moveSpeed = 0.5f;
    private float moveDistance = 0.0f;

    private bool isZoomStart = false;
    private float zoomSpeed = 0.0f;
    private float zoomValue = 0.0f;
    private float zoomDistance = 0.0f;

    private int moveState = 0;

    private int cameraMoveState = 0;    // 이동 타입
    private float cameraMoveSpeed = 0.0f;
    private bool isMoveStart = false;
    private float cameraMoveDistance = 0.0f;
    
	void Start ()
    {
        bOn = false;
        shakeTime = 0.0f;
        lastTime = 0.0f;    
        moveDistance = 0.0f;
        isLongShake = false;
    }

    /// <summary>
    /// 카메라 상태 체크
    /// </summary>
    private void CheckCamera()
    {
        if (isCheckCamera == false)
            return;

        if (bOn == false && isLongShake == false && isZoomStart == false && isMoveStart == false)
        {
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Pausing freezes every effect midway, and each one resumes from the same point.
        if (isPause == true)
            return;

        CheckCamera();
        // Order matters because each step writes the camera position, so a later step overrides
        // axes set earlier in the same frame. The move sets all three axes. The short shake writes
        // the z captured in ShakeOn.
        ProcessZoom();
        ProcessCameraMove();

        // A long shake takes precedence over the short path. Both use bOn, moveState and
        // moveDistance.
        if (isLongShake == true)
        {            
            ProcessLongShake();
        }
        else if (bOn == true)
        {
            // A short shake runs from the start to posLeft, then to posRight, then back to the
            // start. For type 0 from x = 5 the frames give 5, 5.05, 5.1, 5.0, 4.9, 4.95, then 5 on
            // the seventh frame.
            if (moveState == 0)
            {
                nowPosVec.x = GetLinear(posCamera.x, posLeft.x, moveDistance);
                nowPosVec.y = GetLinear(posCamera.y, posLeft.y, moveDistance);

                if (moveDistance >= 1.0f)
                {
                    moveState = 1;
                    moveDistance = 0;
                    // The next leg begins where this one ended.
                    posCamera = nowPosVec;
                }
            }
            else if (moveState == 1)
            {
                nowPosVec.x = GetLinear(posCamera.x, posRight.x, moveDistance);
                nowPosVec.y = GetLinear(posCamera.y, posRight.y, moveDistance);

                if (moveDistance >= 1.0f)
                {
                    moveState = 2;
                    moveDistance = 0;
                    posCamera = nowPosVec;
                }
            }
            else
            {
                nowPosVec.x = GetLinear(posCamera.x, posCamera2.x, moveDistance);
                nowPosVec.y = GetLinear(posCamera.y, posCamera2.y, moveDistance);

                if (moveDistance >= 1.0f)
                {
                    bOn = false;
                    moveState = 0;
                    moveDistance = 0;

                    Camera.main.transform.position = posCamera2;
                    return;
                }
            }

            Camera.main.transform.position = nowPosVec;
            moveDistance += moveSpeed;
        }
    }

    /// <summary>
    /// 긴 흔들기 (bOn == false가 되기 전까지 흔들림)
    /// </summary>
    private void ProcessLongShake()
    {
        nowPosVec.z = Camera.main.transform.position.z;
        if (moveState == 0)
        {
            // Only y oscillates. x and z follow the camera, so a zoom, or a move on x or z, can
            // run during a long shake.
            nowPosVec.x = Camera.main.transform.position.x;
            nowPosVec.y = GetLinear(posCamera.y, posLeft.y, moveDistance);
            
            if (moveDistance >= 1.0f)
            {
                moveState = 1;
                moveDistance = 0;
                posCamera = nowPosVec;
            }
        }
        else if (moveState == 1)
        {
            nowPosVec.x = Camera.main.transform.position.x;
            nowPosVec.y = GetLinear(posCamera.y, posRight.y, moveDistance);

            if (moveDistance >= 1.0f)
            {
                // Going back to state 0 loops until ShakeOff sets state 2.
                moveState = 0;
                moveDistance = 0;
                posCamera = nowPosVec;
            }
        }
        else
        {
            nowPosVec.x = Camera.main.transform.position.x;
            // On stop, y snaps back to the start height. The flags clear once moveDistance reaches
            // 1.
            nowPosVec.y = posCamera2.y;

            if (moveDistance >= 1.0f)
            {
                bOn = false;
                moveState = 0;
                moveDistance = 0;

                Camera.main.transform.position = nowPosVec;
                isLongShake = false;
                return;
            }
        }

        Camera.main.transform.position = nowPosVec;
        moveDistance += moveSpeed;
    }

    /// <summary>
    /// 카메라 강제 이동
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="z"></param>
    public void SetCamaera(float x, float y, float z)
    {
        setPos.x = x;
        setPos.y = y;
        setPos.z = z;
        Camera.main.transform.position = setPos;
    }

    /// <summary>
    /// 흔들기 
    /// 0(default)는 최초 1번의 좌우 흔들림
    /// 1은 좌우 흔들림
    /// 2는 상하 좌우 긴 흔들림 (bOn이 off로 될때까지 흔들림)
    /// </summary>
    public void ShakeOn(int type = 0)
    {
        // Any z above -10 counts as zoomed in, and the shake is skipped. For example, z = -8 is
        // ignored while z = -10 still shakes.
        if (Camera.main.transform.position.z > -10)
        {
            // 줌 상태에선 카메라 건들지 않음
            return;
        }

        // While a shake runs, new calls are ignored, whatever their type.
        if (bOn == false)
        {
            bOn = true;
            posCamera = Camera.main.transform.position;
            posCamera2 = posCamera;
            nowPosVec = posCamera;
            posLeft = posCamera;
            posRight = posCamera;

            switch (type)
            {
                // Any unknown type behaves as type 0.
                default:
                case 0:
                    posLeft.x += 0.1f;
                    posRight.x -= 0.1f;
                    break;

                case 1:
                    posLeft.y += 0.1f;
                    posRight.y -= 0.1f;
                    break;

                case 2:
                    posLeft.y += 0.05f;
                    posRight.y -= 0.05f;
                    isLongShake = true;
                    break;
            }
        }
    }

    /// <summary>
    /// 흔들기 종료 (흔들림을 정지할때 까지 확인)
    /// </summary>
    public void ShakeOff()
    {
        if (isLongShake == true)
        {
            // A long shake does not stop here. ProcessLongShake finishes it through state 2.
            moveState = 2;
        }
        else
        {
            // Without a running shake nothing moves, so an idle call leaves the camera where it
            // is. A running one stops where ShakeOn found the camera, and the next starts anew.
            if (bOn == true)
            {
                bOn = false;
                moveState = 0;
                moveDistance = 0;
                Camera.main.transform.position = posCamera2;
            }
        }
    }

    /// <summary>
    /// 카메라 확대, 축소 시작
    /// </summary>
    /// <param name="speed"></param>
    /// <param name="value"></param>
    public void StartZoom(float speed, float value)
    {
        // value is an absolute z. speed is the fraction covered per frame, so 0.1 takes about ten
        // frames; 0 or less never ends. posCamera is shared with the shake and gets replaced here.
        zoomDistance = 0;
        posCamera = Camera.main.transform.position;

        zoomSpeed = speed;
        zoomValue = value;
        isZoomStart = true;
    }

    /// <summary>
    /// 카메라 확대, 축소 처리
    /// </summary>
    private void ProcessZoom()
    {
        if (isZoomStart == false)
            return;

        // x and y come from the camera, so a shake or move on them is kept.
        zoomPosVec.x = Camera.main.transform.position.x;
        zoomPosVec.y = Camera.main.transform.position.y;
        zoomPosVec.z = GetLinear(posCamera.z, zoomValue, zoomDistance);

        Camera.main.transform.position = zoomPosVec;
        zoomDistance = zoomDistance + zoomSpeed;

        // The last lerped frame used a t below 1, so this snap sets z exactly.
        if (zoomDistance >= 1.0f)
        {
            isZoomStart = false;
            zoomPosVec.z = zoomValue;
            Camera.main.transform.position = zoomPosVec;
        }
    }

    /// <summary>
    /// 원하는 거리로 이동
    /// </summary>
    /// <param name="moveType"> 0은 최초 좌표에서 원하는 거리만큼 이동, 1은 계속 누적 이동</param>
    /// <param name="moveValue">이동할 거리 값</param>
    /// <param name="speed">이동 스피드</param>
    public void StartMoveCamera(int moveType, Vector3 moveValue, float speed)
    {
        // For type 0 moveValue is the absolute target, for type 1 an offset from where the camera
        // is; the camera ends exactly on it.
        cameraMoveState = moveType;
        movePos = moveValue;
        orgPos = Camera.main.transform.position;
        if (cameraMoveState == 1)
            movePos = orgPos + moveValue;
        cameraMoveDistance = 0;
        cameraMoveSpeed = speed;
        isMoveStart = true;
    }

    /// <summary>
    /// 카메라 이동 상태 체크
    /// </summary>
    /// <returns></returns>
    public bool IsCameraMove()
    {
        return isMoveStart;
    }

    /// <summary>
    /// 카메라 이동 처리
    /// </summary>
    private void ProcessCameraMove()
    {
        if (isMoveStart == false)
            return;

        // The position is applied before stepping, so t never exceeds 1 here.
        newMovePos.x = GetLinear(orgPos.x, movePos.x, cameraMoveDistance);
        newMovePos.y = GetLinear(orgPos.y, movePos.y, cameraMoveDistance);
        newMovePos.z = GetLinear(orgPos.z, movePos.z, cameraMoveDistance);
        Camera.main.transform.position = newMovePos;

        cameraMoveDistance = cameraMoveDistance + cameraMoveSpeed;

        if (cameraMoveDistance >= 1.0f)
        {
            isMoveStart = false;
            Camera.main.transform.position = movePos;
            cameraMoveDistance = 0;
        }
    }

    /// <summary>
    /// This lerp is unclamped. With v0 = 2, v1 = 4 and t = 0.5 it gives 3.
    /// </summary>
    private float GetLinear(float v0, float v1, float t)
    {
        return v0 + t * (v1 - v0);
    }
}
