/*
 * Reads enemy stage data from stage.xml in the application's data folder once and prints each
 * enemy entry's index, type and move pattern to the console.
 */
using UnityEngine;
using System.Xml.Serialization;

public class Test2 : MonoBehaviour
{
    int waitCount;

    void Start()
	{
    }

    void Update()
	{
		// waitCount is checked before it is incremented, so this runs on the 61st Update call;
		// later calls skip it because the counter keeps growing.
		if( waitCount == 60 )
		{
	        var serializer = new XmlSerializer(typeof(EnemyContainer));
			string filePath = Application.dataPath + "\\stage.xml";
			print (filePath);
			var settings = new System.Xml.XmlReaderSettings();
			// With no resolver set, external resources referenced by the XML are not fetched.
			settings.XmlResolver = null;
	        using (var stream = new System.IO.FileStream(filePath, System.IO.FileMode.Open))
			{
				print("bb");
				EnemyContainer sc;
				using (var reader = System.Xml.XmlReader.Create(stream, settings))
				{
					sc = serializer.Deserialize(reader) as EnemyContainer;
				}
				print("cc");
				// This loop needs the root element to deserialize as an EnemyContainer.
				for( int i = 0; i < sc.EnemyInfos.Count; i++)
				{
					EnemyInfo si = sc.EnemyInfos[i];
					print(si.Index);
					print(si.EnemyType);
					print(si.MovePattern);
				}
	        }
		}
		waitCount++;
    }
}

public class TestCode
{
	/// <summary>
	/// XmlSerializer writes Name as an attribute called "name" and Health as a child element.
	/// </summary>
	[XmlAttribute("name")]
	public string Name;
	public int Health;
}
