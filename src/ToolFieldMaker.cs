using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.Text;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Design tool for per-stage spawn waves stored in StageNField.xml. It shows one numbered button
/// per entry, and entries can be edited, appended or played from a chosen index.
/// </summary>
public class ToolFieldMaker : MonoBehaviour {

	private const int INVALID_INDEX = -1;

	//입력 필드
	public InputField m_inputName;					//출현 몬스터 이름 인풋
	public InputField m_inputSpawnCount;			//몬스터 최대호출수 인풋
	public InputField m_inputWaitFrame;				//몬스터 출현대기시간 인풋
	public InputField m_inputNextSpawnFrame;		//다음 몬스터 출발 시간
	public InputField m_inputMoveType;				//몬스터 이동형태 인풋
	public InputField m_inputStartIndex;			//시작 인덱스 버튼
	public Toggle m_toggleStopSpawn;				//다 죽일때 까지 웨이브가 멈추느냐 안멈추냐
	public Toggle m_toggleSameTimeSpawn;			//같은 테이블의 인덱스를 동시에 스폰
	public GameObject m_fieldButton;				//버튼 테스트

	public FieldPlayer m_fieldPlayer;				//필드 플레이어

	//몬스터 정보 데이트
	//string : 프리팹 오브젝트 이름
	//int : 출현 몬스터
	//int : 몬스터 최대 호출수
	//int : 몬스터 출현 대기시간
	//int : 다음 몬스터가 출격하는 시간
	//int : 이동 형태
	private string m_enemyName;
	private int m_spawnCount;
	private int m_waitFrame;
	private int m_nextSpawnFrame;
	private int m_moveType;
	private int m_startIndex;
	private bool m_isStopSpawn;			//모두 다 죽일때까지 스테이지가 멈추느냐
	private bool m_isSameTimeSpawn;		//같은 테이블에 술된

	private int m_nowStage;		//현재 스테이지
	private int m_selectedIndex = INVALID_INDEX;	//선택했는지 안했는지

	private SEFieldContainer m_fieldContainer;

	private ArrayList m_fieldBtnList = new ArrayList();
	
	/// <summary>
	/// Nothing is loaded here, so m_fieldContainer stays null until one of the LoadStage buttons is
	/// used.
	/// </summary>
	void Start () {
	}

	//스테이지 파일 불러오기
	private void LoadFieldData(int stageNum = 2) {

		// A pick from another stage's list is no pick in this one.
		if(stageNum != m_nowStage) {
			m_selectedIndex = INVALID_INDEX;
		}
		//현재 쓰는 스테이지 알려주기
		m_nowStage = stageNum;

		// Unknown stage numbers fall back to Stage2Field.xml while m_nowStage keeps the given
		// number. This mapping must match the one in SaveXML so saving writes the file that was
		// loaded.
		string path = "\\Stage2Field.xml";
		switch(m_nowStage) {
		case EnvValue.STAGE_3:
			path = "\\Stage3Field.xml";
			break;
		case EnvValue.STAGE_4:
			path = "\\Stage4Field.xml";
			break;
		case EnvValue.STAGE_5:
			path = "\\Stage5Field.xml";
			break;
		case EnvValue.STAGE_2:
			path = "\\Stage2Field.xml";
			break;
		}
		XmlSerializer xmlSer = new XmlSerializer(typeof(SEFieldContainer));
		string str = Application.dataPath + path;
		FileStream fs = new FileStream(str, FileMode.Open);
		m_fieldContainer = xmlSer.Deserialize(fs) as SEFieldContainer;
		fs.Close();

		//버튼 생성
		CreateFieldButtons();
	}

	//필드 버튼들을 해줌
	private void CreateFieldButtons() {

		//적의 정보가 만들어 졌으면 지운다
		if(m_fieldBtnList.Count > 0) {
			for(int i=0; i < m_fieldBtnList.Count; i++) {
				GameObject go = (GameObject)m_fieldBtnList[i];
				Destroy(go);
			}
			m_fieldBtnList.Clear();
		}
		
		List<SEFieldInfo> list = m_fieldContainer.SEFieldInfos;
		// With an empty list no buttons are made; the old ones are already gone.
		if(list.Count <= 0) {
			return;
		}
		
		//버튼 생성 시작 
		int count = 0;
		// Rows hold 40 buttons, 40 units apart, and each new row sits 45 units lower. For example,
		// index 85 lands in row 2, column 5, at (-468, 425).
		int height = 0;
		for(int i=0; i < list.Count; i++) {
			
			//다음 줄로 넘기기
			if((count) % 40 == 0 && count != 0) {
				count = 0;
				height++;
			}
			
			GameObject myGO = (GameObject)Instantiate(m_fieldButton);
			myGO.transform.SetParent(this.transform, false);
			myGO.transform.localScale = new Vector3(1f, 1f, 1f);	//스케일 확인
			myGO.transform.localPosition = new Vector3(-668 + count * 40, 515 - height * 45, 0f);
			
			count++;
			
			//버튼에 버튼 이벤트 넣어줌
			Button button = myGO.GetComponent<Button>();
			//경로 : 자식이라 전체건드려서 Child를 넣어줌
			button.transform.FindChild("Text").GetComponent<Text>().text = i.ToString();
			
			// Copied to a local so each listener keeps its own index.
			int btnIndex = i;
			
			//버튼 클릭 리스너를 추가 해줌
			button.onClick.AddListener(() => FieldButtonClick(btnIndex));
			m_fieldBtnList.Add(myGO);
		}
	}

	//필드를 저장함 (주의사항 : 필드를 실제 버튼을 누르고 들어온다)
	public void SaveField() {

		//필드에 선택한게 아무것도 없을 때
		if(m_selectedIndex == INVALID_INDEX) {
			// m_selectedIndex is set only by clicking an entry button, and reset when another
			// stage loads.
			return;
		}

		//필드 전부 취급
		GetFieldData();
		
		// The selected entry is edited in place, and the start-index input is not stored.
		m_fieldContainer.SEFieldInfos[m_selectedIndex].EnemyName = m_enemyName;
		m_fieldContainer.SEFieldInfos[m_selectedIndex].SpawnCount = m_spawnCount;
		m_fieldContainer.SEFieldInfos[m_selectedIndex].WaitFrame = m_waitFrame;
		m_fieldContainer.SEFieldInfos[m_selectedIndex].NextSpawnFrame = m_nextSpawnFrame;
		m_fieldContainer.SEFieldInfos[m_selectedIndex].MoveType = m_moveType;
		m_fieldContainer.SEFieldInfos[m_selectedIndex].IsStopSpawn = m_isStopSpawn;
		m_fieldContainer.SEFieldInfos[m_selectedIndex].IsSameTimeSpawn = m_isSameTimeSpawn;

		SaveXML();
		
	}

	//필드를 추가함 (주의사항 : 현재 실행하고 있는 스테이지 적 데이터에 추가됨)
	public void AddField() {

		//스테이지를 불러오지 않았을 때
		if(m_fieldContainer == null) {
			return;
		}

		// Always appended at the end of the stage currently loaded.
		SEFieldInfo newInfo = new SEFieldInfo();
		
		//필드 전부 취급
		GetFieldData();
		
		newInfo.EnemyName = m_enemyName;
		newInfo.SpawnCount = m_spawnCount;
		newInfo.WaitFrame = m_waitFrame;
		newInfo.NextSpawnFrame = m_nextSpawnFrame;
		newInfo.MoveType = m_moveType;
		newInfo.IsStopSpawn = m_isStopSpawn;
		newInfo.IsSameTimeSpawn = m_isSameTimeSpawn;
		m_fieldContainer.SEFieldInfos.Add(newInfo);
		
		SaveXML();
	}

	private void GetFieldData() {

		//정보
		m_enemyName = m_inputName.text;
		// int.Parse throws on empty or non-numeric text, so nothing is saved.
		m_spawnCount = int.Parse(m_inputSpawnCount.text);
		m_waitFrame = int.Parse(m_inputWaitFrame.text);
		m_nextSpawnFrame = int.Parse(m_inputNextSpawnFrame.text);
		m_moveType = int.Parse(m_inputMoveType.text);
		m_isStopSpawn = m_toggleStopSpawn.isOn;
		m_isSameTimeSpawn = m_toggleSameTimeSpawn.isOn;
	}

	//필드 버튼 클릭 부분
	private void FieldButtonClick(int index) {

		//적이 선택되었다고 알려줌
		m_selectedIndex = index;
		
		SEFieldInfo info = m_fieldContainer.SEFieldInfos[index];
		
		//인풋 필드
		m_inputName.text = info.EnemyName;
		m_inputSpawnCount.text = info.SpawnCount.ToString();
		m_inputWaitFrame.text = info.WaitFrame.ToString();
		m_inputNextSpawnFrame.text = info.NextSpawnFrame.ToString();
		m_inputMoveType.text = info.MoveType.ToString();
		m_toggleStopSpawn.isOn = info.IsStopSpawn;
		m_toggleSameTimeSpawn.isOn = info.IsSameTimeSpawn;
	}

	//XML 저장함
	private void SaveXML() {

		string path = "\\Stage2Field.xml";
		switch(m_nowStage) {
		case EnvValue.STAGE_3:
			path = "\\Stage3Field.xml";
			break;
		case EnvValue.STAGE_4:
			path = "\\Stage4Field.xml";
			break;
		case EnvValue.STAGE_5:
			path = "\\Stage5Field.xml";
			break;
		case EnvValue.STAGE_2:
			path = "\\Stage2Field.xml";
			break;
		}

		//파일 저장	
		string str = Application.dataPath + path;
		// FileMode.Create truncates, so the whole stage list is rewritten.
		StreamWriter sw = new StreamWriter(new FileStream(str, FileMode.Create, FileAccess.Write), Encoding.UTF8);

		XmlSerializer xmlSer = new XmlSerializer(typeof(SEFieldContainer));
		xmlSer.Serialize(sw, m_fieldContainer);
		// Reloading rebuilds the buttons so an appended entry gets its own button.
		sw.Close();

		//현재 스테이지 다시 로드
		LoadFieldData(m_nowStage);
	}

	//필드 시작
	public void StartField() {
		// An empty input keeps the previous start index, which is 0 before any is entered.
		if(m_inputStartIndex.text != string.Empty) {
			m_startIndex = int.Parse(m_inputStartIndex.text);
		}

		//필드를 해당 스테이지와 인덱스 번호로 재시작 해준다
		m_fieldPlayer.RestartField(m_nowStage, m_startIndex);
	}

	//스테이지2로 변경 & 로드
	public void LoadStage2() {
		LoadFieldData(EnvValue.STAGE_2);
	}

	//스테이지3로 변경 & 로드
	public void LoadStage3() {
		LoadFieldData(EnvValue.STAGE_3);
	}

	//스테이지4로 변경 & 로드
	public void LoadStage4() {
		LoadFieldData(EnvValue.STAGE_4);
	}

	//스테이지5로 변경 & 로드
	public void LoadStage5() {
		LoadFieldData(EnvValue.STAGE_5);
	}
}
