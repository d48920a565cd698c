/*
 * Runs the girl's firing in two ways. Each ShootNormal call fires a three-bullet spread plus
 * helper shots. A separate frame-driven burst lines up 100 pooled sub bullets around her and
 * releases them together. InitGirlShoot spawns six funnels from the prefab: two fixed beside the
 * hero and four hidden ones that SetHeroMode shows according to mode. Start and InitGirlShoot must
 * therefore run before SetHeroMode or any shot. StartSubShoot only arms the burst; Update advances
 * it one step per frame through ProcessSubShoot, which calls ProcessSubShootSpawnPos so the
 * bullets follow her until release.
 */
using UnityEngine;
using System.Collections;

public class GirlShoot : MonoBehaviour {
    private const int GIRL_SUB_BULLET_COUNT = 100;
    private const int SUB_BULLET_CIRCLE = 20;
    private const int SUB_BULLET_SIDE = 30;

    private const int MODE_STATE_NORMAL = 0;
    private const int MODE_STATE_SOUL_COLLECT = 1;
    private const int MODE_STATE_SECOND_COLLECT = 2;
    private const int MODE_STATE_DEAD = 3;
    private const int SOUL_COL_FUNNEL_MAX_NUM = 4;

    public GameObject funnel;

    private HeroControl control;
    private HeroBullet heroBullet;
    private BulletManager bulletManager;
    private GirlSubBullet subBullet;
    private Util util;

    private Funnel leftOption;
    private Funnel rightOption;
    private Funnel[] soulColFunnel = new Funnel[SOUL_COL_FUNNEL_MAX_NUM];

    private Vector3 bulletPos;
    private Vector3 shootPos;

    private int bulletCount = 0;
    private int shootFrame = 0;
    /// <summary>
    /// Modes match the MODE_STATE_* constants. Dead mode (3) matches no case in ShootNormal, so
    /// only the two side funnels fire then.
    /// </summary>
    private int modeState = 0; //0: 일반 1:약소울 2:품격소울 3:죽음

    /// <summary>
    /// Holds the 100 sub bullets of the current burst in a fixed layout: indices 0-49 form the left
    /// group and 50-99 the right, each with 20 on an arc and 30 in a line.
    /// </summary>
    private System.Collections.ArrayList girlSubBulletList = new System.Collections.ArrayList();

    private int testCount = 0;
    private int subShootState = 0;
    private int circleDir = 0;
    private int activeSubBulletIndex = 0;
    /// <summary>
    /// Counts frames through both the reveal and hold phases and is reset only at release.
    /// </summary>
    private int waitSubShootFrame = 0;
    private int subShootType = 0;
    private float addposY = 0f;
    private bool isSubBulletStart = false;
    private bool m_isWaitSecondShoot = false;

    // Use this for initialization
    void Start () {
        bulletManager = GameObject.Find("GameManager").GetComponent<BulletManager>();
        util = GameObject.Find("GameManager").GetComponent<Util>();
    }

    public void InitGirlShoot() {
        control = this.GetComponent<HeroControl>();

        // The funnels are separate scene objects with no parent, so they do not follow this
        // transform by themselves; Funnel.ProcessHeroPos places the side ones.
        GameObject newfunnel = Instantiate(funnel, this.transform.position, Quaternion.identity) as GameObject;
        leftOption = newfunnel.GetComponent<Funnel>();
        leftOption.SetFunnelState(0);

        newfunnel = Instantiate(funnel, this.transform.position, Quaternion.identity) as GameObject;
        rightOption = newfunnel.GetComponent<Funnel>();
        rightOption.SetFunnelState(1);

        // 약소울 
        for (int index = 0; index < SOUL_COL_FUNNEL_MAX_NUM; ++index) {
            newfunnel = Instantiate(funnel, this.transform.position, Quaternion.identity) as GameObject;
            soulColFunnel[index] = newfunnel.GetComponent<Funnel>();
            soulColFunnel[index].gameObject.SetActive(false);
        }
    }

    public void SetHeroMode(int mode) {
        modeState = mode;
        // The side funnels receive the raw mode as their bullet state, so mode 3 falls to Funnel's
        // default case and fires normal bullets.
        leftOption.SetFunnelBulletState(modeState);
        rightOption.SetFunnelBulletState(modeState);

        if (modeState == MODE_STATE_NORMAL) {// 원소울 모두 불꺼
            for (int index = 0; index < SOUL_COL_FUNNEL_MAX_NUM; ++index) {
                soulColFunnel[index].gameObject.SetActive(false);
            }
        }else if (modeState == MODE_STATE_SOUL_COLLECT) { //약소울 1번원소울 On
            soulColFunnel[0].gameObject.SetActive(true);
            // State 2 makes the funnel roam near its target without firing on its own; it only
            // shoots when ShootNormal calls ShootEnemy.
            soulColFunnel[0].SetFunnelState(2);
            soulColFunnel[0].SetFunnelBulletState(modeState);
        } else if (modeState == MODE_STATE_SECOND_COLLECT) { //중급소울 3번원소울 on
            soulColFunnel[2].gameObject.SetActive(true);
            soulColFunnel[2].SetFunnelState(2);
            soulColFunnel[2].SetFunnelBulletState(modeState);
        }
    }

    public void ShootNormal() {
        // Resetting the side funnels to states 0 and 1 brings them back beside the hero after a
        // slow shot left them roaming. Each ShootEnemy fires only if that funnel has a target.
        leftOption.SetFunnelState(0);
        rightOption.SetFunnelState(1);
        leftOption.ShootEnemy();
        rightOption.ShootEnemy();

        // The centre bullet leaves 0.7 above her at direction 90. The next two switches add side
        // bullets 0.5 above her and 0.3 (normal) or 0.4 (soul modes) to the right and then the
        // left. Only second-collect mode passes true as the last SetBulletInfo argument.
        shootPos = this.transform.position;
        shootPos.y += 0.7f;
        switch (modeState) {
            case MODE_STATE_NORMAL:
                heroBullet = bulletManager.GetHeroBullet();
                heroBullet.gameObject.SetActive(true);
                heroBullet.SetBulletInfo(90, 0.25f, shootPos, false);
                break;
            case MODE_STATE_SOUL_COLLECT:
                heroBullet = bulletManager.GetSoulColBullet();
                heroBullet.gameObject.SetActive(true);
                heroBullet.SetBulletInfo(90, 0.25f, shootPos, false);
                soulColFunnel[0].ShootEnemy();
                break;
            case MODE_STATE_SECOND_COLLECT:
                heroBullet = bulletManager.GetSoulColBullet();
                heroBullet.gameObject.SetActive(true);
                heroBullet.SetBulletInfo(90, 0.25f, shootPos, true);
                soulColFunnel[0].ShootEnemy();
                soulColFunnel[2].ShootEnemy();
                break;
        }

        switch (modeState) {
            case MODE_STATE_NORMAL:
                shootPos = this.transform.position;
                shootPos.x += 0.3f;
                shootPos.y += 0.5f;
                heroBullet = bulletManager.GetHeroBullet();
                heroBullet.gameObject.SetActive(true);
                heroBullet.SetBulletInfo(90, 0.25f, shootPos, false);
                break;

            case MODE_STATE_SOUL_COLLECT:
                shootPos = this.transform.position;
                shootPos.x += 0.4f;
                shootPos.y += 0.5f;
                heroBullet = bulletManager.GetSoulColBullet();
                heroBullet.gameObject.SetActive(true);
                heroBullet.SetBulletInfo(90, 0.25f, shootPos, false);
                break;

            case MODE_STATE_SECOND_COLLECT:
                shootPos = this.transform.position;
                shootPos.x += 0.4f;
                shootPos.y += 0.5f;
                heroBullet = bulletManager.GetSoulColBullet();
                heroBullet.gameObject.SetActive(true);
                heroBullet.SetBulletInfo(90, 0.25f, shootPos, true);
                break;
        }

        switch (modeState) {
            case MODE_STATE_NORMAL:
                shootPos = this.transform.position;
                shootPos.x -= 0.3f;
                shootPos.y += 0.5f;
                heroBullet = bulletManager.GetHeroBullet();
                heroBullet.gameObject.SetActive(true);
                heroBullet.SetBulletInfo(90, 0.25f, shootPos, false);
                break;

            case MODE_STATE_SOUL_COLLECT:
                shootPos = this.transform.position;
                shootPos.x -= 0.4f;
                shootPos.y += 0.5f;
                heroBullet = bulletManager.GetSoulColBullet();
                heroBullet.gameObject.SetActive(true);
                heroBullet.SetBulletInfo(90, 0.25f, shootPos, false);
                break;

            case MODE_STATE_SECOND_COLLECT:
                shootPos = this.transform.position;
                shootPos.x -= 0.4f;
                shootPos.y += 0.5f;
                heroBullet = bulletManager.GetSoulColBullet();
                heroBullet.gameObject.SetActive(true);
                heroBullet.SetBulletInfo(90, 0.25f, shootPos, true);
                break;
        }
    }

    public void ShootSlow() {
        // ShootNormal first puts the side funnels in states 0 and 1, and they are then switched to
        // 2, so between slow shots they roam toward targets instead of staying beside the hero.
        ShootNormal();
        leftOption.SetFunnelState(2);
        rightOption.SetFunnelState(2);
    }

    public void StartSubShoot(int type) {
        // While a burst is running, only one type-1 request is remembered, as a flag, and started
        // when the burst ends; other requests are dropped.
        if (isSubBulletStart) {
            if (type == 1) {
                m_isWaitSecondShoot = true;
            }
            return;
        }

        isSubBulletStart = true;
        subShootType = type;
    }


    // Update is called once per frame
    void Update () {
        ProcessSubShoot();
    }

    private void ProcessSubShoot() {
        if (!isSubBulletStart) return;  

        switch(subShootState) {
            case 0:
                // Takes 100 bullets from the pool in a single frame; they are revealed pairwise in
                // the next phase.
                girlSubBulletList.Clear();

                for (int index = 0; index < GIRL_SUB_BULLET_COUNT; ++index) {
                    GirlSubBullet bullet = bulletManager.GetGirlSubBullet();
                    girlSubBulletList.Add(bullet);
                }
                subShootState += 1;
                break;
            case 1:
                ProcessSubShootSpawnPos();
                waitSubShootFrame += 1;
                // Every second frame reveals one bullet from each group, indices i and i + 50.
                // Type 0 stops after 35 pairs (70 frames, bullets 0-34 and 50-84), and type 1
                // after 50 pairs (100 frames, all 100).
                if ( waitSubShootFrame % 2 == 0) {
                    subBullet = (GirlSubBullet)girlSubBulletList[activeSubBulletIndex];
                    subBullet.gameObject.SetActive(true);

                    subBullet = (GirlSubBullet)girlSubBulletList[activeSubBulletIndex + 50];
                    subBullet.gameObject.SetActive(true);

                    activeSubBulletIndex += 1;
                }

                if (subShootType == 0)
                {
                    if (activeSubBulletIndex >= 35) {
                        subShootState += 1;
                    }
                }
                else
                {
                    if (activeSubBulletIndex >= 50)
                    {
                        subShootState += 1;
                    }
                }
                break;
            case 2:
                waitSubShootFrame += 1;
                ProcessSubShootSpawnPos();
                // waitSubShootFrame is not reset between phases, so the hold lasts until it passes
                // 90. That takes 21 more frames for type 0 (70 to 91) and a single frame for type
                // 1 (100 to 101).
                if (waitSubShootFrame > 90) {
                    // ShootBullet is called on all 100 list entries, including any that the reveal
                    // phase left inactive.
                    for (int index = 0; index < GIRL_SUB_BULLET_COUNT; ++index) {
                        subBullet = (GirlSubBullet)girlSubBulletList[index];
                        subBullet.ShootBullet();
                    }
                    subShootState += 1;
                    // Clearing the counters and the start flag lets the next StartSubShoot begin a
                    // fresh burst from phase 0.
                    waitSubShootFrame = 0;
                    activeSubBulletIndex = 0;
                    isSubBulletStart = false;
                    subShootState = 0;

                    if (m_isWaitSecondShoot) {
                        m_isWaitSecondShoot = false;
                        // A queued type-1 request restarts at once as a new burst, because
                        // StartSubShoot now sees the start flag cleared.
                        StartSubShoot(1);
                    }
                }
                break;

        }
    }

    /// <summary>
    /// The left group is centred 1 to her left and the right group 1 to her right, both with 1.5 as
    /// GetCirclePosition's third argument. This runs every frame of the reveal and hold phases, so
    /// the bullets track her movement.
    /// </summary>
    private void ProcessSubShootSpawnPos() {


        circleDir = 0;
        // Indices 0-19 get angles 0, 10, ..., 190, which leaves circleDir at 200.
        for (int index = 0; index < SUB_BULLET_CIRCLE; ++index) {            
            bulletPos = util.GetCirclePosition(this.transform.position.x - 1f, this.transform.position.y, 1.5f, circleDir);
            circleDir += 10;           
            subBullet = (GirlSubBullet)girlSubBulletList[index];
            subBullet.transform.position = bulletPos;
        }

        // Indices 20-49 all start from the angle-200 point of the left circle and each steps 0.2
        // further left, forming a line.
        for (int index = 0; index < SUB_BULLET_SIDE; ++index) {
            bulletPos = util.GetCirclePosition(this.transform.position.x - 1f, this.transform.position.y, 1.5f, circleDir);
            bulletPos.x -= index * 0.2f;

            subBullet = (GirlSubBullet)girlSubBulletList[SUB_BULLET_CIRCLE + index];
            subBullet.transform.position = bulletPos;
        }

        //오른쪽
        if (subShootType == 0) {
            addposY = 0f;
        } else {
            addposY = Random.Range(-5f, 5f);
        }
        // Indices 50-69 get angles 200, 210, ..., 390, which leaves circleDir at 400 for the line
        // below.
        circleDir = 200;
        for (int index = 0; index < SUB_BULLET_CIRCLE; ++index) {
            bulletPos = util.GetCirclePosition(this.transform.position.x + 1f, this.transform.position.y, 1.5f, circleDir);
            circleDir += 10;
        
            subBullet = (GirlSubBullet)girlSubBulletList[50 + index];
            subBullet.transform.position = bulletPos;
        }

        float posY = 0f;
        // The right-hand line takes its height from the angle-190 point, while x starts from the
        // angle-400 point and steps 0.2 right per index for 70-99.
        bulletPos = util.GetCirclePosition(this.transform.position.x + 1f, this.transform.position.y, 1.5f, 190);
        posY = bulletPos.y;

        for (int index = 0; index < SUB_BULLET_SIDE; ++index) {
            bulletPos = util.GetCirclePosition(this.transform.position.x + 1f, this.transform.position.y, 1.5f, circleDir);
            bulletPos.y = posY;
            bulletPos.x += index * 0.2f;

            subBullet = (GirlSubBullet)girlSubBulletList[70 + index];
            subBullet.transform.position = bulletPos;
        }
    }
}
