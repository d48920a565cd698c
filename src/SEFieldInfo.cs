using System;
using System.Xml.Serialization;

/// <summary>
/// One spawn wave of a stage field. Fields map to child elements named after the field.
/// </summary>
public class SEFieldInfo
{
  /// <summary>
  /// Name of the enemy in Enemies.xml (EnemyInfo.EnemyName).
  /// </summary>
  public string EnemyName;

  //출현 수
  public int SpawnCount;

  //한 마리 출현 후 다음 출현까지 대기 프레임
  public int WaitFrame;

  //웨이브가 끝난 뒤 다음 웨이브까지 대기 프레임
  public int NextSpawnFrame;

  //이동 패턴 (SEEnemyMove.SetMovePattern)
  public int MoveType;

  //마지막으로 나온 적이 사라질 때까지 출현 중지
  public bool IsStopSpawn;

  //다음 엔트리와 동시에 출현
  public bool IsSameTimeSpawn;
}
