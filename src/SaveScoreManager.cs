/*
 * Runs the name-entry screen for a ranked run. Each frame, Update hands input to ProcessKey, which
 * moves a cursor over a three-row character grid: a to m, n to z, and the digits 1 to 0 followed
 * by a confirm slot at column 10. SelectName does one of three things: it appends the character
 * under the cursor, jumps the cursor to the confirm slot once eight characters are in, or, when on
 * the confirm slot, stops input, starts the fade, writes the entry through ScoreManager.SaveRank
 * and waits for the fade before loading the title scene. CancelName removes the last character and
 * its sprite.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.Collections;

/// <summary>
/// ランキング入力画面を管理するクラス
/// </summary>
public class SaveScoreManager : MonoBehaviour
{
    /// <summary>
    /// 選択カーソルの横の移動量
    /// </summary>
    private const float SELECTER_MOVE_VALUE_X = 0.62f;

    /// <summary>
    /// 数字の段での選択カーソルの横の移動量
    /// </summary>
    private const float SELECTER_MOVE_VALUE_NUM_X = 0.7f;

    /// <summary>
    /// 選択カーソルの縦の移動量
    /// </summary>
    private const float SELECTER_MOVE_VALUE_Y = 0.8f;

    /// <summary>
    /// 英字の段の文字数
    /// </summary>
    private const int ENG_LINE_MAX_NUM = 13;

    /// <summary>
    /// 数字の段の文字数
    /// </summary>
    private const int NUM_LINE_MAX_NUM = 10;

    /// <summary>
    /// 名前の最大文字数
    /// </summary>
    private const int NAME_MAX_NUM = 8;

    /// <summary>
    /// 入力のコントローラーの参照
    /// </summary>
    public UIKeyController m_controller;

    /// <summary>
    /// プレイヤーの入力した名前を表示するための出力画像を生成するクラス
    /// </summary>
    public TextGenerator m_textGenerator;

    /// <summary>
    /// 選択カーソルを表示する画像
    /// </summary>
    public SpriteRenderer m_selecter;

    /// <summary>
    /// 背景の幕のフェードアウト
    /// </summary>
    public DirectionObject m_fadeOut;

    /// <summary>
    /// ランキング管理クラス
    /// </summary>
    private ScoreManager m_scoreManager;

    /// <summary>
    /// プレイヤーの入力した名前を表示するための画像を管理する配列
    /// </summary>
    private SpriteRenderer[] m_nameText = new SpriteRenderer[NAME_MAX_NUM];

    /// <summary>
    /// セーブするランキング情報
    /// </summary>
    private ScoreManager.SScoreInfo m_saveScoreInfo;

    /// <summary>
    /// 計算用の座標
    /// </summary>
    private Vector3 m_posVec;

    /// <summary>
    /// 選択カーソルの元の場所
    /// </summary>
    private Vector3 m_selecterOrgPos;

    /// <summary>
    /// ユーザーが入力中の名前を示すカーソルの表示場所
    /// </summary>
    private Vector3 m_namePos;

    /// <summary>
    /// 名前を決めるための選択カーソルの現在の場所
    /// </summary>
    private int m_selecterPosX;
    /// <summary>
    /// Row index of the cursor: 0 is the a-to-m row, -1 the n-to-z row and -2 the digit row, so it
    /// only counts down from 0. Both indices start at 0, which puts the cursor on 'a' at its
    /// original position.
    /// </summary>
    private int m_selecterPosY;

    /// <summary>
    /// ユーザーが入力した名前の配列
    /// </summary>
    private char[] m_saveName = new char[NAME_MAX_NUM];

    /// <summary>
    /// ユーザーが入力中の名前のカーソル
    /// </summary>
    private int m_nowCaretIndex;

    /// <summary>
    /// キー入力を無視するかどうか
    /// </summary>
    private bool m_isStopKey;

    /// <summary>
    /// ユーザーが入力する文字列の最上段
    /// </summary>
    private char[] m_nameCharLineTop = new char[] { 'a', 'b', 'c', 'd', 'e', 'f', 'g', 'h', 'i', 'j', 'k', 'l', 'm' };

    /// <summary>
    /// ユーザーが入力する文字列の中段
    /// </summary>
    private char[] m_nameCharLineMid = new char[] { 'n', 'o', 'p', 'q', 'r', 's', 't', 'u', 'v', 'w', 'x', 'y', 'z' };

    /// <summary>
    /// ユーザーが入力する文字列の最下段
    /// </summary>
    private char[] m_nameCharLineBottom = new char[] { '1', '2', '3', '4', '5', '6', '7', '8', '9', '0' };

    void Start()
    {
        //初期化
        m_selecterOrgPos = m_selecter.transform.position;
        // The first name character is drawn at (-0.8, 0.18), and each later one 0.35 further
        // right.
        m_namePos.x = -0.8f;
        m_namePos.y = 0.18f;

        // The entry is reset here and filled in only by SaveInfo.
        m_saveScoreInfo.Clear();
        //現在のモードのランキングを取得する為にクラスを取得
        m_scoreManager = GetComponent<ScoreManager>();

        m_fadeOut.StartAlpha(false, 0.01f, false, 1f);
    }

    void Update()
    {
        ProcessKey();
    }

    /// <summary>
    /// 選択カーソルの移動
    /// </summary>
    /// <param name="x">横座標</param>
    /// <param name="y">縦座標</param>
    private void MoveSelecter(int x, int y)
    {
        // Columns are 0.62 apart on the letter rows and 0.7 apart on the digit row, and rows are
        // 0.8 apart. For example, x 10 on row -2 puts the cursor 7.0 right of and 1.6 below its
        // starting position, on the confirm slot.
        float addValue = SELECTER_MOVE_VALUE_X;
        if (y == -2)
        {
            addValue = SELECTER_MOVE_VALUE_NUM_X;
        }

        m_posVec.x = m_selecterOrgPos.x + addValue * x;
        m_posVec.y = m_selecterOrgPos.y + SELECTER_MOVE_VALUE_Y * y;

        m_selecter.transform.position = m_posVec;
    }

    /// <summary>
    /// 遷移するためのコルーチン
    /// </summary>
    IEnumerator ChangeScene()
    {
        // Checks every frame until the fade sprite is opaque (alpha 1 or above), then loads the
        // title scene.
        bool isLoop = true;
        while (isLoop)
        {
            yield return null;
            if (m_fadeOut.GetComponent<SpriteRenderer>().color.a >= 1f)
            {
                //タイトルに遷移
                Application.LoadLevel("title");
            }
        }
    }

    /// <summary>
    /// ランキングとしてプレイヤー情報を保存
    /// </summary>
    private void SaveInfo()
    {
        // Mode, score, soul count and hero come from the same PlayerPrefs keys the ranking banner
        // reads, so this screen supplies only the name.
        m_saveScoreInfo.isSetting = 1;
        m_saveScoreInfo.mode = PlayerPrefs.GetInt("GAMEMODE");
        m_saveScoreInfo.score = PlayerPrefs.GetString("SCORE");
        m_saveScoreInfo.soulCount = PlayerPrefs.GetString("SCOREITEMCOUNTALL");

        string name = string.Empty;
        // All eight slots are joined, so positions that were never typed contribute whatever char
        // they hold: '\0' from the array default, or a space after CancelName.
        for (int i = 0; i < m_saveName.Length; i++)
        {
            name += m_saveName[i];
        }
        m_saveScoreInfo.name = name;
        m_saveScoreInfo.heroIndex = PlayerPrefs.GetInt("HEROINDEX");

        m_scoreManager.SaveRank(PlayerPrefs.GetInt("GAMEMODE"), m_saveScoreInfo);
    }

    /// <summary>
    /// 名前を選択したかどうからチェックする
    /// </summary>
    private void SelectName()
    {
        //名前を決定し終わったらランキング表示シーンに移動する
        if (m_selecterPosX == NUM_LINE_MAX_NUM && m_selecterPosY == -2)
        {
            // Input is blocked first, so no later key press can add characters or save again while
            // the fade runs.
            m_isStopKey = true;
            m_fadeOut.StartAlpha(true, 0.01f, false, 1f);
            SaveInfo();
            StartCoroutine(ChangeScene());
            return;
        }
        // Once eight characters are entered, no more are added. A select press instead moves the
        // cursor to the confirm slot, so the next press saves.
        if (m_nowCaretIndex >= NAME_MAX_NUM)
        {
            m_selecterPosX = NUM_LINE_MAX_NUM;
            m_selecterPosY = -2;
            MoveSelecter(m_selecterPosX, m_selecterPosY);
            return;
        }

        //名前を入力する処理
        char addName = '\0';
        // The row index is negative below the top row, so its absolute value picks the character
        // array and x picks the column. On the digit row x is at most 9 here, because column 10
        // was handled above.
        switch (Mathf.Abs(m_selecterPosY))
        {
            case 0:
                addName = m_nameCharLineTop[m_selecterPosX];
                break;
            case 1:
                addName = m_nameCharLineMid[m_selecterPosX];
                break;
            case 2:
                addName = m_nameCharLineBottom[m_selecterPosX];
                break;
        }
        Vector3 createPos = m_namePos;
        // Example: the fourth character, at caret 3, is drawn at x = -0.8 + 3 * 0.35 = 0.25.
        createPos.x = m_namePos.x + m_nowCaretIndex * 0.35f;

        m_nameText[m_nowCaretIndex] = m_textGenerator.GetText(addName);
        m_nameText[m_nowCaretIndex].gameObject.layer = 1;
        m_nameText[m_nowCaretIndex].transform.position = createPos;
        m_saveName[m_nowCaretIndex] = addName;
        m_nowCaretIndex++;
    }

    /// <summary>
    /// 名前を1文字取り消す処理
    /// </summary>
    private void CancelName()
    {
        // With nothing typed there is nothing to remove.
        if (m_nowCaretIndex <= 0)
        {
            return;
        }

        m_nowCaretIndex--;
        // SelectName fills the sprite slot before advancing the caret, so the slot at the
        // decremented caret always holds a sprite to destroy.
        m_saveName[m_nowCaretIndex] = ' ';
        Destroy(m_nameText[m_nowCaretIndex].gameObject);
    }

    /// <summary>
    /// キー入力を処理する
    /// </summary>
    private void ProcessKey()
    {
        //キー入力停止中は無視する
        if (m_isStopKey)
        {
            return;
        }

        m_controller.CheckNeutralAxis();

        if (m_controller.GetLeftKey())
        {
            // Left from column 0 wraps to the end of the row. On the digit row x is set to 11 so
            // the decrement lands on the confirm slot 10; on a letter row it is set to 13 so the
            // decrement lands on 12.
            if (m_selecterPosX == 0)
            {
                if (m_selecterPosY == -2)
                {
                    m_selecterPosX = 11;
                }
                else
                {
                    m_selecterPosX = ENG_LINE_MAX_NUM;
                }
            }

            m_selecterPosX--;
            MoveSelecter(m_selecterPosX, m_selecterPosY);
        }

        if (m_controller.GetRightKey())
        {
            // Right from the last column wraps to 0 by setting x to -1 before the increment. The
            // last column is 10 on the digit row and 12 on a letter row.
            if (m_selecterPosY == -2)
            {
                if (m_selecterPosX == NUM_LINE_MAX_NUM)
                {
                    m_selecterPosX = -1;
                }
            }
            else if (m_selecterPosX == 12)
            {
                m_selecterPosX = -1;
            }

            m_selecterPosX++;
            MoveSelecter(m_selecterPosX, m_selecterPosY);
        }

        if (m_controller.GetUpKey())
        {
            if (m_selecterPosY == 0)
            {
                // This return leaves ProcessKey entirely, so down, select and cancel are also
                // ignored on a frame where up is pressed on the top row.
                return;
            }
            m_selecterPosY++;
            MoveSelecter(m_selecterPosX, m_selecterPosY);
        }

        if (m_controller.GetDownKey())
        {
            if (m_selecterPosY == -2)
            {
                return;
            }
            m_selecterPosY--;
            // The digit row has only columns 0 to 10. Moving down from column 10, 11 or 12
            // therefore clamps to 9, the 0 key, rather than landing on the confirm slot.
            if (m_selecterPosY == -2 && m_selecterPosX > 9)
            {
                m_selecterPosX = 9;
            }
            MoveSelecter(m_selecterPosX, m_selecterPosY);
        }

        if (m_controller.GetSelectKey())
        {
            SelectName();
        }

        if (m_controller.GetCancelKey())
        {
            CancelName();
        }
    }
}
