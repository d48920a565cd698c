/*
 * Moves a bullet sprite in a straight line from a given start, one fixed step per frame, and
 * destroys it once it leaves a fixed rectangle.
 */
using UnityEngine;
using System.Collections;

public class FakeBullet : MonoBehaviour {

	Vector3 nextPosVec;
	Vector3 posVec;
	bool isStart;
	float bulletDir;

	int waitFrame;

	public void SetHeroBulletDir(float dir, Vector3 pos)
	{
		posVec = pos;
		// The sprite is rotated by dir - 90 degrees, while the step follows dir itself at 0.3
		// units per frame; for dir = 90 the sprite is unrotated and each step is (0, 0.3).
		bulletDir = dir - 90F;
		transform.rotation = Quaternion.identity;
		transform.RotateAround(transform.position, Vector3.forward, bulletDir);
		nextPosVec.x = Mathf.Cos((bulletDir + 90F) * Mathf.PI / 180F) * 0.3F;
		nextPosVec.y = Mathf.Sin((bulletDir + 90F) * Mathf.PI / 180F) * 0.3F;
		transform.position = posVec;
		isStart = true;
		StartCoroutine(ProcessBullet());
	}
	
	IEnumerator ProcessBullet()
	{
		while( isStart )
		{
			yield return null;

			// Outside x -5.76 to 9.04 or y -4.5 to 5.21, the object is scheduled for destruction
			// 0.1 s later and keeps moving until then.
			if( transform.position.x > 9.04F ||
			   transform.position.x < -5.76F )
			{
				Destroy(gameObject, 0.1F);
				yield return null;
			}
			if( transform.position.y > 5.21F ||
			   transform.position.y < -4.5F )
			{
				Destroy(gameObject, 0.1F);
				yield return null;
			}
			posVec += nextPosVec;
			transform.position = posVec;
		}
	}
}
