using UnityEngine;
using System.Collections;

/// <summary>
/// 영혼(ScoreCoin) 관리. "GameManager" 오브젝트에 붙는다.
/// Start 에서 m_scoreCoin 을 SOUL_POOL_COUNT 개 만들어 두고, SpawnScoreSoul 은 가장 오래된 것부터 돌려 쓴다
/// (아직 날아가는 중이어도 다시 씀). ScoreCoin 은 스스로 움직이지 않으므로 켜져 있는 것의 UpdateSoul 을
/// 매 프레임 여기서 부른다.
/// </summary>
public class ScoreSoulManager : MonoBehaviour {

	private const int SOUL_POOL_COUNT = 300;

	public GameObject m_scoreCoin;

	private ArrayList scoreCoinList = new ArrayList();
	private ScoreCoin scoreCoin;
	private int scoreCoinIndex = 0;
	private int m_soulColMode = 0;

	void Start () {
		// ScoreCoin.Awake 는 "GameManager", "Score", "SoulCount" 를 찾으므로 씬이 다 만들어진 뒤에 생성
		for(int i = 0; i < SOUL_POOL_COUNT; i++){
			GameObject obj = (GameObject)Instantiate(m_scoreCoin, m_scoreCoin.transform.position, Quaternion.identity);
			scoreCoinList.Add(obj.GetComponent<ScoreCoin>());
		}
	}

	/// <summary>
	/// type 0 : 떠올랐다가 주인공에게, type 1 : 바로 주인공에게.
	/// </summary>
	public void SpawnScoreSoul(Vector3 pos, int type){
		scoreCoin = (ScoreCoin)scoreCoinList[scoreCoinIndex];
		scoreCoinIndex++;
		if(scoreCoinIndex >= scoreCoinList.Count){
			scoreCoinIndex = 0;
		}

		scoreCoin.SetSoulColMode(m_soulColMode);
		scoreCoin.StartScoreItem(pos, type);
	}

	/// <summary>
	/// 이후에 나오는 영혼의 꼬리 크기. 0 : 보통, 1 : 영혼 회수 중, 2 : 초필살 중.
	/// </summary>
	public void SetSoulColMode(int mode){
		m_soulColMode = mode;
	}

	void Update () {
		for(int i = 0; i < scoreCoinList.Count; i++){
			scoreCoin = (ScoreCoin)scoreCoinList[i];
			if(scoreCoin.gameObject.active){
				scoreCoin.UpdateSoul();
			}
		}
	}
}
