/*
 * Shortcut that always plays the type 1 explosion (1.5x scale) with its sound.
 */
using UnityEngine;

/// <summary>
/// 中型の敵の爆発.
/// </summary>
public class MiddelExplosion : Explosion
{
	public void StartExplosion(Vector3 pos)
	{
		StartExplosion(pos, 1, true);
	}
}
