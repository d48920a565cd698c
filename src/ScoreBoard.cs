/*
 * A title-menu page that shows the top-ten table for one of three game modes. StartTitle runs
 * ShowRankingBoard, which activates the board sprites, fills all ten ScoreInfo rows for mode 0 at
 * once, hides the main UI and calls FullOpen on the door after half a second. ProcessKey cycles
 * the mode and starts ChangeScoreBoard, which clears the rows and refills them one at a time.
 * Cancel runs HideRankingBoard, which calls CloseBackUI, shows the main UI and sets the title
 * manager back to its main menu state. Each of the three coroutines sets m_isStopKey, which
 * ProcessKey checks before reading any key.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ScoreBoard : TitleBase
{
    /// <summary>
    /// 作るスコア情報の個数
    /// </summary>
    const int SCORE_INFO_COUNT = 10;

    /// <summary>
    /// スコアボードを表示するのに必要なスプライトの画像数
    /// </summary>
    const int SCORE_BOARD_PIC_COUNT = 9;

    /// <summary>
    /// ゲームモードの数
    /// </summary>
    const int MODE_COUNT = 3;

    /// <summary>
    /// スコア表示のオブジェクト
    /// </summary>
    public GameObject m_scoreInfoObj;

    /// <summary>
    /// タイトルマネージャー
    /// </summary>
    public TitleManager m_manager;

    /// <summary>
    /// タイトルの背景の事
    /// </summary>
    public TitleBack m_background;

    /// <summary>
    /// タイトルの背景の幕
    /// </summary>
    public TitleDoor m_door;

    /// <summary>
    /// メインUI
    /// </summary>
    public NewMainUI m_mainUI;

    /// <summary>
    /// スコアボードを表示するのに必要なスプライトの画像
    /// </summary>
    public SpriteRenderer[] m_scoreBoardPic = new SpriteRenderer[SCORE_BOARD_PIC_COUNT];

    /// <summary>
    /// モードを表示するのに必要なスプライトの画像
    /// </summary>
    public SpriteRenderer[] m_modePic = new SpriteRenderer[MODE_COUNT];

    /// <summary>
    /// スコア情報を表示するクラスの配列
    /// </summary>
    private ScoreInfo[] m_scoreInfo = new ScoreInfo[SCORE_INFO_COUNT];

    /// <summary>
    /// キーを無視するかどうか
    /// </summary>
    private bool m_isStopKey;

    /// <summary>
    /// 今いるゲームモード
    /// </summary>
    private int m_nowMode;

    /// <summary>
    /// スコアを管理するクラス
    /// </summary>
    private ScoreManager m_scoreManager;

    void Start()
    {
        Init();
        // Ten row objects are created once and reused; switching modes only clears and refills
        // them.
        for (int i = 0; i < SCORE_INFO_COUNT; i++)
        {
            GameObject obj = (GameObject)Instantiate(m_scoreInfoObj);
            m_scoreInfo[i] = obj.GetComponent<ScoreInfo>();
        }

        //スコアを管理しているクラスの取得
        m_scoreManager = GetComponent<ScoreManager>();
    }

    /// <summary>
    /// "スコアボード"タイトルが選択される
    /// </summary>
    public override void StartTitle()
    {
        StartCoroutine(ShowRankingBoard());
    }

    /// <summary>
    /// モードの文字の表示
    /// </summary>
    /// <param name="mode">今のモード</param>
    private void SetModePic(int mode)
    {
        //モードの文字表示をすべて非表示に戻す
        for (int i = 0; i < MODE_COUNT; i++)
        {
            // Every mode label is deactivated first so that only the requested one stays active.
            // mode must be 0 to 2.
            m_modePic[i].gameObject.SetActive(false);
        }

        m_modePic[mode].gameObject.SetActive(true);
    }

    /// <summary>
    /// キー入力操作
    /// </summary>
    public override void ProcessKey()
    {
        if (m_isStopKey)
        {
            return;
        }

        m_keyControl.CheckNeutralAxis();

        // Up or right moves to the next mode and wraps from 2 back to 0. Down or left moves back
        // and wraps from 0 to 2. Each press starts a fresh ChangeScoreBoard.
        if (m_keyControl.GetUpKey() || m_keyControl.GetRightKey())
        {
            m_nowMode++;
            if (m_nowMode > MODE_COUNT - 1)
            {
                m_nowMode = 0;
            }

            StartCoroutine(ChangeScoreBoard());
        }
        if (m_keyControl.GetDownKey() || m_keyControl.GetLeftKey())
        {
            m_nowMode--;
            if (m_nowMode < 0)
            {
                m_nowMode = MODE_COUNT - 1;
            }

            StartCoroutine(ChangeScoreBoard());
        }
        if (m_keyControl.GetCancelKey())
        {
            // Only ShowRankingBoard releases the lock that HideRankingBoard sets, so after this
            // the board ignores input until it is opened again.
            StartCoroutine(HideRankingBoard());
        }
    }

    /// <summary>
    /// スコアボードの表示"モードを切り替える"のコルーチン
    /// </summary>
    private IEnumerator ChangeScoreBoard()
    {
        bool isLoop = true;
        float nowTime = Time.time;
        //切り替える処理の状態
        int changeState = 0;
        int nowIndex = 0;
        // StartCoroutine runs this body up to the first yield immediately, so keys are locked and
        // the mode label changes in the same frame as the press.
        m_isStopKey = true;

        //モードの文字を変化
        SetModePic(m_nowMode);

        while (isLoop)
        {
            yield return null;

            switch (changeState)
            {
                //ランキング情報をすべて破棄する
                case 0:
                    // On the first frame after the press, every row is cleared.
                    for (int i = 0; i < SCORE_INFO_COUNT; i++)
                    {
                        m_scoreInfo[i].DestroyScoreInfo();
                    }
                    changeState++;
                    break;
                //ランキング情報を1つ1つ表示していく
                case 1:
                    //破棄と表示を続けて処理すると表示されなくなるので、ちょっと待ってから表示開始
                    if (nowTime + 0.05f < Time.time)
                    {
                        // Rows are refilled one at a time, each at least 0.05 seconds after the
                        // previous one, so the ten rows take at least half a second. The rank
                        // shown is the index plus one, 1 to 10.
                        ScoreManager.SScoreInfo info = m_scoreManager.GetRankInfo(m_nowMode, nowIndex);
                        m_scoreInfo[nowIndex].SetRankInfo(nowIndex + 1, info.name, info.score, info.soulCount, info.heroIndex);
                        nowTime = Time.time;
                        nowIndex++;
                        if (nowIndex >= SCORE_INFO_COUNT)
                        {
                            changeState++;
                            // Keys come back only after the tenth row is set.
                            m_isStopKey = false;
                            isLoop = false;
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// ランキング情報を表示する
    /// </summary>
    private void SetRankInfo(int mode)
    {
        // Fills all ten rows in a single pass, unlike the staggered refill in ChangeScoreBoard.
        for (int i = 0; i < SCORE_INFO_COUNT; i++)
        {
            ScoreManager.SScoreInfo info = m_scoreManager.GetRankInfo(mode, i);
            m_scoreInfo[i].SetRankInfo(i + 1, info.name, info.score, info.soulCount, info.heroIndex);
        }
    }

    /// <summary>
    /// スコア画面を表示するコルーチン
    /// </summary>
    private IEnumerator ShowRankingBoard()
    {
        bool isLoop = true;
        float nowTime = Time.time;
        int showState = 0;
        m_isStopKey = true;

        while (isLoop)
        {
            yield return null;

            switch (showState)
            {
                case 0:
                    //スコアボードを表示するのに必要なスプライトの表示
                    for (int i = 0; i < SCORE_BOARD_PIC_COUNT; i++)
                    {
                        m_scoreBoardPic[i].gameObject.SetActive(true);
                    }
                    m_modePic[0].gameObject.SetActive(true);

                    //ランキング情報の表示
                    m_nowMode = 0;
                    // Opening the board always starts on mode 0, whatever mode was shown last
                    // time.
                    SetRankInfo(0);

                    m_background.transform.localScale = new Vector3(4f, 4f, 0f);
                    m_mainUI.HideMainUI();
                    SetModePic(0);
                    showState++;
                    nowTime = Time.time;
                    break;
                case 1:
                    //文字などを表示した後に幕を開けたりするのに0.5fほど待つ
                    if (nowTime + 0.5f < Time.time)
                    {
                        // Input and FullOpen wait until at least 0.5 seconds after the board was
                        // filled.
                        m_isStopKey = false;
                        m_door.FullOpen();
                        showState++;
                        isLoop = false;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// ランキング画面を非表示にする処理のコルーチン
    /// </summary>
    private IEnumerator HideRankingBoard()
    {
        bool isLoop = true;
        float nowTime = Time.time;
        int hideState = 0;
        m_isStopKey = true;

        while (isLoop)
        {
            yield return null;

            switch (hideState)
            {
                case 0:
                    // The door call and the main UI return happen on the first frame, while the
                    // board's own sprites stay until the wait below ends.
                    m_door.CloseBackUI(0.05f);
                    m_mainUI.ShowMainUI(true);
                    nowTime = Time.time;
                    hideState++;
                    break;
                case 1:
                    //戻る処理中閉じたり表示したりすることが出来るので、処理が大体終わるまで待つ
                    if (nowTime + 1.5f < Time.time)
                    {
                        //スコア情報の破棄
                        for (int i = 0; i < SCORE_INFO_COUNT; i++)
                        {
                            // After 1.5 seconds the rows are cleared, the board sprites and all
                            // three mode labels are deactivated, and the title manager goes back
                            // to its main menu state. m_isStopKey is left true.
                            m_scoreInfo[i].DestroyScoreInfo();
                        }

                        //スコアボードを表示するのに使ったスプライトの非表示
                        for (int i = 0; i < SCORE_BOARD_PIC_COUNT; i++)
                        {
                            m_scoreBoardPic[i].gameObject.SetActive(false);
                        }
                        m_modePic[0].gameObject.SetActive(false);
                        m_modePic[1].gameObject.SetActive(false);
                        m_modePic[2].gameObject.SetActive(false);
                        m_manager.SetTitleState(EnvValue.TITLE_MAIN_MENU);
                        isLoop = false;
                    }
                    break;
            }
        }
    }
}
