using UnityEngine;

/// <summary>
/// 2스테이지 프로세스 처리 부분
/// </summary>
public class Stage2Spawner : BaseSpawner
{
	private bool spawnEnd = false;

	void Start()
	{
		//오브젝트 생성 및 기본변수 초기화
		InitSpawner();
		//리스트 만들기
		CreateEnemyList(0);
	}

	//스테이지 처리 과정
	public override void ProcessSpanwer ()
	{
		// Once the screen is clear, the boss fight starts once, and later calls return here
		// without checking again.
		if( spawnEnd == true ) 
			return;

		//인덱스 값에 따른 적 출연. 스테이지에 특정한 이벤트가 발생될 경우 인덱스 값으로 이벤트를 처리한다.
		switch(spawnIndex){
		case 0: 
			break;
		case 1:  
			break;
		}

		//클리어 스크린 검사
		if (IsClearScreen() ) 
		{
			StartBossFight();
			spawnEnd = true; 
		}
	}	

	/// <summary>
	/// Spawns the enemy.
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="movePattern">Move pattern.</param>
	/// <param name="Count">Count.</param>
	/// <param name="waitCount">Wait count.</param>
	void SpawnEnemy(GameObject obj,int movePattern,int Count ,int waitCount )
	{

	}
}
