using UnityEngine;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

/// <summary>
/// 이동 패턴 확인용 툴 (ToolMoverView, "StageManager" 오브젝트).
/// SpawnEnemy는 팔랑돌 하나를 지정한 이동 패턴으로 움직이고, LoadData는 stage.xml의 적을 순서대로 내보낸다.
/// </summary>
public class StageGenerator : MonoBehaviour
{
	//적 타입(EnvValue.ENEMY_TYPE_*) 순서의 적 프리팹 (SEEnemyMove, EnemyBase 필요)
	public GameObject[] m_enemyPrefab;

	const int SPAWN_WAIT_FRAME = 60;	//stage.xml 적 사이의 출현 간격

	EnemyContainer m_stageContainer;

	/// <summary>
	/// 팔랑돌을 하나 만들어 이동 패턴을 확인한다.
	/// </summary>
	public void SpawnEnemy(int movePattern)
	{
		CreateEnemy(EnvValue.ENEMY_TYPE_DOLL, movePattern);
	}

	/// <summary>
	/// stage.xml(EnemyContainer)을 읽고 적을 순서대로 출현시킨다.
	/// </summary>
	public void LoadData()
	{
		XmlSerializer serializer = new XmlSerializer(typeof(EnemyContainer));
		FileStream stream = new FileStream(Application.dataPath + "\\stage.xml", FileMode.Open);
		XmlTextReader reader = new XmlTextReader(stream);
		reader.XmlResolver = null;
		m_stageContainer = serializer.Deserialize(reader) as EnemyContainer;
		reader.Close();
		stream.Close();

		StartCoroutine(SpawnStage());
	}

	IEnumerator SpawnStage()
	{
		for (int i = 0; i < m_stageContainer.EnemyInfos.Count; i++)
		{
			EnemyInfo info = m_stageContainer.EnemyInfos[i];
			CreateEnemy(info.EnemyType, info.MovePattern);
			for (int frame = 0; frame < SPAWN_WAIT_FRAME; frame++)
			{
				yield return null;
			}
		}
	}

	GameObject CreateEnemy(int enemyType, int movePattern)
	{
		//없는 타입은 팔랑돌
		if (enemyType < 0 || enemyType >= m_enemyPrefab.Length || m_enemyPrefab[enemyType] == null)
		{
			enemyType = EnvValue.ENEMY_TYPE_DOLL;
		}
		GameObject enemy = Instantiate(m_enemyPrefab[enemyType], m_enemyPrefab[enemyType].transform.position, Quaternion.identity) as GameObject;
		enemy.GetComponent<SEEnemyMove>().SetMovePattern(movePattern);
		enemy.SetActive(true);
		return enemy;
	}
}
