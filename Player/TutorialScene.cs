// The "tutorial" scene (scenes.md §3), reached from the character select in arcade mode (GAMEMODE 0). The code
// base holds only its puppet hero, TutoHero: it fires FakeBullets by attack type (0 off, 1 fan, 2 straight,
// 3 super fan, 4 super fan + lasers) and shows a gauge; TutorialManager steps it through them and loads gameScene.
using System;
using UnityEngine;

public static class TutorialScene
{
	[Scene("tutorial")]
	static void Tutorial()
	{
		GameObject mainCamera = Build.At(Top("Main Camera", typeof(Camera)).transform, 0f, 0.9f, -10f).gameObject;
		mainCamera.tag = "MainCamera";

		TutoHero hero = Build.At(Top("TutoHero", typeof(SpriteRenderer), typeof(TutoHero)).GetComponent<TutoHero>(), 0f, -3f);
		Transform t = hero.transform;
		// The shots: plain ones (types 1, 2) and the super ones (types 3, 4); each flies at 0.3 a frame and
		// destroys itself 0.1 s after leaving the field.
		hero.m_normalBullet = Build.Prefab("FakeBullet", typeof(SpriteRenderer), typeof(FakeBullet));
		hero.m_superBullet = Build.Prefab("FakeSuperBullet", typeof(SpriteRenderer), typeof(FakeBullet));
		// The four super-attack lasers at Kangrim's muzzles, shown only in type 4.
		float[] laserX = { -0.5f, 0.5f, -2.1f, 2.1f };
		float[] laserY = { 0.4f, 0.4f, -0.11f, -0.11f };
		hero.m_heroLaser = Build.Array(4, i =>
		{
			GameObject laser = Build.Obj("TutoLaser" + i, t, typeof(SpriteRenderer));
			laser.transform.localPosition = new Vector3(laserX[i], laserY[i], 0f);
			laser.SetActive(false);
			return laser;
		});
		// The soul gauge ring around the hero (SetGauge 0..100).
		hero.grazeProgress = Build.Obj("GrazeProgress", t, typeof(SpriteRenderer), typeof(CiclularProgress)).GetComponent<CiclularProgress>();

		// The driver: steps the attack types and the gauge, then loads gameScene (Select skips).
		Top("TutorialManager", typeof(TutorialManager)).GetComponent<TutorialManager>().m_hero = hero;
	}

	static GameObject Top(string name, params Type[] components)
	{
		return Build.Obj(name, (Transform)null, components);
	}
}
