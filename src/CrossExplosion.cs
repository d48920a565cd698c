using UnityEngine;

/// <summary>
/// 大きい敵（MiddleZaco2, MiddleZaco3）の十字の爆発.
/// </summary>
public class CrossExplosion : Explosion
{
	public void StartExplosion(Vector3 pos)
	{
		StartExplosion(pos, 2, true);
	}
}
