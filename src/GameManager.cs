using UnityEngine;
using System.Collections;

/// <summary>
/// ゲーム全体を管理する.
/// </summary>
public class GameManager : MonoBehaviour 
{
    //魂回収モード用テストオブジェクト
    public GameObject testObject;
    //フェードアウト.
    public DirectionObject m_fadeOut;
    //BGMプレイヤー.
    public BGMPlayer m_bgmPlayer;

    //弾リスト.
    private BulletManager bulletManager;
    //魂回収演出用ディレクションクラス.
    private SoulCollectDirection soulCollectDirection;
    //ボスラッシュ管理クラス.
    private BossRushManager m_bossRushManager;
    //カメラ揺らす用クラス.
    private CameraShake cameraShake;
    //uiカメラ操作クラス.
    private CameraMover uiCamera;
    //プレイヤー.
    private Hero hero;

    //グレイズカウント判定用
    private const int grazeFrame = 3;
    private int grazeCount;
    private int nowGrazeFrame;

    void Awake()
    {
        // Awake runs before any Start or Update in the scene, so scripts that check LOADING_END
        // see false from their first frame.
        EnvValue.LOADING_END = false;
    }

    // Use this for initialization
    void Start() 
    {
        // Waits and wave timings across these scripts count frames and assume this 60 fps target,
        // so 120 frames is about two seconds.
        Application.targetFrameRate = 60;

        soulCollectDirection = GameObject.Find("SoulCollectMode").GetComponent<SoulCollectDirection>();
        hero = GameObject.Find("Hero").GetComponent<Hero>();

        if (PlayerPrefs.GetInt("GAMEMODE") == EnvValue.GAME_MODE_BOSSRUSH)
        {
            m_bossRushManager = GameObject.Find("BossRushManager").GetComponent<BossRushManager>();
        }

        this.bulletManager = this.GetComponent<BulletManager>();
        this.cameraShake = this.GetComponent<CameraShake>();
        this.uiCamera = this.GetComponent<CameraMover>();

        StartCoroutine(CheckLoadingCoroutine());
    }

    /// <summary>
    /// ロードチェックなどの処理を行います
    /// </summary>
    private IEnumerator CheckLoadingCoroutine()
    {
        bool isLoop = true;
        int lastWaitFrame = 0;

        while (isLoop)
        {
            yield return null;
            // Frames count only while both bullet and BGM loading report done, and the counter is
            // never reset. Loading finishes after 121 such frames.
            if (this.bulletManager.IsLoadEnd() == true && m_bgmPlayer.IsCreateBGM() == true)
            {
                lastWaitFrame++;
            }

            if (lastWaitFrame > 120)
            {
                isLoop = false;

                m_fadeOut.StartAlpha(false, 0.05f, false, 1f);
                EnvValue.LOADING_END = true;
            }
        }
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {
        //グレイズ計算
        ProcessGraze();
    }

    public void AddGraze()
    {
        // A graze counts only once nowGrazeFrame has passed 3, so a burst of grazes within a few
        // frames adds one. ProcessGraze also wraps the counter to 0 after 60, so a graze right
        // after the wrap is dropped even if none came before it.
        if (grazeFrame < nowGrazeFrame)
        {
            grazeCount++;
            nowGrazeFrame = 0;
        }
    }

    public void StartSoulCollectMode()
    {
        bulletManager.HideBullet();
        soulCollectDirection.StartSoulCollect();
    }

    /// <summary>
    /// グレイズカウントを計算します
    /// </summary>
    private void ProcessGraze()
    {
        nowGrazeFrame++;
        if (nowGrazeFrame > 60)
        {
            nowGrazeFrame = 0;
        }
    }

    /// <summary>
    /// ステージ終了時の処理
    /// </summary>
    public void StageEnd()
    {
        // In boss rush the manager exists and the stage end just chains to the next boss fight,
        // with no fade or scene load here.
        if (m_bossRushManager)
        {
            m_bossRushManager.StartNextBossFight();
            return;
        }

        bulletManager.DestroyBulletList();
        hero.SetHeroKey(true);
        hero.SetAnimation(0);
        m_fadeOut.StartAlpha(true, 0.01f, false, 1f);

        // Only stages 1 and 3 zoom the cameras during the fade.
        switch (PlayerPrefs.GetInt("STAGENUM"))
        {
            case 1:
            case 3:
                uiCamera.StartZoom(0.005f, 0f);
                cameraShake.StartZoom(0.005f, 0f);
                break;
        }

        StartCoroutine(GameEndCoroutine());
    }

    /// <summary>
    /// 敵弾を全て消します
    /// </summary>
    public void DestroyBulletList()
    {
        bulletManager.DestroyBulletList();
    }

    /// <summary>
    /// ゲーム終了時の処理を行います
    /// </summary>
    private IEnumerator GameEndCoroutine()
    {
        bool isLoop = true;

        while (isLoop)
        {
            yield return null;

            //フェードアウト終了.
            if (m_fadeOut.GetComponent<SpriteRenderer>().color.a >= 1.0f)
            {
                //グラフィックスをメモリから削除したいためシーン遷移中のオブジェクトが邪魔.
                //よって、終了時にリソース解放を行うようにしていきます.
                EnvValue.LOADING_END = false;
                // Stage 4 goes back to the title and every other stage shows the result scene.
                if (PlayerPrefs.GetInt("STAGENUM") == 4)
                {
                    isLoop = false;
                    Application.LoadLevel("title");
                }
                else
                {
                    isLoop = false;
                    Application.LoadLevel("result");
                }
            }
        }
    }
}
