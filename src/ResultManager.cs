/*
 * Plays the result screen. Start reads the run's data from PlayerPrefs and schedules every step as
 * its own coroutine, which waits a fixed delay and then runs one action. The steps include
 * fade-ins, the cloud and life sub-sequences, the difficulty bonus, the total-score count, hiding
 * everything, and then either the reward or the game-over ending. m_lifeScoreNum is shared state:
 * the RESULT_DIFFICULT_SCORE step multiplies it, and ProcessTotalScore and ProcessGameOver then
 * read it, so the delays must keep that order.
 */
using UnityEngine;
using System.Collections;

public class ResultManager : MonoBehaviour {

	/// <summary>
	/// These ids select a case in StartDirection. Their values do not set the order of the steps;
	/// the delays in Start do.
	/// </summary>
	private const int RESULT_BACK = 0;
	private const int RESULT_TEXT_RESULT = 1;
	private const int RESULT_CHARACTER_PIC = 2;
	private const int RESULT_LINE = 3;
	private const int RESULT_TEXT_TOTAL = 4;
	private const int RESULT_SOUL = 5;
	private const int RESULT_SOUL_SCORE = 6;
	private const int RESULT_LIFE_SCORE = 7;
	private const int RESULT_TOTAL_SCORE = 8;
	private const int RESULT_CLOUD = 9;
	private const int RESULT_HIDE = 10;
	private const int RESULT_REWARD = 11;

	private const int RESULT_DIFFICULT_SCORE_SHOW = 12;
	private const int RESULT_DIFFICULT_SCORE = 13;
	private const int RESULT_GAME_OVER = 14;

	private CameraShake m_camera;
	private FxSoundPlayer m_sfxPlayer;
	
	public DirectionObject m_blackBack;
	public DirectionObject m_picKangrim;	
	public DirectionObject m_picGirl;
	public DirectionObject m_line;
	public DirectionObject m_textResult;
	public DirectionObject m_testTotal;
	public DirectionObject m_gameOverPic;
	public DirectionObject m_fadeOut;
	 
	/// <summary>
	/// The array is indexed with m_difficult+1, so m_difficult must be between -1 and 1 to stay
	/// within its three entries.
	/// </summary>
	public DirectionObject[] m_difficultScorePic = new DirectionObject[3];
	
	public GameObject m_soul;
	
	public NewNumbers m_soulScore;
	public NewNumbers m_totalScore;
	public NewNumbers m_difficultScore;
	
	public ResultLife m_resultLife;
	public ResultCloud m_resultCloud;
	public ResultReward m_resultReward;

	public BgmSoundPlayer m_bgm;

	private ScoreManager m_scoreManager;

	/// <summary>
	/// This base delay, in seconds, is added to every step's offset in Start.
	/// </summary>
	private float m_startTime=2.3f;
	
	private int resultState = 0;
	
	private int m_heroIndex;
	private int m_difficult;
	
	private int m_soulScoreNum;
	
	private ulong m_nowScoreNum;
	private ulong m_lifeScoreNum;
	private ulong m_totalScoreNum;
	
	/// <summary>
	/// Any nonzero value selects the game-over ending instead of the reward.
	/// </summary>
	private int m_gameOver;
	
	void Awake(){
	}
	
	// Use this for initialization
	void Start () {
		
		// ProcessTotalScore counts up in 60 per-frame steps, so at this rate the count-up takes
		// about one second.
		Application.targetFrameRate = 60;
		
		m_sfxPlayer = GameObject.Find("SFXPlayer").GetComponent<FxSoundPlayer>();

		m_scoreManager = GetComponent<ScoreManager> ();

		m_camera = GetComponent<CameraShake>();
		
		m_heroIndex = PlayerPrefs.GetInt("HEROINDEX");
		m_soulScoreNum = PlayerPrefs.GetInt("SCOREITEMCOUNT");
		m_difficult = PlayerPrefs.GetInt("DIFFICULT");
		m_gameOver = PlayerPrefs.GetInt("GAMEOVER");

		int stageNum = PlayerPrefs.GetInt("STAGENUM");
		// Stage 4 or later forces the game-over ending, even when GAMEOVER was stored as 0.
		if(stageNum>=4){
			m_gameOver = 1;
		}

		int lifeCount = PlayerPrefs.GetInt("LIFECOUNT");
		if(lifeCount<=0){
			lifeCount = 1;
		}

		int soulCount = PlayerPrefs.GetInt("SCOREITEMCOUNT");
		// The base life score is souls times lives, for example 4 × 3 = 12. The difficulty
		// multiplier is applied later, in the RESULT_DIFFICULT_SCORE step.
		m_lifeScoreNum = (ulong)soulCount*(ulong)lifeCount;

		// The score is stored as a string and parsed to ulong, and it is written back the same way
		// in ProcessTotalScore. ulong.Parse throws if the stored text is not a valid unsigned
		// number.
		m_nowScoreNum = ulong.Parse(PlayerPrefs.GetString("SCORE"));

		m_bgm.StartBgm ();
		
		// Each call starts its own coroutine, and each delay is measured from now. For example,
		// RESULT_TOTAL_SCORE fires at 2.3 + 5.0 = 7.3 s, after RESULT_DIFFICULT_SCORE has scaled
		// m_lifeScoreNum at 5.5 s.
		SetResultDirection (RESULT_BACK, m_startTime);
		SetResultDirection (RESULT_CLOUD, m_startTime+0.5f);
		SetResultDirection (RESULT_TEXT_RESULT, m_startTime+1.0f);
		SetResultDirection (RESULT_CHARACTER_PIC, m_startTime+1.5f);
		SetResultDirection (RESULT_SOUL, m_startTime+1.7f);
		SetResultDirection (RESULT_SOUL_SCORE, m_startTime+1.9f);
		SetResultDirection (RESULT_LIFE_SCORE, m_startTime+2.1f);
		SetResultDirection (RESULT_DIFFICULT_SCORE_SHOW, m_startTime+3.0f);
		SetResultDirection (RESULT_DIFFICULT_SCORE, m_startTime+3.2f);
		SetResultDirection (RESULT_LINE, m_startTime+3.5f);
		SetResultDirection (RESULT_TEXT_TOTAL, m_startTime+4.5f);
		SetResultDirection (RESULT_TOTAL_SCORE, m_startTime+5.0f);
		SetResultDirection (RESULT_HIDE, m_startTime+8.0f);

		// Both endings fire at 11.3 s, one second after HideResult.
		if(m_gameOver ==0){
			SetResultDirection (RESULT_REWARD, m_startTime+9.0f);
		}else{	
			SetResultDirection(RESULT_GAME_OVER, m_startTime+9.0f);
		}

		m_resultReward.ShowBack ();
	}
	
	private void SetResultDirection(int index, float time){
		StartCoroutine(StartDirection(index, time));
	}
	
	/// <summary>
	/// Checks Time.time once per frame until it passes the start time plus the delay, runs the
	/// action for one step, and then ends. The first check happens only after the first yield.
	/// </summary>
	IEnumerator StartDirection(int index, float time){
		
		bool isLoop = true;
		
		time += Time.time;
		
		while(isLoop){
			yield return null;
			
			if(Time.time>time){
				switch(index){
				case RESULT_BACK:
					m_camera.ShakeOn(0);
					m_blackBack.StartAlpha(true, 0.2f, false);					
					break;
				case RESULT_TEXT_RESULT:
					m_textResult.StartAlpha(true, 0.05f, false);
					break;
				case RESULT_CHARACTER_PIC:
					// Hero index 0 picks m_picKangrim; any other value picks m_picGirl.
					if(m_heroIndex==0)
						m_picKangrim.StartAlpha(true, 0.05f, false);
					else
						m_picGirl.StartAlpha(true, 0.05f, false);
					break;
				case RESULT_LINE:
					m_line.StartAlpha(true, 0.05f, false);
					break;
				case RESULT_TEXT_TOTAL:
					m_testTotal.StartAlpha(true, 0.05f, false);
					break;
				case RESULT_SOUL:
					m_soul.SetActive(true);
					m_soulScore.gameObject.SetActive(true);
					break;
				case RESULT_SOUL_SCORE:
					m_soulScore.SetNumber((ulong)m_soulScoreNum);
					break;
				case RESULT_LIFE_SCORE:
					m_resultLife.StartLifeScore();
					break;
				case RESULT_TOTAL_SCORE:
					// The count-up runs as its own coroutine because it spans about 60 frames.
					StartCoroutine(ProcessTotalScore());
					break;
				case RESULT_CLOUD:
					m_resultCloud.StartCloud();
					break;
				case RESULT_HIDE:
					HideResult();
					break;
				case RESULT_REWARD:
					m_resultReward.ShowReward();
					break;
				case RESULT_DIFFICULT_SCORE_SHOW:
					m_difficultScore.gameObject.SetActive(true);
					m_difficultScorePic[m_difficult+1].StartAlpha(true, 0.05f, false);
					break;
				case RESULT_DIFFICULT_SCORE:
					// Scales the base life score by difficulty, for example 12 on NORMAL becomes
					// 30000. Any other value leaves the score unmultiplied.
					switch(m_difficult){
					case (int)DIFFICULT.EASY:m_lifeScoreNum *= 1000;break;
					case (int)DIFFICULT.NORMAL:m_lifeScoreNum *= 2500;break;
					case (int)DIFFICULT.HARD:m_lifeScoreNum *= 5000;break;
					}
					m_difficultScore.SetNumber(m_lifeScoreNum);
					break;
				case RESULT_GAME_OVER:
					m_fadeOut.StartAlpha(true, 0.02f, false);
					m_gameOverPic.StartAlpha(true, 0.005f, false);
					StartCoroutine(ProcessGameOver());
					break;
				}
				
				isLoop = false;
			}
		}
	}
	
	/// <summary>
	/// Counts the shown total up from the saved score to the saved score plus the life bonus,
	/// adding one sixtieth of the bonus each frame, and then saves the result. Trace: with a score
	/// of 1000 and a bonus of 30000, addUnit is 500. The first frame only activates the display,
	/// and the second shows 1000 and then 1500.
	/// </summary>
	IEnumerator ProcessTotalScore(){
		bool isLoop = true;
		
		int totalScoreState = 0;
		
		ulong totalScore = m_nowScoreNum;
		
		// Integer division drops the remainder, so the clamp below supplies the last part of the
		// bonus.
		ulong addUnit = m_lifeScoreNum/60;

		while(isLoop){
			yield return null;

			switch(totalScoreState){		
			case 0:
				m_totalScore.gameObject.SetActive(true);
				totalScoreState++;
				break;
			case 1:
				m_totalScore.SetNumber(totalScore);
				totalScoreState++;
				break;
			default:
				break;
			}

			if(totalScoreState>1){
				totalScore+=addUnit;
				
				// The clamp makes the shown and saved total exactly score plus bonus; in the
				// example above, 31000 is reached after 60 additions.
				if(totalScore>=m_nowScoreNum+m_lifeScoreNum){
					totalScore = m_nowScoreNum+m_lifeScoreNum;
					
					// SCORE is written only once, when counting ends.
					PlayerPrefs.SetString("SCORE", totalScore.ToString());
	
					isLoop = false;
				}
				
				m_totalScore.SetNumber(totalScore);
			}			
		}
	}
	
	/// <summary>
	/// Waits until the game-over picture is fully opaque and holds for more than 240 frames. It
	/// then calls a fade-out twice, more than 60 frames apart, and loads a scene chosen by rank.
	/// </summary>
	IEnumerator ProcessGameOver(){
		
		bool isLoop = true;
		
		int waitFrame = 0;
		
		int state = 0;
		
		while(isLoop){
			
			yield return null;
			
			switch(state){
			case 0:
				if(m_gameOverPic.GetComponent<SpriteRenderer>().color.a>=1.0f){
					if(waitFrame>240){
						m_fadeOut.StartAlpha(true, 0.01f, false);
						waitFrame = 0;
						state++;
					}
					waitFrame++;
				}
				break;	
			case 1:
				if(waitFrame>60){
					m_fadeOut.StartAlpha(true, 0.01f, false);
					state++;
					waitFrame = 0;
				}
				waitFrame++;
				break;
			case 2:
				if(waitFrame>60){
					int curMode = PlayerPrefs.GetInt("GAMEMODE");
					// This recomputes the same final total that ProcessTotalScore saved, using the
					// already multiplied life score.
					ulong curScore = m_nowScoreNum+m_lifeScoreNum;
					int rank = m_scoreManager.GetRank(curMode, curScore);
					// The rank is compared with RESULT_HIDE (10): 10 or more loads title, and
					// anything lower loads saveScore.
					if(rank>=RESULT_HIDE){
						Application.LoadLevel("title");
					}else{
						Application.LoadLevel("saveScore");
					}
					isLoop= false;					
				}
				waitFrame++;
				break;
			}
		}
	}
	
	/// <summary>
	/// Fades out every result element that was shown, deactivates the score objects and fades out
	/// the clouds. It runs at 10.3 s.
	/// </summary>
	private void HideResult(){
		m_blackBack.StartAlpha(false, 0.02f, false);
		m_textResult.StartAlpha(false, 0.02f, false);
		
		if(m_heroIndex==0)
			m_picKangrim.StartAlpha(false, 0.02f, false);
		else
			m_picGirl.StartAlpha(false, 0.02f, false);
		
		m_line.StartAlpha(false, 0.02f, false);
		m_testTotal.StartAlpha(false, 0.02f, false);
		// This uses the same m_difficult+1 index as the RESULT_DIFFICULT_SCORE_SHOW step, so it
		// hides the picture that step showed.
		m_difficultScorePic [m_difficult + 1].StartAlpha (false, 0.02f, false);
		
		m_soul.SetActive(false);
		m_soulScore.gameObject.SetActive(false);
		m_resultLife.gameObject.SetActive(false);
		m_difficultScore.gameObject.SetActive(false);		
		m_totalScore.gameObject.SetActive(false);
		
		m_resultCloud.HideCloud();
	}		
}
