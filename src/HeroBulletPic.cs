/*
 * Turns the bullet sprite about the z axis to a firing angle; a dir of 90 gives zero rotation from
 * identity.
 */
using UnityEngine;

public class HeroBulletPic : MonoBehaviour
{
    Transform rotateTr;

    void Awake()
    {
        rotateTr = this.transform;
    }

    public void SetHeroBulletDir(float dir)
    {
        if (rotateTr == null) return;

        dir = dir - 90.0f;

        rotateTr.rotation = Quaternion.identity;

        rotateTr.RotateAround(rotateTr.position, Vector3.forward, dir);
    }
}
