/*
 * Flies a reusable player bullet in a straight line and retires it when it leaves fixed screen
 * bounds or touches an enemy. Start parks it through InitBullet. SetBulletInfo then arms it with
 * an angle, a speed and a start point. Update adds the same step each frame until the bullet is
 * retired. Retiring disables the collider and the GameObject.
 */
using UnityEngine;

public class HeroBullet : MonoBehaviour
{
    public GameObject damageEffect;
    public int heroType;

    EnemyHitEffect enemyHitEffect;
    FxSoundPlayer sfxPlayer;
    ScoreSoulManager soulManager;

    Transform transform;
    HeroBulletPic bulletPic;
    Collider2D col;
    Transform bulletEff;
    Util util;

    int dir;
    float speed;
    Vector3 nextPosVec;
    Vector3 posVec;
    Vector3 bulletPicPos;
    bool isStart;

    void Awake()
    {
        transform = GetComponent<Transform>();

        // Replaces the prefab reference with this bullet's own instance, so every bullet owns one
        // hit effect.
        damageEffect = Instantiate(damageEffect, transform.position, Quaternion.identity);
        enemyHitEffect = damageEffect.GetComponent<EnemyHitEffect>();

        bulletEff = transform.FindChild("BulletEff");
        bulletEff.gameObject.SetActive(false);
    }

    void Start()
    {
        sfxPlayer = GameObject.Find("SFXPlayer").GetComponent<FxSoundPlayer>();
        soulManager = GameObject.Find("GameManager").GetComponent<ScoreSoulManager>();
        InitBullet();
    }

    void InitBullet()
    {
        posVec.x = 999.0f;
        posVec.y = 999.0f;
        transform.position = posVec;

        // col is first assigned here, so SetBulletInfo throws if it is called before Start has
        // run.
        col = GetComponent<Collider2D>();
        col.enabled = false;
        // SetBulletInfo does not reactivate the GameObject, so the caller must do it.
        this.gameObject.SetActive(false);
    }
    void EndBullet()
    {
        InitBullet();
    }

    public void SetBulletInfo(int bulletdir, float bulletSpeed, Vector3 pos, bool isShowEffect = false)
    {
        if (isShowEffect)
        {
            bulletEff.gameObject.SetActive(true); //플레이어 총알이 총구에서 나갈 때 나오는 이펙트
        }
        posVec = pos;

        // Only heroType 0 uses a rotating sprite child; its position is captured once here and
        // restored on every shot.
        if (heroType == 0 && !bulletPic)//블릿 스크립트가 설정되어있지 않다면,
        {
            bulletPic = transform.FindChild("HeroBulletPic").GetComponent<HeroBulletPic>(); 
            bulletPicPos = bulletPic.transform.position;
        }

        if (!util)
        {
            util = GameObject.Find("GameManager").GetComponent<Util>();
        }

        dir = bulletdir;
        speed = bulletSpeed;

        // The per-frame step is Util's cos and sin values for dir, each scaled by speed, so speed
        // is distance per frame.
        nextPosVec.x = util.GetCosValue(dir) * speed;
        nextPosVec.y = util.GetSinValue(dir) * speed;

        if (heroType == 0)
        {
            bulletPic.transform.position = bulletPicPos;
            bulletPic.SetHeroBulletDir(dir);
        }

        transform.position = posVec;
        isStart = true;
        col.enabled = true;
    }
    bool pause;

    void OnPauseGame()
    {
        pause = true;
    }

    void OnResumeGame()
    {
        pause = false;
    }

    void Update()
    {
        // Pause skips both the bounds checks and the movement, freezing the bullet where it is.
        if (pause) return;

        if (!isStart) return; //블릿이 시작하지 않으면 리턴

        if (transform.position.x > 5.04f || transform.position.x < -5.76f)
        { //블릿 X 범위 곧 카메라 보이는 범위를 벗어나면,
            EndBullet();
            return;
        }
        if (transform.position.y > 7.21f || transform.position.y < -4.5f)
        { //블릿 Y 범위 곧 카메라 보이는 범위를 벗어나면,
            EndBullet();
            return;
        }

        // Advances from posVec, which SetBulletInfo seeded, rather than reading the transform
        // back.
        posVec = posVec + nextPosVec;
        transform.position = posVec;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Enemy"))
        {
            Vector3 pos = transform.position;
            pos.x = transform.position.x;
            pos.y = transform.position.y;
            // The effect, the sound and the score spawn all use the bullet's position at contact,
            // before EndBullet parks it.
            enemyHitEffect.StartEffect(pos);
            sfxPlayer.PlayFxSound(7);
            soulManager.SpawnScoreSoul(transform.position, 1);
            EndBullet();
        }
    }
}
