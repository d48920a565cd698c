/*
 * Plays gauge pickup effects from a fixed ring of eight SoulGetEffUnit slots; each call activates
 * the next slot at this object's position, wrapping back to slot 0.
 */
using UnityEngine;

public class GetGaugeEff : BaseObject {
    private const int GET_GAUGE_EFF_COUNT = 8;
	public SoulGetEffUnit[] m_getEff = new SoulGetEffUnit[GET_GAUGE_EFF_COUNT];

    private int m_nowEffIndex = 0;

    public void StartEffect() {
        m_getEff[m_nowEffIndex].gameObject.SetActive(true);
        m_getEff[m_nowEffIndex].StartEffect(transform.position);

        m_nowEffIndex += 1;

        if (m_nowEffIndex >= GET_GAUGE_EFF_COUNT) {
            m_nowEffIndex = 0;
        }
    }
}
