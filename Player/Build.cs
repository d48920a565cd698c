// Helpers for the scene builders: objects, children, prefabs (inactive templates) and inspector values.
using System;
using UnityEngine;

public static class Build
{
	// A scene object (or a child of parent) with the given components added in order.
	public static GameObject Obj(string name, Transform parent = null, params Type[] components)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		foreach (var t in components) go.AddComponent(t);
		return go;
	}

	public static GameObject Obj(string name, GameObject parent, params Type[] components)
	{
		return Obj(name, parent == null ? null : parent.transform, components);
	}

	// A template that Instantiate clones; it is not part of the scene itself.
	public static GameObject Prefab(string name, params Type[] components)
	{
		var go = Engine.NewPrefab(name);
		foreach (var t in components) go.AddComponent(t);
		return go;
	}

	// Sets an inspector field (any visibility) of a component.
	public static T Set<T>(T target, string field, object value)
	{
		Engine.Set(target, field, value);
		return target;
	}

	// A sprite object driven by DirectionObject (fades, moves).
	public static DirectionObject Dir(string name, Transform parent = null)
	{
		return Obj(name, parent, typeof(SpriteRenderer), typeof(DirectionObject)).GetComponent<DirectionObject>();
	}

	public static DirectionObject Dir(string name, GameObject parent)
	{
		return Dir(name, parent == null ? null : parent.transform);
	}

	public static T[] Array<T>(int count, Func<int, T> make)
	{
		var a = new T[count];
		for (int i = 0; i < count; i++) a[i] = make(i);
		return a;
	}

	static readonly string[] SoundNames = {
		"HeroShot1", "HeroShot2", "HeroShot3", "GetSoul1", "GetSoul2", "GetSoul3", "GetSoulMode", "ReadySoulMode",
		"Stage1BossLaughter", "HitNormal1", "HitNormal2", "HitNormal3", "Bomb", "Homing", "TalismanImpact",
		"TalismanImpact2", "TalismanImpact3", "ClickBig", "OpenDoor", "HeroDamage", "GaugeMax", "Ok", "Cancel",
		"BossEnd", "DoorMove", "DoorClose", "MenuSelect", "EngageLeaf", "StarMagicCircle", "LastExplosion",
		"HeartBeat", "MenuMove", "MenuCancel" };

	// The shared sound object of every game scene: "SFXPlayer" with its 33 sound children, and Explosion1..3.
	public static FxSoundPlayer SoundPlayer()
	{
		var sfx = Obj("SFXPlayer", (Transform)null, typeof(FxSoundPlayer));
		foreach (var n in SoundNames) Obj(n, sfx, typeof(AudioPlay));
		for (int i = 1; i <= 3; i++) Obj("Explosion" + i, (Transform)null, typeof(AudioPlay));
		return sfx.GetComponent<FxSoundPlayer>();
	}

	// Sets the starting alpha of the object's SpriteRenderer (a colour the scene holds), e.g. 0 for a
	// sprite that its script fades in.
	public static T Alpha<T>(T component, float alpha) where T : Component
	{
		var r = component.GetComponent<SpriteRenderer>();
		Color c = r.color;
		c.a = alpha;
		r.color = c;
		return component;
	}

	// Places the object at a world position.
	public static T At<T>(T component, float x, float y, float z = 0f) where T : Component
	{
		component.transform.position = new Vector3(x, y, z);
		return component;
	}

	// Makes the object start inactive (an object its script shows with SetActive(true) later).
	public static T Inactive<T>(T component) where T : Component
	{
		component.gameObject.SetActive(false);
		return component;
	}

	// A plain sprite object (SpriteRenderer only).
	public static SpriteRenderer Sprite(string name, Transform parent = null)
	{
		return Obj(name, parent, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
	}

	// "TextGenerator" with its sprite templates for 'a'..'z' and '0'..'9', found by name (ScoreInfo) or
	// set in the inspector (SaveScoreManager, SaveScoreInfoView).
	public static TextGenerator TextGenerator()
	{
		var gen = Obj("TextGenerator", (Transform)null, typeof(TextGenerator)).GetComponent<TextGenerator>();
		gen.m_alphabetObject = Array(26, i => Prefab(((char)('a' + i)).ToString(), typeof(SpriteRenderer)));
		gen.m_numberObject = Array(10, i => Prefab(((char)('0' + i)).ToString(), typeof(SpriteRenderer)));
		return gen;
	}

	// A NewNumbers display with its fourteen digit children "Num0".."Num13" (Number on a Sprite_ with its
	// renderer), as the score, soul count and result tallies use.
	public static NewNumbers Numbers(string name, Transform parent = null)
	{
		var go = Obj(name, parent, typeof(NewNumbers));
		Digits(go, 14);
		return go.GetComponent<NewNumbers>();
	}

	// The digit children "Num0".."Num<count-1>" of a number display (NewNumbers, HighScore: 14; NumberRender: 7).
	public static void Digits(GameObject display, int count)
	{
		for (int i = 0; i < count; i++) Obj("Num" + i, display, typeof(SpriteRenderer), typeof(Sprite_), typeof(Number));
	}
}
