/*
 * Drives an enemy along a queued route of legs and runs each leg in its own coroutine, which moves
 * the enemy by linear interpolation from the leg's start to its target. Entries can be absolute
 * points, percentages of the play area, or jitter entries that make short random hops for a number
 * of frames. Update steps through the list, waits for each normal leg to finish before counting
 * its wait frames, and moves on. When a non-boss enemy has used up its route and is outside the
 * play area, it is reset through EnemyBase.Init. InitMove, then the Add methods, start a route;
 * StopMove freezes it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyMoverNew : MonoBehaviour
{

    public struct SMoveInfo
    {
        public Vector3 pos;
        public float speed;
        public int waitFrame;
        public float upSpeed;
        /// <summary>
        /// Marks a jitter entry; its pos is ignored, and the target comes from random hops around
        /// the current position.
        /// </summary>
        public bool isRandMove;

        /// <summary>
        /// pos is left unchanged, since every reader replaces it or ignores it for jitter entries.
        /// </summary>
        public void Clear()
        {
            speed = 0;
            waitFrame = 0;
            upSpeed = 0;
            isRandMove = false;
        }
    }

    private bool isRandMove = false;
    public bool isBoss = false;

    private Vector3 nowPosVec;
    private Vector3 targetPosVec;
    /// <summary>
    /// The position written each frame; its z is set once in Start, so the enemy keeps its depth
    /// while x and y are interpolated.
    /// </summary>
    private Vector3 goalPosVec;

    private DirectionUtil mover;

    private bool isStartMove = false;
    /// <summary>
    /// Progress of the current leg from 0 at the start to past 1 at the target; each frame adds the
    /// entry's speed.
    /// </summary>
    private float moveDistance = 0;

    /// <summary>
    /// The play area used by the percentage overload of AddMove.
    /// </summary>
    private const float SCREEN_START_X = -4.76f;
    private const float SCREEN_START_Y = -4.47f;
    private const float SCREEN_WIDTH = 9.5f;
    private const float SCREEN_HEIGHT = 10.8f;

    private ArrayList moveInfoList = new ArrayList();
    private SMoveInfo nowMoveInfo;

    private int moveIndex = 0;
    private int nowWaitCount = 0;
    private int moveStep = 0;
    private bool isPause = false;

    private bool m_isStart = true;
    /// <summary>
    /// Incremented by each new ProcessMover, so older loops can see they have been replaced.
    /// </summary>
    private int moverCount = 0;

    void OnPauseGame()
    {
        isPause = true;
    }

    void OnResumeGame()
    {
        isPause = false;
    }

    void Start()
    {
        mover = GetComponent<DirectionUtil>();
        moveIndex = 0;
        nowWaitCount = 0;
        moveStep = 0;
        goalPosVec.z = this.transform.position.z;
    }

    public void StopMove()
    {
        // Update skips everything while m_isStart is false, and moveStep -1 matches no case, so
        // the route stays frozen until InitMove runs. Setting isStartMove to false ends the
        // running leg loop at its next check.
        m_isStart = false;
        isStartMove = false;
        isRandMove = false;
        moveStep = -1;
        StopCoroutine(ProcessMover());
    }

    void Update()
    {
        if (isPause) return;
        if (!m_isStart) { return; }

        ProcessMove();
    }

    /// <summary>
    /// Call this before adding a new route. It clears the entry list and any jitter state, and
    /// undoes StopMove.
    /// </summary>
    public void InitMove()
    {
        m_isStart = true;
        moveIndex = 0;
        nowWaitCount = 0;
        moveStep = 0;

        isRandMove = false;
        isStartMove = false;
        moveDistance = 0;
        nowMoveInfo.Clear();
        moveInfoList.Clear();
    }


    public void AddMove(Vector3 pos, float speed, int wait = 0, float upspeed = 0)
    {
        SMoveInfo info;
        info.pos = pos;
        info.speed = speed;
        info.waitFrame = wait;
        info.upSpeed = upspeed;
        info.isRandMove = false;

        moveInfoList.Add(info);
    }

    //位置指定の移動情報を設定
    public void AddMovePos(float posX, float posY, float speed, int wait, float upspeed = 0)
    {
        SMoveInfo info = new SMoveInfo();
        info.pos.x = posX;
        info.pos.y = posY;
        info.pos.z = 0;
        info.speed = speed;
        info.waitFrame = wait;
        info.upSpeed = upspeed;
        info.isRandMove = false;

        moveInfoList.Add(info);
    }

    //％位置とかで取りやすい座標を作る
    public void AddMove(float xPer, float yPer, float speed, int wait = 0, float upspeed = 0)
    {
        SMoveInfo info = new SMoveInfo();
        // With xPer 50 and yPer 50, this gives x = -4.76 + 4.75 = -0.01 and y = -4.47 + 5.4 =
        // 0.93.
        info.pos.x = SCREEN_START_X + (SCREEN_WIDTH * (xPer / 100.0f));
        info.pos.y = SCREEN_START_Y + (SCREEN_HEIGHT * (yPer / 100.0f));
        info.pos.z = 0;
        info.speed = speed;
        info.waitFrame = wait;
        info.upSpeed = upspeed;
        info.isRandMove = false;

        moveInfoList.Add(info);
    }

    //ちょっと振動するみたいに
    public void AddRandMove(int frame)
    {
        SMoveInfo info;
        info.pos = new Vector3(0, 0, 0);
        // With a random speed of 0.01 to 0.03, each hop takes about 33 to 100 frames.
        info.speed = Random.Range(0.010f, 0.030f);
        info.upSpeed = 0;
        info.isRandMove = true;
        info.waitFrame = frame;

        moveInfoList.Add(info);
    }



    private void ProcessMove()
    {
        if (moveInfoList.Count <= 0)
        {
            return;
        }

        // The route is used up only after the last entry's wait frames have passed.
        if (moveInfoList.Count <= moveIndex)
        {

            //ボスじゃない場合は移動可能領域へ出たら消す

            if (!isBoss)
            {
                // Outside x from -5.6 to 5.6, or y from -5.0 to 6.5, the enemy is returned to its
                // pool. Both checks may call Init in the same frame.
                if (this.transform.position.x < -5.6f || transform.position.x > 5.6f)
                {
                    GetComponent<EnemyBase>().Init();
                }
                if (this.transform.position.y < -5.0f || transform.position.y > 6.5f)
                {
                    GetComponent<EnemyBase>().Init();
                }
            }

            return;
        }


        switch (moveStep)
        {
            case 0:
                nowMoveInfo = (SMoveInfo)moveInfoList[moveIndex];

                SetMoveInfo(nowMoveInfo);

                moveStep++;
                break;
            case 1:

                //FirstPosのみタイプ　ここで終わりたい
                if (isStartMove && !isRandMove)
                {
                    return;
                }
                //移動し終わっていた場合はこぉ
                if (isRandMove && moveDistance >= 1)
                {
                    SetRandMoveInfo();
                    return;
                }

                if (nowMoveInfo.waitFrame <= nowWaitCount)
                {
                    nowMoveInfo.Clear();
                    nowWaitCount = 0;
                    moveIndex++;
                    moveStep = 0;
                    // A jitter entry that was the last one clears the whole route through
                    // InitMove, so the enemy then stays still.
                    if (isRandMove)
                    {
                        isRandMove = false;

                        if (moveInfoList.Count <= moveIndex)
                        {
                            InitMove();
                        }
                    }
                }
                else
                {
                    nowWaitCount++;
                }

                break;
        }
    }

    private void SetMoveInfo(SMoveInfo moveInfo)
    {

        if (moveInfo.isRandMove)
        {
            // Jitter targets lie up to 0.3 from the current position on each axis.
            nowPosVec.x = transform.position.x;
            nowPosVec.y = transform.position.y;

            targetPosVec.x = nowPosVec.x + Random.Range(-0.3f, 0.3f);
            targetPosVec.y = nowPosVec.y + Random.Range(-0.3f, 0.3f);
            isRandMove = true;
        }
        else
        {
            nowPosVec.x = transform.position.x;
            nowPosVec.y = transform.position.y;
            targetPosVec.x = moveInfo.pos.x;
            targetPosVec.y = moveInfo.pos.y;
        }


        // Each leg starts at zero progress, and isStartMove makes Update wait for it.
        moveDistance = 0;
        isStartMove = true;
        StartCoroutine(ProcessMover());
    }

    //ランダム振動
    private void SetRandMoveInfo()
    {
        nowPosVec.x = transform.position.x;
        nowPosVec.y = transform.position.y;

        targetPosVec.x = nowPosVec.x + Random.Range(-0.3f, 0.3f);
        targetPosVec.y = nowPosVec.y + Random.Range(-0.3f, 0.3f);

        moveDistance = 0;
        isStartMove = true;
        StartCoroutine(ProcessMover());
    }

    private IEnumerator ProcessMover()
    {
        // A loop ends once a newer one has started, so a leg never runs beside the hop before it.
        int myCount = ++moverCount;
        while (isStartMove)
        {
            yield return null;

            if (myCount != moverCount) yield break;
            if (isPause) continue;

            if (moveDistance > 1)
            {
                nowPosVec = targetPosVec;
                nowPosVec.z = this.transform.position.z;
                transform.position = nowPosVec;
            }

            goalPosVec.x = GetLinear(nowPosVec.x, targetPosVec.x, moveDistance);
            goalPosVec.y = GetLinear(nowPosVec.y, targetPosVec.y, moveDistance);

            transform.position = goalPosVec;

            // upSpeed adds to the speed each frame, but only while the result stays above 0.001. A
            // slowing leg therefore keeps its last positive speed instead of stopping or
            // reversing.
            if (nowMoveInfo.speed + nowMoveInfo.upSpeed > 0.001f)
            {
                nowMoveInfo.speed += nowMoveInfo.upSpeed;
            }

            // At speed 0.05 with no upSpeed, progress reaches 1.05 on the 21st frame, and the leg
            // ends at its target.
            moveDistance += nowMoveInfo.speed;

            // Snapping to the exact target removes any overshoot, because the last step can carry
            // progress past 1.
            if (moveDistance > 1)
            {
                nowPosVec = targetPosVec;
                nowPosVec.z = this.transform.position.z;
                transform.position = nowPosVec;
                isStartMove = false;
            }
        }
    }

    private float GetLinear(float v0, float v1, float t)
    {
        return v0 + t * (v1 - v0);
    }

    public bool IsMoveEnd()
    {
        // True only when every entry has been used and no leg is moving.
        return ((moveInfoList.Count <= moveIndex) && (isStartMove == false));
    }
}
