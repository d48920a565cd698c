using UnityEngine;

/// <summary>
/// 폭탄("KangrimBomb" 오브젝트, 태그 "Bomb" 의 BoxCollider2D 를 가짐).
/// ShootBomb 으로 주인공 위치에서 위로 올라가며 닿는 적에게 데미지(EnemyBase 가 태그 "Bomb" 으로 400)를 주고,
/// 화면 위(BOMB_END_Y)를 넘으면 화면 밖에 세워 두고 충돌을 끈다. 그동안 IsShootBomb() 은 true.
/// </summary>
public class KangrimBomb : BaseObject {

	private const float BOMB_SPEED = 0.12f;		//프레임당 올라가는 거리
	private const float BOMB_END_Y = 9.0f;		//여기를 넘으면 끝
	private const float BOMB_WAIT_Y = 20.0f;	//대기 위치
	private const int SOUND_KANGRIM_BOMB = 8;

	private Transform hero;
	private FxSoundPlayer sfxPlayer;
	private BoxCollider2D collision;

	private Vector3 posVec;
	private bool isShootBomb = false;

	void Start () {
		hero = GameObject.Find("Hero").transform;
		sfxPlayer = GameObject.Find("SFXPlayer").GetComponent<FxSoundPlayer>();
		collision = GetComponent<BoxCollider2D>();

		InitBomb();
	}

	public bool IsShootBomb(){
		return isShootBomb;
	}

	public void ShootBomb(){
		isShootBomb = true;

		posVec = hero.position;
		posVec.z = 0;
		transform.position = posVec;

		collision.enabled = true;

		sfxPlayer.PlayFxSound(SOUND_KANGRIM_BOMB);
	}

	//대기 상태로
	private void InitBomb(){
		isShootBomb = false;
		collision.enabled = false;

		posVec.x = 0;
		posVec.y = BOMB_WAIT_Y;
		posVec.z = 0;
		transform.position = posVec;
	}

	void Update () {
		if(isPause) return;
		if(!isShootBomb) return;

		posVec.y += BOMB_SPEED;
		transform.position = posVec;

		if(posVec.y > BOMB_END_Y){
			InitBomb();
		}
	}
}
