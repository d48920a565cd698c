using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.Text;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Design tool for enemy definitions in Enemies.xml under Application.dataPath. It builds one
/// button per enemy, and clicking a button fills the inputs.
/// </summary>
public class ToolEnemyMaker : MonoBehaviour {

	public InputField m_inputEnemyName;		//몬스터 이름 인풋
	public InputField m_inputEnemyHp;		//몬스터 생명력
	public InputField m_inputEnemySoul;		//몬스터 소울
	public InputField m_inputEnemyType;		//몬스터 타입
	public InputField m_inputEnemyMoveNum;	//몬스터 이동순번 인풋
	public InputField m_inputEnemyAttackNum;//몬스터 공격순번 인풋
	public InputField m_inputEnemyAttackWaitTimeNum;	//몬스터 공격 기다림 인풋
	public InputField m_inputEnemySize;		//몬스터 크기
	public Toggle m_toggleClearScreen;	//몬스터 잡았을 때 화면을 날릴지 말지
	public GameObject buttonTest;			//버튼 테스트

	public FieldPlayer m_generator;			//제너레이터

	//데이터
	private EnemyContainer m_enemyContainer;
	
	private string m_enemyName;					
	private int m_enemyHp;
	private int m_enemySoul;
	private int m_enemyType;
	private int m_enemyMoveNum;
	private int m_enemyAttackNum;
	private int m_waitTimeNum;
	private float m_enemySize;			//몬스터 크기
	private bool m_isClearScreen;		//몬스터 잡았을 때 화면을 날릴지 말지

	private ArrayList m_enemyButtonsList = new ArrayList();


	void Start () {
		//파일 
		LoadEnemyData();
	}
	
	void Update () {

	}

	//에너미 데이터 로드
	private void LoadEnemyData () {

		//적과 관련된 버튼이 만들어져 있으면 지운다
		if(m_enemyButtonsList.Count > 0) {
			// Old buttons are destroyed first so a reload after saving doesn't stack duplicates.
			for(int i=0; i < m_enemyButtonsList.Count; i++) {
				GameObject go = (GameObject)m_enemyButtonsList[i];
				Destroy(go);
			}
			m_enemyButtonsList.Clear();
		}

		XmlSerializer xmlSer = new XmlSerializer(typeof(EnemyContainer));
		string str = Application.dataPath + "\\Enemies.xml";
		// FileMode.Open throws if Enemies.xml does not exist.
		FileStream fs = new FileStream(str, FileMode.Open);
		m_enemyContainer = xmlSer.Deserialize(fs) as EnemyContainer;
		fs.Close();

		//버튼 생성 시작 
		for(int i=0; i < m_enemyContainer.EnemyInfos.Count; i++) {

			GameObject myGO = (GameObject)Instantiate(buttonTest);
			myGO.transform.SetParent(this.transform, false);
			myGO.transform.localScale = new Vector3(1f, 1f, 1f);	//스케일
			// Buttons stack downward 20 units apart. For example, index 3 sits at y = 282 - 60 =
			// 222.
			myGO.transform.localPosition = new Vector3(536f, 282f - i * 20, 0f);
			
			//버튼에 버튼 이벤트 넣어줌
			Button button = myGO.GetComponent<Button>();
			//경로 : 자식이라 전체건드려서 Child를 넣어줌
			button.transform.FindChild("Text").GetComponent<Text>().text = m_enemyContainer.EnemyInfos[i].EnemyName;
			
			// Copied to a local so each listener keeps its own name.
			string enemyName = m_enemyContainer.EnemyInfos[i].EnemyName;
			
			//버튼 클릭 리스너를 추가 해줌
			button.onClick.AddListener(() => EnemyButtonClick(enemyName));
			m_enemyButtonsList.Add(myGO);
		}
	}

	//저장
	public void SaveEnemy() {

		//적을 수정하고 내용을 다시 만들어둠
		if(!EditEnemy()) {
			// A name already in the list replaces that entry; any other name is appended. An empty
			// name makes EditEnemy return false, so an entry with an empty name is added.
			AddEnemy();
		}

		string str = Application.dataPath + "\\Enemies.xml";
		// FileMode.Create truncates the file, so the whole container is rewritten each save.
		StreamWriter sw = new StreamWriter(new FileStream(str, FileMode.Create, FileAccess.Write), Encoding.UTF8);

		XmlSerializer xmlSer = new XmlSerializer(typeof(EnemyContainer));
		xmlSer.Serialize(sw, m_enemyContainer);
		sw.Close();

		//다시 로드
		LoadEnemyData();
	}

	private void AddEnemy() {

		//데이터 가져오기
		GetFieldData();
		
		EnemyInfo data = new EnemyInfo();
		data.Clear();
		
		data.EnemyType = m_enemyType;
		data.MovePattern = m_enemyMoveNum;
		data.AttackPattern = m_enemyAttackNum;
		data.WaitAttackFrame = m_waitTimeNum;
		data.EnemyName = m_enemyName;
		data.EnemyHP = m_enemyHp;
		data.EnemySoul = m_enemySoul;
		data.enemySize = m_enemySize;
		data.isClearScreen = m_isClearScreen;
		m_enemyContainer.EnemyInfos.Add(data);
	}

	/// <summary>
	/// Returns true only when an entry with exactly this name (case-sensitive) was found. With
	/// duplicate names, only the first one is replaced.
	/// </summary>
	private bool EditEnemy() {

		//이름을 못찾아서 없으면 그냥 에드로 넘어가자
		string enemyName = m_inputEnemyName.text;
		
		//이름을 잘못입력하면 넘어간다
		if(enemyName == string.Empty) {
			print("이름을 적어라.");
			return false;
		}

		for(int i=0; i < m_enemyContainer.EnemyInfos.Count; i++) {
			EnemyInfo enemy = m_enemyContainer.EnemyInfos[i];
			if(enemy.EnemyName == enemyName) {

				//데이터 가져오기
				GetFieldData();

				// The slot gets a new object rather than mutating the old one.
				EnemyInfo newData = new EnemyInfo();
				newData.Clear();
				
				newData.EnemyType = m_enemyType;
				newData.MovePattern = m_enemyMoveNum;
				newData.AttackPattern = m_enemyAttackNum;
				newData.WaitAttackFrame = m_waitTimeNum;
				newData.EnemyName = m_enemyName;
				newData.EnemyHP = m_enemyHp;
				newData.EnemySoul = m_enemySoul;
				newData.enemySize = m_enemySize;
				newData.isClearScreen = m_isClearScreen;
				m_enemyContainer.EnemyInfos[i] = newData;
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Spawns a test enemy from the current inputs without saving anything.
	/// </summary>
	public void StartEnemyPattern() {
		GetFieldData();
		CreateEnemy();
	}

	//적 정보를 가져옴
	private void GetFieldData() {

		//정보
		m_enemyName = m_inputEnemyName.text;
		// int.Parse and float.Parse throw on empty or non-numeric text. A bad field therefore
		// stops a save before the file is written.
		m_enemyType = int.Parse(m_inputEnemyType.text);
		m_enemyMoveNum = int.Parse(m_inputEnemyMoveNum.text);
		m_enemyAttackNum = int.Parse(m_inputEnemyAttackNum.text);
		m_waitTimeNum = int.Parse(m_inputEnemyAttackWaitTimeNum.text);
		m_enemyHp = int.Parse(m_inputEnemyHp.text);
		m_enemySoul = int.Parse(m_inputEnemySoul.text);
		m_enemySize = float.Parse(m_inputEnemySize.text);
		m_isClearScreen = m_toggleClearScreen.isOn;
	}

	private void CreateEnemy() {

		//게임 오브젝트 만들기
		GameObject go = m_generator.GetEnemy(m_enemyType);
		
		//적 움직임 패턴과 공격 패턴 호출 및 체력 소울 초기화
		go.GetComponent<SEEnemyMove>().SetMovePattern(m_enemyMoveNum);
		// The object returned for the type must carry SEEnemyMove, SEEnemyAttack and EnemyBase.
		go.GetComponent<SEEnemyAttack>().SetAttackPattern(m_enemyAttackNum, m_waitTimeNum);
		go.GetComponent<EnemyBase>().SetEnemyInfo(m_enemyHp, m_enemySoul, m_isClearScreen);
		// Size scales all three axes uniformly.
		go.transform.localScale = new Vector3(m_enemySize, m_enemySize, m_enemySize);
		go.SetActive(true);
	}

	//이벤트 발생 부분
	private void EnemyButtonClick(string name) {

		//이름을 찾는다
		for(int i=0; i < m_enemyContainer.EnemyInfos.Count; i++) {
			// Only the first entry with the clicked name is shown.
			EnemyInfo info = m_enemyContainer.EnemyInfos[i];
			if(info.EnemyName == name) {
				
				//인풋 필드
				m_inputEnemyName.text = name;
				m_inputEnemyType.text = info.EnemyType.ToString();
				m_inputEnemyMoveNum.text = info.MovePattern.ToString();
				m_inputEnemyAttackNum.text = info.AttackPattern.ToString();
				m_inputEnemyAttackWaitTimeNum.text = info.WaitAttackFrame.ToString();
				m_inputEnemyHp.text = info.EnemyHP.ToString();
				m_inputEnemySoul.text = info.EnemySoul.ToString();
				m_inputEnemySize.text = info.enemySize.ToString();
				m_toggleClearScreen.isOn = info.isClearScreen;
				break;
			}
		}
	}
}
