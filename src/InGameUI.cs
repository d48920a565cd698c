/*
 * Drives the in-game HUD: life and bomb icons and two sliding background panels. Start reads the
 * saved counts and creates six hidden icons of each kind, then a coroutine reveals them one by
 * one. SetLifeCount and SetBombCount show exactly the first count icons and write the count back
 * to PlayerPrefs. MoveBackUI slides the panels and records in uiState whether they are open or
 * closed; other code polls that value through GetIngameUIState.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// インゲーム時のUIを司る
/// <summary>
public class InGameUI : MonoBehaviour 
{
    private const int LIFE_MAX_COUNT = 6;
    private const int BOMB_MAX_COUNT = 6;
    private CameraDirection cameraDirection;
    [SerializeField]
    public GameObject m_life;
    [SerializeField]
    public GameObject m_bomb;
    /// <summary>
    /// Icon slots, filled once by CreateLife; the Set methods and the coroutine only toggle their
    /// active state.
    /// </summary>
    private Transform[] m_lifeArray = new Transform[LIFE_MAX_COUNT];
    private Transform[] m_bombArray = new Transform[BOMB_MAX_COUNT];
    //投影用の平面UI.
    private DirectionObject leftBack, rightBack;

    private FxSoundPlayer sfxPlayer;
    public ScoreUI scoreUI;
    /// <summary>
    /// Scratch target for MoveBackUI. Only x and y are ever written, so z stays 0.
    /// </summary>
    private Vector3 posVec;

    private int lifeCount;
    private int bombCount;
    /// <summary>
    /// Starts at 0, which equals CLOSE_DOOR.
    /// </summary>
    private int uiState;

    private const int CLOSE_DOOR = 0;
    private const int OPEN_DOOR = 1;

    void Start()
    {
        lifeCount = PlayerPrefs.GetInt("LIFECOUNT");
        bombCount = PlayerPrefs.GetInt("BOMBCOUNT");

        // A missing or zero saved life count falls back to 4. Bombs have no fallback, so a saved 0
        // shows no bomb icons.
        if (lifeCount <= 0)
        {
            lifeCount = 4;
        }

        this.cameraDirection = GameObject.Find("GameManager").GetComponent<CameraDirection>();
        sfxPlayer = GameObject.Find("SFXPlayer").GetComponent<FxSoundPlayer>();
        leftBack = transform.FindChild("leftBack").GetComponent<DirectionObject>();
        rightBack = transform.FindChild("rightBack").GetComponent<DirectionObject>();

        CreateLife();

        StartCoroutine(SpawnLifeBombCoroutine());
    }

    /// <summary>
    /// ライフ、ボムの数だけ生成する
    /// </summary>
    private void CreateLife()
    {
        Vector3 spawnPos = new Vector3();
        // Lives run from x -4.5 to -2.0 in steps of 0.5 at y -4.5; bombs run from 0.38 to 2.88 at
        // y -4.3.
        spawnPos.x = -4.5f;
        spawnPos.y = -4.5f;

        //ライフ生成.
        for (int i = 0; i < LIFE_MAX_COUNT; i++)
        {
            var startLife = Instantiate(m_life, spawnPos, Quaternion.identity) as GameObject;
            m_lifeArray[i] = startLife.transform;
            m_lifeArray[i].gameObject.SetActive(false);

            spawnPos.x += 0.5f;
        }

        spawnPos.x = 0.38f;
        spawnPos.y = -4.3f;

        for (int i = 0; i < BOMB_MAX_COUNT; i++)
        {
            var startBomb = Instantiate(m_bomb, spawnPos, Quaternion.identity) as GameObject;
            m_bombArray[i] = startBomb.transform;
            m_bombArray[i].gameObject.SetActive(false);

            spawnPos.x += 0.5f;
        }
    }

    private IEnumerator SpawnLifeBombCoroutine()
    {
        bool isLoop = true;
        int nowLifeCount = 0;
        int nowBombCount = 0;
        // The first reveal waits more than 0.8 s: 0.5 s here plus the 0.3 s gap tested below.
        float spawnTime = Time.time + 0.5f;

        while (isLoop == true)
        {
            yield return null;
            if (spawnTime + 0.3f < Time.time)
            {
                // Lives and bombs appear together, one of each per tick. With 4 lives and 2 bombs,
                // ticks 1 and 2 show both, ticks 3 and 4 show lives only, and the loop ends after
                // tick 4.
                if (lifeCount > nowLifeCount)
                {
                    m_lifeArray[nowLifeCount].gameObject.SetActive(true);
                    nowLifeCount++;
                }
                if (bombCount > nowBombCount)
                {
                    m_bombArray[nowBombCount].gameObject.SetActive(true);
                    nowBombCount++;
                }

                // The gap is measured from the last reveal, not from a fixed schedule.
                spawnTime = Time.time;

                if (bombCount == nowBombCount && lifeCount == nowLifeCount)
                {
                    isLoop = false;
                }
            }
        }
    }

    //hudのライフを更新する
    public void SetLifeCount(int count)
    {
        // Only the upper bound is clamped; a negative count hides all icons and is saved as given.
        if (count > LIFE_MAX_COUNT)
        {
            count = LIFE_MAX_COUNT;
        }

        this.lifeCount = count;

        for (int i = 0; i < LIFE_MAX_COUNT; i++)
        {
            // Icons with an index below count are shown and the rest hidden, so the visible icons
            // always form one run from the left.
            if (i < count)
            {
                if (m_lifeArray[i].gameObject.active == false)
                {
                    m_lifeArray[i].gameObject.SetActive(true);
                }
            }
            else
            {
                if (m_lifeArray[i].gameObject.active == true)
                {
                    m_lifeArray[i].gameObject.SetActive(false);
                }
            }
        }

        // Saved so that the next scene's Start restores the same count.
        PlayerPrefs.SetInt("LIFECOUNT", lifeCount);
    }

    public void SetBombCount(int count)
    {
        if (count > BOMB_MAX_COUNT)
        {
            count = BOMB_MAX_COUNT;
        }
        this.bombCount = count;

        for (int i = 0; i < BOMB_MAX_COUNT; i++)
        {
            if (i < count)
            {
                if (m_bombArray[i].gameObject.active == false)
                {
                    m_bombArray[i].gameObject.SetActive(true);
                }
            }
            else
            {
                if (m_bombArray[i].gameObject.active == true)
                {
                    m_bombArray[i].gameObject.SetActive(false);
                }
            }
        }

        PlayerPrefs.SetInt("BOMBCOUNT", bombCount);
    }


    //hudのライフ、ボムを取得する
    public int GetLifeCount()
    {
        return lifeCount;
    }

    public int GetBombCount()
    {
        return bombCount;
    }

    /// <summary>
    /// UIバックグラウンドのスライド移動を行います
    /// </summary>
    public void MoveBackUI(int type, float speed = 0.01f)
    {
        switch (type)
        {
            // Slides both panels outward to x -11.1 and 11.1, marks the UI open and shows the
            // score display.
            case 0:
                posVec.x = -11.1f;
                posVec.y = leftBack.transform.localPosition.y;
                leftBack.StartMove(posVec, 0.02f);
                posVec.x = 11.1f;
                posVec.y = rightBack.transform.localPosition.y;
                rightBack.StartMove(posVec, 0.02f);
                uiState = OPEN_DOOR;
                scoreUI.SetScoreUI();
                break;

            // OPEN_DOOR has the value 1. This case closes the panels to -5.8 and 5.9 and marks
            // them closed.
            case OPEN_DOOR:
                posVec.x = -5.8f;
                posVec.y = leftBack.transform.localPosition.y;
                leftBack.StartMove(posVec, 0.01f);
                posVec.x = 5.9f;
                posVec.y = rightBack.transform.localPosition.y;
                rightBack.StartMove(posVec, 0.01f);
                uiState = CLOSE_DOOR;
                break;

            case 2:
                break;

            case 3:
                break;

            // Same close as type 1, at speed 0.1 instead of 0.01.
            case 4:
                posVec.x = -5.8f;
                posVec.y = leftBack.transform.localPosition.y;
                leftBack.StartMove(posVec, 0.1f);
                posVec.x = 5.9f;
                posVec.y = rightBack.transform.localPosition.y;
                rightBack.StartMove(posVec, 0.1f);
                uiState = CLOSE_DOOR;
                break;

            //ボス戦終了後のリザルト演出.
            case 5:
                //振動を元に戻す.
                cameraDirection.ShakeOff();

                //UIを戻す.
                posVec.x = -11.1f;
                posVec.y = leftBack.transform.localPosition.y;
                leftBack.StartMove(posVec, 0.06f);
                posVec.x = 11.1f;
                posVec.y = rightBack.transform.localPosition.y;
                rightBack.StartMove(posVec, 0.06f);
                // Marked open like type 0, but faster and with the score display left as it is.
                uiState = OPEN_DOOR;

                //強い振動をスタート.
                cameraDirection.ShakeOn(0);
                sfxPlayer.PlayFxSound(12);
                break;

            //少し振動
            case 6:
                cameraDirection.ShakeOn(2);
                break;

            //投影用UIをゆっくり閉じる
            case 7:
                posVec.x = -5.8f;
                posVec.y = leftBack.transform.localPosition.y;
                // The only case that uses the speed argument.
                leftBack.StartMove(posVec, speed, true, true);
                posVec.x = 5.9f;
                posVec.y = rightBack.transform.localPosition.y;
                rightBack.StartMove(posVec, speed, true, true);
                sfxPlayer.PlayFxSound(12);
                uiState = CLOSE_DOOR;
                break;

            case 8:
                break;
        }
    }

    /// <summary>
    /// インゲームUIの状態を取得します
    /// </summary>
    public int GetIngameUIState()
    {
        // EnemyManager waits for this to return 0 before it opens the panels.
        return this.uiState;
    }
}
