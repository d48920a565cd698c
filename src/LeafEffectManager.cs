/*
 * Keeps a pool of leaf objects made from the leftEffect prefab. On request, it launches all of
 * them at once from the four screen edges toward a given point and plays a sound. Start fills the
 * pool and finds the sound player, so StartBulletPatternEffect must not run before Start.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 葉っぱを飛ばすエフェクトを管理する.
/// </summary>
public class LeafEffectManager : MonoBehaviour 
{
    public GameObject leftEffect;

    private FxSoundPlayer sfx;
    private ArrayList m_leafEffList = new ArrayList();
    private LelfMove m_leafEff;
    private Vector3 m_leafPos;
    private GameObject leafObj;
    /// <summary>
    /// Must be at least the 4 × 25 = 100 leaves that one StartBulletPatternEffect call uses, or the
    /// list indexer throws.
    /// </summary>
    private const int LEAF_COUNT_MAX = 100;
    private int m_leafIndex;

    void Start() 
    {
        //エフェクトリスト作成.
        for (int i = 0; i < LEAF_COUNT_MAX; i++)
        {
            leafObj = Instantiate(leftEffect, leftEffect.transform.position, Quaternion.identity) as GameObject;
            m_leafEff = leafObj.GetComponent<LelfMove>();
            m_leafEffList.Add(m_leafEff);
        }

		sfx = GameObject.Find("SFXPlayer").GetComponent<FxSoundPlayer>();
    }

    /// <summary>
    /// ボスの弾幕パターンのエフェクトを行います
    /// </summary>
    public void StartBulletPatternEffect(Vector3 startPos)
    {
        // Resetting to 0 makes each call reuse the same 100 leaves, restarting any that are still
        // in flight.
        m_leafIndex = 0;
        sfx.PlayFxSound(21);

        //上から.
        for (int i = 0; i < 25; i++)
        {
            var leaf = (LelfMove)m_leafEffList[m_leafIndex];
            // Each leaf gets a random start point in its edge band and a random speed between 0.01
            // and 0.03 toward startPos.
            this.m_leafPos.x = Random.Range(-7.15f, 7.58f);
            this.m_leafPos.y = Random.Range(7.19f, 8.32f);
            leaf.transform.position = m_leafPos;
            leaf.StartLeaf(startPos, Random.Range(0.01f, 0.03f));
            m_leafIndex++;

            //下から.
            leaf = (LelfMove)m_leafEffList[m_leafIndex];
            this.m_leafPos.x = Random.Range(-7.15f, 7.58f);
            this.m_leafPos.y = Random.Range(-5.19f, -5.85f);
            leaf.transform.position = m_leafPos;
            leaf.StartLeaf(startPos, Random.Range(0.01f, 0.03f));
            m_leafIndex++;

            //左から.
            leaf = (LelfMove)m_leafEffList[m_leafIndex];
            this.m_leafPos.x = Random.Range(-7.5f, -7.15f);
            this.m_leafPos.y = Random.Range(-5.32f, 7.19f);
            leaf.transform.position = m_leafPos;
            leaf.StartLeaf(startPos, Random.Range(0.01f, 0.03f));
            m_leafIndex++;

            //右から.
            leaf = (LelfMove)m_leafEffList[m_leafIndex];
            this.m_leafPos.x = Random.Range(5.68f, 6.12f);
            this.m_leafPos.y = Random.Range(-5.32f, 7.19f);
            leaf.transform.position = m_leafPos;
            leaf.StartLeaf(startPos, Random.Range(0.01f, 0.03f));
            m_leafIndex++;
        }
    }
}
