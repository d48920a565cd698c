// The "result" scene (scenes.md §6): after a stage (GameManager), the last boss rush boss (BossRushManager) or
// the credits / a game over (CreditManager, the pause menu's exit). ResultManager tallies souls, lives and the
// total score, then either shows ResultReward (life or bomb, then the next stage) or the game over picture (then
// title or name entry). Art is blank: every picture starts at the alpha its script fades it from.
using System;
using UnityEngine;

public static class ResultScene
{
	[Scene("result")]
	static void Result()
	{
		// ResultManager.Start calls ResultReward.ShowBack, whose coroutine paints the stage back that
		// ResultReward.Start picks; so ResultReward is created first and starts first.
		ResultReward reward = Reward();

		Build.SoundPlayer();
		GameObject mainCamera = Build.At(Top("Main Camera", typeof(Camera)).transform, 0f, 0.9f, -10f).gameObject;
		mainCamera.tag = "MainCamera";

		// The result tally: ResultManager with the ranking (ScoreManager) and the screen shake (CameraShake,
		// on Camera.main) it takes from its own object.
		GameObject go = Top("ResultManager", typeof(ResultManager), typeof(ScoreManager), typeof(CameraShake));
		ResultManager manager = go.GetComponent<ResultManager>();
		Transform t = go.transform;
		manager.m_blackBack = Hidden("blackBack", t);
		manager.m_textResult = Build.At(Hidden("textResult", t), 0f, 5.2f);
		manager.m_picKangrim = Build.At(Hidden("picKangrim", t), -5.5f, 0f);
		manager.m_picGirl = Build.At(Hidden("picGirl", t), -5.5f, 0f);
		manager.m_line = Build.At(Hidden("line", t), 1.5f, -1.5f);
		manager.m_testTotal = Build.At(Hidden("textTotal", t), -1f, -2.5f);
		manager.m_gameOverPic = Build.At(Hidden("gameOverPic", t), 0f, 1f);
		// The difficulty captions easy / normal / hard (DIFFICULT -1 / 0 / 1).
		manager.m_difficultScorePic = Build.Array(3, i => Build.At(Hidden("difficultPic" + i, t), -1f, -0.5f));

		// The soul icon and the numbers, shown one after another.
		manager.m_soul = Build.Inactive(Build.At(Build.Sprite("soul", t), -1f, 3.5f)).gameObject;
		manager.m_soulScore = Build.Inactive(Build.At(Build.Numbers("soulScore", t), 1f, 3.5f));
		manager.m_difficultScore = Build.Inactive(Build.At(Build.Numbers("difficultScore", t), 1f, -0.5f));
		manager.m_totalScore = Build.Inactive(Build.At(Build.Numbers("totalScore", t), 1f, -2.5f));

		// The life tally: one icon per remaining life and the souls × lives number.
		GameObject lifeObj = Top("ResultLife", typeof(ResultLife));
		for (int i = 0; i < 6; i++) Build.Inactive(Build.At(Build.Sprite("UILife" + i, lifeObj.transform), -1f + i * 0.5f, 1.5f));
		lifeObj.GetComponent<ResultLife>().m_lifeScore = Build.Inactive(Build.At(Build.Numbers("lifeScore", lifeObj.transform), 2.5f, 1.5f));
		manager.m_resultLife = lifeObj.GetComponent<ResultLife>();

		// Eleven clouds fading in one by one (ResultCloud holds their places).
		GameObject cloudObj = Top("ResultCloud", typeof(ResultCloud));
		for (int i = 0; i < 11; i++) Hidden("Cloud" + i, cloudObj.transform);
		manager.m_resultCloud = cloudObj.GetComponent<ResultCloud>();

		manager.m_resultReward = reward;
		// The black cover of the game over route (fades in twice before the scene changes).
		manager.m_fadeOut = Hidden("FadeOut", null);
		manager.m_bgm = Top("ResultBGM", typeof(BgmSoundPlayer)).GetComponent<BgmSoundPlayer>();
	}

	// The reward choice: the stage's back "StageBack<STAGENUM>" (STAGENUM 0..4), the captions, the bomb and life
	// icons, the two selection marks, the menu keys, and the black cover that ends the scene.
	static ResultReward Reward()
	{
		GameObject go = Top("ResultReward", typeof(ResultReward));
		ResultReward reward = go.GetComponent<ResultReward>();
		Transform t = go.transform;
		for (int i = 0; i <= 4; i++) Build.Alpha(Build.Sprite("StageBack" + i, t), 0f);
		reward.m_textReward = Build.At(Hidden("textReward", t), 0f, 4f);
		reward.m_textOr = Build.At(Hidden("textOr", t), 0f, 1f);
		reward.m_textSoulAttack = Build.At(Hidden("textSoulAttack", t), -3f, 1f);
		reward.m_textLife = Build.At(Hidden("textLife", t), 3f, 1f);
		reward.m_uiBomb = Build.Inactive(Build.At(Build.Sprite("uiBomb", t), -3f, -0.5f)).gameObject;
		reward.m_uiLife = Build.Inactive(Build.At(Build.Sprite("uiLife", t), 3f, -0.5f)).gameObject;
		reward.m_selectSoulAttack = Build.At(Hidden("selectSoulAttack", t), -3f, 1f);
		reward.m_selectLife = Build.At(Hidden("selectLife", t), 3f, 1f);
		reward.m_blackBack = Hidden("rewardBlackBack", t);
		reward.m_control = Top("UIController", typeof(UIKeyController)).GetComponent<UIKeyController>();
		return reward;
	}

	static DirectionObject Hidden(string name, Transform parent)
	{
		return Build.Alpha(Build.Dir(name, parent), 0f);
	}

	static GameObject Top(string name, params Type[] components)
	{
		return Build.Obj(name, (Transform)null, components);
	}
}
