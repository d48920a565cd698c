/*
 * Shows a scenery object and hands it to DirectionObject's StartMove toward pos at speed.
 */
using UnityEngine;

/// <summary>
/// ステージ1背景のオブジェクト. 呼ばれると表示され、目標座標までゆっくり流れていく.
/// </summary>
public class BackObject : DirectionObject
{
	public void StartObject(Vector3 pos, float speed)
	{
		gameObject.SetActive(true);
		StartMove(pos, speed);
	}
}
