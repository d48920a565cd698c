// The tool and test scenes (scenes.md §8), opened from the editor rather than by LoadLevel: "enemyTool" (the enemy
// editor and the wave editor over a FieldPlayer), "moverView" (the move-pattern viewer over StageGenerator) and
// "xmlTest" (Test2). Their enemies use the play objects of the stage scene (GameScene.PlayObjects).
// The uGUI controls are objects named for the --input steps: InputFields and Toggles after what they hold, Buttons
// after the public method their onClick calls. The buttons an editor makes at run time (clones of its button prefab)
// are named after their label by ButtonNames: "Enemy Doll", "Wave 0", ...
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class ToolScenes
{
	[Scene("enemyTool")]
	static void EnemyTool()
	{
		GameScene.PlayObjects(false);
		FieldPlayer field = GameScene.FieldPlayer();

		// Enemy editor: Enemies.xml, one button per enemy; Save (replace by name or add), test spawn.
		GameObject enemyObj = Top("ToolEnemyMaker", typeof(ToolEnemyMaker), typeof(ButtonNames));
		enemyObj.GetComponent<ButtonNames>().prefix = "Enemy ";
		ToolEnemyMaker enemy = enemyObj.GetComponent<ToolEnemyMaker>();
		enemy.m_inputEnemyName = Field("EnemyName", enemyObj);
		enemy.m_inputEnemyHp = Field("EnemyHp", enemyObj);
		enemy.m_inputEnemySoul = Field("EnemySoul", enemyObj);
		enemy.m_inputEnemyType = Field("EnemyType", enemyObj);
		enemy.m_inputEnemyMoveNum = Field("EnemyMove", enemyObj);
		enemy.m_inputEnemyAttackNum = Field("EnemyAttack", enemyObj);
		enemy.m_inputEnemyAttackWaitTimeNum = Field("EnemyAttackWait", enemyObj);
		enemy.m_inputEnemySize = Field("EnemySize", enemyObj);
		enemy.m_toggleClearScreen = Check("ClearScreen", enemyObj);
		enemy.buttonTest = ButtonPrefab("EnemyButton");
		enemy.m_generator = field;
		Click("SaveEnemy", enemyObj, enemy.SaveEnemy);
		Click("StartEnemyPattern", enemyObj, enemy.StartEnemyPattern);

		// Wave editor: Stage2..5Field.xml, one numbered button per wave; Save (the clicked wave), Add, replay.
		GameObject waveObj = Top("ToolFieldMaker", typeof(ToolFieldMaker), typeof(ButtonNames));
		waveObj.GetComponent<ButtonNames>().prefix = "Wave ";
		ToolFieldMaker wave = waveObj.GetComponent<ToolFieldMaker>();
		wave.m_inputName = Field("WaveEnemy", waveObj);
		wave.m_inputSpawnCount = Field("SpawnCount", waveObj);
		wave.m_inputWaitFrame = Field("WaitFrame", waveObj);
		wave.m_inputNextSpawnFrame = Field("NextSpawnFrame", waveObj);
		wave.m_inputMoveType = Field("MoveType", waveObj);
		wave.m_inputStartIndex = Field("StartIndex", waveObj);
		wave.m_toggleStopSpawn = Check("StopSpawn", waveObj);
		wave.m_toggleSameTimeSpawn = Check("SameTimeSpawn", waveObj);
		wave.m_fieldButton = ButtonPrefab("FieldButton");
		wave.m_fieldPlayer = field;
		Click("SaveField", waveObj, wave.SaveField);
		Click("AddField", waveObj, wave.AddField);
		Click("StartField", waveObj, wave.StartField);
		Click("LoadStage2", waveObj, wave.LoadStage2);
		Click("LoadStage3", waveObj, wave.LoadStage3);
		Click("LoadStage4", waveObj, wave.LoadStage4);
		Click("LoadStage5", waveObj, wave.LoadStage5);
	}

	[Scene("moverView")]
	static void MoverView()
	{
		GameScene.PlayObjects(false);
		StageGenerator generator = Top("StageManager", typeof(StageGenerator)).GetComponent<StageGenerator>();
		generator.m_enemyPrefab = GameScene.FieldMonsters();

		GameObject viewObj = Top("ToolMoverView", typeof(ToolMoverView));
		ToolMoverView view = viewObj.GetComponent<ToolMoverView>();
		view.movePattern = Field("MovePattern", viewObj);
		view.hanyaTogle = Check("HanyaToggle", viewObj);
		view.treeTogle = Check("TreeToggle", viewObj);
		view.goblinTogle = Check("GoblinToggle", viewObj);
		view.schemaTogle = Check("SchemaToggle", viewObj);
		Click("StartButton", viewObj, view.StartButton);
		Click("GenerateStage", viewObj, view.GenerateStage);
		Click("LoadStage", viewObj, view.LoadStage);
	}

	[Scene("xmlTest")]
	static void XmlTest()
	{
		Top("Test2", typeof(Test2));
	}

	static GameObject Top(string name, params Type[] components)
	{
		return Build.Obj(name, (Transform)null, components);
	}

	static InputField Field(string name, GameObject panel)
	{
		return Build.Obj(name, panel, typeof(InputField)).GetComponent<InputField>();
	}

	static Toggle Check(string name, GameObject panel)
	{
		return Build.Obj(name, panel, typeof(Toggle)).GetComponent<Toggle>();
	}

	// A scene button with its label child "Text", wired to a method as the inspector's OnClick list does.
	static void Click(string name, GameObject panel, UnityAction call)
	{
		GameObject go = Build.Obj(name, panel, typeof(Button));
		Build.Obj("Text", go, typeof(Text)).GetComponent<Text>().text = name;
		go.GetComponent<Button>().onClick.AddListener(call);
	}

	// The button an editor clones per entry: Button with its label child "Text".
	static GameObject ButtonPrefab(string name)
	{
		GameObject prefab = Build.Prefab(name, typeof(Button));
		Build.Obj("Text", prefab, typeof(Text));
		return prefab;
	}
}

// Host side, not a game script: names each button its editor made at run time (the clones of its button prefab, the
// only clones under the editor's object) after the label it shows, with a prefix ("Enemy Doll", "Wave 3"), so that
// click:NAME reaches the button a user would click by its label. Runs after the frame's Updates, so a list rebuilt
// on a click is named by the next step.
public class ButtonNames : MonoBehaviour
{
	public string prefix;

	void LateUpdate()
	{
		foreach (Transform child in transform)
			if (child.name.EndsWith("(Clone)")) child.name = prefix + child.FindChild("Text").GetComponent<Text>().text;
	}
}
