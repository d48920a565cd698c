// The "saveScore" scene (scenes.md §7): name entry for a new ranking. SaveScoreManager (name grid cursor, save,
// back to the title) and SaveScoreInfoView (rank, mode, hero, score and soul count), each with the ScoreManager
// it takes from its own object, the letter sprites and the curtain both fade out at start.
using System;
using UnityEngine;

public static class SaveScoreScene
{
	[Scene("saveScore")]
	static void SaveScore()
	{
		UIKeyController keys = Top("UIController", typeof(UIKeyController)).GetComponent<UIKeyController>();
		TextGenerator text = Build.TextGenerator();

		// The curtain over the screen: faded out on start, faded in again before the title loads.
		DirectionObject fadeOut = Build.Alpha(Build.Dir("FadeOut"), 1f);

		// The cursor over the letter grid; its scene position is the 'a' cell (grid steps 0.62 / 0.7 / 0.8).
		SpriteRenderer selecter = Build.At(Build.Sprite("Selecter"), -3.72f, -0.62f);

		SaveScoreManager manager = Top("SaveScoreManager", typeof(SaveScoreManager), typeof(ScoreManager)).GetComponent<SaveScoreManager>();
		manager.m_controller = keys;
		manager.m_textGenerator = text;
		manager.m_selecter = selecter;
		manager.m_fadeOut = fadeOut;

		// "Rank N", "in MODE", "with HERO" captions: off until SetScoreInfo shows the matching one.
		GameObject viewObj = Top("SaveScoreInfoView", typeof(SaveScoreInfoView), typeof(ScoreManager));
		SaveScoreInfoView view = viewObj.GetComponent<SaveScoreInfoView>();
		view.m_rankPic = Build.Array(10, i => Build.Inactive(Build.Sprite("rankPic" + i, viewObj.transform)));
		view.m_heroPic = Build.Array(2, i => Build.Inactive(Build.Sprite("heroPic" + i, viewObj.transform)));
		view.m_modePic = Build.Array(3, i => Build.Inactive(Build.Sprite("modePic" + i, viewObj.transform)));
		view.m_textGenerator = text;
		view.m_fadeOut = fadeOut;
	}

	static GameObject Top(string name, params Type[] components)
	{
		return Build.Obj(name, (Transform)null, components);
	}
}
