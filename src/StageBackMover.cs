/*
 * Scrolls and fades the four intro background layers. ShowBack and HideBack fade all four at once.
 * StartMove stores the speed and runs one ProcessMoveBack coroutine, which shifts the layers down
 * every unpaused frame and sends any layer that reaches y -17 back to backPos. StopMove clears the
 * flag so the loop exits at its next check, and OnPauseGame and OnResumeGame toggle frame
 * skipping.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ステージイントロの背景を動かすスクリプト
/// </summary>
public class StageBackMover : MonoBehaviour 
{
  DirectionObject firstBack;
  DirectionObject secondBack;
  DirectionObject back2_0;
  DirectionObject back2_1;
  bool isMoveBack;
  float speed;
  Vector3 backPos;

  bool isPause;
  IEnumerator moveBack;

  void OnPauseGame()
  {
    isPause = true;
  }

  void OnResumeGame()
  {
    isPause = false;
  }

  void Awake()
  {
    firstBack = transform.FindChild ("back0").GetComponent<DirectionObject>();
    secondBack = transform.FindChild ("back1").GetComponent<DirectionObject>();
    back2_0 = transform.FindChild ("back1_2_0").GetComponent<DirectionObject>();
    back2_1 = transform.FindChild ("back1_2_1").GetComponent<DirectionObject>();
  }

  void Start(){
    // backPos keeps the x and z of back0's world position from Start, with y set to the height the
    // layers restart from.
    backPos = firstBack.transform.position;
    backPos.y = 25.9f;
  }

  /// <summary>
  /// 背景の表示
  /// </summary>
  public void ShowBack(float showSpeed)
  {
    firstBack.StartAlpha(true, showSpeed);
    secondBack.StartAlpha(true, showSpeed);
    back2_0.StartAlpha(true, showSpeed);
    back2_1.StartAlpha(true, showSpeed);
  }

  /// <summary>
  /// 背景の非表示
  /// </summary>
  public void HideBack(float showSpeed)
  {
    firstBack.StartAlpha(false, showSpeed);
    secondBack.StartAlpha(false, showSpeed);
    back2_0.StartAlpha(false, showSpeed);
    back2_1.StartAlpha(false, showSpeed);
  }

  /// <summary>
  /// 背景の移動を開始する
  /// </summary>
  public void StartMove(float moveSpeed)
  {
    speed = moveSpeed;
    isMoveBack = true;
    // The coroutine of an earlier call is stopped, so only one translates the layers.
    if (moveBack != null)
      StopCoroutine(moveBack);
    moveBack = ProcessMoveBack();
    StartCoroutine(moveBack);
  }

  /// <summary>
  /// 背景の移動を止める
  /// </summary>
  public void StopMove()
  {
    // The coroutine stays alive until the current frame's yield returns, then the loop exits.
    isMoveBack = false;
  }

  IEnumerator ProcessMoveBack()
  {
    while (isMoveBack)
    {
      yield return null;
      if (isPause)
        continue;

      // 下に移動する
      firstBack.transform.Translate(Vector3.down * speed * Time.smoothDeltaTime);
      secondBack.transform.Translate(Vector3.down * speed * Time.smoothDeltaTime);
      // The second pair moves at half speed: with the 0.7 that StageBackManager passes, back0 and
      // back1 cover 0.7 units per second and these two cover 0.35.
      back2_0.transform.Translate(Vector3.down *(speed/2) * Time.smoothDeltaTime);
      back2_1.transform.Translate(Vector3.down *(speed/2) * Time.smoothDeltaTime);

      // Each test reads the world y, while the reset below writes localPosition.
      Vector3 backVec = firstBack.transform.position;

      // 移動限界値にきたら元の位置に戻す
      if (backVec.y <= -17f)
      {
        firstBack.transform.localPosition = backPos;
      }

      backVec = secondBack.transform.position;

      // 移動限界値にきたら元の位置に戻す
      if (backVec.y <= -17f)
      {
        secondBack.transform.localPosition = backPos;
      }

      backVec = back2_0.transform.position;

      // 移動限界値にきたら元の位置に戻す
      if (backVec.y <= -17f)
      {
        back2_0.transform.localPosition = backPos;
      }

      backVec = back2_1.transform.position;

      // 移動限界値にきたら元の位置に戻す
      if (backVec.y <= -17f)
      {
        back2_1.transform.localPosition = backPos;
      }
    }

    yield break;
  }
}
