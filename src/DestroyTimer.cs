using UnityEngine;

/// <summary>
/// 수명종료 컴포넌트(지 정한 초후에 파괴시킴)
/// </summary>
public class DestroyTimer : MonoBehaviour 
{
    public int destroyTime;

    void Start () 
    {
        // The delay is in seconds counted from Start. A value of 0 removes the object after the
        // current frame.
        Destroy(gameObject, destroyTime);
    }
	
	void Update () {

    }
}
