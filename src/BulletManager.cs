/*
 * Pools every bullet and hit effect for the hero and enemies, builds them over a few frames and
 * hands them out round robin. Start runs CreateHeroBulletCoroutine, which reads the hero and the
 * stage from PlayerPrefs, fills the hero, homing, sub-bullet and hit-effect pools, then chains
 * into CreateEnemyBulletCoroutine. Only that second coroutine sets isLoadEnd, so callers should
 * poll IsLoadEnd or GetLoadingEnd before taking bullets. Stage 0 uses BulletBase enemy bullets
 * that this class ticks each frame; other stages use SEBullet. DestroyBulletList tears down the
 * enemy pool, and CreateEnemyBullet builds the pool for the next stage.
 */
using UnityEngine;
using System.Collections;

public class BulletManager : MonoBehaviour {

    /// <summary>
    /// Size of the stage-0 enemy pool; other stages use a fixed 2500 instead.
    /// </summary>
    public int poolMaxCount = 10;

    const int GIRL_SUB_BULLET_COUNT = 200;

	public GameObject bulletBase;
    public GameObject heroBullet;
    public GameObject heroBulletSoulCol;
    public GameObject homingBullet;
    public GameObject damageEffect;
    public GameObject laserBullet;
    public GameObject heroBulletGirlSubBullet;
    public GameObject seBulletObject;

    //ステージ２
    public GameObject heroBullet2;
    public GameObject heroBulletSoulCol2;



	/// <summary>
	/// Scratch reference shared by every instantiate loop and by the getters that read GameObjects.
	/// </summary>
	GameObject obj;

    BulletBase enemyBullet;
    BulletBase returnBullet;
    private HomingShot homingShot;
    private EnemyHitEffect enemyHitEffect;
    private HeroLaserBullet heroLaserBullet;
    GirlSubBullet girlSubBullet;
    SEBullet        seBullet;

	/// <summary>
	/// Each index below is the cursor of one pool's round robin and wraps to 0 at that list's
	/// count.
	/// </summary>
	int bulletIndex=0;
    int heroBulletIndex = 0;
    int soulColBulletIndex = 0;
    int homingBulletIndex=0;
    int specialBulletIndex = 0;
    int damageEffIndex = 0;
    int laserBulletIndex = 0;
    int girlSubBulletIndex = 0;
    int seBulletIndex = 0;

    bool isLoadEnd=false;
    bool isSpawnSoul=false;

    /// <summary>
    /// The hero, soul-col, laser and special lists are read as GameObjects, and their getters call
    /// GetComponent on each fetch; the other lists hold the components themselves, so each getter's
    /// cast must match its list.
    /// </summary>
    ArrayList heroBulletList = new ArrayList();
    ArrayList heroBulletSoulColList = new ArrayList();
    ArrayList enemyBulletList = new ArrayList();
    ArrayList homingBulletList = new ArrayList();
    ArrayList damageEffList = new ArrayList();
    ArrayList laserBulletList = new ArrayList();
    ArrayList girlSubBulletList = new ArrayList();
    ArrayList SEBulletList = new ArrayList();
    ArrayList specialBulletList = new ArrayList();

    public Material[]   bulletMaterials;

    int stageNum;

    int heroIndex;

	void Start () {
        StartCoroutine( CreateHeroBulletCoroutine() );
	}

    public bool GetLoadingEnd(){
        return isLoadEnd;
    }

    public void DestroyBulletList(){
        StartCoroutine( DestroyBulletListCoroutine() );
    }

    IEnumerator DestroyBulletListCoroutine(){

        // This ends UpdateStage1Bullets and makes IsLoadEnd report false until the next pool is
        // built.
        isLoadEnd = false;

        bool    isLoop = true;
        int loopCount = 0;
        // Reads the stage from PlayerPrefs rather than the stageNum field, so the branch follows
        // the saved value.
        int nowStageNum = PlayerPrefs.GetInt("STAGENUM");

        int destroyIndex = 0;

        if( nowStageNum == 0 ){
            loopCount = enemyBulletList.Count;
            
            //輪舞曲で念のため。
            StopCoroutine( UpdateStage1Bullets() );

        }else{
            loopCount = SEBulletList.Count;

        }

        // Spreads the Destroy calls across frames: stage 0 destroys one BulletBase per frame, and
        // other stages destroy up to three SEBullets per frame, so 2500 SEBullets take 834 frames
        // (833 frames of three, then one).
        while( isLoop ){
            yield return null;

            if( nowStageNum == 0 ){
                returnBullet = (BulletBase)enemyBulletList[destroyIndex];
                Destroy( returnBullet.gameObject );

            }else{
                SEBullet tmpSEBullet;

                tmpSEBullet = (SEBullet)SEBulletList[destroyIndex];
                Destroy( tmpSEBullet.gameObject );

                // These inner advances and the shared one below move the index three places per
                // pass; the bounds checks stop at the last element when the count is not a
                // multiple of three.
                destroyIndex++;
                if( destroyIndex  < loopCount ){
                    tmpSEBullet = (SEBullet)SEBulletList[destroyIndex];
                    Destroy( tmpSEBullet.gameObject );

                    destroyIndex++;
                    if( destroyIndex < loopCount ){
                        tmpSEBullet = (SEBullet)SEBulletList[destroyIndex];
                        Destroy( tmpSEBullet.gameObject );
                    }
                }

            }

            destroyIndex++;
            if( destroyIndex >= loopCount ){
                isLoop = false;
                if( nowStageNum == 0 ){
                    // Clearing only after the last Destroy keeps the list indices valid while the
                    // loop is still reading them.
                    enemyBulletList.Clear();
                }else{
                    SEBulletList.Clear();
                }
                
            }
        }

    }

    IEnumerator CreateHeroBulletCoroutine(){
        yield return null;

        heroIndex = PlayerPrefs.GetInt("HEROINDEX");

        stageNum = PlayerPrefs.GetInt("STAGENUM");
        
        // Hero index 0 gets 100 each of hero, soul-col and laser bullets; any other hero gets 100
        // hero and soul-col bullets from the stage-2 prefabs and no laser bullets.
        if( heroIndex == 0 ){
            for(int i = 0; i < 100; i++){
                obj = (GameObject)Instantiate(heroBullet, heroBullet.transform.position, Quaternion.identity);
                heroBulletList.Add(obj);
                obj = (GameObject)Instantiate(heroBulletSoulCol, heroBulletSoulCol.transform.position, Quaternion.identity);
                heroBulletSoulColList.Add(obj);
                obj = (GameObject)Instantiate(laserBullet, laserBullet.transform.position, Quaternion.identity);
                laserBulletList.Add(obj);
            }
        }else{
            for(int i = 0; i < 100; i++){
                obj = (GameObject)Instantiate(heroBullet2, heroBullet2.transform.position, Quaternion.identity);
                heroBulletList.Add(obj);
                obj = (GameObject)Instantiate(heroBulletSoulCol2, heroBulletSoulCol2.transform.position, Quaternion.identity);
                heroBulletSoulColList.Add(obj);
            }
        }

        // Fixed pool sizes: 50 homing shots, GIRL_SUB_BULLET_COUNT sub bullets and 50 hit effects,
        // each stored as its component.
        for(int i = 0; i < 50; i++){
            obj = (GameObject)Instantiate( homingBullet, homingBullet.transform.position, Quaternion.identity );
            homingShot = obj.GetComponent<HomingShot>();
            homingBulletList.Add(homingShot);
        }

        //サブバレット
        for(int i = 0; i < GIRL_SUB_BULLET_COUNT; i++){
            obj = (GameObject)Instantiate( heroBulletGirlSubBullet, heroBulletGirlSubBullet.transform.position, Quaternion.identity );
            girlSubBullet = obj.GetComponent<GirlSubBullet>();
            girlSubBulletList.Add(girlSubBullet);
        }

        for(int i = 0; i < 50; i++){
            obj = (GameObject)Instantiate( damageEffect, damageEffect.transform.position, Quaternion.identity );
            enemyHitEffect = obj.GetComponent<EnemyHitEffect>();
            damageEffList.Add(enemyHitEffect);
            
        }

        // The enemy pool is built only after the hero pools, so isLoadEnd being true also means
        // these pools are ready.
        StartCoroutine( CreateEnemyBulletCoroutine() );


    }

    /// <summary>
    /// Advances stageNum by one before building, so a call made during stage 0 switches to the
    /// SEBullet pool.
    /// </summary>
    public void CreateEnemyBullet(){
        stageNum += 1;
        StartCoroutine( CreateEnemyBulletCoroutine() );

    }

    IEnumerator CreateEnemyBulletCoroutine(){

        yield return null;

        // Stage 0 builds poolMaxCount BulletBase bullets; every other stage builds 2500 SEBullets.
        switch( stageNum ){
            case 0:
        
                for(int i = 0; i < poolMaxCount; i++){
                    obj = (GameObject)Instantiate(bulletBase, bulletBase.transform.position, Quaternion.identity);
                    enemyBullet = obj.GetComponent<BulletBase>();
                    enemyBulletList.Add(enemyBullet);
                }
            break;

            default:
                for(int i = 0; i < 2500; i++){
                    obj = (GameObject)Instantiate( seBulletObject, seBulletObject.transform.position, Quaternion.identity );
                    seBullet = obj.GetComponent<SEBullet>();
                    SEBulletList.Add( seBullet );
                }
            break;
        }



        // Homing shots are handed out by pre-increment, so after this reset the next GetHomingShot
        // returns element 1.
        homingBulletIndex = 0;
        // This is set only once the enemy pool exists. It also keeps UpdateStage1Bullets looping.
        isLoadEnd = true;

        // Only stage 0 bullets are ticked from here; SEBullets are not updated by this class.
        if( stageNum == 0 ){
		    StartCoroutine( UpdateStage1Bullets() );
        }
    }

    /// <summary>
    /// Calls UpdateBullet on every pooled enemy bullet once per frame, in flight or not, until
    /// isLoadEnd goes false.
    /// </summary>
    IEnumerator UpdateStage1Bullets(){
        while( isLoadEnd ){
            yield return null;
            for(int i = 0; i < enemyBulletList.Count; i++){
                enemyBullet = (BulletBase)enemyBulletList[i];
                enemyBullet.UpdateBullet();
            }

        }
    }

    /// <summary>
    /// Returns the element at the cursor and then advances it; with 100 bullets the calls cycle
    /// through 0 to 99, and the 101st call returns the first bullet again whether or not it is
    /// still in flight.
    /// </summary>
    public HeroBullet GetHeroBullet(){
        obj = (GameObject)heroBulletList[heroBulletIndex];
        heroBulletIndex += 1;
        if(heroBulletIndex >= heroBulletList.Count){
            heroBulletIndex = 0;
        }
        return obj.GetComponent<HeroBullet>();
    }

    public HeroBullet GetSoulColBullet(){
        obj = (GameObject)heroBulletSoulColList[soulColBulletIndex];
        soulColBulletIndex += 1;
        if(soulColBulletIndex >= heroBulletSoulColList.Count){
            soulColBulletIndex = 0;
        }
        return obj.GetComponent<HeroBullet>();
    }

    /// <summary>
    /// Advances before reading, so the first call returns element 1; with 50 effects the 50th call
    /// wraps to element 0.
    /// </summary>
    public EnemyHitEffect GetDamageEff(){
        damageEffIndex += 1;
        if(damageEffIndex >= damageEffList.Count){
            damageEffIndex = 0;
        }
        return (EnemyHitEffect)damageEffList[damageEffIndex];
    }

    /// <summary>
    /// This list is filled only for hero index 0.
    /// </summary>
    public HeroLaserBullet GetLaserBullet(){
        obj = (GameObject)laserBulletList[laserBulletIndex];
        laserBulletIndex += 1;
        if(laserBulletIndex >= laserBulletList.Count){
            laserBulletIndex = 0;
        }
        return obj.GetComponent<HeroLaserBullet>();
    }

	/// <summary>
	/// Same pre-increment pattern as GetDamageEff.
	/// </summary>
	public HomingShot GetHomingShot(){
		homingBulletIndex += 1;
		if(homingBulletIndex >= homingBulletList.Count){
			homingBulletIndex = 0;
		}
		return (HomingShot)homingBulletList[homingBulletIndex];
	}

    /// <summary>
    /// Same pre-increment pattern; the 200 sub bullets come out as 1 to 199, then 0.
    /// </summary>
    public GirlSubBullet GetGirlSubBullet(){
        girlSubBulletIndex += 1;
        if(girlSubBulletIndex >= girlSubBulletList.Count){
            girlSubBulletIndex = 0;
        }

        return (GirlSubBullet)girlSubBulletList[girlSubBulletIndex];
    }

	/// <summary>
	/// Reads and then advances; with poolMaxCount 10 the eleventh call returns the first bullet
	/// again.
	/// </summary>
	public BulletBase GetBullet(){       
        returnBullet = (BulletBase)enemyBulletList[bulletIndex];
		bulletIndex += 1;
		if(bulletIndex >= enemyBulletList.Count){
			bulletIndex = 0;
		}



		return returnBullet;
	}

    /// <summary>
    /// Pre-increments like GetDamageEff; the 2500 SEBullets come out as 1 to 2499, then 0.
    /// </summary>
    public SEBullet GetSEBullet(){
        seBulletIndex += 1;
        if(seBulletIndex >= SEBulletList.Count ){
			seBulletIndex = 0;
		}

        return (SEBullet)SEBulletList[seBulletIndex];
    }

    public BulletBase GetSpecialBullet(){
        obj = (GameObject)specialBulletList[specialBulletIndex];
        specialBulletIndex += 1;
        if(specialBulletIndex >= specialBulletList.Count){
            specialBulletIndex = 0;
        }
        return obj.GetComponent<BulletBase>();
    }

    /// <summary>
    /// num must lie within bulletMaterials, or the indexing throws IndexOutOfRangeException.
    /// </summary>
    public Material GetBulletPic(int num){
        return bulletMaterials[num];
    }
    

    /// <summary>
    /// Returns the same flag as GetLoadingEnd.
    /// </summary>
    public bool IsLoadEnd(){
        return isLoadEnd;
    }

    int hideBulletFrame;

    /// <summary>
    /// A type of 0 sets isSpawnSoul and any other value clears it. The call sends HideBullet to
    /// every active BulletBase (stage 0) or SEBullet found by a scene search rather than from the
    /// pools, and starts ChangeBullet for one repeat sweep. hideBulletFrame is shared, so a call
    /// made while ChangeBullet runs rewrites the counter that the running coroutine also reads.
    /// </summary>
    public void HideBullet(int type=0){
        hideBulletFrame = 0;
        if( type == 0 ){
            isSpawnSoul = true;
        }else{
            isSpawnSoul = false;
        }
        
        StartCoroutine( ChangeBullet() );

        if( stageNum == 0 ){
            Object[] objects = GameObject.FindObjectsOfType(typeof(BulletBase));
            BulletBase bulletBase;
            foreach(Object o in objects){
                bulletBase = (BulletBase) o;
                bulletBase.SendMessage("HideBullet", SendMessageOptions.DontRequireReceiver );
            }
        }else{
            Object[] objects = GameObject.FindObjectsOfType(typeof(SEBullet));
            SEBullet seBullet;
            foreach(Object o in objects){
                seBullet = (SEBullet) o;
                seBullet.SendMessage("HideBullet", SendMessageOptions.DontRequireReceiver );
            }
        }


    }

    /// <summary>
    /// The counter starts at 1 and rises once per frame; the single sweep runs when it reaches 20
    /// and the loop ends at 30, so bullets that became active after HideBullet are hidden about 19
    /// frames later.
    /// </summary>
    IEnumerator ChangeBullet(){
        hideBulletFrame = 1;
        while( hideBulletFrame < 30 ){
            yield return null;

            if( hideBulletFrame % 20 == 0 ){
            if( stageNum == 0 ){
                Object[] objects = GameObject.FindObjectsOfType(typeof(BulletBase));
                BulletBase bulletBase;
                foreach(Object o in objects){
                    bulletBase = (BulletBase) o;
                    bulletBase.SendMessage("HideBullet", SendMessageOptions.DontRequireReceiver );
                }
            }else{
                Object[] objects = GameObject.FindObjectsOfType(typeof(SEBullet));
                SEBullet seBullet;
                foreach(Object o in objects){
                    seBullet = (SEBullet) o;
                    seBullet.SendMessage("HideBullet", SendMessageOptions.DontRequireReceiver );
                }
            }
            }


            hideBulletFrame ++;
        }
     
    }

}
