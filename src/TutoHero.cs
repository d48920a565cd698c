/*
 * TutoHero fires the hero's bullets for a tutorial scene. A caller picks a firing mode with
 * SetAttackType, and Update reads that mode each frame to spawn a volley of seven bullets every
 * third frame, switching the laser objects on in mode 4. SetGauge passes a fraction straight to
 * the graze progress display. ProcessShoot and ProcessSuperShoot share the shootFrame counter, so
 * changing modes keeps the same three-frame rhythm.
 */
using UnityEngine;

public class TutoHero : MonoBehaviour
{
	// Tuto 사용할때 조절해야할 변수들.
	const int LASER_BULLET_MAX_NUM = 4;

	public GameObject m_normalBullet;
	public GameObject m_superBullet;
	/// <summary>
	/// The loops in SetAttackType and Update touch all four slots, so each slot needs an object
	/// assigned.
	/// </summary>
	public GameObject[] m_heroLaser = new GameObject[LASER_BULLET_MAX_NUM];

	/// <summary>
	/// 0 fires nothing, 1 fires a normal spread, 2 fires normal bullets straight up, 3 fires a
	/// super spread, and 4 fires a super spread with lasers. Any other value fires nothing.
	/// </summary>
	int m_bulletState = 0;
	
	public CiclularProgress grazeProgress;

	// 총알쏠거.
	FakeBullet bullet;
	private bool isStartShoot = false;
	private Vector3 shootPos;
	private int shootFrame = 0;

	// 초기화
	void Start ()
	{
	}

	/// <summary>
	/// Only mode 0 hides the lasers. Going from 4 to 3 leaves them active, because no other mode
	/// switches them off.
	/// </summary>
	public void SetAttackType( int type )
	{
		m_bulletState = type;

		if ( m_bulletState == 0)
		{
			for ( int i = 0; i < LASER_BULLET_MAX_NUM; ++i )
			{
				m_heroLaser[i].gameObject.SetActive( false );
			}
		}
	}

	public void SetGauge( float per )
	{
		grazeProgress.SetProgress( per );
	}
	
	// 주인공 총알을 쏘는 함수.
	void Update ()
	{
		// In mode 4 the lasers are set active again on every frame, not just when the mode is
		// entered.
		switch ( m_bulletState )
		{
			// 일반 총.
		case 1:
			ProcessShoot(0);
			break;
		case 2:
			ProcessShoot(1);
			break;
		case 3:
			// 초연사.
			ProcessSuperShoot();
			break;
		case 4:
			// 초연사 + 레이져
			ProcessSuperShoot();
			for ( int i = 0; i < LASER_BULLET_MAX_NUM; ++i )
			{
				m_heroLaser[i].gameObject.SetActive( true );
			}
			break;
		}
	}


	/// <summary>
	/// Spawns on frames where shootFrame is 0, 3, 6 and so on. The seven bullets start 0.5 above
	/// the hero at x offsets 0, +0.3, -0.3, +1, +1.3, -1 and -1.3. When type is nonzero, every
	/// bullet flies at 90 degrees.
	/// </summary>
	void ProcessShoot( int type = 0 )
	{
		if ( shootFrame % 3 == 0 )
		{
			// The clone is created at the hero's position. SetHeroBulletDir then receives the
			// angle and the offset start point.
			GameObject bulletObj = Instantiate (m_normalBullet, transform.position, Quaternion.identity) as GameObject;
			bullet = bulletObj.GetComponent<FakeBullet>();
			shootPos = transform.position;
			shootPos.y += 0.5f;
			bullet.SetHeroBulletDir(90f, shootPos);


			shootPos = transform.position;
			shootPos.x += 0.3f;
			shootPos.y += 0.5f;
			
			bulletObj = Instantiate (m_normalBullet, transform.position, Quaternion.identity) as GameObject;
			bullet = bulletObj.GetComponent<FakeBullet>();
			// With type 0 the angles mirror each other around 90: +0.3 gets 85 and -0.3 gets 95,
			// +1 gets 80 and -1 gets 100, +1.3 gets 70 and -1.3 gets 110.
			if ( type != 0 )
				bullet.SetHeroBulletDir(90f, shootPos);
			else
				bullet.SetHeroBulletDir(85f, shootPos);

			shootPos = transform.position;
			shootPos.x -= 0.3f;
			shootPos.y += 0.5f;
			
			bulletObj = Instantiate (m_normalBullet, transform.position, Quaternion.identity) as GameObject;
			bullet = bulletObj.GetComponent<FakeBullet>();
			if ( type != 0 )
				bullet.SetHeroBulletDir(90f, shootPos);
			else
				bullet.SetHeroBulletDir(95f, shootPos);
			
			
			shootPos = transform.position;
			shootPos.x += 1f;
			shootPos.y += 0.5f;
			
			bulletObj = Instantiate (m_normalBullet, transform.position, Quaternion.identity) as GameObject;
			bullet = bulletObj.GetComponent<FakeBullet>();
			if ( type != 0 )
				bullet.SetHeroBulletDir(90f, shootPos);
			else
				bullet.SetHeroBulletDir(80f, shootPos);
			
			
			shootPos = transform.position;
			shootPos.x += 1.3f;
			shootPos.y += 0.5f;
			
			bulletObj = Instantiate (m_normalBullet, transform.position, Quaternion.identity) as GameObject;
			bullet = bulletObj.GetComponent<FakeBullet>();
			if ( type != 0 )
				bullet.SetHeroBulletDir(90f, shootPos);
			else
				bullet.SetHeroBulletDir(70f, shootPos);
			
			shootPos = transform.position;
			shootPos.x -= 1f;
			shootPos.y += 0.5f;
			
			bulletObj = Instantiate (m_normalBullet, transform.position, Quaternion.identity) as GameObject;
			bullet = bulletObj.GetComponent<FakeBullet>();
			if ( type != 0 )
				bullet.SetHeroBulletDir(90f, shootPos);
			else
				bullet.SetHeroBulletDir(100f, shootPos);
			
			shootPos = transform.position;
			shootPos.x -= 1.3f;
			shootPos.y += 0.5f;
			
			bulletObj = Instantiate (m_normalBullet, transform.position, Quaternion.identity) as GameObject;
			bullet = bulletObj.GetComponent<FakeBullet>();
			if ( type != 0 )
				bullet.SetHeroBulletDir(90f, shootPos);
			else
				bullet.SetHeroBulletDir(110f, shootPos);
		}
		
		// The counter advances on every call, including frames that spawn nothing, which gives the
		// three-frame cadence.
		shootFrame ++;

	}

	/// <summary>
	/// Uses the same seven start points and spread angles as ProcessShoot with type 0, but clones
	/// m_superBullet. It has no straight-up variant.
	/// </summary>
	void ProcessSuperShoot( )
	{
		if ( shootFrame % 3 == 0 )
		{
			GameObject bulletObj = Instantiate (m_superBullet, transform.position, Quaternion.identity) as GameObject;
			bullet = bulletObj.GetComponent<FakeBullet>();
			shootPos = transform.position;
			shootPos.y += 0.5f;
			bullet.SetHeroBulletDir(90f, shootPos);
			
			
			shootPos = transform.position;
			shootPos.x += 0.3f;
			shootPos.y += 0.5f;
			
			bulletObj = Instantiate (m_superBullet, transform.position, Quaternion.identity) as GameObject;
			bullet = bulletObj.GetComponent<FakeBullet>();
			bullet.SetHeroBulletDir(85f, shootPos);
			
			shootPos = transform.position;
			shootPos.x -= 0.3f;
			shootPos.y += 0.5f;
			
			bulletObj = Instantiate (m_superBullet, transform.position, Quaternion.identity) as GameObject;
			bullet = bulletObj.GetComponent<FakeBullet>();
			bullet.SetHeroBulletDir(95f, shootPos);
			
			
			shootPos = transform.position;
			shootPos.x += 1f;
			shootPos.y += 0.5f;
			
			bulletObj = Instantiate (m_superBullet, transform.position, Quaternion.identity) as GameObject;
			bullet = bulletObj.GetComponent<FakeBullet>();
			bullet.SetHeroBulletDir(80f, shootPos);
			
			
			shootPos = transform.position;
			shootPos.x += 1.3f;
			shootPos.y += 0.5f;
			
			bulletObj = Instantiate (m_superBullet, transform.position, Quaternion.identity) as GameObject;
			bullet = bulletObj.GetComponent<FakeBullet>();
			bullet.SetHeroBulletDir(70f, shootPos);
			
			shootPos = transform.position;
			shootPos.x -= 1f;
			shootPos.y += 0.5f;
			
			bulletObj = Instantiate (m_superBullet, transform.position, Quaternion.identity) as GameObject;
			bullet = bulletObj.GetComponent<FakeBullet>();
			bullet.SetHeroBulletDir(100f, shootPos);
			
			shootPos = transform.position;
			shootPos.x -= 1.3f;
			shootPos.y += 0.5f;
			
			bulletObj = Instantiate (m_superBullet, transform.position, Quaternion.identity) as GameObject;
			bullet = bulletObj.GetComponent<FakeBullet>();
			bullet.SetHeroBulletDir(110f, shootPos);
		}
		
		shootFrame ++;
	}
}
