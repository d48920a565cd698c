/*
 * Spins the attached object about its local y axis by a fixed angle every frame.
 */
using UnityEngine;

		
[System.Serializable]
public class RotateParticles : MonoBehaviour
{
	
	float magicParticlesRotation;
	/// <summary>
	/// Degrees added to the y rotation on each Update call.
	/// </summary>
	public float mprSpeed;
	
	public RotateParticles()
	{
		magicParticlesRotation = 10f;
		mprSpeed = 1.75f;
	}
	void  Start (){}
	
	void  Update (){
		transform.Rotate(0f, mprSpeed, 0f * magicParticlesRotation * Time.deltaTime);
	}
	
	void  Main (){}
}
