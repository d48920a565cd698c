/*
 * Runs the stage-one background through numbered phases chosen by SetBackState. Phase 2 fades the
 * clouds and stars, slides the cloud holder down and starts ProcessIntroBack. That coroutine waits
 * for the holder to pass a height, then starts the scrolling background, switches to phase 3 and
 * starts ProcessSubBackObject. ProcessSubBackObject launches two background objects 300 frames
 * apart, then returns to phase 0. Each coroutine loops only while the shared state field holds its
 * phase, so another SetBackState call ends it, and the pause flag makes both skip frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class StageBackManager : MonoBehaviour
{
  public GameObject stage1Back;
  private SoulCountUI m_soulCountUI;
  BackRoad star1Back;
  BackRoad star2Back;
  BackRoad cloud0;
  BackRoad cloud1;
  BackRoad cloud2;
  StageBackMover normalBack;
  Stage1BossBack bossBack;
  DirectionUtil cloudChange;
  Vector3 posVec;
  public GameObject stage1Object0;
  public GameObject stage1Object1;
  int waitFrame;

  int state;

  bool isPause;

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
    // The prefab reference is replaced by a scene copy, so every later use of stage1Back and
    // normalBack works on that copy.
    stage1Back = Instantiate(stage1Back, stage1Back.transform.position, Quaternion.identity) as GameObject;

    normalBack = stage1Back.GetComponent<StageBackMover>();
  }

  // 初期化
  void Start ()
  {
    star1Back = transform.FindChild ("BackStar_1").GetComponent<BackRoad>();
    star2Back = transform.FindChild ("BackStar_2").GetComponent<BackRoad>();
    cloud0 = transform.FindChild ("CloudBack0").GetComponent<BackRoad>();
    cloud1 = transform.FindChild ("CloudBack1").GetComponent<BackRoad>();
    cloud2 = transform.FindChild ("CloudBack2").GetComponent<BackRoad>();
    cloudChange = transform.FindChild ("cloud0").GetComponent<DirectionUtil>();
    bossBack = transform.FindChild ("Stage1BossBack").GetComponent<Stage1BossBack>();
    m_soulCountUI = GameObject.Find("SoulCount").GetComponent<SoulCountUI>();

    // As with stage1Back, these fields are overwritten with instances, and the phase 1 and phase 3
    // code acts on the copies.
    stage1Object0 = Instantiate(stage1Object0, stage1Object0.transform.position, Quaternion.identity) as GameObject;
    stage1Object1 = Instantiate(stage1Object1, stage1Object1.transform.position, Quaternion.identity) as GameObject;

    // The background starts hidden, and ProcessIntroBack reactivates it on its first unpaused
    // frame.
    normalBack.gameObject.SetActive(false);
  }

  public void SetBackState(int backState)
  {
    state = backState;

    switch (state)
    {
      case 0:
        star1Back.SetActive(false);
        star2Back.SetActive(false);
        break;

      case 1: // ボス背景
        stage1Object0.SetActive(false);
        stage1Object1.SetActive(false);

        bossBack.StartBossBack();
        break;

      case 2: // 最初のオブジェクトが出る迄
        m_soulCountUI.SetAttackGauge(true);
        // Targets a point 100 units below the cloud holder's current position, keeping x
        // unchanged.
        cloudChange.SetMover(cloudChange.transform.position.x, cloudChange.transform.position.y,
        cloudChange.transform.position.x, cloudChange.transform.position.y - 100f, 0.001f, 0f);

        cloudChange.StartMove(true);

        // false is the same flag HideBack passes, so these layers fade out while the holder moves.
        cloud0.StartAlpha(false, 0.01f);
        cloud1.StartAlpha(false, 0.01f);
        cloud2.StartAlpha(false, 0.01f);
        star1Back.StartAlpha(false, 0.01f);
        star2Back.StartAlpha(false, 0.01f);

        StartCoroutine(ProcessIntroBack());

        break;

      case 3: // デフォルト1
      posVec.x = -0.14f;
      posVec.y = 0.05999994f;
      posVec.z = 16.03f;

      cloud0.SetActive(false);
      cloud1.SetActive(false);
      cloud2.SetActive(false);
      normalBack.HideBack(1f);

      break;

      case 4:
      break;

      case 5: 
      bossBack.HideFloor();
      break;
    }
  }

  IEnumerator ProcessIntroBack()
  {
    while (state == 2)
    {
      yield return null;
      if (isPause)
        continue;

      // Activation uses up its own frame, so the height test waits for the next one.
      if (!normalBack.gameObject.active)
      {
        normalBack.gameObject.SetActive(true);
        continue;
      }

      if (cloudChange.transform.localPosition.y <= 0.059f)
      {
        normalBack.StartMove(0.7f);
        normalBack.ShowBack(0.005f);
        // Changing state ends this loop at its next check and hands control to
        // ProcessSubBackObject, which loops while state is 3.
        state = 3;
        StartCoroutine(ProcessSubBackObject());
        continue;
      }
    }

    yield break;
  }

  IEnumerator ProcessSubBackObject()
  {
    while (state == 3)
    {
      yield return null;

      if (isPause)
        continue;

      // waitFrame counts unpaused frames: the first object launches on the first counted frame,
      // the second 300 counted frames later.
      if (waitFrame == 0)
      {
        Vector3 pos = new Vector3(stage1Object0.transform.position.x, -9.5f, 0f);
        stage1Object0.GetComponent<BackObject>().StartObject(pos, 0.0015f);
      }

      if (waitFrame == 300)
      {
        Vector3 pos = new Vector3(stage1Object1.transform.position.x, -9.5f, 0f);
        stage1Object1.GetComponent<BackObject>().StartObject(pos, 0.0015f);

        // Setting state to 0 ends this coroutine after the increment below.
        state = 0;
        waitFrame = 0;

        // Turns off the gauge that phase 2 turned on.
        m_soulCountUI.SetAttackGauge(false);
      }

      waitFrame++;
    }

    yield break;
  }
}
