/*
 * Draws the two soul gauges as sprite widths from 0 to 512, scaled against a maximum taken from
 * saved player settings: 100 when SOULGAUGEMODE is 0, otherwise 250. The second gauge's backing
 * object is hidden when SECOND_SOULCOL_GAUGE_MODE is 0.
 */
using UnityEngine;

public class GrazeGaugeUI : BaseObject {
    public Sprite_ grazeGauge;
    public Sprite_ grazeGauge2;
    private Transform gauge2;
    private int m_grazeCount;
    private int m_grazeCount2;
    private float m_gaugeWidth;
    private float m_gaugeWidth2;
    private float m_maxGauge = 100;
    private int m_addGrazeMode;
    private int m_secondSoulGaugeMode;
    // Use this for initialization
    void Start() {

        gauge2 = transform.FindChild("gauge2Back");
        grazeGauge.SetSpriteSizeX(0);
        grazeGauge2.SetSpriteSizeX(0);

        m_addGrazeMode = PlayerPrefs.GetInt("SOULGAUGEMODE");
        m_secondSoulGaugeMode = PlayerPrefs.GetInt("SECOND_SOULCOL_GAUGE_MODE");

        if(m_addGrazeMode == 0) {
            m_maxGauge = 100;
        } else {
            m_maxGauge = 250f;
        }

        if (m_secondSoulGaugeMode == 0) {
            gauge2.gameObject.SetActive(false);
        }
    }

    public void SetGrazeCount(int count) {
        m_grazeCount = count;

        // m_maxGauge is a float, so the division is not truncated. With max 100, a count of 50
        // gives 256, and 130 gives 665.6, which is then clamped to 512.
        m_gaugeWidth = 512 * (count / m_maxGauge);
        if(m_gaugeWidth >= 512) {
            m_gaugeWidth = 512;
        }
        grazeGauge.SetSpriteSizeX(m_gaugeWidth);
    }

    public void SetSecondGrazeCount(int count) {
        m_grazeCount2 = count;
        // Scaled and capped the same way as the first gauge, against the same maximum.
        m_gaugeWidth2 = 512 * (count / m_maxGauge);
        if(m_gaugeWidth2 >= 512) {
            m_gaugeWidth2 = 512;
        }
        grazeGauge2.SetSpriteSizeX(m_gaugeWidth2);
    }
}
