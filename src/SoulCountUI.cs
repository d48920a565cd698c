using UnityEngine;

/// <summary>
/// 화면의 영혼 개수("SoulCount" 오브젝트). 숫자는 같은 오브젝트의 NewNumbers 가 세고 보여 준다
/// (ScoreCoin 이 도착할 때마다 NewNumbers.AddCount(1)). 여기서는 그 개수가 늘어난 만큼을
/// PlayerPrefs 에 더한다 : "SCOREITEMCOUNT" 는 이번 스테이지의 영혼 수(결과 화면), "SCOREITEMCOUNTALL" 은
/// 지금까지의 합계(이름 입력). 컨티뉴 때 Hero 가 둘을 0 으로 돌려도 그 뒤로 늘어난 만큼만 더해진다.
/// 영혼 회수 모드가 바뀌면 그 뒤에 나오는 영혼의 꼬리 크기를 ScoreSoulManager 에 알리고,
/// 공격 게이지가 켜져 있는 동안은 적을 맞힌 횟수를 센다.
/// </summary>
public class SoulCountUI : MonoBehaviour {

	private NewNumbers m_soulNumbers;
	private ScoreSoulManager m_soulManager;

	private ulong m_beforeCount = 0;	//마지막으로 PlayerPrefs 에 반영한 개수
	private int m_hitGauge = 0;			//공격 게이지 동안 적을 맞힌 횟수
	private bool m_isAttackGauge = false;

	void Start () {
		m_soulNumbers = GetComponent<NewNumbers>();
		m_soulManager = GameObject.Find("GameManager").GetComponent<ScoreSoulManager>();

		//스테이지마다 0 부터
		PlayerPrefs.SetInt("SCOREITEMCOUNT", 0);
		m_beforeCount = m_soulNumbers.GetCount();
	}

	void Update () {
		ulong nowCount = m_soulNumbers.GetCount();
		//줄어든 만큼은 빼지 않는다
		if(nowCount <= m_beforeCount){
			m_beforeCount = nowCount;
			return;
		}

		int addCount = (int)(nowCount - m_beforeCount);
		m_beforeCount = nowCount;

		PlayerPrefs.SetInt("SCOREITEMCOUNT", PlayerPrefs.GetInt("SCOREITEMCOUNT") + addCount);

		ulong allCount;
		if(!ulong.TryParse(PlayerPrefs.GetString("SCOREITEMCOUNTALL"), out allCount)){
			allCount = 0;
		}
		allCount += (ulong)addCount;
		PlayerPrefs.SetString("SCOREITEMCOUNTALL", allCount.ToString());
	}

	/// <summary>
	/// mode 0 : 영혼 회수, mode 1 : 초필살.
	/// </summary>
	public void StartSoulCollect(int mode){
		m_soulManager.SetSoulColMode(mode + 1);
	}

	public void EndSoulCollect(){
		m_soulManager.SetSoulColMode(0);
	}

	public void SetAttackGauge(bool isAttackGauge){
		m_isAttackGauge = isAttackGauge;
		m_hitGauge = 0;
	}

	public void AddHitGauge(){
		if(!m_isAttackGauge) return;
		m_hitGauge++;
	}
}
