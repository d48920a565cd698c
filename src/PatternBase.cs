/*
 * Shared base for enemy fire patterns: Start looks up the BulletManager, Update calls the
 * subclass's StartShoot once, on its 121st frame, and pause messages set isPause, which subclass
 * coroutines check before firing.
 */
using UnityEngine;

public class PatternBase : MonoBehaviour {

	protected BulletBase bullet;
	protected BulletManager bulletManager;
	protected bool isPause = false;
	protected bool isStart = false;
	protected int nowWaitFrame = 0;
	protected int nowWaitFrame2 = 0;
	protected int waitShoot = 0;
	protected Vector3 shootVec;

	public virtual void StartShoot()
	{
	}

	void Start () {
		bulletManager = GameObject.Find ("GameManager").GetComponent<BulletManager> ();
	}

	void Update () {

		if (waitShoot == 120) {
			StartShoot ();
		}

		waitShoot++;

	}

	void ProcessShootTrigger()
	{
	}

	void OnPauseGame()
	{
		isPause = true;
	}

	void OnResumeGame()
	{
		isPause = false;
	}

}
