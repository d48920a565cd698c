/*
 * Runs a fixed enemy wave script, but only when the saved stage number is 0 and the mode is not
 * boss rush; otherwise Start disables the component. Start creates inactive pools of four enemy
 * prefabs, and GetEnemy hands them out in rotation. Update waits for pause, global loading and
 * pool creation, steps gameState through the UI opening and intro direction, then calls
 * ProcessSpawn every frame. ProcessSpawn runs the helper for the current spawnStep. Each helper
 * advances spawnStep when it finishes and resets the shared counters nowSpawnFrame, spawnCount,
 * enemyIndex and isSetEnemyIndex through InitSpawn. All waits share nowSpawnWait.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 敵のオブジェクトリストを作って行くWaveを管理するクラス.
/// </summary>
public class EnemyManager : MonoBehaviour 
{
    //敵プレハブ.
    public GameObject zaco;
    public GameObject middelZaco;
    public GameObject middleZaco2;
    public GameObject slowBigEnemy;
    //敵リスト.
    private ArrayList zacoList = new ArrayList();
    private ArrayList middleZacoList = new ArrayList();
    private ArrayList middleZaco2List = new ArrayList();
    private ArrayList slowBigEnemyList = new ArrayList();
    //ステージ演出管理クラス.
    private StageDirectionManager stageDirection;
    //弾幕管理クラス
    private BulletManager bulletManager;
    //インゲームUI.
    private InGameUI ingameUI;
    //エネミーオブジェクト.
    private GameObject obj;
    private Zaco1 enemyZaco;
    private MiddleZaco midEnemy;
    private MiddleZaco3 midEnemy2;
    private MiddleZaco2 slowBigEnemy3;
    private int spawnFrame;
    /// <summary>
    /// Frames spent in the current spawn step. Helpers test it against their interval and bump it
    /// only while the step is unfinished.
    /// </summary>
    private int nowSpawnFrame;
    /// <summary>
    /// Index of the next entry in ProcessSpawn's script; once it passes the last case, nothing more
    /// spawns.
    /// </summary>
    private int spawnStep;
    /// <summary>
    /// Movement index for the current step, set on the step's first frame. isSetEnemyIndex stops
    /// later frames from overwriting it until InitSpawn clears the flag.
    /// </summary>
    private int enemyIndex;
    private bool isSetEnemyIndex;
    /// <summary>
    /// Spawn ticks done in the current step, compared with the step's count.
    /// </summary>
    private int spawnCount;
    private int checkClearScreenFrame;
    private Vector3 spawnPos;
    private int gameState;
    private int zacoIndex;
    private int midEnemyIndex;
    private int midEnemy2Index;
    private int slowBigEnemyIndex;
    /// <summary>
    /// Frame counter shared by the gameState waits and SpawnWait. Each resets it to 0 when it
    /// finishes, so the next wait starts from zero.
    /// </summary>
    private int nowSpawnWait;
    /// <summary>
    /// Set at the end of Start; Update does nothing until the pools exist.
    /// </summary>
    private bool m_isLoadObjectEnd;

    /// <summary>
    /// Toggled by OnPauseGame and OnResumeGame. While it is true, Update returns at once, which
    /// freezes every counter and wait.
    /// </summary>
    private bool isPause;

    /// <summary>
    /// ポーズを行います
    /// <summary>
    private void OnPauseGame()
    {
        this.isPause = true;
    }

    /// <summary>
    /// ゲームを再開します
    /// <summary>
    private void OnResumeGame()
    {
        this.isPause = false;
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()
    {
        // Any nonzero saved stage number turns this component off, so Update never runs.
        if (PlayerPrefs.GetInt("STAGENUM") != 0)
        {
            enabled = false;
            return;
        }

        if (PlayerPrefs.GetInt("GAMEMODE") == EnvValue.GAME_MODE_BOSSRUSH)
        {
            enabled = false;
            return;
        }

        spawnFrame = 30;
        spawnPos = transform.position;
        spawnPos.y = 7.0f;

        stageDirection = GameObject.Find("StageDirection").GetComponent<StageDirectionManager>();
        ingameUI = GameObject.Find("InGameUI").GetComponent<InGameUI>();
        bulletManager = GameObject.Find("GameManager").GetComponent<BulletManager>();

        //リストを作成.
        //雑魚1.
        for (int i = 0; i < 40; i++)
        {
            // 40 basic enemies, the largest pool. SpawnZaco with a second index takes two per
            // tick, so it wraps this pool within 20 ticks.
            obj = Instantiate(zaco, zaco.transform.position, Quaternion.identity) as GameObject;
            obj.SetActive(false);
            zacoList.Add(obj);
        }

        //中型の敵1
        for (int i = 0; i < 5; i++)
        {
            // Five of each larger type; a sixth request from the same pool returns the first
            // object again.
            obj = Instantiate(middelZaco, middelZaco.transform.position, Quaternion.identity) as GameObject;
            obj.SetActive(false);
            middleZacoList.Add(obj);
        }

        //中型の敵2
        for (int i = 0; i < 5; i++)
        {
            obj = Instantiate(middleZaco2, middleZaco2.transform.position, Quaternion.identity) as GameObject;
            obj.SetActive(false);
            middleZaco2List.Add(obj);
        }

        //中型の敵3
        for (int i = 0; i < 5; i++)
        {
            obj = Instantiate(slowBigEnemy, slowBigEnemy.transform.position, Quaternion.identity) as GameObject;
            obj.SetActive(false);
            slowBigEnemyList.Add(obj);
        }

        this.m_isLoadObjectEnd = true;
    }

    //リストから敵を取得.
    private GameObject GetEnemy(int enemyType = 0)
    {
        // Type 1 reads middleZacoList, 2 reads middleZaco2List, 3 reads slowBigEnemyList, and 0 or
        // any other value reads the basic pool. Each pool keeps its own index, which wraps to 0
        // after the last object, so objects are reused in order whether or not they are still
        // active.
        switch (enemyType)
        {
            case 1:
                obj = middleZacoList[midEnemyIndex] as GameObject;
                midEnemyIndex++;
                if (midEnemyIndex >= middleZacoList.Count)
                {
                    midEnemyIndex = 0;
                }
                break;

            case 2:
                obj = middleZaco2List[midEnemy2Index] as GameObject;
                midEnemy2Index++;
                if (midEnemy2Index >= middleZaco2List.Count)
                {
                    midEnemy2Index = 0;
                }
                break;

            case 3:
                obj = slowBigEnemyList[slowBigEnemyIndex] as GameObject;
                slowBigEnemyIndex++;
                if (slowBigEnemyIndex >= slowBigEnemyList.Count)
                {
                    slowBigEnemyIndex = 0;
                }
                break;

            case 0:
            default:
                obj = zacoList[zacoIndex] as GameObject;
                zacoIndex++;
                if (zacoIndex >= zacoList.Count)
                {
                    zacoIndex = 0;
                }
                break;
        }

        return obj;
    }

    /// <summary>
    /// 敵を一掃しているかどうか
    /// </summary>
    private bool IsClearScreen()
    {
        checkClearScreenFrame++;
        // Only every 60th call scans the scene, so steps 14 and 53 can advance at most once per 60
        // frames, and only if no EnemyBase is found on that call.
        if (checkClearScreenFrame % 60 == 0)
        {
            checkClearScreenFrame = 0;
            Object[] enemyList = GameObject.FindObjectsOfType(typeof(EnemyBase));
            if (enemyList.Length == 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {
        if (this.isPause == true)
        {
            return;
        }

        // Global flag from the loading flow; spawning starts only after it is set.
        if (EnvValue.LOADING_END == false)
        {
            return;
        }

        if (this.m_isLoadObjectEnd == false)
        {
            return;
        }

        //ステージ演出更新.
        if (!stageDirection)
        {
            // Unity's null test also catches a destroyed object. The reference is looked up again
            // and this frame is skipped.
            stageDirection = GameObject.Find("StageDirection").GetComponent<StageDirectionManager>();
            return;
        }

        switch (gameState)
        {
            //UI移動待ち.
            case 0:

                // State 0 is CLOSE_DOOR in InGameUI. Once it is reported, MoveBackUI(0) opens the
                // panels and the script moves on.
                if (ingameUI.GetIngameUIState() == 0)
                {
                    ingameUI.MoveBackUI(0);
                    gameState++;
                }

                break;

            //開始後余白.
            case 1:
                nowSpawnWait++;
                // Advances only when the counter reaches 81, since the test is strictly greater
                // than 80.
                if (nowSpawnWait > 80)
                {
                    gameState++;
                    nowSpawnWait = 0;
                }
                break;

            //ステージ演出.
            case 2:
                // Runs for a single frame; state 3 then waits 241 frames before spawning starts.
                stageDirection.StartDirection();
                gameState++;
                break;

            //ステージ演出開始後待ち.
            case 3:
                nowSpawnWait++;
                if (nowSpawnWait > 240)
                {
                    gameState++;
                    nowSpawnWait = 0;
                }
                break;

            case 4:
                // From here on gameState stays at 4 and spawnStep drives the script.
                ProcessSpawn();
                break;
        }
    }

    private void ProcessSpawn()
    {
        // Each case is called every frame until its helper increments spawnStep, so the order of
        // the cases is the wave order.
        switch (spawnStep)
        {
            case 0:
                SpawnMidPattern(0);
                break;

            case 1:
                SpawnMidPattern(1);
                break;

            case 2:
                SpawnLeftPattern(5);
                break;

            case 3:
                SpawnRightPattern(5);
                break;

            case 4:
                SpawnMidZaco1(0);
                break;

            case 5:
                SpawnRightPattern(10);
                break;

            case 6:
                SpawnMidZaco1(1);
                break;

            case 7:
                SpawnLeftPattern(10);
                break;

            case 8:
                // A frame value of 0 makes the mid enemy appear on the step's first call instead
                // of after 60 frames.
                SpawnMidZaco1(0, 0);
                break;

            case 9:
                SpawnMidZaco1(1);
                break;

            case 10:
                SpawnWait(120);
                break;

            case 11:
                SpawnMidPattern(1);
                break;

            case 12:
                // Two basic enemies every 30 frames, with move indices 14 and 15, ten times: 20
                // objects over 271 frames.
                SpawnZaco(14, 30, 10, 15, -1);
                break;

            case 13:
                SpawnZaco(16, 30, 10, 17, -1);
                break;

            case 14:
                // Waits until the field is empty, then starts the mid-boss direction; step 15 then
                // leaves a 421-frame gap.
                if (IsClearScreen())
                {
                    stageDirection.StartDirection(StageDirectionManager.DIRECTION_EVENT.START_MIDDLE_BOSS);
                    spawnStep++;
                }
                break;

            case 15:
                SpawnWait(420);
                break;

            case 16:
                // Type 3 with one spawn at interval 1: the enemy appears and the step ends on the
                // same call.
                SpawnMidEnemy(3, 0, 1, 1);
                break;

            case 17:
                SpawnMidPattern(0);
                break;

            case 18:
                SpawnMidPattern(1);
                break;

            case 19:
                SpawnMidEnemy(3, 1, 1, 1);
                break;

            case 20:
                SpawnWait(120);
                break;

            case 21:
                SpawnMidPattern(0);
                break;

            case 22:
                SpawnMidPattern(1);
                break;

            case 23:
                SpawnWait(60);
                break;

            case 24:
                SpawnMidEnemy(2, 2, 1, 1);
                break;

            case 25:
                SpawnZaco(14, 30, 10, 15, -1);
                break;

            case 26:
                SpawnZaco(16, 30, 10, 17, -1);
                break;

            case 27:
                SpawnMidZaco1(0, 0);
                break;

            case 28:
                SpawnMidZaco1(1);
                break;

            case 29:
                SpawnWait(120);
                break;

            case 30:
                // Interval 10 with 16 as the second index: pairs with move indices 14 and 16 every
                // 10 frames, ten times.
                SpawnZaco(14, 10, 10, 16, -1);
                break;

            case 31:
                SpawnZaco(14, 15, 10, 16, -1);
                break;

            case 32:
                SpawnMidEnemy(2, 0, 1, 1);
                break;

            case 33:
                SpawnLeftPattern(5);
                break;

            case 34:
                SpawnWait(100);
                break;

            case 35:
                SpawnMidEnemy(2, 1, 1, 1);
                break;

            case 36:
                SpawnRightPattern(5);
                break;

            case 37:
                SpawnWait(120);
                break;

            case 38:
                SpawnMidEnemy(3, 0, 1, 1);
                break;

            case 39:
                SpawnMidPattern(0);
                break;

            case 40:
                SpawnMidPattern(1);
                break;

            case 41:
                SpawnMidZaco1(0);
                break;

            case 42:
                SpawnWait(130);
                break;

            case 43:
                SpawnMidEnemy(3, 1, 1, 1);
                break;

            case 44:
                SpawnMidZaco1(1);
                break;

            case 45:
                SpawnWait(240);
                break;

            case 46:
                SpawnMidPattern(0);
                break;

            case 47:
                SpawnMidPattern(1);
                break;

            case 48:
                SpawnWait(180);
                break;

            case 49:
                SpawnMidEnemy(2, 2, 1, 1);
                break;

            case 50:
                SpawnZaco(14, 15, 10, 16, -1);
                break;

            case 51:
                SpawnZaco(14, 10, 10, 16, -1);
                break;

            case 52:
                SpawnWait(60);
                break;

            case 53:
                // Final step: after the field clears, bullets are hidden and the boss fight
                // begins; spawnStep then moves past every case.
                if (IsClearScreen())
                {
                    bulletManager.HideBullet();
                    stageDirection.StartBossFight();
                    spawnStep++;
                }
                break;
        }
    }

    private void InitSpawn()
    {
        // Resets the per-step counters. nowSpawnWait is left alone because SpawnWait clears it
        // itself.
        spawnCount = 0;
        nowSpawnFrame = 0;
        isSetEnemyIndex = false;
        enemyIndex = 0;
    }

    /// <summary>
    /// Advances after waitFrame + 1 calls: with 120, the step ends on the 121st frame.
    /// </summary>
    private void SpawnWait(int waitFrame = 60)
    {
        nowSpawnWait++;
        if (nowSpawnWait > waitFrame)
        {
            nowSpawnWait = 0;
            spawnStep++;
        }
    }

    /// <summary>
    /// Three-argument calls bind to this overload, since C# prefers the candidate that needs no
    /// default values. It spawns one enemy per tick.
    /// </summary>
    private void SpawnZaco(int zacoMoveIndex, int frame, int count)
    {
        //オブジェクトインデックスを設定.
        if (!isSetEnemyIndex)
        {
            isSetEnemyIndex = true;
            enemyIndex = zacoMoveIndex;
        }

        //雑魚1を動かす.
        if (nowSpawnFrame % frame == 0)
        {
            enemyZaco = GetEnemy(0).GetComponent<Zaco1>();
            enemyZaco.SetMoveInfo(enemyIndex);

            spawnCount++;
        }

        // frame must be positive, because % 0 throws. With frame 30 and count 3, spawns land on
        // frames 0, 30 and 60, and the step ends on that last call without counting further.
        if (spawnCount >= count)
        {
            InitSpawn();
            spawnStep++;
        }
        else
        {
            nowSpawnFrame++;
        }
    }

    /// <summary>
    /// Each tick spawns one enemy with the stored index, plus one more for each extra index that is
    /// 0 or above. All of them come from the basic pool.
    /// </summary>
    private void SpawnZaco(int zacoMoveIndex, int frame, int count, int secondIndex = -1, int thirdIndex = -1)
    {
        //オブジェクトインデックスを設定.
        if (!isSetEnemyIndex)
        {
            isSetEnemyIndex = true;
            enemyIndex = zacoMoveIndex;
        }

        //雑魚1を動かす.
        if (nowSpawnFrame % frame == 0)
        {
            enemyZaco = GetEnemy(0).GetComponent<Zaco1>();
            enemyZaco.SetMoveInfo(enemyIndex);

            //二つ目があればそれも設定.
            if (secondIndex >= 0)
            {
                enemyZaco = GetEnemy(0).GetComponent<Zaco1>();
                enemyZaco.SetMoveInfo(secondIndex);
            }

            //三つ目があればそれも設定.
            if (thirdIndex >= 0)
            {
                enemyZaco = GetEnemy(0).GetComponent<Zaco1>();
                enemyZaco.SetMoveInfo(thirdIndex);
            }

            spawnCount++;
        }

        if (spawnCount >= count)
        {
            InitSpawn();
            spawnStep++;
        }
        else
        {
            nowSpawnFrame++;
        }
    }

    //中型の敵をスポーンさせます
    private void SpawnMidEnemy(int type, int zacoMoveIndex, int frame, int count)
    {
        //オブジェクトインデックスを設定.
        if (!isSetEnemyIndex)
        {
            isSetEnemyIndex = true;
            enemyIndex = zacoMoveIndex;
        }

        //中型の敵を動かす.
        if (nowSpawnFrame % frame == 0)
        {
            // Type 2 pulls from middleZaco2List and reads MiddleZaco3; type 3 pulls from
            // slowBigEnemyList and reads MiddleZaco2. Other values pass straight to GetEnemy and
            // read MiddleZaco.
            switch (type)
            {
                case 2:
                    midEnemy2 = GetEnemy(type).GetComponent<MiddleZaco3>();
                    midEnemy2.SetMoveInfo(enemyIndex);
                    break;

                case 3:
                    slowBigEnemy3 = GetEnemy(type).GetComponent<MiddleZaco2>();
                    slowBigEnemy3.SetMoveInfo(enemyIndex);
                    break;

                case 0:
                default:
                    midEnemy = GetEnemy(type).GetComponent<MiddleZaco>();
                    midEnemy.SetMoveInfo(enemyIndex);
                    break;
            }

            spawnCount++;
        }

        if (spawnCount >= count)
        {
            InitSpawn();
            spawnStep++;
        }
        else
        {
            nowSpawnFrame++;
        }
    }

    private void SpawnMidPattern(int type = 0)
    {
        if (!isSetEnemyIndex)
        {
            // Type 0 starts at move index 4, and any positive type starts at 9.
            isSetEnemyIndex = true;
            enemyIndex = 4;
            if (type > 0)
            {
                enemyIndex = 9;
            }
        }

        //雑魚1を動かす.
        if (nowSpawnFrame % 30 == 0)
        {
            enemyZaco = GetEnemy().GetComponent<Zaco1>();
            enemyZaco.SetMoveInfo(enemyIndex);

            // Each of the five spawns takes the next move index, so type 0 uses 4 to 8 and type 1
            // uses 9 to 13.
            enemyIndex++;
            spawnCount++;
        }

        // Spawns land on frames 0, 30, 60, 90 and 120; the step ends on the fifth.
        if (spawnCount >= 5)
        {
            InitSpawn();
            spawnStep++;
        }
        else
        {
            nowSpawnFrame++;
        }
    }

    private void SpawnLeftPattern(int maxSpawnCount = 5)
    {
        //雑魚1を動かす.
        if (nowSpawnFrame % 30 == 0)
        {
            // Every enemy gets move index 0; with a count of 10, the last spawn is on frame 270.
            enemyZaco = GetEnemy().GetComponent<Zaco1>();
            enemyZaco.SetMoveInfo(0);

            spawnCount++;
        }
        if (spawnCount >= maxSpawnCount)
        {
            InitSpawn();
            spawnStep++;
        }
        else
        {
            nowSpawnFrame++;
        }
    }

    private void SpawnRightPattern(int maxSpawnCount = 5)
    {
        //雑魚1を動かす.
        if (nowSpawnFrame % 30 == 0)
        {
            enemyZaco = GetEnemy().GetComponent<Zaco1>();
            // Same timing as SpawnLeftPattern, but with move index 1.
            enemyZaco.SetMoveInfo(1);

            spawnCount++;
        }

        if (spawnCount >= maxSpawnCount)
        {
            InitSpawn();
            spawnStep++;
        }
        else
        {
            nowSpawnFrame++;
        }
    }

    private void SpawnMidZaco1(int type = 0, int frame = 60)
    {
        //中型の敵1を動かす.
        if (nowSpawnFrame == frame)
        {
            // Spawns once, when the frame count equals frame, so the default of 60 waits 60
            // frames. type goes to SetMoveInfo as the move index, and the enemy comes from
            // middleZacoList.
            midEnemy = GetEnemy(1).GetComponent<MiddleZaco>();
            midEnemy.SetMoveInfo(type);

            spawnCount++;
        }

        if (spawnCount >= 1)
        {
            InitSpawn();
            spawnStep++;
        }
        else
        {
            nowSpawnFrame++;
        }
    }

    private void SpawnSlowBigEnemy()
    {
        // Spawns at once and advances spawnStep without calling InitSpawn, so the shared counters
        // keep their values.
        slowBigEnemy3 = GetEnemy(3).GetComponent<MiddleZaco2>();
        slowBigEnemy3.SetMoveInfo(0);

        spawnStep++;
    }
}
