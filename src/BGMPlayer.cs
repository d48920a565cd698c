using UnityEngine;

/// <summary>
/// 스테이지 BGM. m_stageBGM[스테이지 번호] 의 BgmSoundPlayer 하나를 울린다.
/// Start 에서 지금 스테이지("STAGENUM", 보스 러시는 첫 보스 0)의 곡을 시작하고, 그 뒤로 IsCreateBGM() 이 true
/// (GameManager 는 이걸 기다려 로딩을 끝낸다). PlayStageBGM 은 울리던 곡을 페이드아웃하고 새 곡을 처음부터.
/// "OPTION_BGM" 이 EnvValue.BGM_OFF 면 울리지 않는다(BgmSoundPlayer.StartBgm 이 본다).
/// </summary>
public class BGMPlayer : MonoBehaviour {

	public BgmSoundPlayer[] m_stageBGM;

	private int m_nowStage = -1;
	private bool isCreateBGM = false;

	void Start () {
		int stage = PlayerPrefs.GetInt("STAGENUM");
		if(PlayerPrefs.GetInt("GAMEMODE") == EnvValue.GAME_MODE_BOSSRUSH){
			stage = 0;
		}

		PlayStageBGM(stage);
		isCreateBGM = true;
	}

	public bool IsCreateBGM(){
		return isCreateBGM;
	}

	public void PlayStageBGM(int stage){
		if(m_nowStage >= 0){
			m_stageBGM[m_nowStage].FadeOut();
		}
		m_nowStage = stage;
		m_stageBGM[m_nowStage].StartBgm();
	}
}
