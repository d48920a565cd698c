using UnityEngine;

public class NewWarningLight : BaseObject
{
    private Transform m_rotateTr;

	// Use this for initialization
	void Start () {
        m_rotateTr = transform;
        m_rotateTr.rotation = Quaternion.identity;
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if(m_rotateTr)
        {
            // The step is per frame, not per second, so spin speed follows frame rate.
            m_rotateTr.RotateAround(transform.position, Vector3.forward, -0.05f);
        }
	}
}
