using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Object store SEFieldInfo: one stage's spawn waves (Stage2Field.xml ... Stage5Field.xml).
/// </summary>
[XmlRoot("FieldCollection")]
public class SEFieldContainer
{
  /// <summary>
  /// List of SEFieldInfos that will be deserialized, in spawn order.
  /// </summary>
  [XmlArray("SEFieldInfos")]
  [XmlArrayItem("SEFieldInfo")]
  public List<SEFieldInfo> SEFieldInfos = new List<SEFieldInfo>();
}
