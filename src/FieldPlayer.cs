using UnityEngine;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// 스테이지2 이후 맵 데이터에 의거해서 움직이는 적을 소환시켜주는 클래스
/// </summary>
public class FieldPlayer : BaseObject
{
	/// <summary>
	/// All pooled enemies are created with m_monRedDoll's position, whatever their prefab.
	/// </summary>
	public GameObject m_monSchema;			
	public GameObject m_monTree;
	public GameObject m_monGoblin;
	public GameObject m_monRedDoll;
	public GameObject m_monHanya;
	public GameObject m_monGhost;
	public GameObject m_monLight;

	ArrayList m_enemyDollList = new ArrayList();		//팔랑돌 빌보드
	ArrayList m_enemyTreeList = new ArrayList();		//요괴나무 빌보드
	ArrayList m_enemyGoblinList = new ArrayList();		//도깨비 빌보드
	ArrayList m_enemySchemaList = new ArrayList();		//스키마 빌보드
	ArrayList m_enemyHanyaList = new ArrayList();		//대팔랑돌 빌보드
	ArrayList m_enemyGhostList = new ArrayList();		//로리귀신 빌보드
	ArrayList m_enemyLightList = new ArrayList();		//도깨비 불 빌보드

	int m_enemyDollIndex = 0;		//팔랑돌 인덱스
	int m_enemyTreeIndex = 0;		//요괴나무 인덱스
	int m_enemyGoblinIndex = 0;		//도깨비 인덱스	
	int m_enemySchemaIndex = 0;		//스키마 인덱스	
	int m_enemyHanyaIndex = 0;		//하냐 인덱스
	int m_enemyGhostIndex = 0;		//로리귀신 인덱스
	int m_enemyLightIndex = 0;      //도깨비불 인덱스
	
	GameObject m_enemyObject;	
	
	SEFieldContainer m_fieldContainer;			//맵 데이터 리스트 컨테이너
	EnemyContainer m_enemyContainer;			//적들 데이터 리스트 컨테이너
	SEFieldInfo m_fieldInfo;					//각각의 적 데이터 컨테이너
	private SEFieldInfo m_sameTimeFieldInfo;	//적 데이터 컨테이너
	//몬스터 이름에 맞춰 데이터 컨테이너를 빠르게 접근할수 있도록하는 맵
	Dictionary<string,EnemyInfo> m_enemyMap;
	
	bool m_isStartSpawn = false;	//출현 스타트 플래그
	bool m_isSpawnEnd = false;		//출현 끝 플래그
	bool m_isStopSpawn = false;		//적 출현 중지 플래그
	bool m_isSameTimeSpawn = false;	//동시 출현 플래그
	
	int m_nowSpawnIndex = 0;		//현재 스폰중인 인덱스	
	int m_nowWaitSpawnFrame = 0;	//현재 스폰대기 프레임	
	int m_nowNextSpawnFrame = 0;	//현재 스폰 끝에서 다음 스폰까지 대기시간
	int m_nowSpawnEnemyCount = 0;	//현재 스폰중인 적	
	int m_startIndex = 0;

	bool m_isLoadEnd = false;
	
	//진행중인 스테이지 번호
	int m_stageNum = EnvValue.STAGE_2;
	
	
	void Start () 
	{
		m_enemyMap = new Dictionary<string, EnemyInfo>();
		// StartCoroutine runs LoadData up to its first yield at once, so loading is done and
		// IsLoadEnd is true by the end of Start.
		StartCoroutine(LoadData());
	}
	
	IEnumerator LoadData()
	{
		//적 데이터 컨테이너를 로드하여 빠른 인식 Map을 만든다.
		EnemyDataMapping();
		//맵데이터파일(xml) 로드
		LoadFieldData();
		//객체 생성
		GenerateEnemy();
		m_isLoadEnd = true;
		yield return null;
	}
	
	public bool IsLoadEnd()
	{
		return m_isLoadEnd;
	}

	/// <summary>
	/// 필드를 다시 초기화하고 적을 소환시켜준다.
	/// 스테이지 번호 , 초기 소환 필드 번호
	/// </summary>
	/// <param name="playStageNum">Play stage number.</param>
	/// <param name="startIndex">Start index.</param>
	public void RestartField(int playStageNum = EnvValue.STAGE_2,int startIndex = 0)
	{
		m_stageNum = playStageNum;
		m_isStartSpawn 		= false;
		m_isSpawnEnd 		= false;

		// This is set before LoadFieldData, which loads SEFieldInfos[startIndex] as the first
		// entry.
		m_nowSpawnIndex 	= startIndex;	
		m_nowWaitSpawnFrame = 0;	
		m_nowNextSpawnFrame = 0;	
		m_nowSpawnEnemyCount = 0;	

		// Both XML files are read from disk again on every restart. The pools are not re-created.
		EnemyDataMapping();
		LoadFieldData();
		// A first entry flagged for same-time spawn starts its partner here, as ProcessSpawn does for later ones.
		if( m_fieldInfo.IsSameTimeSpawn == true )
			StartCoroutine(SameTimeSpawn(m_fieldContainer.SEFieldInfos[m_nowSpawnIndex+1]));
		StartFieldEnemySpawn();
	}
	
	/// <summary>
	/// Starts the field enemy spawn.
	/// 적 소환 시작
	/// </summary>
	public void StartFieldEnemySpawn()
	{
		m_isStartSpawn = true;
	}
	
	public bool IsEndSpawn()
	{
		return m_isSpawnEnd;
	}
	
	void Update () 
	{
		if(m_isStartSpawn == false) 	return;
		if( isPause == true ) 			return;
		ProcessSpawn();
	}

	/// <summary>
	/// Processs the spawn.
	/// 소환 정리 과정
	/// </summary>
	private void ProcessSpawn()
	{
		//적 소환 중지 상태일때 적이 다 사라진 경우 소환 중지를 푼다.
		if( m_isStopSpawn == true ) 
		{
			if(m_enemyObject != null)
			{
				if( m_enemyObject.active == false  )
				{
					m_isStopSpawn = false;
				}
			}
			else
			{
				m_isStopSpawn = false;
			}
		}
		
		//스폰컨테이너 적정보가 NULL일 경우 다시 로드
		//만약 값이 없다면 소환 종료 
		if( m_fieldInfo == null )
		{
			// The frame that fetches an entry spawns nothing, and the end of the list ends
			// spawning.
			if( m_nowSpawnIndex >= m_fieldContainer.SEFieldInfos.Count )
			{
				m_isStartSpawn = false;
				m_isSpawnEnd = true;
				return;
			}
			m_fieldInfo = m_fieldContainer.SEFieldInfos[m_nowSpawnIndex];
		}
		else
		{
			//스폰컨테이너 정보 카운트와 필드정보의 카운드를 비교해서 찾는다.
			if( m_nowSpawnEnemyCount < m_fieldInfo.SpawnCount )
			{
				//스폰대기 카운트가 필드에 명시된 시간보다 크거나 같을경우 적 소환실행
				if( m_nowWaitSpawnFrame >= m_fieldInfo.WaitFrame )
				{	
					// Every EnemyName in the layout must exist in Enemies.xml, or the indexer
					// throws KeyNotFoundException.
					EnemyInfo enemyInfo = m_enemyMap[m_fieldInfo.EnemyName];
					//적객체 
					m_enemyObject = GetEnemy(enemyInfo.EnemyType);
					//적 무빙패턴 설정
					m_enemyObject.GetComponent<SEEnemyMove>().SetMovePattern(m_fieldContainer.SEFieldInfos[m_nowSpawnIndex].MoveType);
					//적 공격패턴 설정
					m_enemyObject.GetComponent<SEEnemyAttack>().SetAttackPattern(enemyInfo.AttackPattern,enemyInfo.WaitAttackFrame); 
					//적 기본 체력 파워 화면 정지여부
					m_enemyObject.GetComponent<EnemyBase>().SetEnemyInfo(enemyInfo.EnemyHP,enemyInfo.EnemySoul,enemyInfo.isClearScreen);
					//적 사이즈 설정
					m_enemyObject.transform.localScale = new Vector3(enemyInfo.enemySize,enemyInfo.enemySize,enemyInfo.enemySize);
					//객체 활성화
					m_enemyObject.SetActive(true);
					//소환된 수를 1추가시킨다.
					m_nowSpawnEnemyCount++;
					//다음 소환까지 대기시간
					m_nowWaitSpawnFrame = 0;
					//적 소환 일시정지 설정
					m_isStopSpawn = m_fieldContainer.SEFieldInfos[m_nowSpawnIndex].IsStopSpawn;
				}
				m_nowWaitSpawnFrame ++ ;
			}
			//소환된 카운트가 필드데이터의 스폰카운드보다 클경우 다음 데이터를 로드시도한다.
			else
			{
				if(m_isStopSpawn == false)
				{
					//소환이 일시정지 상태가 아닐경우 다음 데이터를 로드하기 전 최기 시간이 지나야할경우를 검사한다.
					if( m_nowNextSpawnFrame >= m_fieldInfo.NextSpawnFrame )
					{
						m_nowSpawnIndex++;
						//동시 소환 플래그가 활성화 된 경우 스폰인덱스를 1추가해준다.
						if( m_fieldInfo.IsSameTimeSpawn == true )
							m_nowSpawnIndex++;
						
						m_nowSpawnEnemyCount = 0;
						m_nowNextSpawnFrame = 0;
						//만약 스폰인덱스가 스폰에 설계된 카운트 개수보다 많거나 같을경우 
						//스폰을 종료시킨다.
						if( m_nowSpawnIndex >= m_fieldContainer.SEFieldInfos.Count )
						{
							m_isStartSpawn = false;
							m_isSpawnEnd = true;
							return;
						}
						
						m_fieldInfo = m_fieldContainer.SEFieldInfos[m_nowSpawnIndex];
						//만약 다음 스폰이 동시스폰 시작이라면 코루틴을 실행시킨다.
						if( m_fieldInfo.IsSameTimeSpawn == true )
						{
							// A flagged entry needs a following entry, or this index is out of
							// range.
							StartCoroutine(SameTimeSpawn(m_fieldContainer.SEFieldInfos[m_nowSpawnIndex+1]));
						}
						return;
					}
					m_nowNextSpawnFrame ++;
				}
			}
		}
	}

	/// <summary>
	/// Sames the time spawn.
	/// 동시에 스폰을 처리해주는 코루틴
	/// </summary>
	/// <returns>The time spawn.</returns>
	/// <param name="fieldInfo">Field info.</param>
	private IEnumerator SameTimeSpawn(SEFieldInfo fieldInfo)
	{
		int nowSpawnFrame = 0;
		int nowSpawnCount = 0;
		bool loopStart = true;
		while(loopStart)
		{
			yield return null;
			// While paused, the coroutine's counters do not advance.
			if( isPause == false )
			{
				if( nowSpawnCount < fieldInfo.SpawnCount )
				{
					if( nowSpawnFrame >= fieldInfo.WaitFrame )
					{
						EnemyInfo enemyInfo = m_enemyMap[fieldInfo.EnemyName];
						GameObject enemy = GetEnemy(enemyInfo.EnemyType);
						
						//각각의 처리 코드는 일반 스폰과 동일
						enemy.GetComponent<SEEnemyMove>().SetMovePattern(fieldInfo.MoveType);
						enemy.GetComponent<SEEnemyAttack>().SetAttackPattern(enemyInfo.AttackPattern,enemyInfo.WaitAttackFrame); 
						enemy.GetComponent<EnemyBase>().SetEnemyInfo(enemyInfo.EnemyHP,enemyInfo.EnemySoul,enemyInfo.isClearScreen);
						enemy.transform.localScale = new Vector3(enemyInfo.enemySize,enemyInfo.enemySize,enemyInfo.enemySize);
						enemy.SetActive(true);
						
						nowSpawnCount++;
						nowSpawnFrame = 0;
					}
					nowSpawnFrame ++ ;
				}
				//현재 소환 인덱스가 소환 개수보다 많을경우 while문을 종료시킨다.
				else
				{
					loopStart = false;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Enemies the data mapping.
	/// 각 몹마다 이름을 따로 설정하여 접근이 쉽도록함.
	/// 적 데이터를 다시 맵으로 써주는 코드
	/// </summary>
	private void EnemyDataMapping()
	{
		// The map is cleared before reloading because Dictionary.Add throws on a key that already
		// exists. A repeated EnemyName in Enemies.xml throws for the same reason.
		m_enemyMap.Clear();
		XmlSerializer serializer = new XmlSerializer(typeof(EnemyContainer));
		string path = Application.dataPath+"\\Enemies.xml";
		FileStream stream = new FileStream(path, FileMode.Open);
		XmlTextReader reader = new XmlTextReader(stream);
		reader.WhitespaceHandling = WhitespaceHandling.Significant;
		reader.Normalization = true;
		// No external DTDs or entities are fetched while reading.
		reader.XmlResolver = null;
		m_enemyContainer = serializer.Deserialize(reader) as EnemyContainer;
		reader.Close();
		stream.Close();
		
		//맵에 적 데이터를 할당
		for(int i = 0; i < m_enemyContainer.EnemyInfos.Count; i++)
		{
			EnemyInfo info = m_enemyContainer.EnemyInfos[i];
			m_enemyMap.Add(info.EnemyName,info);
		}
	}
	
	/// <summary>
	/// Loads the field data.
	/// 스테이지에 맞는 필드 데이터를 xml에서 불러온다.
	/// </summary>
	private void LoadFieldData()
	{
		string path = Application.dataPath+"\\Stage2Field.xml";
		
		// Any stage number other than 3, 4 or 5 uses the stage 2 layout file.
		switch(m_stageNum)
		{
		case EnvValue.STAGE_3:
			path = Application.dataPath+"\\Stage3Field.xml";
			break;
		case EnvValue.STAGE_4:
			path = Application.dataPath+"\\Stage4Field.xml";
			break;
		case EnvValue.STAGE_5:
			path = Application.dataPath+"\\Stage5Field.xml";
			break;
		default:	//2스테이지
			path = Application.dataPath+"\\Stage2Field.xml";
			break;
		}
		XmlSerializer serializer = new XmlSerializer(typeof(SEFieldContainer));
		FileStream stream = new FileStream(path, FileMode.Open);
		XmlTextReader reader = new XmlTextReader(stream);
		reader.WhitespaceHandling = WhitespaceHandling.Significant;
		reader.Normalization = true;
		reader.XmlResolver = null;
		m_fieldContainer = serializer.Deserialize(reader) as SEFieldContainer;
		reader.Close();
		stream.Close();
		// An empty layout or an out-of-range start index throws here.
		m_fieldInfo = m_fieldContainer.SEFieldInfos[m_nowSpawnIndex];
	}
	
	/// <summary>
	/// Generates the enemy.
	/// 적 객체 생성
	/// </summary>
	private void GenerateEnemy()
	{
		//팔랑돌 50개 생성
		for (int i = 0; i < 50; ++i)
		{
			m_enemyObject = Instantiate(m_monRedDoll,m_monRedDoll.transform.position,Quaternion.identity) as GameObject;
			m_enemyObject.SetActive(false);
			m_enemyDollList.Add(m_enemyObject);
		}	
		
		//스키마 10개 생성
		for (int i = 0; i < 10; ++i)
		{
			m_enemyObject = Instantiate(m_monSchema,m_monRedDoll.transform.position,Quaternion.identity) as GameObject;
			m_enemyObject.SetActive(false);
			m_enemySchemaList.Add(m_enemyObject);
		}	
		
		//요괴나무 10개 생성
		for (int i = 0; i < 10; ++i)
		{
			m_enemyObject = Instantiate(m_monTree,m_monRedDoll.transform.position,Quaternion.identity) as GameObject;
			m_enemyObject.SetActive(false);
			m_enemyTreeList.Add(m_enemyObject);
		}	
		
		//도깨비 10개 생성
		for (int i = 0; i < 10; ++i)
		{
			m_enemyObject = Instantiate(m_monGoblin,m_monRedDoll.transform.position,Quaternion.identity) as GameObject;
			m_enemyObject.SetActive(false);
			m_enemyGoblinList.Add(m_enemyObject);
		}		
		//대팔랑돌 10개 생성
		
		for (int i = 0; i < 10; ++i)
		{
			m_enemyObject = Instantiate(m_monHanya,m_monRedDoll.transform.position,Quaternion.identity) as GameObject;
			m_enemyObject.SetActive(false);
			m_enemyHanyaList.Add(m_enemyObject);
		}
		//로리귀신 10개 생성
		for (int i = 0; i < 10; ++i)
		{
			m_enemyObject = Instantiate(m_monGhost,m_monRedDoll.transform.position,Quaternion.identity) as GameObject;
			m_enemyObject.SetActive(false);
			m_enemyGhostList.Add(m_enemyObject);
		}
		//도깨비불 10개 생성
		for (int i = 0; i < 10; ++i)
		{
			m_enemyObject = Instantiate(m_monLight,m_monRedDoll.transform.position,Quaternion.identity) as GameObject;
			m_enemyObject.SetActive(false);
			m_enemyLightList.Add(m_enemyObject);
		}
		
		
	}	
	
	/// <summary>
	/// Gets the enemy.
	/// 적 타입에 따른 적을 리턴시켜줌
	/// </summary>
	/// <returns>The enemy.</returns>
	/// <param name="enemyType">Enemy type.</param>
	public GameObject GetEnemy(int enemyType = 0)
	{
		// Types 1 to 6 pick their own pools. Type 0 and any unknown value use the doll pool.
		switch (enemyType) {
		//도깨비 불
		case EnvValue.ENEMY_TYPE_LIGHT:
			m_enemyObject = m_enemyLightList[m_enemyLightIndex] as GameObject;
			m_enemyLightIndex++;
			// Objects are handed out in turn without checking whether they are active. For
			// example, the 11th request for a 10-object kind returns the first object again.
			if( m_enemyLightIndex >= m_enemyLightList.Count)
			{
				m_enemyLightIndex = 0;
			}
			break;
		//요괴나무
		case EnvValue.ENEMY_TYPE_TREE:
			m_enemyObject = m_enemyTreeList[m_enemyTreeIndex] as GameObject;
			m_enemyTreeIndex++;
			if( m_enemyTreeIndex >= m_enemyTreeList.Count)
			{
				m_enemyTreeIndex = 0;
			}
			break;
		//도깨비
		case EnvValue.ENEMY_TYPE_GOBLIN:
			m_enemyObject = m_enemyGoblinList[m_enemyGoblinIndex] as GameObject;
			m_enemyGoblinIndex++;
			if( m_enemyGoblinIndex >= m_enemyGoblinList.Count)
			{
				m_enemyGoblinIndex = 0;
			}
			break;
		//스키마
		case EnvValue.ENEMY_TYPE_SCHEMA:
			m_enemyObject = m_enemySchemaList[m_enemySchemaIndex] as GameObject;
			m_enemySchemaIndex++;
			if( m_enemySchemaIndex >= m_enemySchemaList.Count)
			{
				m_enemySchemaIndex = 0;
			}
			break;
		//하냐
		case EnvValue.ENEMY_TYPE_HANNYA:
			m_enemyObject = m_enemyHanyaList[m_enemyHanyaIndex] as GameObject;
			m_enemyHanyaIndex++;
			if( m_enemyHanyaIndex >= m_enemyHanyaList.Count)
			{
				m_enemyHanyaIndex = 0;
			}
			break;
		//로리귀신
		case EnvValue.ENEMY_TYPE_GHOST:
			m_enemyObject = m_enemyGhostList[m_enemyGhostIndex] as GameObject;
			m_enemyGhostIndex++;
			if( m_enemyGhostIndex >= m_enemyGhostList.Count)
			{
				m_enemyGhostIndex = 0;
			}
			break;
		//팔랑돌의(기본값)
		default:
			m_enemyObject = m_enemyDollList[m_enemyDollIndex] as GameObject;
			m_enemyDollIndex++;
			if( m_enemyDollIndex >= m_enemyDollList.Count)
			{
				m_enemyDollIndex = 0;
			}
			break;
		}
		// Every call replaces m_enemyObject, which ProcessSpawn watches for its stop check, so
		// calls from SameTimeSpawn change which enemy that check waits on.
		return m_enemyObject;	
	}
}
