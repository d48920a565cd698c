// The "bossRush" scene (scenes.md §5): the game scene's objects (GameScene.Make) plus "BossRushManager", which
// writes GAMEMODE 1 in its Awake (so GameManager, EnemyManager and the stage director take the boss rush route),
// brings the hero in, and chains the five boss fights (GameManager.StageEnd -> StartNextBossFight), swapping the
// boss backgrounds, then loads "result".
using System;
using UnityEngine;

public static class BossRushScene
{
	[Scene("bossRush")]
	static void BossRush()
	{
		GameScene.Parts parts = GameScene.Make();

		GameObject go = Build.Obj("BossRushManager", (Transform)null, typeof(BossRushManager));
		BossRushManager manager = go.GetComponent<BossRushManager>();
		manager.m_stageDirectionManager = parts.direction;
		manager.m_ingameUI = parts.ingameUI;
		manager.m_bulletManager = parts.bulletManager;
		manager.m_bgmPlayer = parts.bgm;
		manager.m_fadeOut = parts.fadeOut;
		// m_mainUI (NewMainUI) is declared but never used by BossRushManager; the game scene has none.

		// The backgrounds of bosses 0..3: the first shown, the next ones off and clear until their boss comes
		// (ChangeBackCoroutine turns one on, fades it in and destroys the old one); the last boss keeps the fourth.
		manager.m_bossBackArray = Build.Array(4, i =>
		{
			DirectionObject back = Build.At(Build.Dir("BossBack" + i, go), 0f, 0.9f, 10f);
			if (i > 0) Build.Inactive(Build.Alpha(back, 0f));
			return back;
		});
	}
}
