using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Object store EnemyInfo.
/// </summary>
[XmlRoot("StageCollection")]
public class EnemyContainer
{
  /// <summary>
  /// List of EnemyInfos that will be deserialized.
  /// </summary>
  [XmlArray("EnemyInfos")]
  [XmlArrayItem("EnemyInfo")]
  public List<EnemyInfo> EnemyInfos = new List<EnemyInfo>();
}
