/*
 * Drives a boss health bar. Start hides the bar sprites until StartProgress shows them and resets
 * the hit points. Update then widens the bar by 4 per frame from 0 to the full 712, which takes
 * 178 frames, and only then reveals the marker and moves to state 1. SetBossHpGauge ignores damage
 * until that fill ends, then shrinks the bar in proportion to the remaining hit points and slides
 * the marker along x.
 */
using UnityEngine;

public class BossHP : MonoBehaviour {
    public SpriteRenderer bossHpBase;
    public SpriteRenderer bossHpPoint;

    private int progressState;
    private float bossMaxHp;
    private float bossHp;
    private float hpTextureWidth = 712;
    private bool isStart;
    private bool isDead;

    private Sprite_ bossHpBar;
    private Sprite_ bossHpBarBack;

    private float progressWidth;
    private float pointStartPos = 3;
    private float pointEndPos = -4.1f;
    private float pointMoveValue = 0.0713f;
    private Vector3 hpPointPos;
	void Start () {
        // StartProgress uses the two sprites found here, so it must not run before Start.
        bossHpBar       = transform.FindChild("BossHPBar").GetComponent<Sprite_>();
        bossHpBarBack   = transform.FindChild("BossHPBack").GetComponent<Sprite_>();

        // Cached once, so later marker moves rewrite only x and keep the scene's y and z.
        hpPointPos = bossHpPoint.transform.position;
        bossHpBar.GetComponent<Renderer>().enabled = false;
        bossHpBarBack.GetComponent<Renderer>().enabled = false;

        bossHpBase.gameObject.SetActive(false);
        bossHpPoint.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        if (!isStart) return;
        switch (progressState) {
            case 0:
                progressWidth += 4;
                bossHpBar.SetSpriteSizeX(progressWidth);
                if (progressWidth >= hpTextureWidth) {
                    bossHpPoint.gameObject.SetActive(true);
                    progressState++;
                }
                break;
        }
	}

    public void StartProgress(float maxHp) {
        isStart = true;
        isDead = false;
        progressWidth = 0;
        progressState = 0;
        bossMaxHp = maxHp;
        bossHp = maxHp;
        bossHpBar.SetSpriteSizeX(0);
        bossHpBar.GetComponent<Renderer>().enabled = true;
        bossHpBarBack.GetComponent<Renderer>().enabled = true;
        bossHpBase.gameObject.SetActive(true);
    }

    public void SetBossHpGauge(float damage) {
        if (!isStart) return;
        if (progressState == 0) return;

        bossHp -= damage;
        // Hit points clamp at 0 and isDead latches true; further damage keeps them at zero.
        if (bossHp <= 0) {
            bossHp = 0;
            if (!isDead) isDead = true;
        }
        // Example: max 1000 with 250 left gives a width of 712 * 0.25 = 178.
        bossHpBar.SetSpriteSizeX(hpTextureWidth * (bossHp / bossMaxHp));
        // The marker x runs from -4.1 at 0 percent to -4.1 + 100 * 0.0713 = 3.03 at full health,
        // and at 50 percent it sits at -0.535.
        hpPointPos.x = pointEndPos + (GetBossHPPer() * pointMoveValue);
        bossHpPoint.transform.position = hpPointPos;
    }

    public bool IsDead() {
        return isDead;
    }

    public float GetBossHPPer() {
        return ((bossHp / bossMaxHp) * 100);
    }
}
