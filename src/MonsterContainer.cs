/*
 * Maps a list of TestCode objects to Monster elements inside a MonsterCollection XML root.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

[XmlRoot("MonsterCollection")]
public class MonsterContainer {
	[XmlArray("Monsters")]
	[XmlArrayItem("Monster")]
	public List<TestCode> Monsters = new List<TestCode>();
}
