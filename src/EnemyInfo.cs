using System;
using System.Xml.Serialization;

/// <summary>
/// Contain all information of one enemy.
/// </summary>
public class EnemyInfo
{
  /// <summary>
  /// Enemy infomation index.
  /// </summary>
  [XmlAttribute("Index")]
  public string Index;
  
  /// <summary>
  /// Fields without attributes map to child elements named after the field.
  /// </summary>
  public string EnemyName;
  
  
  public int EnemyType;
  
  
  public int MovePattern;
  
  
  public int AttackPattern;
  
  public int EnemyHP;
  
  public int EnemySoul;

  public int WaitAttackFrame;

  public float enemySize;

  public bool isClearScreen;
  
  /// <summary>
  /// Clear all information of the enemy.
  /// </summary>
  public void Clear()
  {
    Index = "0";
    EnemyName = string.Empty;

    EnemyHP = 0;

		EnemySoul = 0;
    
    EnemyType = 0;
    
    MovePattern = 0;
    
    AttackPattern = 0;

    WaitAttackFrame = 0;

    // Size resets to 1, not 0, so a cleared entry keeps unit scale.
    enemySize = 1.0f;

    isClearScreen = false;
  }
}
