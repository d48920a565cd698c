/*
 * Debug panel: StartButton spawns an enemy by move pattern through the StageGenerator looked up in
 * Start, GenerateStage collects type codes of checked toggles, and LoadStage asks the generator to
 * reload.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ToolMoverView : MonoBehaviour {

	const int ENEMY_TYPE_DOLL = 0;
	const int ENEMY_TYPE_TREE = 1;
	const int ENEMY_TYPE_GOBLIN = 2;
	const int ENEMY_TYPE_SCHEMA = 3;
	const int ENEMY_TYPE_HANNYA = 4;

	public InputField movePattern;
	public Toggle hanyaTogle;
	public Toggle treeTogle;
	public Toggle goblinTogle;
	public Toggle schemaTogle;

	StageGenerator generator;
	ArrayList enemyInfoList = new ArrayList();

	// Use this for initialization
	void Start () 
	{
		generator = GameObject.Find("StageManager").GetComponent<StageGenerator>();
	}

	// 몬스터 생성 버튼 이벤트
	public void StartButton()
	{
		// int.Parse throws on empty or non-numeric text.
		int pattern = int.Parse(movePattern.text);
		generator.SpawnEnemy(pattern);
	}

	/// <summary>
	/// The list is never cleared, so two calls with only the tree toggle on leave it holding 1, 1.
	/// </summary>
	public void GenerateStage() {

		if(hanyaTogle && hanyaTogle.isOn) {
			enemyInfoList.Add(ENEMY_TYPE_HANNYA);
		}

		if(treeTogle && treeTogle.isOn) {
			enemyInfoList.Add(ENEMY_TYPE_TREE);
		}

		if(goblinTogle && goblinTogle.isOn) {
			enemyInfoList.Add(ENEMY_TYPE_GOBLIN);
		}

		if(schemaTogle && schemaTogle.isOn) {
			enemyInfoList.Add(ENEMY_TYPE_SCHEMA);
		}

		print(hanyaTogle && hanyaTogle.isOn);
	}

	public void LoadStage() {
		generator.LoadData();
	}
}
