using UnityEngine;
using System.Collections;

/// <summary>
/// Base of the boss and enemy attack patterns. A subclass calls InitPattern() from its Start(),
/// overrides StartPattern() to start its coroutines, runs them while isStart and fires nothing
/// while isPause.
/// </summary>
public class SEPatternBase : BaseObject {

	// m_difficult の値 (PlayerPrefs "DIFFICULT")
	public static class EPatternLevel
	{
		public const int e_VeryEasy = -1;
		public const int e_Easy = 0;
		public const int e_Hard = 2;
	}

	protected SEBullet m_bullet;
	protected BulletManager bulletManager;
	protected bool isLoop = true;
	protected int m_nowFrame = 0;
	protected int m_difficult = 0;

	// 作業用
	protected int kd;
	protected Vector3 ke;
	protected Vector3 shootVec;
	protected Vector3 throwV3;

	protected void InitPattern()
	{
		bulletManager = GameObject.Find ("GameManager").GetComponent<BulletManager> ();
		m_difficult = PlayerPrefs.GetInt ("DIFFICULT");
	}

	public virtual void StartPattern()
	{
		isStart = true;
		m_nowFrame = 0;
	}

	public virtual void StopPattern()
	{
		isStart = false;
		StopAllCoroutines ();
	}
}
