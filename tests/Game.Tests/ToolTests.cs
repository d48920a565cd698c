/*
 * Drives the enemy editor, mover view and XML test scenes through the Play harness, each test on a
 * fresh assets copy from Play.AssetsCopy so saved files never leak between tests. A test either
 * runs a comma-separated script of wait, click, type and toggle steps for a set number of frames,
 * or loads a scene, steps it and presses UI elements found by name. Results are checked three
 * ways: the lines the run printed, scene objects found by clone name, and the XML files read back
 * through the helpers below.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The editor tools and the XML test (jobs 41-45), on a temp copy of Assets. STAGENUM 1 gives the stage bullet pool
// the field enemies shoot from (with 0 the pool is the stage-0 one and their attacks throw).
public class ToolTests
{
	/// <summary>
	/// Passed to the Play constructor only by tests whose spawned enemies attack; tests that only
	/// edit files build Play without options.
	/// </summary>
	static readonly Dictionary<string, object> Stage = new Dictionary<string, object> { { "STAGENUM", 1 } };

	/// <summary>
	/// Deserializes one file under the given assets copy into T; the using block disposes the
	/// stream even when deserialization throws, and a missing or malformed file fails the test with
	/// that exception.
	/// </summary>
	static T Read<T>(string assets, string file)
	{
		using (var s = File.OpenRead(Path.Combine(assets, file))) return (T)new XmlSerializer(typeof(T)).Deserialize(s);
	}

	/// <summary>
	/// Re-reads the file on every call, so each result reflects the latest save rather than a
	/// cached list.
	/// </summary>
	static List<EnemyInfo> Enemies(string assets) { return Read<EnemyContainer>(assets, "Enemies.xml").EnemyInfos; }
	/// <summary>
	/// The stage number is joined into the file name, so stage 3 reads Stage3Field.xml.
	/// </summary>
	static List<SEFieldInfo> Waves(string assets, int stage) { return Read<SEFieldContainer>(assets, "Stage" + stage + "Field.xml").SEFieldInfos; }

	[Fact]
	public void EnemyEditorClickFillsTheFieldsAndSaveRewritesTheFile()	// job 41
	{
		string assets = Play.AssetsCopy();
		// Taken before the run because the tool prints one "object Enemy " line per enemy it
		// loaded, which must match the file's count.
		int before = Enemies(assets).Count;
		// Clicking Tree fills the fields, typing replaces only HP and the toggle flips the clear
		// flag before saving; the run lasts 60 frames.
		var play = new Play(Stage).Run("enemyTool", "wait:5,click:Enemy Tree,type:EnemyHp:99,toggle:ClearScreen,click:SaveEnemy,wait:5", 60, assets: assets);
		Assert.False(play.Has("exception"));
		Assert.Equal(before, play.Lines.Count(l => l.StartsWith("object Enemy ")));
		EnemyInfo tree = Enemies(assets).Single(e => e.EnemyName == "Tree");
		// the click filled the other fields with the saved values, so only HP and the clear flag changed
		Assert.Equal(new object[] { 1, 3, 3, 120, 99, 2, 1f, true },
			new object[] { tree.EnemyType, tree.MovePattern, tree.AttackPattern, tree.WaitAttackFrame, tree.EnemyHP, tree.EnemySoul, tree.enemySize, tree.isClearScreen });
		string text = File.ReadAllText(Path.Combine(assets, "Enemies.xml"));
		// TrimStart drops a UTF-8 byte order mark if the writer emitted one, so the header check
		// holds either way.
		Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", text.TrimStart('\uFEFF'));
	}

	[Fact]
	public void EnemyTestSpawnsTheTypedEnemyThroughTheFieldPlayer()	// job 41, "test"
	{
		// Step(3) lets the scene finish start-up before its fields are found and filled directly.
		var play = new Play(Stage).Load("enemyTool", assets: Play.AssetsCopy()).Step(3);
		foreach (var f in new[] { "EnemyName:X", "EnemyType:1", "EnemyMove:3", "EnemyAttack:4", "EnemyAttackWait:30", "EnemyHp:77", "EnemySoul:5", "EnemySize:1.5" })
			Play.Find<InputField>(f.Split(':')[0]).text = f.Split(':')[1];
		Play.Find<Toggle>("ClearScreen").isOn = true;
		Play.Find<Button>("StartEnemyPattern").onClick.Invoke();
		// 40 frames let the spawned enemy appear and move before its state and position are read.
		play.Step(40);
		GameObject tree = GameObject.Find("MonTree(Clone)");
		EnemyBase enemy = tree.GetComponent<EnemyBase>();
		Assert.Equal(77f, enemy.hp);
		Assert.Equal(5, enemy.soulCount);
		// Engine.Get reads the named field because m_isClearBullet has no public accessor here.
		Assert.Equal(true, Engine.Get(enemy, "m_isClearBullet"));
		Assert.Equal(1.5f, tree.transform.localScale.x);
		Assert.Equal(-3.69f, tree.transform.position.x, 2);	// move 3: straight down at x -3.69
		Assert.NotNull(tree.GetComponent<SEAttackCircle4Way>());
		Assert.Equal(30, Engine.Get(tree.GetComponent<SEEnemyAttack>(), "m_waitFrame"));
		Assert.DoesNotContain(play.Lines, l => l.Contains("exception"));
	}

	[Fact]
	public void SaveReplacesByNameAndAddsANewNameAtTheEnd()
	{
		string assets = Play.AssetsCopy();
		List<EnemyInfo> before = Enemies(assets);
		const string typed = "type:EnemyType:4,type:EnemyMove:2,type:EnemyAttack:5,type:EnemyAttackWait:10,type:EnemyHp:300,type:EnemySoul:7,type:EnemySize:2";
		// The first save reuses the existing name Goblin, so it replaces that entry in place; the
		// second uses a new name and is appended.
		new Play().Run("enemyTool", "wait:2,type:EnemyName:Goblin," + typed + ",click:SaveEnemy,type:EnemyName:Brand New,click:SaveEnemy,wait:2", 30, assets: assets);
		List<EnemyInfo> after = Enemies(assets);
		Assert.Equal(before.Count + 1, after.Count);
		Assert.Equal(before.Select(e => e.EnemyName).Concat(new[] { "Brand New" }), after.Select(e => e.EnemyName));
		// after[2] is Goblin's slot; the appended entry carries the same values because the fields
		// are not cleared between the two saves.
		foreach (EnemyInfo e in new[] { after[2], after.Last() })
			Assert.Equal(new object[] { 4, 2, 5, 10, 300, 7, 2f, false },
				new object[] { e.EnemyType, e.MovePattern, e.AttackPattern, e.WaitAttackFrame, e.EnemyHP, e.EnemySoul, e.enemySize, e.isClearScreen });
		// the others are read back unchanged
		for (int i = 0; i < before.Count; i++)
			if (i != 2) Assert.Equal(Describe(before[i]), Describe(after[i]));
	}

	/// <summary>
	/// Index is included, so a reorder of entries shows up as a mismatch as well as a changed
	/// value.
	/// </summary>
	static string Describe(EnemyInfo e)
	{
		return string.Join(",", e.Index, e.EnemyName, e.EnemyType, e.MovePattern, e.AttackPattern, e.WaitAttackFrame, e.EnemyHP, e.EnemySoul, e.enemySize, e.isClearScreen);
	}

	[Fact]
	public void WaveEditorEditsTheClickedWaveAndAppendsAnAddedOne()	// job 42
	{
		string assets = Play.AssetsCopy();
		int before = Waves(assets, 3).Count;
		// Wave 1 is edited and saved, then the same fields, partly retyped, are added as a new
		// wave.
		var play = new Play().Run("enemyTool", "wait:2,click:LoadStage3,click:Wave 1,type:SpawnCount:5,toggle:StopSpawn,click:SaveField,"
			+ "type:WaveEnemy:Tree,type:SpawnCount:2,type:MoveType:3,click:AddField,wait:2", 30, assets: assets);
		List<SEFieldInfo> waves = Waves(assets, 3);
		Assert.Equal(before + 1, waves.Count);
		Assert.Equal(before + 1, play.Lines.Count(l => l.StartsWith("object Wave ")));
		Assert.Equal("S3Goblin 5 True", waves[1].EnemyName + " " + waves[1].SpawnCount + " " + waves[1].IsStopSpawn);
		SEFieldInfo added = waves.Last();
		// the fields still hold wave 1's other values (wait 40 frames, next wave after 60, stop flag on)
		Assert.Equal("Tree 2 3 True", added.EnemyName + " " + added.SpawnCount + " " + added.MoveType + " " + added.IsStopSpawn);
		Assert.Equal(waves[1].WaitFrame, added.WaitFrame);
	}

	// A wave picked in one stage is no pick in the next one loaded: save then writes nothing over its waves.
	[Fact]
	public void SaveAfterLoadingAnotherStageLeavesItsWaves()
	{
		string assets = Play.AssetsCopy();
		string stage3 = File.ReadAllText(Path.Combine(assets, "Stage3Field.xml"));
		// Wave 1 is picked while stage 2 is loaded, then stage 3 is loaded before saving.
		var play = new Play().Run("enemyTool", "wait:2,click:LoadStage2,click:Wave 1,click:LoadStage3,click:SaveField,wait:2", 30, assets: assets);
		Assert.False(play.Has("exception"));
		// Equal text shows the save did not rewrite stage 3's file at all.
		Assert.Equal(stage3, File.ReadAllText(Path.Combine(assets, "Stage3Field.xml")));
	}

	[Fact]
	public void StartReplaysTheSavedWavesFromTheTypedIndex()	// jobs 42-43
	{
		string assets = Play.AssetsCopy();
		// Wave 0 of stage 2 is changed to two Hannya with a 10-frame wait, saved, then replayed
		// from index 0.
		var play = new Play(Stage).Run("enemyTool", "wait:2,click:LoadStage2,click:Wave 0,type:WaveEnemy:Hannya,type:SpawnCount:2,type:WaitFrame:10,click:SaveField,"
			+ "type:StartIndex:0,click:StartField,wait:30", 40, assets: assets);
		// Two Hannya and no MonRedDoll show the replay used the saved edit, not the old wave.
		Assert.Equal(2, play.Count("MonHanya(Clone)"));
		Assert.Equal(0, play.Count("MonRedDoll(Clone)"));
		Assert.False(play.Has("exception"));
		// from the last wave on, only its enemies come
		var last = new Play(Stage).Run("enemyTool", "wait:2,type:StartIndex:" + (Waves(assets, 3).Count - 1) + ",click:LoadStage3,click:StartField,wait:150", 160, assets: assets);
		Assert.Equal(3, last.Count("MonGoblin(Clone)"));
		Assert.Equal(0, last.Count("MonLight(Clone)"));
	}

	[Fact]
	public void MoverViewSpawnsTheTypedPatternAndLoadsStageXml()	// job 44
	{
		var play = new Play().Load("moverView", assets: Play.AssetsCopy()).Step(2);
		Play.Find<InputField>("MovePattern").text = "4";
		Play.Find<Button>("StartButton").onClick.Invoke();
		// onClick.Invoke runs synchronously, so the pattern 4 enemy already sits at its start
		// position without stepping a frame.
		Assert.Equal(new Vector3(-4.17f, 7.72f, 0f), GameObject.Find("MonRedDoll(Clone)").transform.position);
		Play.Find<Toggle>("HanyaToggle").isOn = true;
		Play.Find<Button>("GenerateStage").onClick.Invoke();
		// GenerateStage prints a line ending with the Hannya toggle's state, True here.
		Assert.EndsWith(" True", play.Lines.Last());
		Play.Find<Button>("LoadStage").onClick.Invoke();	// stage.xml: doll 14, tree 16, hannya 4, 60 frames apart
		// 125 frames span two 60-frame gaps, enough for the tree and hannya to have spawned.
		play.Step(125);
		Assert.NotNull(GameObject.Find("MonTree(Clone)"));
		Assert.NotNull(GameObject.Find("MonHanya(Clone)"));
		Assert.DoesNotContain(play.Lines, l => l.Contains("exception"));
	}

	[Fact]
	public void XmlTestPrintsStageXmlOnItsSixtyFirstFrame()	// job 45
	{
		var play = new Play().Run("xmlTest", "", 100, assets: Play.AssetsCopy());
		// Skip(1) drops the first frame-61 line, the file path checked below; Substring(3) strips
		// the "61 " prefix.
		Assert.Equal(new[] { "bb", "cc", "0", "0", "14", "1", "1", "16", "2", "4", "4" },
			play.Lines.Where(l => l.StartsWith("61 ")).Skip(1).Select(l => l.Substring(3)));
		Assert.EndsWith("\\stage.xml", play.Lines.First(l => l.StartsWith("61 ")));
		// No "60 " line proves nothing is printed a frame early.
		Assert.DoesNotContain(play.Lines, l => l.StartsWith("60 "));
	}

	[Fact]
	public void ANonNumberInANumberBoxThrowsAndSavesNothing()
	{
		string assets = Play.AssetsCopy();
		string file = File.ReadAllText(Path.Combine(assets, "Enemies.xml"));
		new Play().Load("enemyTool", assets: assets).Step(2);
		Play.Find<Button>("Enemy Tree").onClick.Invoke();
		Play.Find<InputField>("EnemyHp").text = "abc";
		// Parsing "abc" throws FormatException out of the click handler, as does the empty string
		// after it; the file comparison then shows neither attempt wrote anything.
		Assert.Throws<FormatException>(() => Play.Find<Button>("SaveEnemy").onClick.Invoke());
		Play.Find<InputField>("EnemyHp").text = "";
		Assert.Throws<FormatException>(() => Play.Find<Button>("SaveEnemy").onClick.Invoke());
		Assert.Equal(file, File.ReadAllText(Path.Combine(assets, "Enemies.xml")));
		Play.Find<InputField>("SpawnCount").text = "x";
		Play.Find<Button>("LoadStage2").onClick.Invoke();
		// An unparsable SpawnCount makes AddField throw too, once a stage's waves are loaded.
		Assert.Throws<FormatException>(() => Play.Find<Button>("AddField").onClick.Invoke());
	}
}
