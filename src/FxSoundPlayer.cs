/*
 * Plays sound effects by numeric code, routing each code to one or more AudioPlay components.
 * Start resolves every voice by name, looking for three explosions anywhere in the scene and the
 * rest among this object's children. It then reads the stored SFX option and sets isLoadEnd.
 * PlayFxSound returns at once when the option equals EnvValue.SFX_OFF. Otherwise shots,
 * explosions, soul pickups, hits and talisman impacts each use a pool of three voices so repeats
 * can overlap, while the other codes map to a single voice, and codes outside 1 to 26 play
 * nothing.
 */
using UnityEngine;

public class FxSoundPlayer : MonoBehaviour {
	AudioPlay explosion0;
	AudioPlay explosion1;
	AudioPlay explosion2;
	AudioPlay explosion_big_0;
	AudioPlay heroShot1;
	AudioPlay heroShot2;
	AudioPlay heroShot3;
	AudioPlay getSoul1;
	AudioPlay getSoul2;
	AudioPlay getSoul3;
	AudioPlay getSoulMode;
	AudioPlay readySoulMode;
	AudioPlay stage1BossLaughter;
	AudioPlay hitNormal1;
	AudioPlay hitNormal2;
	AudioPlay hitNormal3;
	AudioPlay bomb;
	AudioPlay homingShot;
	AudioPlay talismanImpact;
	AudioPlay talismanImpact2;
	AudioPlay talismanImpact3;
	AudioPlay clickBig;
	AudioPlay openDoor;
	AudioPlay heroDamage;
	AudioPlay gaugeMax;
	AudioPlay ok;
	AudioPlay cancel;
	AudioPlay BossEnd;
	AudioPlay doorSlide;
	AudioPlay doorClose;
	AudioPlay menuSelect;
	AudioPlay engageLeaf;
	AudioPlay startMagicCircle;
	AudioPlay lastExplosion;
	AudioPlay heartBeat;
	AudioPlay menuMove;
	AudioPlay menuCancel;
	bool isLoadEnd;
	int	optionSfx;

	/// <summary>
	/// Codes accepted by PlayFxSound; callers pass these numbers.
	/// </summary>
	const int HERO_SHOT = 1;
	const int EXPLOSION = 2;
	const int GET_SOUL = 3;
	const int START_SOUL_COLLECT_MODE = 4;
	const int STAGE_1_BOSS_LAUGH = 5;
	const int READY_SOUL_MODE = 6;
	const int ENEMY_HIT = 7;
	const int KANGRIM_BOMB = 8;
	const int HOMING_SHOT = 9;
	const int TALISMAN_IMPACT = 10;
	const int CLICK_BIG = 11;
	const int OPEN_DOOR = 12;
	const int HERO_DAMAGE = 13;
	const int GAUGE_MAX = 14;
	const int OK = 15;
	const int CANCEL = 16;
	const int BOSS_END = 17;
	const int DOOR_SLIDE = 18;
	const int DOOR_CLOSE = 19;
	const int MENU_SELECT = 20;
	const int ENGAGE_LEAF = 21;
	const int START_MAGIC_CIRCLE = 22;
	const int LAST_EXPLOSION = 23;
	const int HEART_BEAT = 24;
	const int MENU_MOVE = 25;
	const int MENU_CANCEL = 26;

	/// <summary>
	/// Compared with EnvValue.SFX_OFF; loaded in Start and replaced by SetOption.
	/// </summary>
	int m_optionPlaySFX;

	void Start () {


		// Every named object must exist: a failed lookup throws here, and isLoadEnd then stays
		// false.
		explosion0 = GameObject.Find ("Explosion1").GetComponent<AudioPlay> ();
		explosion1 = GameObject.Find ("Explosion2").GetComponent<AudioPlay> ();
		explosion2 = GameObject.Find ("Explosion3").GetComponent<AudioPlay> ();
		// These names are looked up among this transform's children.
		heroShot1 = transform.FindChild("HeroShot1").GetComponent<AudioPlay>();
		heroShot2 = transform.FindChild("HeroShot2").GetComponent<AudioPlay>();
		heroShot3 = transform.FindChild("HeroShot3").GetComponent<AudioPlay>();
		getSoul1 = transform.FindChild("GetSoul1").GetComponent<AudioPlay>();
		getSoul2 = transform.FindChild("GetSoul2").GetComponent<AudioPlay>();
		getSoul3 = transform.FindChild("GetSoul3").GetComponent<AudioPlay>();
		getSoulMode = transform.FindChild("GetSoulMode").GetComponent<AudioPlay>();
		readySoulMode = transform.FindChild("ReadySoulMode").GetComponent<AudioPlay>();
		stage1BossLaughter = transform.FindChild("Stage1BossLaughter").GetComponent<AudioPlay>();
		hitNormal1 = transform.FindChild ("HitNormal1").GetComponent<AudioPlay> ();
		hitNormal2 = transform.FindChild ("HitNormal2").GetComponent<AudioPlay> ();
		hitNormal3 = transform.FindChild ("HitNormal3").GetComponent<AudioPlay> ();
		bomb = transform.FindChild ("Bomb").GetComponent<AudioPlay> ();
		homingShot = transform.FindChild ("Homing").GetComponent<AudioPlay> ();
		talismanImpact = transform.FindChild ("TalismanImpact").GetComponent<AudioPlay> ();
		talismanImpact2 = transform.FindChild ("TalismanImpact2").GetComponent<AudioPlay> ();
		talismanImpact3 = transform.FindChild ("TalismanImpact3").GetComponent<AudioPlay> ();
		clickBig = transform.FindChild ("ClickBig").GetComponent<AudioPlay> ();
		openDoor = transform.FindChild ("OpenDoor").GetComponent<AudioPlay> ();
		heroDamage = transform.FindChild ("HeroDamage").GetComponent<AudioPlay> ();
		gaugeMax  = transform.FindChild ("GaugeMax").GetComponent<AudioPlay> ();
		ok = transform.FindChild ("Ok").GetComponent<AudioPlay> ();
		cancel = transform.FindChild ("Cancel").GetComponent<AudioPlay> ();
		BossEnd = transform.FindChild ("BossEnd").GetComponent<AudioPlay> ();
		// Child names and field names differ in places; for example, the DoorMove child feeds
		// doorSlide.
		doorSlide = transform.FindChild ("DoorMove").GetComponent<AudioPlay> ();
		doorClose = transform.FindChild ("DoorClose").GetComponent<AudioPlay> ();
		menuSelect = transform.FindChild ("MenuSelect").GetComponent<AudioPlay> ();
		engageLeaf = transform.FindChild ("EngageLeaf").GetComponent<AudioPlay> ();
		startMagicCircle = transform.FindChild ("StarMagicCircle").GetComponent<AudioPlay> ();
		lastExplosion = transform.FindChild ("LastExplosion").GetComponent<AudioPlay> ();
		heartBeat = transform.FindChild ("HeartBeat").GetComponent<AudioPlay> ();
		menuMove = transform.FindChild ("MenuMove").GetComponent<AudioPlay> ();
		menuCancel = transform.FindChild ("MenuCancel").GetComponent<AudioPlay> ();

		// PlayerPrefs.GetInt returns 0 when the key was never saved.
		m_optionPlaySFX = PlayerPrefs.GetInt ("OPTION_SFX");

		isLoadEnd = true;		
	}

	/// <summary>
	/// Becomes true only after Start has assigned every voice, so callers can wait on it before
	/// calling PlayFxSound.
	/// </summary>
	public bool IsLoadEnd(){
		return isLoadEnd;
	}

	/// <summary>
	/// Changes only the in-memory option; nothing is written back to PlayerPrefs.
	/// </summary>
	public void SetOption(int option){
		m_optionPlaySFX = option;
	}


	/// <summary>
	/// The option check comes before the switch, so while SFX is off no code plays anything, pooled
	/// or single.
	/// </summary>
	public void PlayFxSound(int num){
		if (m_optionPlaySFX == EnvValue.SFX_OFF) {
			return;
		}
		switch (num) {
		case HERO_SHOT:
			// Picks the first idle voice. If all three are busy, Random.Range(0, 3) returns 0, 1
			// or 2 and plays one of them, with 0 mapping to heroShot1.
			if(!heroShot1.IsPlay()){
				heroShot1.PlayFxSound();
			}else if(!heroShot2.IsPlay()){
				heroShot2.PlayFxSound();
			}else if(!heroShot3.IsPlay()){
				heroShot3.PlayFxSound();
			}else{
				switch(Random.Range(0, 3)){
				case 1:
					heroShot2.PlayFxSound();
					break;
				case 2:
					heroShot3.PlayFxSound();
					break;
				default:
					heroShot1.PlayFxSound();
					break;
				}
			}
			break;
			
		case EXPLOSION:
			if(!explosion0.IsPlay()){
				explosion0.PlayFxSound();
			}else if(!explosion1.IsPlay()){
				explosion1.PlayFxSound();
			}else if(!explosion2.IsPlay()){
				explosion2.PlayFxSound();
			}else{
				// Here 1 maps to explosion2 and 2 maps to explosion1.
				switch(Random.Range(0, 3)){
				case 1:
					explosion2.PlayFxSound();
					break;
				case 2:
					explosion1.PlayFxSound();
					break;
				default:
					explosion0.PlayFxSound();
					break;
				}
			}


			break;
		case GET_SOUL:
			if(!getSoul1.IsPlay()){
				
				getSoul1.PlayFxSound();
			}else if(!getSoul2.IsPlay()){

				getSoul2.PlayFxSound();
			}else if(!getSoul3.IsPlay()){

				getSoul3.PlayFxSound();
			}else{

				switch(Random.Range(0, 3)){
				case 1:
					getSoul2.PlayFxSound();
					break;
				case 2:
					getSoul3.PlayFxSound();
					break;
				default:
					getSoul1.PlayFxSound();
					break;
				}
			}
			break;

		case START_SOUL_COLLECT_MODE:
			getSoulMode.PlayFxSound ();
			break;
		case STAGE_1_BOSS_LAUGH:
			stage1BossLaughter.PlayFxSound();
			break;
		case READY_SOUL_MODE:
			readySoulMode.PlayFxSound();
			break;
		case ENEMY_HIT:

			// When all three hit voices are busy, this hit plays no sound.
			if(!hitNormal1.IsPlay()){
				hitNormal1.PlayFxSound();
			}else if(!hitNormal2.IsPlay()){
				hitNormal2.PlayFxSound();
			}else if(!hitNormal3.IsPlay()){
				hitNormal3.PlayFxSound();
			}
			break;
		case KANGRIM_BOMB:
			bomb.PlayFxSound();
			break;
		case HOMING_SHOT:
			homingShot.PlayFxSound();
			break;
		case TALISMAN_IMPACT:
			if(!talismanImpact.IsPlay()){
				talismanImpact.PlayFxSound();
			}else if(!talismanImpact2.IsPlay()){
				talismanImpact2.PlayFxSound();
			}else if(!talismanImpact3.IsPlay()){
				talismanImpact3.PlayFxSound();
			}else{
				// When all three are busy, the first impact voice is played again.
				talismanImpact.PlayFxSound();
			}
			break;
		case CLICK_BIG:
			clickBig.PlayFxSound();
			break;
		case OPEN_DOOR:
			openDoor.PlayFxSound();
			break;
		case HERO_DAMAGE:
			heroDamage.PlayFxSound();
			break;
		case GAUGE_MAX:
			gaugeMax.PlayFxSound();
			break;
		case OK:
			ok.PlayFxSound();
			break;
		case CANCEL:
			cancel.PlayFxSound();
			break;
		case BOSS_END:
			BossEnd.PlayFxSound();
			break;
		case DOOR_SLIDE:
			doorSlide.PlayFxSound();
			break;
		case DOOR_CLOSE:
			doorClose.PlayFxSound();
			break;
		case MENU_SELECT:
			menuSelect.PlayFxSound();
			break;
		case ENGAGE_LEAF:
			engageLeaf.PlayFxSound();
			break;
		case START_MAGIC_CIRCLE:
			startMagicCircle.PlayFxSound();
			break;
		case LAST_EXPLOSION:
			lastExplosion.PlayFxSound();
			break;
		case HEART_BEAT:
			heartBeat.PlayFxSound();
			break;
		case MENU_MOVE:
			menuMove.PlayFxSound();
			break;
		case MENU_CANCEL:
			menuCancel.PlayFxSound();
			break;
		}

	}




}
