/*
 * Spins one ring. An idle coroutine turns it by a small random angle per frame, and MoveMenu
 * switches it to a faster burst in Update that lasts 0.5 s before idle resumes.
 * m_isNormalStateLoop selects which of the two runs.
 */
using UnityEngine;
using System.Collections;

public class MandaraUnit : MonoBehaviour {

	Transform	m_rotateTr;
	public float	m_moveSpeed = 0.02f;
	public bool		m_isRotRight;
	public bool		m_isStop;
	bool			m_isNormalStateLoop;

	/// <summary>
	/// Start time of the current burst. Before any MoveMenu it is 0, so Update starts the idle loop
	/// once game time passes 0.5 s.
	/// </summary>
	float			m_selectMoveTime;
	float			m_selectRotSpeed;

	DirectionObject	m_direction;

	// Use this for initialization
	void Start () 
	{
		m_rotateTr = transform;
		m_rotateTr.rotation = Quaternion.identity;
		m_direction = this.GetComponent<DirectionObject>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		UpdateSelectRotate();
	}

	/// <summary>
	/// Skips inactive rings; otherwise starts the alpha change and the idle spin.
	/// </summary>
	public void ShowMandara()
	{
		if( this.gameObject.active == false )
		{
			return;
		}

		m_direction.StartAlpha( true, 0.06f );
		// Update may have started the idle loop already: keep only one.
		StopAllCoroutines();
		StartCoroutine( RotateNormalCoroutine() );
		
	}

	public void HideMandara( bool isZmove = false )
	{
		m_direction.StartAlpha( false, 0.05f );

		//手前に移動させるパターンもあるよ
		if( isZmove == true )
		{
			m_direction.StartMoveZ( new Vector3( transform.position.x, transform.position.y, transform.position.z -5.0f ), 0.05f, false );
		}
	}

	//メニューがかわる！
	public void MoveMenu( bool isTurnLeft = false )
	{
		//通常状態から脱出　
		m_isNormalStateLoop = false;

		// Turning right draws 0.4 to 2.0 degrees per frame. Turning left draws -2.0 to 0.4, so the
		// burst can run either way.
		m_selectMoveTime = Time.time;
		if( isTurnLeft == false )
		{
			m_selectRotSpeed = Random.Range( 0.4f, 2.0f );
		}
		else
		{
			m_selectRotSpeed = Random.Range( -2.0f, 0.4f );
		}
	}
	
	/// <summary>
	/// Draws one idle speed per call, 0.01 to 0.06 degrees per frame, in the opposite direction to
	/// the burst for the same m_isRotRight. The loop ends when MoveMenu clears the flag, and a
	/// stopped ring exits at once.
	/// </summary>
	IEnumerator RotateNormalCoroutine( float moveSpeed = 0.02f )
	{
		// Set even for a stopped ring, so UpdateSelectRotate ends its burst and starts no more.
		m_isNormalStateLoop = true;
		if( m_isStop == false )
		{
			m_moveSpeed = Random.Range( 0.01f, 0.06f );

			while( m_isNormalStateLoop == true )
			{
				yield return null;

				if( m_isRotRight == false )
				{
					m_rotateTr.RotateAround( transform.position, Vector3.forward, m_moveSpeed );
				}
				else
				{
					m_rotateTr.RotateAround( transform.position, Vector3.forward, -m_moveSpeed );
				}
			}
		}
	}

	/// <summary>
	/// Spins 0.4 to 1.0 degrees per frame for 0.5 s, then goes back to the idle loop.
	/// </summary>
	IEnumerator RotateSelectCoroutine()
	{
		if( m_isStop == false )
		{
			bool isLoop = true;
			float rotSpeed = Random.Range( 0.4f, 1.0f );
			m_selectMoveTime = Time.time;

			while( isLoop == true )
			{
				yield return null;

				if( m_isRotRight == false )
				{
					m_rotateTr.RotateAround( transform.position, Vector3.forward, -rotSpeed );
				}
				else
				{
					m_rotateTr.RotateAround( transform.position, Vector3.forward, rotSpeed );
				}

				if( m_selectMoveTime + 0.5f < Time.time )
				{
					isLoop = false;
					StartCoroutine( RotateNormalCoroutine() );
				}
			}
		}
	}

	//選択時はゆっくりと加速と減速をさせる仕組み
	void UpdateSelectRotate()
	{
		// While idle, the burst is skipped.
		if( m_isNormalStateLoop == true )
		{
			return;
		}


		if( m_isRotRight == false )
		{
			m_rotateTr.RotateAround( transform.position, Vector3.forward, -m_selectRotSpeed );
		}
		else
		{
			m_rotateTr.RotateAround( transform.position, Vector3.forward, m_selectRotSpeed );
		}
		

		// RotateNormalCoroutine sets m_isNormalStateLoop before its first yield, so only one idle
		// loop starts here.
		if( m_selectMoveTime + 0.5f < Time.time )
		{
			StartCoroutine( RotateNormalCoroutine() );
		}
	}
}
