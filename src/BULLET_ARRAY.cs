/// <summary>
/// Bullet kinds for BulletManager.HideBullet: 0 clears the bullets and turns them into souls,
/// PATTERN clears a boss pattern's bullets without souls.
/// </summary>
public static class BULLET_ARRAY {
	public const int PATTERN = 1;
}
