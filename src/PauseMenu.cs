/*
 * Drives a pause overlay made of three rows, a cursor and per-item highlight sprites, all switched
 * through DirectionObject.StartAlpha calls. ShowMenu picks one of two layouts, in which the first
 * row is either the resume item or the continue item, records that choice and parks the cursor on
 * the first row. MoveSelecter reads the recorded layout to pick the first-row highlight. HideMenu
 * calls StartAlpha with false on every item, every highlight and the backdrop, and deactivates the
 * cursor. Start caches the four row items and the cursor's starting position, so it has to run
 * before the other methods.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    /// <summary>
    /// 背景黒帯
    /// </summary>
    public DirectionObject m_pauseFadeOut;

    /// <summary>
    /// 選択カーソル
    /// </summary>
    public Transform m_selecter;

    /// <summary>
    /// 戻る選択アイテム
    /// </summary>
    public DirectionObject m_menuResumeSelect;

    /// <summary>
    /// もう一回選択アイテム
    /// </summary>
    public DirectionObject m_menuRestartSelect;

    /// <summary>
    /// 終わる選択アイテム
    /// </summary>
    public DirectionObject m_menuExitSelect;

    /// <summary>
    /// つづけるた選択アイテム
    /// </summary>
    public DirectionObject m_menuContinueSelect;

    /// <summary>
    /// 戻る
    /// </summary>
    private DirectionObject menuResume;

    /// <summary>
    /// もう一回
    /// </summary>
    private DirectionObject menuRestart;

    /// <summary>
    /// 終わる
    /// </summary>
    private DirectionObject menuExit;

    /// <summary>
    /// つづける
    /// </summary>
    private DirectionObject menuContinue;

    /// <summary>
    /// 選択カーソルの場所
    /// </summary>
    private Vector3 selectPos;

    /// <summary>
    /// 現在の表示しているメニューの場所
    /// </summary>
    private int m_pauseType;

    void Start()
    {
        menuResume = transform.FindChild("resume").GetComponent<DirectionObject>();
        menuRestart = transform.FindChild("restart").GetComponent<DirectionObject>();
        menuExit = transform.FindChild("exit").GetComponent<DirectionObject>();
        menuContinue = transform.FindChild("continue").GetComponent<DirectionObject>();

        // Later code changes only the y of this copy, so the cursor keeps its original x and z on
        // every move.
        selectPos = m_selecter.transform.position;
    }

    /// <summary>
    /// メニューの表示
    /// </summary>
    public void ShowMenu(int type = 0)
    {
        // Kept so that MoveSelecter knows which first-row highlight belongs to the current layout.
        m_pauseType = type;

        switch (type)
        {
            // Layout 0: resume, restart and exit get StartAlpha(true, ...), continue gets false,
            // and the resume highlight gets true.
            case 0:
                menuResume.StartAlpha(true, 1f, false, 1f);
                menuRestart.StartAlpha(true, 1f, false, 1f);
                menuExit.StartAlpha(true, 1f, false, 1f);
                menuContinue.StartAlpha(false, 1f, false, 1f);

                m_selecter.gameObject.SetActive(true);
                m_menuResumeSelect.StartAlpha(true, 1f, false, 1f);
                break;
            // Layout 1 uses the same rows, but continue takes resume's place in the first row and
            // gets its own highlight.
            case 1:
                menuContinue.StartAlpha(true, 1f, false, 1f);
                menuResume.StartAlpha(false, 1f, false, 1f);
                menuRestart.StartAlpha(true, 1f, false, 1f);
                menuExit.StartAlpha(true, 1f, false, 1f);

                m_selecter.gameObject.SetActive(true);
                m_menuContinueSelect.StartAlpha(true, 1f, false, 1f);
                break;
        }

        // Both layouts put the cursor 0.3 above the resume item's y, so in layout 1 the cursor is
        // also lined up against that item's position.
        selectPos.y = menuResume.transform.position.y + 0.3f;
        m_selecter.transform.position = selectPos;
        m_pauseFadeOut.StartAlpha(true, 0.1f, true, 0.7f);
    }

    /// <summary>
    /// メニューの非表示
    /// </summary>
    public void HideMenu()
    {
        menuResume.StartAlpha(false, 1f, false, 1f);
        menuRestart.StartAlpha(false, 1f, false, 1f);
        menuExit.StartAlpha(false, 1f, false, 1f);
        menuContinue.StartAlpha(false, 1f, false, 1f);

        m_pauseFadeOut.StartAlpha(false, 0.1f, false, 1f);
        m_selecter.gameObject.SetActive(false);

        m_menuResumeSelect.StartAlpha(false, 1f, false, 1f);
        m_menuRestartSelect.StartAlpha(false, 1f, false, 1f);
        m_menuExitSelect.StartAlpha(false, 1f, false, 1f);
        m_menuContinueSelect.StartAlpha(false, 1f, false, 1f);
    }

    /// <summary>
    /// 選択カーソルの移動
    /// </summary>
    /// <param name="state">移動先のメニューの場所</param>
    public void MoveSelecter(int state)
    {
        // All four highlights get false first, so at most one gets true afterwards. A state
        // outside 0 to 2 leaves all of them at false and the cursor where it was.
        m_menuResumeSelect.StartAlpha(false, 1f, false, 1f);
        m_menuRestartSelect.StartAlpha(false, 1f, false, 1f);
        m_menuExitSelect.StartAlpha(false, 1f, false, 1f);
        m_menuContinueSelect.StartAlpha(false, 1f, false, 1f);
        switch (state)
        {
            // Row 0 is shared by resume and continue, so the highlight depends on the layout
            // recorded by the last ShowMenu.
            case 0:
                if (m_pauseType == 0)
                {
                    m_menuResumeSelect.StartAlpha(true, 1f, false, 1f);
                }
                else
                {
                    m_menuContinueSelect.StartAlpha(true, 1f, false, 1f);
                }
                selectPos.y = menuResume.transform.position.y + 0.3f;
                break;
            case 1:
                selectPos.y = menuRestart.transform.position.y + 0.3f;
                m_menuRestartSelect.StartAlpha(true, 1f, false, 1f);
                break;
            case 2:
                selectPos.y = menuExit.transform.position.y + 0.3f;
                m_menuExitSelect.StartAlpha(true, 1f, false, 1f);
                break;
        }
        m_selecter.transform.position = selectPos;
    }
}
