/*
 * Moves a background object toward a fixed point and snaps it back to its starting position each
 * time the move ends, so the motion loops.
 */
using UnityEngine;

public class TestBack : MonoBehaviour {

	public int type;
	DirectionObject back;
	Vector3 posVec;
	Vector3 orgVec;

	void Awake ()
	{
		back = GetComponent<DirectionObject>();;
	}


	void Start () {
		orgVec = transform.position;
		// Type 0 and any other value get different targets and speeds; restarts in Update use
		// 0.001 for both.
		if( type == 0)
		{
			posVec.x = 3.9F;
			posVec.y = -9.11F;
			posVec.z = 0F;
			back.StartMoveZ(posVec, 0.001F);
		}
		else
		{
			posVec.x = -2.97F;
			posVec.y = -9.11F;
			posVec.z = 0F;
			back.StartMoveZ(posVec, 0.0006F);
		}
	}

	void Update () {
		// posVec.z is set to 0 in Start, so this condition only waits for the move to end.
		if( posVec.z <= 0F && back.IsMove() == false )
		{
			transform.position = orgVec;
			back.StartMoveZ(posVec, 0.001F);
		}
	}
}
