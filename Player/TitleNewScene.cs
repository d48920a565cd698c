// The "titleNew" scene (scenes.md §2): the second title flow. TitleManagerNew runs the intro (logo, doors, title,
// menu entries, cursor), TitleControl reads the menu keys (start / option / exit, then character select: confirm or
// cancel), CameraShake moves the camera, TitleHero rises and fires its fake volley, CloudUI slides the clouds in.
// Every object below is one the scripts find by name (TitleManagerNew.Start). Art is blank: sprites carry only the
// alpha the scripts fade from and the positions they move from.
using System;
using UnityEngine;

public static class TitleNewScene
{
	[Scene("titleNew")]
	static void TitleNew()
	{
		// The camera CameraShake moves (Camera.main); (0, 1, -10) is where the return to the menu puts it back.
		Build.At(Top("Main Camera", typeof(Camera)).transform, 0f, 1f, -10f).gameObject.tag = "MainCamera";
		Build.SoundPlayer();

		// The two sliding doors, closed (CloseBackUI: left -5.7, right 5.9).
		Build.At(Build.Dir("leftBack"), -5.7f, 1.02f);
		Build.At(Build.Dir("rightBack"), 5.9f, 1.02f);

		// Intro: the logo fades in and out, then the title; the three entries slide 0.5 right as they fade in;
		// the cursor sits at the first entry's spot (SetCursorPosMain).
		Hidden("logo", 0f, 1f);
		Hidden("title", 0f, 2.2f);
		Hidden("startGame", -0.95f, -0.16f);
		Hidden("option", -0.5f, -1.23f);
		Hidden("exit", -0.38f, -2.15f);
		Hidden("Cursor", -1.45f, -0.16f);

		// Character select: its caption and the reaper fade in; the two heroes stand where the cursor and the
		// camera go for each (SetCursorPosChar), switched off when the menu comes back.
		Hidden("SelectCharacter", 0f, 3.2f);
		Hidden("GrimReaper", 4.5f, 0.5f);
		Hero("PlayerGirl", -1.22f, 0.23f);
		Hero("PlayerKangrim", 1.34f, 1.51f);

		// The clouds wait off screen until SetCloudPos(1) slides them to the menu layout.
		GameObject cloud = Top("UICloud", typeof(CloudUI));
		Build.At(Build.Dir("lefttop", cloud), -12f, 8f);
		Build.At(Build.Dir("righttop", cloud), 12f, 8f);
		Build.At(Build.Dir("rightbottom", cloud), 12f, -6f);
		Build.At(Build.Dir("leftbottom", cloud), -12f, -6f);
		Build.At(Build.Dir("bottomCloud", cloud), 0f, -8f);

		// The hero below the field (the lobby spot, y -7.42): it rises to -1.37 at character select and fires
		// seven fake bullets every third frame.
		TitleHero hero = Build.At(Top("TitleHero", typeof(SpriteRenderer), typeof(TitleHero)).GetComponent<TitleHero>(), 0f, -7.42f);
		hero.fakeBullet = Build.Prefab("FakeBullet", typeof(SpriteRenderer), typeof(FakeBullet));

		// The controller: TitleManagerNew, TitleControl and CameraShake on one object, the lobby BGM its child.
		GameObject manager = Top("TitleManagerNew", typeof(TitleManagerNew), typeof(TitleControl), typeof(CameraShake));
		Build.Obj("LobbyBGM", manager, typeof(BgmSoundPlayer));
	}

	// A picture of a hero (Spine animation, moved and faded by DirectionObject).
	static void Hero(string name, float x, float y)
	{
		Build.At(Top(name, typeof(SpriteRenderer), typeof(DirectionObject), typeof(Spine.Unity.SkeletonAnimation)).transform, x, y);
	}

	// A sprite its script fades in from alpha 0.
	static DirectionObject Hidden(string name, float x, float y)
	{
		return Build.At(Build.Alpha(Build.Dir(name), 0f), x, y);
	}

	static GameObject Top(string name, params Type[] components)
	{
		return Build.Obj(name, (Transform)null, components);
	}
}
