/*
 * Keeps 40 inactive copies of the break-soul effect, created in Start. StartSoulCollectEffect
 * activates all of them and calls StartEffect on each one's BreakSoulEffect.
 */
using UnityEngine;
using System.Collections;

public class EffectManager : MonoBehaviour {

    public GameObject breakSoulEffect;
    GameObject obj;

    Util util;

    ArrayList soulEffectList = new ArrayList();

    int soulEffectCount = 40;

	// Use this for initialization
	void Start () {
        util = GameObject.Find("GameManager").GetComponent<Util>();

        for(int i = 0; i < soulEffectCount; i++){
            obj = (GameObject)Instantiate(breakSoulEffect, breakSoulEffect.transform.position, Quaternion.identity);
            obj.SetActive(false);
            soulEffectList.Add(obj);
        }
	
	}

    public void StartSoulCollectEffect(){
        
        // Restarts all 40 objects together; Start must already have filled the list.
        for(int i = 0; i < soulEffectCount; i++){
            obj = (GameObject)soulEffectList[i];
            obj.SetActive(true);
            obj.GetComponent<BreakSoulEffect>().StartEffect();
        }
    }

}
