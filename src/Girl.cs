/*
 * Starts a looping idle Spine animation at 0.7 time scale on the child named GirlPic; Update does
 * nothing per frame.
 */
using Spine.Unity;
using UnityEngine;

public class Girl : BaseObject {

    private float speed = 5.6f;
    private float lowSpeed = 1.5f;
    private bool isLeftKeyDown = false;
    private bool isRightKeyDown = false;
    private bool isUpKeyDown = false;
    private bool isDownKeyDown = false;
    private bool isLowSpeed = false;
    private bool isOverDrive = false;

    private SkeletonAnimation heroAni;



    // Use this for initialization

    private void Start() {
        // Needs a direct child named GirlPic that carries a SkeletonAnimation.
        heroAni = transform.FindChild("GirlPic").GetComponent<SkeletonAnimation>();
        heroAni.AnimationName = "idle";
        heroAni.loop = true;
        heroAni.timeScale = 0.7f;
    }
	
	// Update is called once per frame
	void Update () {
    }
}
