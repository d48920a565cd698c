/*
 * Turns a bullet sprite to an angle in degrees about the z axis, and at start puts its renderer on
 * the configured sorting layer.
 */
using UnityEngine;

public class BulletPic : MonoBehaviour {
	public Transform pivot;
 	private Transform rotateTr;

	private AnimatedSprite AniSprite;
	
	public bool isTransColor = false;
	private bool isTrans = false;
	private Color color;
	private Color orgColor;
	private float colorTransTime = 0;
	public string sortingLayerName = "Default";
	
	public Material[] bulletMaterials;
	
	private Quaternion rotInit = new Quaternion(0,0,0,0);
	
	void Awake(){
		rotateTr = transform;
	}
	
	void Start(){
		rotInit.x = 0f; rotInit.y = 0f; rotInit.z = 0f;
		GetComponent<Renderer>().sortingLayerName = sortingLayerName;
	}
	
	public void SetBulletPic(int picNum){
		switch(picNum){
		case 0:
			break;
		case 1:
			break;
		case 2:
			break;
		}
	}
	
	public void StartAni(){
		AniSprite = GetComponent<AnimatedSprite>();
		AniSprite.StartAni();
	}
	
	private float m_dir;
	/// <summary>
	/// Clearing the rotation first makes the angle absolute. A repeated angle returns early, and
	/// since m_dir starts at 0, a first call with 0 changes nothing.
	/// </summary>
	public void SetDir(float dir){
		if(rotateTr == null)
			return;
		if(m_dir == dir) return;
		m_dir = dir;
		
		rotateTr.rotation = Quaternion.identity;
		
		rotateTr.RotateAround(transform.position, Vector3.forward, dir);
	}
	
	/// <summary>
	/// Hero bullets turn around pivot by 90 degrees less than given, with no repeat check.
	/// </summary>
	public void SetHeroBulletDir(float dir){
		if(rotateTr == null)
			return;
		dir -= 90f;
		rotateTr.rotation = Quaternion.identity;
		rotateTr.RotateAround(pivot.position, Vector3.forward, dir);
	}
}
