/*
 * Rotates an enemy sprite around a pivot transform, either at a steady 1.5 degrees per frame while
 * isRotate is set, or, after StartDeadRotate, with a spin that speeds up each frame in a random
 * direction. Both rotations can apply in the same frame.
 */
using UnityEngine;

public class EnemyPic : MonoBehaviour {


    public Transform pivot;
    private Transform rotateTr;
    private bool isStartDeadRotate = false;
    private float deadRotate = 0;
    private float rotValue = 0.05f;
    public bool isRotate = false;


    void Start()
    {
        rotateTr = this.transform;
    }

    void Update()
    {
        ProcessDeadRotate();
        if (isRotate)
        {
            SetRotate(1.5f);
        }
    }

    public void StartDeadRotate()
    {
        isStartDeadRotate = true;

        //時計回り反時計回りランダムに回る
        int randomValue = Random.Range(1, 100);
        if (randomValue % 2 == 0)
        {
            rotValue = Random.Range(0.01f, 0.07f);
        }
        else
        {
            rotValue = -Random.Range(0.01f, 0.07f);
        }
    }

    private void ProcessDeadRotate()
    {
        if (!isStartDeadRotate) { return; }
        // deadRotate grows by rotValue every frame and is used as that frame's angle. With 0.05,
        // the spin reaches 3 degrees per frame after 60 frames.
        rotateTr.RotateAround(pivot.position, Vector3.forward, deadRotate += rotValue);
    }

    public void SetRotate(float dir)
    {
        rotateTr.RotateAround(pivot.position, Vector3.forward, dir);
    }
}
