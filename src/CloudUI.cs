/*
 * Staggers five child cloud objects into place one after another, using one of two sets of target
 * positions. SetCloudPos stores the speed and the frame interval, then starts one coroutine. That
 * coroutine counts frames in positionFrame and, at each multiple of the interval, hands the next
 * cloud its target through StartMove. After the fifth cloud it resets the counter and clears
 * isStartGamePos, which ends the loop. Start must run first, because it finds the five children by
 * name.
 */
using UnityEngine;
using System.Collections;

public class CloudUI : MonoBehaviour {
    private DirectionObject leftTop;
    private DirectionObject leftBottom;
    private DirectionObject rightTop;
    private DirectionObject rightBottom;
    private DirectionObject bottomCloud;
    /// <summary>
    /// Shared target reused for every cloud. Only x and y are written, so z keeps whatever it last
    /// held, which starts at zero.
    /// </summary>
    private Vector3 movePos;
    /// <summary>
    /// Frames counted since the current sequence began. It is reset to 0 after the last cloud so
    /// the next sequence starts from the beginning.
    /// </summary>
    private int positionFrame;
    private bool isStartGamePos;
    private int checkCount = 20;
    private float moveSpeed;
    // Use this for initialization
    void Start() {
        leftTop = transform.FindChild("lefttop").GetComponent<DirectionObject>();
        leftBottom = transform.FindChild("leftbottom").GetComponent<DirectionObject>();
        rightTop = transform.FindChild("righttop").GetComponent<DirectionObject>();
        rightBottom = transform.FindChild("rightbottom").GetComponent<DirectionObject>();
        bottomCloud = transform.FindChild("bottomCloud").GetComponent<DirectionObject>();
    }

    /// <summary>
    /// Index 0 runs the game layout and 1 the UI layout. Any other index starts no coroutine but
    /// still sets isStartGamePos. checkFrame should be positive, since with 0 no positionFrame
    /// value from 1 upward ever matches a step.
    /// </summary>
    public void SetCloudPos(int index,float speed = 0.01f,int checkFrame = 20) {
        isStartGamePos = true;
        moveSpeed = speed;
        checkCount = checkFrame;
        switch(index) {
            case 0:
                StartCoroutine(ProcessGamePosition());
                break;

            case 1:
                StartCoroutine(ProcessUIPosition());
                break;
        }
    }

    /// <summary>
    /// With checkCount 20, the clouds start at frames 20, 40, 60, 80 and 100, in the order left
    /// top, right top, right bottom, left bottom, bottom. The yield comes before the increment, so
    /// counting begins on the frame after the call.
    /// </summary>
    private IEnumerator ProcessUIPosition() {
        while(isStartGamePos) {
            yield return null;
            positionFrame++;

            if(positionFrame == checkCount) {
                movePos.x = -6.46f;
                movePos.y = 4.95f;
                leftTop.StartMove(movePos, moveSpeed, true, false);
            }

            if (positionFrame == checkCount * 2) {
                movePos.x = 6.11f;
                movePos.y = 4.74f;
                rightTop.StartMove(movePos, moveSpeed, true, false);
            }

            if (positionFrame == checkCount * 3) {
                movePos.x = 5.9f;
                movePos.y = -2.55f;
                rightBottom.StartMove(movePos, moveSpeed, true, false);
            }

            if (positionFrame == checkCount * 4) {
                movePos.x = -6.42f;
                movePos.y = -2.87f;
                leftBottom.StartMove(movePos, moveSpeed, true, false);
            }

            if (positionFrame == checkCount * 5) {
                movePos.x = -0.25f;
                movePos.y = -3.4f;
                bottomCloud.StartMove(movePos, moveSpeed, true, false);
                positionFrame = 0;
                isStartGamePos = false;
            }
        }
    }

    /// <summary>
    /// Uses the same frame schedule as ProcessUIPosition with a second set of target coordinates.
    /// </summary>
    private IEnumerator ProcessGamePosition() {
        while (isStartGamePos) {
            yield return null;
            positionFrame++;

            if (positionFrame == checkCount) {
                movePos.x = -8.18f;
                movePos.y = 5.33f;
                leftTop.StartMove(movePos, moveSpeed, true, false);
            }

            if (positionFrame == checkCount * 2) {
                movePos.x = 8.62f;
                movePos.y = 4.96f;
                rightTop.StartMove(movePos, moveSpeed, true, false);
            }

            if (positionFrame == checkCount * 3) {
                movePos.x = 6.5f;
                movePos.y = -3.33f;
                rightBottom.StartMove(movePos, moveSpeed, true, false);
            }

            if (positionFrame == checkCount * 4) {
                movePos.x = -6.84f;
                movePos.y = -3.51f;
                leftBottom.StartMove(movePos, moveSpeed, true, false);
            }

            if (positionFrame == checkCount * 5) {
                movePos.x = -0.35f;
                movePos.y = -4.9f;
                bottomCloud.StartMove(movePos, moveSpeed, true, false);
                positionFrame = 0;
                isStartGamePos = false;
            }
        }
    }
     
}
