/*
 * Base for stage spawners: it holds a pool of doll enemies, scene lookups and helper methods that
 * derived classes call from their own per-frame logic. InitSpawner must run before StartBossFight,
 * because it fills the manager references that StartBossFight uses. CreateEnemyList fills the pool
 * that GetEnemy cycles through. IsClearScreen polls for remaining EnemyBase objects once every 60
 * calls.
 */
using UnityEngine;
using System.Collections;

public class BaseSpawner : MonoBehaviour 
{
    protected const int ENEMY_TYPE_DOLL = 0;

    //敵プレハブ.
    public GameObject EnemyDoll;

    //敵リスト.
    private ArrayList EnemyDollList = new ArrayList();
    /// <summary>
    /// Next pool slot that GetEnemy hands out; it wraps to 0 past the end of the list.
    /// </summary>
    private int EnemyDollIndex;

    protected int spawnIndex;

    private GameObject enemyObject;
    //ステージ演出管理クラス.
    private StageDirectionManager stageDirection;
    //弾幕管理クラス
    private BulletManager bulletManager;
    //インゲームUI.
    private InGameUI ingameUI;

    /// <summary>
    /// Call counter used by IsClearScreen to space out its scene scans.
    /// </summary>
    private int checkClearScreenFrame;

    //ゲームがポーズ中かどうか
    protected bool isPause;

    /// <summary>
    /// Empty virtual hook with no behaviour here; derived spawners put their spawn sequence in an
    /// override.
    /// </summary>
    public virtual void ProcessSpanwer()
    {
    }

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

    protected void InitSpawner()
    {
        stageDirection = GameObject.Find("StageDirection").GetComponent<StageDirectionManager>();
        ingameUI = GameObject.Find("InGameUI").GetComponent<InGameUI>();
        bulletManager = GameObject.Find("GameManager").GetComponent<BulletManager>();
    }

    protected void StartBossFight()
    {
        // Bullets are hidden before the boss-fight direction begins.
        bulletManager.HideBullet();
        stageDirection.StartBossFight();
    }

    protected void CreateEnemyList(int stage)
    {
        switch (stage)
        {
            //チュートリアル.
            case 0:
                break;

            //ステージ1.
            case 1:
                // Stage 1 makes 50 inactive clones; stage 0 and any other number create none, so
                // the list stays empty.
                for (int i = 0; i < 50; i++)
                {
                    enemyObject = Instantiate(EnemyDoll, EnemyDoll.transform.position, Quaternion.identity) as GameObject;
                    enemyObject.SetActive(false);
                    EnemyDollList.Add(enemyObject);
                }
                break;
        }
    }

    //リストから敵を取得.
    private GameObject GetEnemy(int enemyType = 0)
    {
        switch (enemyType)
        {
            //人形.
            case ENEMY_TYPE_DOLL:
                enemyObject = EnemyDollList[EnemyDollIndex] as GameObject;
                EnemyDollIndex++;
                // Round robin: with 50 dolls, the 51st call returns the first doll again, even if
                // it is still active. With an empty list the ArrayList indexer throws.
                if (EnemyDollIndex >= EnemyDollList.Count)
                {
                    EnemyDollIndex = 0;
                }
                break;
        }

        return enemyObject;
    }

    /// <summary>
    /// 敵を一掃しているかどうか
    /// </summary>
    protected bool IsClearScreen()
    {
        checkClearScreenFrame++;
        // The scene scan runs only on every 60th call; the other 59 calls return false even when
        // no enemies remain.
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
}
