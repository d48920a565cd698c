/*
 * Draws one ranking row from per-character sprites and later removes them. Start finds the object
 * named "TextGenerator" and seeds a shared position vector, so it must run before SetRankInfo.
 * SetRankInfo sets the row height from the rank, then fills four fields, each from its own fixed x
 * column on that shared vector. Each field is laid out from its last character to its first,
 * stepping left, so its right edge sits at the column's x. It then moves the chosen player icon to
 * x 5.2 on the same row. DestroyScoreInfo removes the character renderers and hides both icons.
 */
using UnityEngine;

public class ScoreInfo : MonoBehaviour {

    private const float SCORE_SIZE = 0.7f;
    private const float SCORE_TEXT_INTERVAL = 0.2f;
    private const float RANK_INTERVAL = 0.7f;

    public SpriteRenderer[] m_playerIcon = new SpriteRenderer[2];

    /// <summary>
    /// Each slot holds the sprite for the character at the same index in its string, so a string
    /// fits only as many characters as its array has slots.
    /// </summary>
    private SpriteRenderer[] m_name      = new SpriteRenderer[8];
    private SpriteRenderer[] m_score     = new SpriteRenderer[14];
    private SpriteRenderer[] m_soulCount = new SpriteRenderer[14];
    private SpriteRenderer[] m_rank      = new SpriteRenderer[2];

    private TextGenerator m_textGenerator;

    /// <summary>
    /// Shared by all Set* methods: x is reset per column, and y is set by SetRank.
    /// </summary>
    bool test;
    Vector3 m_posVec;

	// Use this for initialization
	void Start () {
	
        m_textGenerator = GameObject.Find("TextGenerator").GetComponent<TextGenerator>();

        m_posVec = this.transform.position;
        m_posVec.y = 2.5f;

	}

    public void DestroyScoreInfo()
    {
        for (int i = 0; i < 8; i++)
        {
            if (m_name[i])
            {
                Destroy(m_name[i]);
            }
        }

        for (int i = 0; i < 14; i++)
        {
            if (m_score[i])
            {
                Destroy(m_score[i]);
            }
        }

        for (int i = 0; i < 14; i++)
        {
            if (m_soulCount[i])
            {
                Destroy(m_soulCount[i]);
            }
        }

        for (int i = 0; i < 2; i++)
        {
            if (m_rank[i])
            {
                Destroy(m_rank[i]);
            }
        }

        // The icon objects are only deactivated, not destroyed, so SetRankInfo can reuse them.
        m_playerIcon[0].gameObject.SetActive(false);
        m_playerIcon[1].gameObject.SetActive(false);
    }

    public void SetRankInfo(int rank,string name,string score,string soulCount,int charIndex)
    {
        SetRank(rank);
        SetName(name);
        SetScore(score);
        SetSoulCount(soulCount);

        m_posVec.x = 5.2f;

        m_playerIcon[0].gameObject.SetActive(false);
        m_playerIcon[1].gameObject.SetActive(false);

        m_playerIcon[charIndex].transform.position = m_posVec;
        m_playerIcon[charIndex].gameObject.SetActive(true);
    }

    private void SetRank(int rank)
    {
        m_posVec.x = -6.0f;
        // For example, rank 3 gives y = 2.5 - 2 * 0.7 = 1.1.
        m_posVec.y = 2.5f - ((rank - 1) * RANK_INTERVAL);

        string rankStr = string.Empty;
        rankStr = rank.ToString();

        // For "12", '2' is drawn at x -6.0 and '1' at -6.3.
        int i = rankStr.Length - 1;

        for (int j = 0; j < rankStr.Length; j++)
        {
            m_rank[i] = m_textGenerator.GetText(rankStr[i]);
            m_rank[i].transform.position = m_posVec;
            m_posVec.x -= 0.3f; ;
            i--;
        }
    }

    private void SetName(string nameStr)
    {
        m_posVec.x = -3.1f;

        int i = nameStr.Length - 1;

        int textNum = nameStr.Length;

        // A 10-character name keeps characters 0 to 7: index 7 sits at -3.1 and index 0 at -5.2.
        if (textNum>8)
        {
            textNum = 8;

            i = textNum - 1;
        }

        for (int j = 0; j < textNum; j++)
        {
            m_name[i] = m_textGenerator.GetText(nameStr[i]);
            // The x position only moves when a sprite comes back, so the characters that have
            // sprites stay next to each other.
            if (m_name[i])
            {
                m_name[i].transform.position = m_posVec;
                m_posVec.x -= 0.3f;
            }
            i--;
        }
    }

    private void SetScore(string scoreStr)
    {
        m_posVec.x = 0.4f;

        int i = scoreStr.Length - 1;

        for (int j = 0; j < scoreStr.Length; j++)
        {
            m_score[i] = m_textGenerator.GetText(scoreStr[i]);
            m_score[i].transform.position = m_posVec;
            // Score and soul digits are scaled to 0.7 and spaced 0.2 apart, narrower than the 0.3
            // spacing of the rank and name.
            m_score[i].transform.localScale = new Vector3(SCORE_SIZE, SCORE_SIZE, SCORE_SIZE);
            m_posVec.x -= SCORE_TEXT_INTERVAL;
            i--;
        }
    }

    private void SetSoulCount(string soulStr)
    {
        m_posVec.x = 3.9f;

        int i = soulStr.Length - 1;

        for (int j = 0; j < soulStr.Length; j++)
        {
            m_soulCount[i] = m_textGenerator.GetText(soulStr[i]);
            m_soulCount[i].transform.position = m_posVec;
            m_soulCount[i].transform.localScale = new Vector3(SCORE_SIZE, SCORE_SIZE, SCORE_SIZE);
            m_posVec.x -= SCORE_TEXT_INTERVAL;
            i--;
        }
    }


}
