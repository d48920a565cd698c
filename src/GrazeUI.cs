/*
 * Drives the graze display. Each count goes both to a circular progress component and to the bar
 * in GrazeGaugeUI. While the gauge is at its maximum, a blink effect flashes the two circular
 * progress renderers. ShowUI records whether the display should be visible, and the blink
 * coroutine toggles renderers only while that flag is set. Start fetches the children by name and
 * must run before the other methods.
 */
using UnityEngine;
using System.Collections;

public class GrazeUI : MonoBehaviour {
    public GrazeGaugeUI m_grazeGaugeUI;
    private Sprite_ progressBack;
    private RenderCount progressBackRender;
    private RenderCount grazeProgressRender;
    private CiclularProgress grazeProgress;
    private CiclularProgress m_secondProgress;
    private Renderer progressRenderer;
    private Renderer m_secondProgressRenderer;
    private bool isGrazeMax;
    private bool isShowGrazeMax;
    private bool isRender;
    // Use this for initialization
    void Start() {
        progressBack = transform.FindChild("GrazeProgressBack").GetComponent<Sprite_>();
        grazeProgress = transform.FindChild("GrazeProgress").GetComponent<CiclularProgress>();
        m_secondProgress = transform.FindChild("SecondProgress").GetComponent<CiclularProgress>();

        progressRenderer = grazeProgress.GetComponent<Renderer>();
        m_secondProgressRenderer = m_secondProgress.GetComponent<Renderer>();

        progressBackRender = progressBack.GetComponent<RenderCount>();
        grazeProgressRender = grazeProgress.GetComponent<RenderCount>();
    }

    public void SetGrazeGauge(int grazeCount) {
        grazeProgress.SetProgress(grazeCount);
        m_grazeGaugeUI.SetGrazeCount(grazeCount);
    }

    public void SetSecondSoulGauge(int secondSoulGauge) {
        m_secondProgress.SetProgress(secondSoulGauge);
        m_grazeGaugeUI.SetSecondGrazeCount(secondSoulGauge);
    }

    public bool IsRender() {
        return isRender;
    }

    /// <summary>
    /// Turning on checks only the primary renderer before enabling both; turning off disables both
    /// at once.
    /// </summary>
    public void ShowUI(bool isShow) {
        isRender = isShow;
        if (isShow == true) {
            if(!progressRenderer.enabled) {
                progressRenderer.enabled = true;
                m_secondProgressRenderer.enabled = true;
            }
        } else {
            progressRenderer.enabled = false;
            m_secondProgressRenderer.enabled = false;
        }
    }

    /// <summary>
    /// Stopping clears isGrazeMax and re-enables the primary renderer at once. The running
    /// coroutine sees the cleared flag after its current 0.15 s wait and then re-enables both
    /// renderers.
    /// </summary>
    public void SetGrazeMaxEff(bool isStart) {
        if(isStart) {
            StartCoroutine(ProcessGrazeMaxEff());
        } else {
            isGrazeMax = false;
            isShowGrazeMax = false;
            progressRenderer.enabled = true;
        }
    }

    private IEnumerator ProcessGrazeMaxEff() {
        isGrazeMax = true;

        // Each 0.15 s pass flips both renderers together, so they blink in step. isShowGrazeMax
        // records which half of the blink is currently showing.
        while(isGrazeMax) {
            yield return new WaitForSeconds(0.15f);
            if (IsRender() == true) {
                if (!isShowGrazeMax) {
                    progressRenderer.enabled = false;
                    m_secondProgressRenderer.enabled = false;
                    isShowGrazeMax = true;
                } else {
                    progressRenderer.enabled = true;
                    m_secondProgressRenderer.enabled = true;
                    isShowGrazeMax = false;
                }
            }
        }
        
        progressRenderer.enabled = true;
        m_secondProgressRenderer.enabled = true;
    }
}
