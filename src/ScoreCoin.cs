/*
 * Moves a score soul from its spawn point to the hero and gives its reward on arrival. An owner
 * calls StartScoreItem to place and show it, then calls UpdateSoul every frame, because the class
 * has no Update of its own. In state 0, it rises, slows and falls back; then it switches to state
 * 1 and slides toward the hero's current position. On arrival, it adds score and a soul count,
 * then resets and hides itself for reuse.
 */
using UnityEngine;

public class ScoreCoin : MonoBehaviour
{

    private Transform transform;
    private ScoreUI scoreUI;
    private Util util;
    private NewNumbers spiritGem;
    private Transform m_soulAni;//ソウルの軌跡のエフェクト
    private ParticleSystem m_soulAniParticle;

    /// <summary>
    /// Fraction of the path to the hero that has been covered, from 0 up to the 0.9 at which the
    /// soul is collected.
    /// </summary>
    private float moveDistance = 0;
    private float speed = 1.5f;
    private float moveSpeed = 0.07f;
    private float startX = 0;
    private float startY = 0;

    private Vector3 posVec;

    /// <summary>
    /// StartScoreItem can pass 1 to skip the rise and head straight for the hero.
    /// </summary>
    private int moveState = 0; //0:位置決まるまで　１：主人公まで 

    private bool isStart = false;
    private bool isSetPos = false;
    private bool isPause = false;

    private void OnPauseGame()
    {
        isPause = true;
    }

    private void OnResumeGame()
    {
        isPause = false;
    }

    void Awake()
    {
        transform = GetComponent<Transform>();
        util = GameObject.Find("GameManager").GetComponent<Util>();
        scoreUI = GameObject.Find("Score").GetComponent<ScoreUI>();
        spiritGem = GameObject.Find("SoulCount").GetComponent<NewNumbers>();

        //初期値
        speed = Random.Range(1.0f, 2.0f);
        // Speed and step are random for each soul, so a group of souls spreads out instead of
        // moving together.
        moveSpeed = Random.Range(0.05f, 0.09f);

        //エフェクト取得
        m_soulAniParticle = transform.FindChild("soul_ani").GetComponent<ParticleSystem>();

        //最後に終了
        this.gameObject.SetActive(false);
    }

    private void InitScoreItem()
    {
        //初期値
        speed = Random.Range(1.0f, 2.0f);
        moveSpeed = Random.Range(0.05f, 0.09f);
        moveState = 0;
        moveDistance = 0.0f;
        isStart = false;
        isSetPos = false;
        //最後に終了
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// The position is only stored here; the first UpdateSoul call moves the object there.
    /// </summary>
    public void StartScoreItem(Vector3 pos, int state = 0)
    {

        //位置調整
        posVec = pos;
        this.gameObject.SetActive(true);
        isStart = true;


        moveState = state;
    }

    public void SetSoulColMode(int mode)
    {

        switch (mode)
        {
            case 1:
                // Mode 1 gives particles of size 1.5, mode 2 gives size 2, and every other mode
                // gives size 1.
                m_soulAniParticle.startSize = 1.5f;
                break;
            case 2:
                m_soulAniParticle.startSize = 2f;
                break;
            case 0:
            default:
                m_soulAniParticle.startSize = 1;
                break;
        }

    }


    //MUpdate
    public void UpdateSoul()
    {
        if (isPause) return;

        if (!isStart) { return; }


        // Placement happens once per use. A soul that starts in state 1 records its start here,
        // because it skips the rise that would otherwise record it.
        if (!isSetPos)
        {
            transform.position = posVec;
            isSetPos = true;
            if (moveState == 1)
            {
                startX = transform.position.x;
                startY = transform.position.y;
                moveSpeed = Random.Range(0.07f, 0.1f);
            }
        }

        //通常
        if (moveState == 0)
        {
            ProcessSpawnMotion();
        }
        //主人公へ
        else
        {
            ProcessGoHero();
        }



    }

    private void ProcessSpawnMotion()
    {
        // Speed drops by 0.06 per call. A start speed of 1.5 reaches -2.5 after 67 calls, so the
        // soul goes up, stops and falls before it heads to the hero.
        transform.Translate(Vector3.up * speed * Time.smoothDeltaTime);
        speed -= 0.06f;
        if (speed <= -2.5f)
        {
            moveState = 1;
            startX = transform.position.x;
            startY = transform.position.y;
            moveSpeed = Random.Range(0.07f, 0.1f);
        }
    }

    private void ProcessGoHero()
    {

        // The hero's position is read on every call, so the soul follows a moving hero.
        float heroDistance = util.GetHeroDistance(transform.position.x, transform.position.y);
        // The soul counts as collected at 0.9 progress, before it reaches the hero. With a step of
        // 0.1, that happens on the tenth call.
        if (moveDistance >= 0.9 || heroDistance <= 0.01f)
        {
            scoreUI.AddScore(1000, true);
            spiritGem.AddCount(1);
            InitScoreItem();
        }
        else
        {
            // The start point is fixed, and only the hero end moves, so the path bends toward
            // where the hero is now.
            posVec.x = util.GetLinear(startX, util.GetHeroPosX(), moveDistance);
            posVec.y = util.GetLinear(startY, util.GetHeroPosY(), moveDistance);
            transform.position = posVec;
            moveDistance += moveSpeed;
        }
    }



}
