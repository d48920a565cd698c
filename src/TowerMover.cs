using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 背景塔のオブジェクト移動制御スクリプト
/// </summary>
public class TowerMover : BaseObject 
{
  /// <summary>
   /// 背景移動の最大横座標値
   /// </summary>
  const float BACK_MOVE_POS_WIDTH_MAX = 4.0f;
  /// <summary>
  /// 背景移動の最小横座標値
  /// </summary>
  const float BACK_MOVE_POS_WIDTH_MIN = -3.1f;
  /// <summary>
  /// 背景変更間隔フレーム数
  /// </summary>
  const int CHANGE_BACK_FRAME = 900;

  /// <summary>
  /// Transform保持変数
  /// </summary>
  Transform m_transform;

  /// <summary>
  /// オブジェクトmover
  /// </summary>
  DirectionObject m_mover;

  /// <summary>
  /// 目標座標値格納変数
  /// </summary>
  Vector3 m_targetPosVec;

  /// <summary>
  /// 背景の横幅格納変数
  /// </summary>
  Vector3 m_backSize;

  /// <summary>
  /// 背景の目標横幅格納変数
  /// </summary>
  Vector3 m_targetBackSize;

  /// <summary>
  /// 背景の現在横幅格納変数
  /// </summary>
  Vector3 m_nowBackSize;

  /// <summary>
  /// 背景の横幅をランダムに変える為の移動変数
  /// </summary>
  float m_sizeDistance;

  float m_sizeSpeed = 0.001f;

  /// <summary>
  /// 処理経過フレーム変数
  /// </summary>
  int m_nowFrame;

  /// <summary>
  /// 背景の横幅指示変数
  /// </summary>
  bool m_isStartCoroutine;

  // Use this for initialization
  void Start () 
  {
    m_mover = gameObject.AddComponent<DirectionObject>();

    m_transform = GetComponent<Transform>();
  }
  
  // Update is called once per frame
  void Update () 
  {
    if (isPause)
      return;

    // Fires after 901 counted frames. A running resize blocks it, and the counter holds, so it
    // fires on the frame the resize ends.
    if (m_nowFrame > CHANGE_BACK_FRAME)
    {
      if (m_isStartCoroutine) return;

      m_targetPosVec.y = gameObject.transform.position.y;
      // Only x is randomised, between -3.1 and 4.0; y keeps the current height.
      m_targetPosVec.x = Random.Range(BACK_MOVE_POS_WIDTH_MIN, BACK_MOVE_POS_WIDTH_MAX);
      m_mover.StartMove(m_targetPosVec, 0.001f);
      m_nowFrame = 0;
      m_isStartCoroutine = true;
      StartCoroutine(ProcessBackSize());
    }
    else
      m_nowFrame++;
  }

  IEnumerator ProcessBackSize()
  {
    m_backSize = gameObject.transform.localScale;
    m_nowBackSize = gameObject.transform.localScale;
    m_targetBackSize.x = Random.Range(5f, 10f);
    // Height is always four times the width, e.g. 7 gives 28; z keeps its current scale.
    m_targetBackSize.y = m_targetBackSize.x * 4.0f;

    while (m_isStartCoroutine)
    {
      yield return null;
      if (isPause)
        continue;

      m_nowBackSize.x = EnvValue.GetLinear(m_backSize.x, m_targetBackSize.x, m_sizeDistance);
      m_nowBackSize.y = EnvValue.GetLinear(m_backSize.y, m_targetBackSize.y, m_sizeDistance);
      // At 0.001 per unpaused frame a resize lasts about 1000 frames, longer than the 900-frame
      // interval.
      m_sizeDistance += m_sizeSpeed;
      m_transform.localScale = m_nowBackSize;

      if (m_sizeDistance > 1f)
      {
        m_isStartCoroutine = false;
        m_sizeDistance = 0f;
        continue;
      }
    }
    
    yield break;
  }
}
