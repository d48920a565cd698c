/*
 * Each unpaused frame raises m_mainBackPos by 0.004 in y, using a copy of its position taken in
 * Start, until it reaches 6.73. StartBackScroll only activates the sub background.
 */
using UnityEngine;

public class StageSpiderBossBack : BaseObject  {

  public Transform m_mainBackPos;
  public BackRoad m_subBack;

  Vector3 m_mainBackVec;

  // Use this for initialization
  void Start () {
    m_mainBackVec = m_mainBackPos.position;
  }
  
  // Update is called once per frame
  void Update () {

    if (isPause)
      return;

    if (m_mainBackPos.position.y < 6.73f)
    {
      m_mainBackVec.y += 0.004f;
      m_mainBackPos.position = m_mainBackVec;
    }
  }

  public void StartBackScroll()
  {
    m_subBack.gameObject.SetActive(true);
  }
}
