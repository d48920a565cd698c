/*
 * Plays a title-screen hero that flies up into place, fires a fan of fake bullets, and can dive
 * back down. SetMove picks the motion and stops firing. ProcessMove runs before ProcessShoot each
 * frame, so reaching the top turns firing on and can emit a volley that same frame.
 */
using UnityEngine;

public class TitleHero : MonoBehaviour
{
	public GameObject fakeBullet;
	FakeBullet bullet;
	
	int setFrame;
	
	bool isStartShoot = false;
	bool isMove = false;
	
	Vector3 shootPos;
	int shootFrame = 0;
	int moveType = 0;

	// Use this for initialization
	void Start ()
	{
	}
	
	public void SetShoot(bool isShoot)
	{
		isStartShoot = isShoot;
	}
	
	public void SetMove(int type)
	{
		moveType = type;
		isStartShoot = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		ProcessMove();
		ProcessShoot();
	}
	
	void ProcessMove()
	{
		if(moveType == 1)
		{
			// Type 1 rises at 3.5 units per second until y reaches -1.37, then stops and starts
			// firing.
			if(transform.position.y >= -1.37f)
			{
				moveType = 0;
				isStartShoot = true;
				return;
			}
			transform.Translate(Vector3.up * 3.5f * Time.smoothDeltaTime);
		}
		else if(moveType == 2)
		{
			// Type 2 falls at 7.5 units per second until y reaches -7.42; firing stays off because
			// SetMove cleared it.
			if(transform.position.y <= -7.42)
			{
				moveType = 0;
				return;
			}
			transform.Translate(Vector3.down * 7.5f * Time.smoothDeltaTime);
		}
	}
	
	void ProcessShoot()
	{
		if(isStartShoot == false)
			return;
	
		// shootFrame counts only while firing, so a volley comes every third firing frame. After a
		// pause, the first volley waits for the count to reach a multiple of 3.
		if(shootFrame % 3 == 0)
		{
			GameObject obj = Instantiate(fakeBullet, transform.position, Quaternion.identity) as GameObject;
			bullet = obj.GetComponent<FakeBullet>();
			
			// Seven bullets spawn at the hero, each aimed at a point 0.5 above: 90 straight over,
			// then x offsets ±0.3, ±1.0 and ±1.3 with angles 85/95, 80/100 and 70/110, so positive
			// offsets pair with angles under 90.
			shootPos = transform.position;
			shootPos.y += 0.5f;
			bullet.SetHeroBulletDir(90.0f, shootPos);
			
			shootPos = transform.position;
			shootPos.x += 0.3f;
			shootPos.y += 0.5f;
			
			obj = Instantiate(fakeBullet, transform.position, Quaternion.identity) as GameObject;
			bullet = obj.GetComponent<FakeBullet>();
			bullet.SetHeroBulletDir(85.0f, shootPos);
			
			shootPos = transform.position;
			shootPos.x -= 0.3f;
			shootPos.y += 0.5f;
			
			obj = Instantiate(fakeBullet, transform.position, Quaternion.identity) as GameObject;
			bullet = obj.GetComponent<FakeBullet>();
			bullet.SetHeroBulletDir(95.0f, shootPos);
			
			shootPos = transform.position;
			shootPos.x += 1.0f;
			shootPos.y += 0.5f;
			
			obj = Instantiate(fakeBullet, transform.position, Quaternion.identity) as GameObject;
			bullet = obj.GetComponent<FakeBullet>();
			bullet.SetHeroBulletDir(80.0f, shootPos);
			
			shootPos = transform.position;
			shootPos.x += 1.3f;
			shootPos.y += 0.5f;
			
			obj = Instantiate(fakeBullet, transform.position, Quaternion.identity) as GameObject;
			bullet = obj.GetComponent<FakeBullet>();
			bullet.SetHeroBulletDir(70.0f, shootPos);
			
			shootPos = transform.position;
			shootPos.x -= 1.0f;
			shootPos.y += 0.5f;
			
			obj = Instantiate(fakeBullet, transform.position, Quaternion.identity) as GameObject;
			bullet = obj.GetComponent<FakeBullet>();
			bullet.SetHeroBulletDir(100.0f, shootPos);
			
			shootPos = transform.position;
			shootPos.x -= 1.3f;
			shootPos.y += 0.5f;
			
			obj = Instantiate(fakeBullet, transform.position, Quaternion.identity) as GameObject;
			bullet = obj.GetComponent<FakeBullet>();
			bullet.SetHeroBulletDir(110.0f, shootPos);
		}
		
		shootFrame++;
	}
}
