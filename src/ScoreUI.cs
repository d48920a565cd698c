using UnityEngine;

/// <summary>
/// 점수("Score" 오브젝트). 숫자는 같은 오브젝트의 HighScore(자식 Num0～Num13)로 보여 준다.
/// 점수는 "SCORE"(문자열)에서 이어받고, 바뀐 프레임의 끝(LateUpdate)에 다시 "SCORE" 에 적는다
/// (결과 화면과 이름 입력이 읽음).
/// 적이 죽거나 탄이 지워진 자리에는 DEAD_ENEMY_SCORE 점을 더하고, 그 숫자(m_deadScore 의 NumberRender)를
/// DEAD_SCORE_FRAME 프레임 동안 띄워 올린다. 띄우는 숫자는 DEAD_SCORE_POOL_COUNT 개를 돌려 쓴다.
/// </summary>
public class ScoreUI : BaseObject {

	private const int DEAD_ENEMY_SCORE = 100;
	private const int DEAD_SCORE_POOL_COUNT = 30;
	private const int DEAD_SCORE_FRAME = 40;
	private const float DEAD_SCORE_MOVE_Y = 0.02f;	//프레임당 올라가는 거리
	private const int SOUND_GET_SOUL = 3;

	public GameObject m_deadScore;

	private HighScore m_scoreNumber;
	private FxSoundPlayer sfxPlayer;

	private ulong m_score = 0;
	private bool isChangeScore = false;

	private GameObject[] m_deadScoreArray = new GameObject[DEAD_SCORE_POOL_COUNT];
	private int[] m_deadScoreFrame = new int[DEAD_SCORE_POOL_COUNT];
	private int[] m_deadScoreSpawnFrame = new int[DEAD_SCORE_POOL_COUNT];	//켠 프레임(Time.frameCount)
	private int m_deadScoreIndex = 0;
	private Vector3 posVec;

	void Start () {
		m_scoreNumber = GetComponent<HighScore>();
		sfxPlayer = GameObject.Find("SFXPlayer").GetComponent<FxSoundPlayer>();

		// 처음 시작이면 "SCORE" 가 없거나 "0"
		if(!ulong.TryParse(PlayerPrefs.GetString("SCORE"), out m_score)){
			m_score = 0;
		}

		for(int i = 0; i < DEAD_SCORE_POOL_COUNT; i++){
			m_deadScoreArray[i] = (GameObject)Instantiate(m_deadScore, m_deadScore.transform.position, Quaternion.identity);
			m_deadScoreArray[i].SetActive(false);
		}
	}

	/// <summary>
	/// isSoulSound 가 true 면 영혼 획득 소리를 낸다(ScoreCoin 도착).
	/// </summary>
	public void AddScore(int addScore, bool isSoulSound){
		m_score += (ulong)addScore;
		isChangeScore = true;
		m_scoreNumber.SetScore(m_score);

		if(isSoulSound){
			sfxPlayer.PlayFxSound(SOUND_GET_SOUL);
		}
	}

	/// <summary>
	/// 컨티뉴 때 점수를 0 으로.
	/// </summary>
	public void InitScore(){
		m_score = 0;
		isChangeScore = true;
		m_scoreNumber.SetScore(m_score);
	}

	/// <summary>
	/// 지금 점수를 다시 그린다(UI 가 열릴 때 이어받은 점수를 보여 줌).
	/// </summary>
	public void SetScoreUI(){
		m_scoreNumber.SetScore(m_score);
	}

	public void SpawnDeadEnemyScore(Vector3 pos){
		AddScore(DEAD_ENEMY_SCORE, false);

		posVec = pos;
		posVec.z = 0;
		m_deadScoreArray[m_deadScoreIndex].transform.position = posVec;
		m_deadScoreArray[m_deadScoreIndex].SetActive(true);
		m_deadScoreFrame[m_deadScoreIndex] = 0;
		m_deadScoreSpawnFrame[m_deadScoreIndex] = Time.frameCount;

		m_deadScoreIndex++;
		if(m_deadScoreIndex >= DEAD_SCORE_POOL_COUNT){
			m_deadScoreIndex = 0;
		}
	}

	void Update () {
		if(isPause) return;

		for(int i = 0; i < DEAD_SCORE_POOL_COUNT; i++){
			if(!m_deadScoreArray[i].active) continue;

			// 처음 켜진 NumberRender 는 한 프레임이 지나야 Start 가 끝나 있으므로 숫자는 그 뒤에 넣는다
			if(Time.frameCount <= m_deadScoreSpawnFrame[i] + 1) continue;
			if(m_deadScoreFrame[i] == 0){
				m_deadScoreArray[i].GetComponent<NumberRender>().SetNumber(DEAD_ENEMY_SCORE);
			}
			m_deadScoreFrame[i]++;

			posVec = m_deadScoreArray[i].transform.position;
			posVec.y += DEAD_SCORE_MOVE_Y;
			m_deadScoreArray[i].transform.position = posVec;

			if(m_deadScoreFrame[i] >= DEAD_SCORE_FRAME){
				m_deadScoreArray[i].SetActive(false);
			}
		}
	}

	void LateUpdate () {
		if(!isChangeScore) return;

		isChangeScore = false;
		PlayerPrefs.SetString("SCORE", m_score.ToString());
	}
}
