/*
 * Plays and removes a warning effect. ShowWarning fills in target positions and starts a timed
 * step sequence: it slides in three left and five right clouds, fades the overlay, shakes the
 * camera and moves the text in. It then plays a sound, blinks the text and fades in the main
 * light. HideWarning runs a second stepped sequence that fades everything out and destroys the
 * object. Both sequences and the blink wait while the inherited isPause is set. The camera and
 * sound player are looked up by object name in Start.
 */
using UnityEngine;
using System.Collections;

public class NewWarningUI : BaseObject
{
    private const int CLOUD_MAX_COUNT = 4;

    /// <summary>
    /// Both coroutines index left clouds 0 to 2 and right clouds 0 to 4, so the arrays set in the
    /// inspector need that many filled entries.
    /// </summary>
    public DirectionObject[] m_leftCloud = new DirectionObject[3];
    public DirectionObject[] m_rightCloud = new DirectionObject[5];
    public DirectionObject m_mainLight;
    public DirectionObject m_warningText;
    public DirectionObject m_fadeOut;

    /// <summary>
    /// Target positions filled in by InitPos, paired by index with the cloud arrays.
    /// </summary>
    private Vector3[] m_leftCloudPos = new Vector3[3];
    private Vector3[] m_rightCloudPos = new Vector3[5];

    private CameraDirection m_camera;
    private FxSoundPlayer m_sfxPlayer;
    private Vector3 m_warningPos;

    private bool isTest;

	// Use this for initialization
	void Start () {
        m_camera = GameObject.Find("GameManager").GetComponent<CameraDirection>();
        m_sfxPlayer = GameObject.Find("SFXPlayer").GetComponent<FxSoundPlayer>();
	}

    /// <summary>
    /// Only x and y are written, so each cloud target keeps z at zero; m_warningPos sets z
    /// explicitly.
    /// </summary>
    private void InitPos()
    {
        m_leftCloudPos[0].x = -6.07f;
        m_leftCloudPos[0].y = 4.89f;
        m_leftCloudPos[1].x = -7.28f;
        m_leftCloudPos[1].y = -0.29f;
        m_leftCloudPos[2].x = -5.75f;
        m_leftCloudPos[2].y = -2.21f;

        m_rightCloudPos[0].x = 6.57f;
        m_rightCloudPos[0].y = 1.96f;
        m_rightCloudPos[1].x = 8.04f;
        m_rightCloudPos[1].y = 3.96f;
        m_rightCloudPos[2].x = 6.64f;
        m_rightCloudPos[2].y = -2.64f;
        m_rightCloudPos[3].x = 3.72f;
        m_rightCloudPos[3].y = -3.43f;
        m_rightCloudPos[4].x = 5.82f;
        m_rightCloudPos[4].y = 3.31f;

        m_warningPos.x = 0.25f;
        m_warningPos.y = 0.72f;
        m_warningPos.z = 0;
    }
	
    public void ShowWarning()
    {
        InitPos();
        StartCoroutine(ShowWarningCoroutine());
    }

    public void HideWarning()
    {
        StartCoroutine(HideWarningCoroutine());
    }

    /// <summary>
    /// A step runs on the first unpaused frame more than nextStepTime after the previous step, and
    /// startTime is reset after every step. Paused frames still count toward that time, so a step
    /// that came due during a pause fires as soon as the pause ends.
    /// </summary>
    IEnumerator ShowWarningCoroutine()
    {
        bool isLoop = true;
        float startTime = Time.time;
        float nextStepTime = 0.3f;
        int showState = 0;
        int cloudIndex = 0;

        while(isLoop)
        {
            yield return null;
            if(isPause)
            {
                continue;
            }

            if(startTime + nextStepTime < Time.time)
            {
                switch(showState)
                {
                    // One step per pair: cloudIndex 0, 1 and 2 start a left and a right cloud
                    // together. When it reaches 3, the sequence moves on with cloudIndex still at
                    // 3.
                    case 0:
                        m_leftCloud[cloudIndex].StartMove(m_leftCloudPos[cloudIndex], 0.02f);
                        m_rightCloud[cloudIndex].StartMove(m_rightCloudPos[cloudIndex], 0.02f);
                        m_leftCloud[cloudIndex].StartAlpha(true, 0.01f);
                        m_rightCloud[cloudIndex].StartAlpha(true, 0.01f);
                        cloudIndex++;
                        if(cloudIndex > 2)
                        {
                            showState += 1;
                        }
                        break;
                    // Right clouds 3 and 4 have no left partner and move at the faster 0.04; after
                    // index 4 the overlay fade begins.
                    case 1:
                        m_rightCloud[cloudIndex].StartMove(m_rightCloudPos[cloudIndex], 0.04f);
                        m_rightCloud[cloudIndex].StartAlpha(true, 0.01f);
                        cloudIndex++;
                        if (cloudIndex > 4)
                        {
                            showState += 1;
                            nextStepTime = 0.3f;
                            m_fadeOut.StartAlpha(true, 0.04f, false, 0.8f);
                        }
                        break;
                    case 2:
                        m_camera.ShakeOn();
                        m_warningText.StartMoveZ(m_warningPos, 0.08f);
                        // Shortens the wait before the final step to 0.18 s.
                        nextStepTime = 0.18f;
                        showState += 1;
                        break;
                    case 3:
                        m_sfxPlayer.PlayFxSound(10);
                        StartCoroutine(FadeInOutWarningText());
                        m_mainLight.StartAlpha(true, 0.02f);
                        // The blink runs in its own coroutine, so this sequence can end here.
                        isLoop = false;
                        break;
                    default:
                        break;
                }

                startTime = Time.time;
            }
        }
    }

    /// <summary>
    /// Counted in frames, not time: a toggle happens once the counter passes 40, which is about
    /// every 41 unpaused frames. Toggles alternate StartAlpha false and true, starting with false.
    /// Each true call also plays sound 24, and after the third one the loop stops, so the last of
    /// the six calls passes true.
    /// </summary>
    IEnumerator FadeInOutWarningText()
    {
        bool isLoop = true;
        bool isShow = false;
        int changeAlphaFrame = 0;
        int sfxPlayCount = 0;

        while(isLoop)
        {
            yield return null;
            if(isPause)
            {
                continue;
            }

            if(changeAlphaFrame > 40)
            {
                if(isShow)
                {
                    m_sfxPlayer.PlayFxSound(24);
                    sfxPlayCount++;
                }
                m_warningText.StartAlpha(isShow, 0.05f);
                isShow = !isShow;
                changeAlphaFrame = 0;

                if(sfxPlayCount > 2)
                {
                    isLoop = false;
                }
            }

            changeAlphaFrame++;
        }
    }

    /// <summary>
    /// One step each time more than 0.3 s has passed since the last one: the light and caption
    /// fade, then the clouds and overlay, then an idle step, then destruction 1.5 s later, which
    /// also ends this coroutine.
    /// </summary>
    IEnumerator HideWarningCoroutine()
    {
        bool isLoop = true;
        float startTime = Time.time;
        float nextStepTime = 0.3f;
        int hideState = 0;

        while(isLoop)
        {
            yield return null;
            if(isPause)
            {
                continue;
            }

            if(startTime + nextStepTime < Time.time)
            {
                switch (hideState)
                {
                    case 0:
                        m_mainLight.StartAlpha(false, 0.04f);
                        m_warningText.StartAlpha(false, 0.05f);
                        hideState += 1;
                        break;
                    case 1:
                        for (int i = 0; i < 3; i++ )
                        {
                            m_leftCloud[i].StartAlpha(false, 0.02f);
                            m_rightCloud[i].StartAlpha(false, 0.02f);
                        }
                        m_rightCloud[3].StartAlpha(false, 0.02f);
                        m_rightCloud[4].StartAlpha(false, 0.02f);
                        m_fadeOut.StartAlpha(false, 0.04f);
                        hideState += 1;
                        break;
                    case 2:
                        hideState += 1;
                        break;
                    case 3:
                        Destroy(gameObject, 1.5f);
                        break;
                    default:
                        break;
                }

                startTime = Time.time;
            }
        }
    }
}
