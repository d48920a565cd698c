/*
 * Moves an enemy through a queued list of target points, one after another, by handing each leg to
 * DirectionUtil. AddMove appends entries and InitMove clears the list. Update then loads an entry,
 * starts the move, counts that entry's wait frames, and goes on to the next. Counting starts when
 * the leg starts, not when it ends. After the last entry, nothing else happens.
 */
using UnityEngine;
using System.Collections;

public class EnemyMover : MonoBehaviour
{

    /// <summary>
    /// One route entry: the target, the starting speed, the frames to wait before the next entry,
    /// and a speed change passed on to DirectionUtil.
    /// </summary>
    public struct SMoveInfo
    {
        public Vector3 pos;
        public float speed;
        public int waitFrame;
        public float upSpeed;
    }

    public int moveType = 0;
    //moveType1(0:真っ直ぐ 1:よそに逃げる 2:飛んでく）

    private int inMoveType = 0;//0:直進 1:左旋回 2:右旋回
    private int outMoveType = 1;//0:そのまま 1:直進 2:左旋回 3:右旋回 
    private Vector3 nowPosVec;
    private Vector3 targetPosVec;

    private DirectionUtil mover;

    /// <summary>
    /// Holds boxed SMoveInfo values, which is why each one is cast back when read.
    /// </summary>
    private ArrayList moveInfoList = new ArrayList();

    private SMoveInfo nowMoveInfo;

    private int moveIndex = 0;
    private int nowWaitCount = 0;
    /// <summary>
    /// 0 means the current entry still has to be started; 1 means its wait frames are being
    /// counted.
    /// </summary>
    private int moveStep = 0;
    private bool isPause = false;

    private void OnPauseGame()
    {
        isPause = true;
    }

    private void OnResumeGame()
    {
        isPause = false;
    }

    void Start()
    {
        mover = GetComponent<DirectionUtil>();
        moveIndex = 0;
        nowWaitCount = 0;
        moveStep = 0;
    }

    void Update()
    {
        // Set by OnPauseGame and OnResumeGame; while paused, neither loading entries nor wait
        // counting advances.
        if (isPause) return;

        ProcessMove();
    }

    public void InitMove()
    {
        moveIndex = 0;
        nowWaitCount = 0;
        moveStep = 0;
        moveInfoList.Clear();
    }


    public void AddMove(Vector3 pos, float speed, int wait,float upspeed = 0)
    {
        SMoveInfo info;
        info.pos = pos;
        info.speed = speed;
        info.waitFrame = wait;
        info.upSpeed = upspeed;

        moveInfoList.Add(info);
    }

    private void ProcessMove()
    {
        // An empty list, or an index past the end, leaves the enemy doing nothing.
        if (moveInfoList.Count <= 0)
        {
            return;
        }

        if (moveInfoList.Count <= moveIndex)
        {
            return;
        }

        switch (moveStep)
        {
            case 0:
                nowMoveInfo = (SMoveInfo)moveInfoList[moveIndex];

                // The leg always starts from the current position, so each entry moves from
                // wherever the last one ended.
                mover.SetMover(this.transform.position.x, this.transform.position.y, nowMoveInfo.pos.x, nowMoveInfo.pos.y, nowMoveInfo.speed, nowMoveInfo.upSpeed, false);
                mover.StartMove(true);
                moveStep++;
                break;
            case 1:
                // With waitFrame 3, the count rises on three frames, and the entry advances on the
                // fourth frame after the move was started.
                if (nowMoveInfo.waitFrame <= nowWaitCount)
                {
                    nowWaitCount = 0;
                    moveIndex++;
                    moveStep = 0;
                }
                else
                {
                    nowWaitCount++;
                }
                break;
        }
    }


}
