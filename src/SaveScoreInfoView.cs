/*
 * Builds the banner over the ranking screen from the last run's values stored in PlayerPrefs:
 * score, soul count, game mode and hero index. After Start loads them, the coroutine starts the
 * m_fadeOut alpha change and calls SetScoreInfo. SetScoreInfo asks the ScoreManager on the same
 * object for the player's rank. If the run placed in the top ten, it activates the matching rank,
 * mode and hero pictures and spells out the score and soul count as right-aligned character
 * sprites from the TextGenerator.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.Collections;

/// <summary>
/// ランキング画面の上に表示される文章
/// </summary>
public class SaveScoreInfoView : MonoBehaviour
{
    /// <summary>
    /// スコア文字の大きさ
    /// </summary>
    private const float SCORE_SIZE = 0.7f;

    /// <summary>
    /// スコア文字の間隔
    /// </summary>
    private const float SCORE_TEXT_INTERVAL = 0.2f;

    /// <summary>
    /// "ランク内"
    /// </summary>
    public SpriteRenderer[] m_rankPic = new SpriteRenderer[10];

    /// <summary>
    /// "インモードで"
    /// </summary>
    public SpriteRenderer[] m_heroPic = new SpriteRenderer[2];

    /// <summary>
    /// "ソウルで"
    /// </summary>
    public SpriteRenderer[] m_modePic = new SpriteRenderer[3];

    /// <summary>
    /// スコア部分の1文字づつの画像
    /// </summary>
    private SpriteRenderer[] m_scorePic = new SpriteRenderer[14];

    /// <summary>
    /// ソウルポイント部分の1文字づつの画像
    /// </summary>
    private SpriteRenderer[] m_soulPic = new SpriteRenderer[14];

    /// <summary>
    /// 文字列の画像の生成クラス
    /// </summary>
    public TextGenerator m_textGenerator;

    /// <summary>
    /// 背景の幕のフェードアウト
    /// </summary>
    public DirectionObject m_fadeOut;

    /// <summary>
    /// ランキングのスコアなどを管理するクラス
    /// </summary>
    private ScoreManager m_scoreManager;

    /// <summary>
    /// プレイヤーのスコア
    /// </summary>
    private string m_scoreStr;

    /// <summary>
    /// プレイヤーのソウルポイント
    /// </summary>
    private string m_soulStr;

    /// <summary>
    /// プレイヤー順位
    /// </summary>
    private int m_rank;

    /// <summary>
    /// プレイヤーがプレイしていたモード
    /// </summary>
    private int m_mode;

    /// <summary>
    /// プレイヤーが使っていたキャラクター
    /// </summary>
    private int m_heroIndex;

    /// <summary>
    /// 計算で使用する座標
    /// </summary>
    private Vector3 m_posVec;

    // Use this for initialization
    void Start()
    {
        //初期化
        m_rank = 0;
        // The score string is later parsed as a ulong for the rank lookup, so it has to hold only
        // digits.
        m_scoreStr = PlayerPrefs.GetString("SCORE");
        m_soulStr = PlayerPrefs.GetString("SCOREITEMCOUNTALL");
        m_mode = PlayerPrefs.GetInt("GAMEMODE");
        m_heroIndex = PlayerPrefs.GetInt("HEROINDEX");

        // A missing or blank soul count is shown as a single 0, so the soul row always draws at
        // least one character.
        if (m_soulStr.Length == 0)
        {
            m_soulStr = "0";
        }

        //ランキングのスコアなどを管理したクラスの取得
        m_scoreManager = GetComponent<ScoreManager>();
        StartCoroutine(ShowScoreInfoCoroutine());
    }

    /// <summary>
    /// ランキング画面の上の文章の表示のための画像を配置するコルーチン
    /// </summary>
    IEnumerator ShowScoreInfoCoroutine()
    {
        m_fadeOut.StartAlpha(false, 0.01f, false, 1f);
        SetScoreInfo();
        yield return null;
    }

    /// <summary>
    /// 表示する画像のセット
    /// </summary>
    private void SetScoreInfo()
    {
        //プレイヤーのランキング順位を取得
        m_rank = m_scoreManager.GetRank(m_mode, ulong.Parse(m_scoreStr));

        //プレイヤーがランキングに入ってなければ無視する
        if (m_rank >= 10)
        {
            // Ranks start at 0 for first place. A rank of 10 or more means the run is off the
            // board, so none of the pictures are shown.
            return;
        }

        // Rank, mode and hero each index their picture array directly, so rank must be below 10,
        // mode below 3 and hero index below 2.
        m_rankPic[m_rank].gameObject.SetActive(true);
        m_modePic[m_mode].gameObject.SetActive(true);
        m_heroPic[m_heroIndex].gameObject.SetActive(true);

        //スコアなどを表示するので、右から順番にスコア画像を並べていく
        m_posVec.x = 2.57f;
        m_posVec.y = 2.24f;

        // The string is walked from its last character to its first while x steps left by
        // SCORE_TEXT_INTERVAL, so the last digit always sits at x 2.57. For "1234", the 4 lands at
        // 2.57, the 3 at 2.37, the 2 at 2.17 and the 1 at 1.97. z stays 0 because m_posVec's z is
        // never set.
        int count = m_scoreStr.Length - 1;
        for (int i = 0; i < m_scoreStr.Length; i++)
        {
            //スコアの画像を表示
            m_scorePic[count] = m_textGenerator.GetText(m_scoreStr[count]);
            m_scorePic[count].transform.position = m_posVec;
            m_scorePic[count].transform.localScale = new Vector3(SCORE_SIZE, SCORE_SIZE, SCORE_SIZE);
            m_posVec.x -= SCORE_TEXT_INTERVAL;

            count--;
        }

        // The soul count row reuses the same right edge, one line lower at y 1.73.
        m_posVec.x = 2.57f;
        m_posVec.y = 1.73f;

        count = m_soulStr.Length - 1;
        for (int i = 0; i < m_soulStr.Length; i++)
        {
            //ソウルポイントの画像を表示
            m_soulPic[count] = m_textGenerator.GetText(m_soulStr[count]);
            m_soulPic[count].transform.position = m_posVec;
            m_soulPic[count].transform.localScale = new Vector3(SCORE_SIZE, SCORE_SIZE, SCORE_SIZE);
            m_posVec.x -= SCORE_TEXT_INTERVAL;

            count--;
        }
    }
}
