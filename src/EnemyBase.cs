/*
 * Tracks an enemy's hit points, applies player-weapon damage when a trigger collider touches it,
 * and handles its death by spawning score souls, playing an explosion, showing a score popup and
 * deactivating the object for reuse. Start caches the scene's managers and UI, creates this
 * enemy's own explosion object, and picks shot damage from the saved hero index. Bosses report
 * each hit to the shared BossHP gauge and never die here. Init is the common reset and is also
 * called by EnemyMoverNew when a finished route leaves the play area.
 */
using UnityEngine;

public class EnemyBase : MonoBehaviour {

    /// <summary>
    /// When true, hits go to the boss gauge, and this component neither runs its own death nor
    /// plays an explosion.
    /// </summary>
    public bool isBoss;
    //爆発エフェクト関連
    public int m_explosionType;
    public GameObject m_normalExplosion;
    public GameObject m_midExplosion;
    public GameObject m_crossExplosion;

    private BulletManager m_bulletManager;
    private ScoreSoulManager soulManager;
    private SoulCountUI soulCountUI;
    private ScoreUI scoreUI;
    private Hero m_hero;
    private Vector3 soulPos;
    private BossHP bossHp;
    private BoxCollider2D collision;
    private Transform transform;
    private EnemyMoverNew mover;

    public float hp;
    public int soulCount = 1;
    /// <summary>
    /// Hit points that Init restores; taken from the inspector value in Start and replaced by
    /// SetEnemyHp or SetEnemyInfo.
    /// </summary>
    private float orgHp;
    /// <summary>
    /// Damage of the latest hit, kept in a field so CalcBossHP can pass the same amount to the boss
    /// gauge.
    /// </summary>
    private float enemyDamage;
    private bool m_isClearBullet = false;
    private int m_addGrazeMode;
    private int m_heroIndex = 0;

    /// <summary>
    /// Defaults match hero index 0; Start overwrites both values.
    /// </summary>
    private float m_normalShootDamage = 4.0f;
    private float m_soulColShootDamage = 6.0f;

	// Use this for initialization
	void Start () {

        orgHp = hp;
        transform = GetComponent<Transform>();
        collision = GetComponent<BoxCollider2D>();
        soulManager = GameObject.Find("GameManager").GetComponent<ScoreSoulManager>();
        m_bulletManager = GameObject.Find("GameManager").GetComponent<BulletManager>();
        scoreUI = GameObject.Find("Score").GetComponent<ScoreUI>();
        soulCountUI = GameObject.Find("SoulCount").GetComponent<SoulCountUI>();
        mover = GetComponent<EnemyMoverNew>();

        switch (m_explosionType)
        {
            //雑魚用
            case 1:
                // The prefab field is replaced by its instance, so this enemy reuses one explosion
                // object for every death.
                m_normalExplosion = GameObject.Instantiate(m_normalExplosion, transform.position, Quaternion.identity) as GameObject;
                break;
            //中くらいの敵用
            case 2:
                m_midExplosion = GameObject.Instantiate(m_midExplosion, transform.position, Quaternion.identity) as GameObject;
                break;
            //限定のみ
            case 3:
                m_crossExplosion = GameObject.Instantiate(m_crossExplosion, transform.position, Quaternion.identity) as GameObject;
                break;
        }
        // Read once at Start; only mode 1 adds graze on each hit.
        m_addGrazeMode = PlayerPrefs.GetInt("SOULGAUGEMODE");
        m_hero = GameObject.Find("Hero").GetComponent<Hero>();
        m_heroIndex = PlayerPrefs.GetInt("HEROINDEX");
        // Hero 0 deals 4 per normal shot and 6 per charged shot; any other index deals 5.5 and
        // 7.5.
        if (m_heroIndex == 0)
        {
            m_normalShootDamage = 4.0f;
            m_soulColShootDamage = 6.0f;
        }
        else
        {
            m_normalShootDamage = 5.5f;
            m_soulColShootDamage = 7.5f;
        }
	}

    /// <summary>
    /// A collider has one tag, so at most one branch runs per contact. A bomb's 400 ends most
    /// enemies at once, while an hp of 20 takes five normal shots from hero 0.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        //場に出る爆弾
        if (other.CompareTag("Bomb"))
        {
            enemyDamage = 400f;
            hp -= enemyDamage;
            EnemyDamage();
        }
        //通常
        if (other.CompareTag("HeroBullet"))
        {
            enemyDamage = m_normalShootDamage;
            hp -= enemyDamage;
            EnemyDamage();
        }
        //溜め撃ち
        if (other.CompareTag("SoulColBullet"))
        {
            enemyDamage = m_soulColShootDamage;
            hp -= enemyDamage;
            EnemyDamage();
        }
        //ボムの当たり判定
        if (other.CompareTag("HeroLaser"))
        {
            // The laser deals the same damage as a charged shot.
            enemyDamage = m_soulColShootDamage;
            hp -= enemyDamage;
            EnemyDamage();
        }
    }

    public void SetEnemyHp(float enemyHp)
    {
        hp = enemyHp;
        // Storing it as orgHp means the value survives the reset that Init does when a pooled
        // enemy is reused.
        orgHp = hp;
    }

    public void SetEnemyInfo(float enemyHp, int enemySoulCount, bool isClearBullet = false)
    {
        hp = enemyHp;
        orgHp = hp;
        soulCount = enemySoulCount;
        m_isClearBullet = isClearBullet;
    }

    private void EnemyDamage()
    {
        // The hit gauge grows on every hit, including hits on a boss and the killing hit.
        soulCountUI.AddHitGauge();
        if (m_addGrazeMode == 1)
        {
            m_hero.AddGraze();
        }
        
        // hp is still reduced for a boss, but the return skips the death check, so a boss never
        // reaches DeadEnemy from here.
        if (isBoss)
        {
            CalcBossHP();
            return;
        }

        if (hp <= 0)
        {
            DeadEnemy();
        }
    }

    //ボスの場合はボス用のクラスを呼ぶためボスのHPを返す
    private void CalcBossHP()
    {
        // The gauge is looked up on the first boss hit and cached after that.
        if (bossHp == null)
        {
            bossHp = GameObject.Find("BossHP").GetComponent<BossHP>();
        }
        bossHp.SetBossHpGauge(enemyDamage);
    }

    private void DeadEnemy()
    {
        //タイマーに通知
        SendMessage("OnDeadEnemy", SendMessageOptions.DontRequireReceiver);

        if (m_isClearBullet)
        {
            m_bulletManager.HideBullet(0);
        }
        
        // soulPos is not reset inside the loop, so each soul's offset adds to the one before. With
        // 3 souls, the third can land up to 0.9 from the enemy on each axis.
        soulPos = transform.position;
        for (int i = 0; i < soulCount; i++)
        {
            //少し違う位置に入ってきて吸い込まれるエフェクト
            soulPos.x += Random.Range(-0.3f, 0.3f);
            soulPos.y += Random.Range(-0.3f, 0.3f);
            soulManager.SpawnScoreSoul(soulPos, 0);
        }

        //爆発拡散
        StartExplosion();

        // The popup uses the death position, so it must come before Init moves the object away.
        scoreUI.SpawnDeadEnemyScore(transform.position);
        Init();
    }

    //爆発
    private void StartExplosion()
    {
        if (isBoss == false)
        {
            switch (m_explosionType)
            {
                //通常
                case 1:
                    Explosion explosion = m_normalExplosion.GetComponent<Explosion>();
                    explosion.StartExplosion(transform.position, 0, true);
                    break;
                //中くらいのやつ
                case 2:
                    MiddelExplosion middelExplosion = m_midExplosion.GetComponent<MiddelExplosion>();
                    middelExplosion.StartExplosion(transform.position);
                    break;
                case 3:
                    CrossExplosion crossExplosion = this.m_crossExplosion.GetComponent<CrossExplosion>();
                    crossExplosion.StartExplosion(transform.position);
                    break;
            }
        }
    }

    public void Init()
    {
        // Only x is pushed off-screen; y keeps soulPos's last value. hp is restored so a reused
        // enemy starts at full health.
        soulPos.x = 999.9f;
        transform.position = soulPos;
        this.gameObject.SetActive(false);
        hp = orgHp;
    }

    public float GetHp()
    {
        return hp;
    }

    public void SetEnemyMovePattern(int index)
    {
        switch (index)
        {
            case 0:
                break;
            default:
                break;
        }
    }

}
