using UnityEngine;

/// <summary>
/// Scrolls upward at 0.1 units per second until y reaches 4.11, then stops for good.
/// </summary>
public class TitleBack : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// 배경 스크롤하는 처리.
		if(this.transform.position.y < 4.11f)
			this.transform.Translate(Vector3.up * 0.1f * Time.smoothDeltaTime);
	}
}
